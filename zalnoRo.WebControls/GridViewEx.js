// Row highlight script of GridViewEx: rows call these from onmouseover / onmouseout.
function SetNewBGColor(row, color) {
    row.setAttribute("data-oldbgcolor", row.style.backgroundColor);
    row.style.backgroundColor = color;
}

function SetOldBGColor(row) {
    row.style.backgroundColor = row.getAttribute("data-oldbgcolor") || "";
}
