// Stands in for Telerik.Web.UI.RadScheduler and SchedulerViewType of the Telerik UI for ASP.NET AJAX
// suite (not served by any registry). A data-bound control (DataSourceID or DataSource, read through
// DataKeyField, DataSubjectField, DataStartField, DataEndField and, when set, DataDescriptionField)
// that shows the appointments of the selected day, week, month or timeline (seven days) as a plain
// table, in date order, with a header to move between periods and views (ShowHeader). Unless
// ReadOnly, appointments can be added, edited and deleted through small forms, which go through the
// data source's Insert, Update and Delete. The appointments are selected afresh on every request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// The period a <see cref="RadScheduler"/> shows.
    /// </summary>
    public enum SchedulerViewType
    {
        /// <summary>The selected day.</summary>
        DayView = 0,
        /// <summary>The week of the selected day, from the culture's first day of the week.</summary>
        WeekView = 1,
        /// <summary>The month of the selected day.</summary>
        MonthView = 2,
        /// <summary>Seven days from the selected day.</summary>
        TimelineView = 4
    }

    /// <summary>
    /// Shows the appointments of a period as a table and, unless read-only, lets them be added,
    /// edited and deleted.
    /// </summary>
    public class RadScheduler : DataBoundControl, IPostBackEventHandler
    {
        private const string DateInputFormat = "yyyy-MM-ddTHH:mm";

        private List<Appointment> _appointments;
        private string _error;

        /// <summary>
        /// An appointment as read from a data item.
        /// </summary>
        private class Appointment
        {
            public object Key;
            public string KeyText;
            public string Subject;
            public string Description;
            public DateTime Start;
            public DateTime End;
            public object DataItem;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the culture dates and times are shown in; the current culture when not set.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                string name = (string)ViewState["Culture"];
                return name == null ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(name);
            }
            set { ViewState["Culture"] = value == null ? null : value.Name; }
        }

        /// <summary>
        /// Gets or sets whether the header (previous, today, next, the period and the views) is
        /// shown. True by default.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowHeader
        {
            get
            {
                object value = ViewState["ShowHeader"];
                return value == null ? true : (bool)value;
            }
            set { ViewState["ShowHeader"] = value; }
        }

        /// <summary>
        /// Gets or sets the period shown. The week by default.
        /// </summary>
        [DefaultValue(SchedulerViewType.WeekView)]
        public SchedulerViewType SelectedView
        {
            get
            {
                object value = ViewState["SelectedView"];
                return value == null ? SchedulerViewType.WeekView : (SchedulerViewType)value;
            }
            set
            {
                if (!Enum.IsDefined(typeof(SchedulerViewType), value)) throw new ArgumentOutOfRangeException("value", "SelectedView must be one of SchedulerViewType");
                ViewState["SelectedView"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the day the period is taken from. Today by default.
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                object value = ViewState["SelectedDate"];
                return value == null ? DateTime.Today : (DateTime)value;
            }
            set { ViewState["SelectedDate"] = value.Date; }
        }

        /// <summary>
        /// Gets or sets whether appointments are only shown, with no forms to change them.
        /// </summary>
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                object value = ViewState["ReadOnly"];
                return value != null && (bool)value;
            }
            set { ViewState["ReadOnly"] = value; }
        }

        /// <summary>
        /// Gets or sets the field of the data items that identifies an appointment.
        /// </summary>
        [DefaultValue("")]
        public string DataKeyField
        {
            get { return (string)ViewState["DataKeyField"] ?? String.Empty; }
            set { ViewState["DataKeyField"] = value; }
        }

        /// <summary>
        /// Gets or sets the field of the data items holding an appointment's subject.
        /// </summary>
        [DefaultValue("")]
        public string DataSubjectField
        {
            get { return (string)ViewState["DataSubjectField"] ?? String.Empty; }
            set { ViewState["DataSubjectField"] = value; }
        }

        /// <summary>
        /// Gets or sets the field of the data items holding an appointment's start.
        /// </summary>
        [DefaultValue("")]
        public string DataStartField
        {
            get { return (string)ViewState["DataStartField"] ?? String.Empty; }
            set { ViewState["DataStartField"] = value; }
        }

        /// <summary>
        /// Gets or sets the field of the data items holding an appointment's end.
        /// </summary>
        [DefaultValue("")]
        public string DataEndField
        {
            get { return (string)ViewState["DataEndField"] ?? String.Empty; }
            set { ViewState["DataEndField"] = value; }
        }

        /// <summary>
        /// Gets or sets the field of the data items holding an appointment's description; none is
        /// shown or edited when not set.
        /// </summary>
        [DefaultValue("")]
        public string DataDescriptionField
        {
            get { return (string)ViewState["DataDescriptionField"] ?? String.Empty; }
            set { ViewState["DataDescriptionField"] = value; }
        }

        private string editKey
        {
            get { return (string)ViewState["EditKey"]; }
            set { ViewState["EditKey"] = value; }
        }

        /// <summary>
        /// Gets the div tag.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        #endregion

        #region Periods

        /// <summary>
        /// Gets the first day shown and the day after the last one.
        /// </summary>
        private void getPeriod(out DateTime start, out DateTime end)
        {
            DateTime selected = SelectedDate;
            switch (SelectedView)
            {
                case SchedulerViewType.DayView:
                    start = selected;
                    end = start.AddDays(1);
                    break;
                case SchedulerViewType.MonthView:
                    start = new DateTime(selected.Year, selected.Month, 1);
                    end = start.AddMonths(1);
                    break;
                case SchedulerViewType.TimelineView:
                    start = selected;
                    end = start.AddDays(7);
                    break;
                default:
                    int offset = (7 + (int)selected.DayOfWeek - (int)Culture.DateTimeFormat.FirstDayOfWeek) % 7;
                    start = selected.AddDays(-offset);
                    end = start.AddDays(7);
                    break;
            }
        }

        private DateTime move(int direction)
        {
            DateTime selected = SelectedDate;
            switch (SelectedView)
            {
                case SchedulerViewType.DayView:
                    return selected.AddDays(direction);
                case SchedulerViewType.MonthView:
                    return selected.AddMonths(direction);
                default:
                    return selected.AddDays(7 * direction);
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// Binds afresh on every request, so that the table shows the data source as it is now.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (IsBoundUsingDataSourceID) RequiresDataBinding = true;
            base.OnPreRender(e);
            if (Page != null) Page.ClientScript.GetPostBackEventReference(this, String.Empty);
        }

        /// <summary>
        /// Reads the appointments from the data items.
        /// </summary>
        protected override void PerformDataBinding(IEnumerable data)
        {
            base.PerformDataBinding(data);
            List<Appointment> appointments = new List<Appointment>();
            if (data != null)
            {
                foreach (object dataItem in data)
                {
                    Appointment appointment = new Appointment();
                    appointment.DataItem = dataItem;
                    if (DataKeyField.Length > 0)
                    {
                        appointment.Key = DataBinder.GetPropertyValue(dataItem, DataKeyField);
                        appointment.KeyText = Convert.ToString(appointment.Key, CultureInfo.InvariantCulture);
                    }
                    appointment.Subject = DataSubjectField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataSubjectField, null) : Convert.ToString(dataItem, CultureInfo.CurrentCulture);
                    appointment.Description = DataDescriptionField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataDescriptionField, null) : null;
                    appointment.Start = toDateTime(DataStartField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataStartField) : null);
                    appointment.End = toDateTime(DataEndField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataEndField) : null);
                    if (appointment.End < appointment.Start) appointment.End = appointment.Start;
                    appointments.Add(appointment);
                }
            }
            appointments.Sort((a, b) => a.Start != b.Start ? a.Start.CompareTo(b.Start) : a.End.CompareTo(b.End));
            _appointments = appointments;
        }

        private static DateTime toDateTime(object value)
        {
            if (value == null || value == DBNull.Value) return DateTime.MinValue;
            return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        private Appointment findAppointment(string keyText)
        {
            if (_appointments == null) DataBind();
            return _appointments == null ? null : _appointments.Find(a => a.KeyText == keyText);
        }

        #endregion

        #region Postback

        /// <summary>
        /// Handles the header's and the forms' postbacks: "view|DayView", "move|-1", "move|1",
        /// "today", and, unless read-only, "insert", "edit|key", "update|key", "delete|key",
        /// "cancel".
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (String.IsNullOrEmpty(eventArgument)) return;
            string[] parts = eventArgument.Split(new char[] { '|' }, 2);
            string argument = parts.Length > 1 ? parts[1] : String.Empty;
            switch (parts[0])
            {
                case "view":
                    SchedulerViewType view;
                    if (Enum.TryParse(argument, out view) && Enum.IsDefined(typeof(SchedulerViewType), view)) SelectedView = view;
                    return;
                case "move":
                    SelectedDate = move(argument == "-1" ? -1 : 1);
                    return;
                case "today":
                    SelectedDate = DateTime.Today;
                    return;
            }
            if (ReadOnly) return;
            switch (parts[0])
            {
                case "insert":
                    insert();
                    break;
                case "edit":
                    editKey = argument;
                    break;
                case "cancel":
                    editKey = null;
                    break;
                case "update":
                    update(argument);
                    break;
                case "delete":
                    delete(argument);
                    break;
            }
        }

        private void insert()
        {
            OrderedDictionary values;
            if (!readForm("new", out values)) return;
            GetData().Insert(values, (affected, exception) => afterChange(exception, null));
        }

        private void update(string keyText)
        {
            Appointment appointment = findAppointment(keyText);
            if (appointment == null || DataKeyField.Length == 0)
            {
                editKey = null;
                return;
            }
            OrderedDictionary values;
            if (!readForm("edit", out values)) return;
            OrderedDictionary keys = new OrderedDictionary();
            keys.Add(DataKeyField, appointment.Key);
            GetData().Update(keys, values, oldValues(appointment), (affected, exception) => afterChange(exception, null));
        }

        private void delete(string keyText)
        {
            Appointment appointment = findAppointment(keyText);
            if (appointment == null || DataKeyField.Length == 0) return;
            OrderedDictionary keys = new OrderedDictionary();
            keys.Add(DataKeyField, appointment.Key);
            GetData().Delete(keys, oldValues(appointment), (affected, exception) => afterChange(exception, null));
        }

        private bool afterChange(Exception exception, object unused)
        {
            if (exception != null) return false;
            editKey = null;
            RequiresDataBinding = true;
            return true;
        }

        private OrderedDictionary oldValues(Appointment appointment)
        {
            OrderedDictionary values = new OrderedDictionary();
            if (DataSubjectField.Length > 0) values.Add(DataSubjectField, appointment.Subject);
            if (DataStartField.Length > 0) values.Add(DataStartField, appointment.Start);
            if (DataEndField.Length > 0) values.Add(DataEndField, appointment.End);
            if (DataDescriptionField.Length > 0) values.Add(DataDescriptionField, appointment.Description);
            return values;
        }

        /// <summary>
        /// Reads a form's subject, start, end (and description); false, with the error to show,
        /// when the subject is missing or the start isn't before the end.
        /// </summary>
        private bool readForm(string prefix, out OrderedDictionary values)
        {
            values = new OrderedDictionary();
            NameValueCollection form = Page.Request.Form;
            string subject = (form[fieldName(prefix, "subject")] ?? String.Empty).Trim();
            DateTime start, end;
            if (subject.Length == 0)
            {
                _error = "Subject is required";
                return false;
            }
            if (!DateTime.TryParseExact(form[fieldName(prefix, "start")], DateInputFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
            {
                _error = "Start time is required";
                return false;
            }
            if (!DateTime.TryParseExact(form[fieldName(prefix, "end")], DateInputFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
            {
                _error = "End time is required";
                return false;
            }
            if (start >= end)
            {
                _error = "Start time must be before end time";
                return false;
            }
            if (DataSubjectField.Length > 0) values.Add(DataSubjectField, subject);
            if (DataStartField.Length > 0) values.Add(DataStartField, start);
            if (DataEndField.Length > 0) values.Add(DataEndField, end);
            if (DataDescriptionField.Length > 0) values.Add(DataDescriptionField, form[fieldName(prefix, "description")] ?? String.Empty);
            return true;
        }

        private string fieldName(string prefix, string field)
        {
            return UniqueID + "_" + prefix + "_" + field;
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Adds the id and class.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (ID == null) writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            string cssClass = CssClass;
            CssClass = String.IsNullOrEmpty(cssClass) ? "RadScheduler" : "RadScheduler " + cssClass;
            base.AddAttributesToRender(writer);
            CssClass = cssClass;
        }

        /// <summary>
        /// Renders the header, the table of the period's appointments and the forms.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            CultureInfo culture = Culture;
            DateTime start, end;
            getPeriod(out start, out end);
            if (ShowHeader) renderHeader(writer, culture, start, end);

            bool editable = !ReadOnly;
            string editing = editable ? editKey : null;
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsContent");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Thead);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            renderCell(writer, HtmlTextWriterTag.Th, "Start");
            renderCell(writer, HtmlTextWriterTag.Th, "End");
            renderCell(writer, HtmlTextWriterTag.Th, "Subject");
            if (DataDescriptionField.Length > 0) renderCell(writer, HtmlTextWriterTag.Th, "Description");
            if (editable) renderCell(writer, HtmlTextWriterTag.Th, String.Empty);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tbody);
            int shown = 0;
            if (_appointments != null)
            {
                foreach (Appointment appointment in _appointments)
                {
                    // Appointments overlapping the period; one without length counts on its start.
                    if (appointment.Start >= end || (appointment.End <= start && !(appointment.End == appointment.Start && appointment.Start >= start))) continue;
                    shown++;
                    if (editing != null && appointment.KeyText == editing)
                        renderEditRow(writer, appointment);
                    else
                        renderRow(writer, culture, appointment, editable);
                }
            }
            if (shown == 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsEmpty");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, (3 + (DataDescriptionField.Length > 0 ? 1 : 0) + (editable ? 1 : 0)).ToString(CultureInfo.InvariantCulture));
                renderCell(writer, HtmlTextWriterTag.Td, "No appointments");
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            writer.RenderEndTag();

            if (_error != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsError");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(_error);
                writer.RenderEndTag();
            }
            if (editable && editing == null) renderInsertForm(writer, start);
        }

        private void renderHeader(HtmlTextWriter writer, CultureInfo culture, DateTime start, DateTime end)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsHeader");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            renderLink(writer, "rsPrev", "move|-1", "\u2039");
            writer.Write(" ");
            renderLink(writer, "rsToday", "today", "Today");
            writer.Write(" ");
            renderLink(writer, "rsNext", "move|1", "\u203a");
            writer.Write(" ");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsDateRange");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            string first = start.ToString(culture.DateTimeFormat.LongDatePattern, culture);
            DateTime last = end.AddDays(-1);
            writer.WriteEncodedText(last == start ? first : first + " - " + last.ToString(culture.DateTimeFormat.LongDatePattern, culture));
            writer.RenderEndTag();
            writer.Write(" ");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsViews");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            renderViewLink(writer, SchedulerViewType.DayView, "Day");
            renderViewLink(writer, SchedulerViewType.WeekView, "Week");
            renderViewLink(writer, SchedulerViewType.MonthView, "Month");
            renderViewLink(writer, SchedulerViewType.TimelineView, "Timeline");
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        private void renderViewLink(HtmlTextWriter writer, SchedulerViewType view, string text)
        {
            writer.Write(" ");
            if (view == SelectedView)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsSelectedView");
                writer.RenderBeginTag(HtmlTextWriterTag.Strong);
                writer.WriteEncodedText(text);
                writer.RenderEndTag();
                return;
            }
            renderLink(writer, "rsView", "view|" + view, text);
        }

        private void renderRow(HtmlTextWriter writer, CultureInfo culture, Appointment appointment, bool editable)
        {
            string pattern = culture.DateTimeFormat.ShortDatePattern + " " + culture.DateTimeFormat.ShortTimePattern;
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsApt");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            renderCell(writer, HtmlTextWriterTag.Td, appointment.Start.ToString(pattern, culture));
            renderCell(writer, HtmlTextWriterTag.Td, appointment.End.ToString(pattern, culture));
            renderCell(writer, HtmlTextWriterTag.Td, appointment.Subject);
            if (DataDescriptionField.Length > 0) renderCell(writer, HtmlTextWriterTag.Td, appointment.Description);
            if (editable)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                if (appointment.KeyText != null)
                {
                    renderLink(writer, "rsEdit", "edit|" + appointment.KeyText, "Edit");
                    writer.Write(" ");
                    renderLink(writer, "rsDelete", "delete|" + appointment.KeyText, "Delete",
                        "Are you sure you want to delete this appointment?");
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        private void renderEditRow(HtmlTextWriter writer, Appointment appointment)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsApt rsEditing");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            renderInput(writer, "edit", "start", "datetime-local", appointment.Start.ToString(DateInputFormat, CultureInfo.InvariantCulture));
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            renderInput(writer, "edit", "end", "datetime-local", appointment.End.ToString(DateInputFormat, CultureInfo.InvariantCulture));
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            renderInput(writer, "edit", "subject", "text", appointment.Subject);
            writer.RenderEndTag();
            if (DataDescriptionField.Length > 0)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                renderInput(writer, "edit", "description", "text", appointment.Description);
                writer.RenderEndTag();
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            renderLink(writer, "rsSave", "update|" + appointment.KeyText, "Save");
            writer.Write(" ");
            renderLink(writer, "rsCancel", "cancel", "Cancel");
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        private void renderInsertForm(HtmlTextWriter writer, DateTime periodStart)
        {
            DateTime start = periodStart.AddHours(9);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rsInsertForm");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            renderLabelledInput(writer, "Subject", "subject", "text", String.Empty);
            renderLabelledInput(writer, "From", "start", "datetime-local", start.ToString(DateInputFormat, CultureInfo.InvariantCulture));
            renderLabelledInput(writer, "To", "end", "datetime-local", start.AddHours(1).ToString(DateInputFormat, CultureInfo.InvariantCulture));
            if (DataDescriptionField.Length > 0) renderLabelledInput(writer, "Description", "description", "text", String.Empty);
            renderLink(writer, "rsInsert", "insert", "Save");
            writer.RenderEndTag();
        }

        private void renderLabelledInput(HtmlTextWriter writer, string label, string field, string type, string value)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Label);
            writer.WriteEncodedText(label);
            writer.Write(" ");
            renderInput(writer, "new", field, type, value);
            writer.RenderEndTag();
            writer.Write(" ");
        }

        private void renderInput(HtmlTextWriter writer, string prefix, string field, string type, string value)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, type);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, fieldName(prefix, field));
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_" + prefix + "_" + field);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, value ?? String.Empty);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        private void renderLink(HtmlTextWriter writer, string cssClass, string argument, string text)
        {
            renderLink(writer, cssClass, argument, text, null);
        }

        private void renderLink(HtmlTextWriter writer, string cssClass, string argument, string text, string confirm)
        {
            string postBack = Page == null ? String.Empty : Page.ClientScript.GetPostBackClientHyperlink(this, argument);
            if (confirm != null)
                postBack = "javascript:if (confirm(" + StandInScripts.Quote(confirm) + ")) " + postBack.Substring("javascript:".Length);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Href, postBack);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText(text);
            writer.RenderEndTag();
        }

        private static void renderCell(HtmlTextWriter writer, HtmlTextWriterTag tag, string text)
        {
            writer.RenderBeginTag(tag);
            writer.WriteEncodedText(text ?? String.Empty);
            writer.RenderEndTag();
        }

        #endregion
    }
}
