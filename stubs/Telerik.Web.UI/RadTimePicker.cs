// Stands in for Telerik.Web.UI.RadTimePicker of the Telerik UI for ASP.NET AJAX suite (not served by
// any registry): a time of day edited in a plain text box. SelectedDate (null when empty) is kept in
// view state; the posted text is read with Culture (its short time pattern first, then any time or
// date-and-time form of that culture), and a time alone keeps the date part of the earlier value
// (today when there was none). Text that can't be read leaves SelectedDate null.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// A text box holding a time of day as a nullable <see cref="DateTime"/>.
    /// </summary>
    public class RadTimePicker : WebControl, IPostBackDataHandler
    {
        /// <summary>
        /// Creates an empty time picker.
        /// </summary>
        public RadTimePicker()
            : base(HtmlTextWriterTag.Span)
        {
        }

        /// <summary>
        /// Gets or sets the date and time held; null when the box is empty.
        /// </summary>
        [Bindable(true), DefaultValue(null)]
        public DateTime? SelectedDate
        {
            get { return (DateTime?)ViewState["SelectedDate"]; }
            set
            {
                if (value.HasValue)
                    ViewState["SelectedDate"] = value.Value;
                else
                    ViewState.Remove("SelectedDate");
            }
        }

        /// <summary>
        /// Gets or sets the culture the time is shown and read in; the current culture when not set.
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

        bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            string text = postCollection[postDataKey];
            if (text == null) return false;
            DateTime? oldValue = SelectedDate;
            SelectedDate = parse(text.Trim(), oldValue);
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        /// <summary>
        /// Reads the text as a time (or a date and time); null when it is empty or can't be read.
        /// </summary>
        private DateTime? parse(string text, DateTime? oldValue)
        {
            if (text.Length == 0) return null;
            CultureInfo culture = Culture;
            DateTime time;
            if (DateTime.TryParseExact(text, culture.DateTimeFormat.ShortTimePattern, culture, DateTimeStyles.NoCurrentDateDefault, out time)
                || DateTime.TryParseExact(text, culture.DateTimeFormat.LongTimePattern, culture, DateTimeStyles.NoCurrentDateDefault, out time)
                || DateTime.TryParse(text, culture, DateTimeStyles.NoCurrentDateDefault, out time))
            {
                // NoCurrentDateDefault leaves 0001-01-01 when the text has no date.
                if (time.Date != DateTime.MinValue.Date) return time;
                DateTime date = oldValue.HasValue ? oldValue.Value.Date : DateTime.Today;
                return date + time.TimeOfDay;
            }
            return null;
        }

        /// <summary>
        /// Adds the id and class.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (ID == null) writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            string cssClass = CssClass;
            CssClass = String.IsNullOrEmpty(cssClass) ? "RadPicker" : "RadPicker " + cssClass;
            base.AddAttributesToRender(writer);
            CssClass = cssClass;
        }

        /// <summary>
        /// Renders the text box with the time in the culture's short time pattern.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            DateTime? value = SelectedDate;
            CultureInfo culture = Culture;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_dateInput");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, value.HasValue ? value.Value.ToString(culture.DateTimeFormat.ShortTimePattern, culture) : String.Empty);
            writer.AddAttribute("placeholder", culture.DateTimeFormat.ShortTimePattern);
            writer.AddAttribute(HtmlTextWriterAttribute.Size, "8");
            if (!Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
