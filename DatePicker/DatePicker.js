// Client script of the DatePicker control: a small month calendar that opens under the text box
// and writes the chosen date back in the control's format ('mdy', 'dmy' or 'ymd') and separator.
var datePickerDivID = "datepicker";

function displayDatePicker(dateFieldName, displayBelowThisObject, dtFormat, dtSep) {
    var field = document.getElementById(dateFieldName);
    var anchor = displayBelowThisObject || field;
    var rect = anchor.getBoundingClientRect();
    var shown = parseDatePickerDate(field.value, dtFormat, dtSep) || new Date();
    drawDatePicker(field, rect.left + window.pageXOffset, rect.bottom + window.pageYOffset, shown.getFullYear(), shown.getMonth(), dtFormat, dtSep);
}

function parseDatePickerDate(text, dtFormat, dtSep) {
    var parts = (text || "").split(dtSep);
    if (parts.length != 3) return null;
    var d, m, y;
    if (dtFormat == "dmy") { d = parts[0]; m = parts[1]; y = parts[2]; }
    else if (dtFormat == "ymd") { y = parts[0]; m = parts[1]; d = parts[2]; }
    else { m = parts[0]; d = parts[1]; y = parts[2]; }
    var date = new Date(+y, +m - 1, +d);
    return isNaN(date.getTime()) ? null : date;
}

function formatDatePickerDate(date, dtFormat, dtSep) {
    var d = ("0" + date.getDate()).slice(-2), m = ("0" + (date.getMonth() + 1)).slice(-2), y = date.getFullYear();
    if (dtFormat == "dmy") return d + dtSep + m + dtSep + y;
    if (dtFormat == "ymd") return y + dtSep + m + dtSep + d;
    return m + dtSep + d + dtSep + y;
}

function drawDatePicker(field, x, y, year, month, dtFormat, dtSep) {
    var div = document.getElementById(datePickerDivID);
    if (!div) {
        div = document.createElement("div");
        div.id = datePickerDivID;
        div.className = "dpDiv";
        div.style.position = "absolute";
        div.style.zIndex = 10000;
        document.body.appendChild(div);
    }
    div.style.left = x + "px";
    div.style.top = y + "px";
    div.style.display = "block";
    div.innerHTML = "";
    var table = document.createElement("table");
    table.className = "dpTable";
    var head = table.insertRow(-1);
    addDatePickerButton(head, "&lt;", function () { drawDatePicker(field, x, y, month == 0 ? year - 1 : year, (month + 11) % 12, dtFormat, dtSep); });
    var title = head.insertCell(-1);
    title.colSpan = 5;
    title.className = "dpTitleTD";
    title.innerHTML = new Date(year, month, 1).toLocaleDateString(undefined, { month: "long", year: "numeric" });
    addDatePickerButton(head, "&gt;", function () { drawDatePicker(field, x, y, month == 11 ? year + 1 : year, (month + 1) % 12, dtFormat, dtSep); });
    var row = table.insertRow(-1);
    var first = new Date(year, month, 1).getDay();
    for (var i = 0; i < first; i++) row.insertCell(-1);
    var days = new Date(year, month + 1, 0).getDate();
    for (var day = 1; day <= days; day++) {
        if (row.cells.length == 7) row = table.insertRow(-1);
        addDatePickerButton(row, day, (function (date) {
            return function () { field.value = formatDatePickerDate(date, dtFormat, dtSep); div.style.display = "none"; };
        })(new Date(year, month, day)));
    }
    var foot = table.insertRow(-1);
    addDatePickerButton(foot, "x", function () { div.style.display = "none"; }).colSpan = 7;
    div.appendChild(table);
}

function addDatePickerButton(row, text, onclick) {
    var cell = row.insertCell(-1);
    cell.className = "dpTD";
    cell.innerHTML = text;
    cell.style.cursor = "pointer";
    cell.onclick = onclick;
    return cell;
}
