/*
 * Renders a date entry control made of a text box, a calendar image that opens a client-side
 * picker, and a validator that checks the typed text. The chosen DateFormat drives two things: the
 * .NET pattern used to parse and write SelectedDate, and the short format code passed to the
 * client script in the image's onclick. Both use the same field order and the current culture's
 * date separator. Skin selects a style block from resources, which is emitted once per page at run
 * time or written inline in the designer. TextBoxStyle and ValidationSettings keep their own view
 * state, saved beside the control's own state as a Triplet.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Globalization;
using zalnoRo.WebControls.Properties;
using System.Drawing;
using Image = System.Web.UI.WebControls.Image;

namespace zalnoRo.WebControls
{
    /// <summary>
    /// Specifies how the date will be displayed in the text box.
    /// </summary>
    public enum DatePickerDateFormat
    {
        /// <summary>
        /// Auto picks month-first when the current culture's short date pattern starts with "M",
        /// and day-first otherwise.
        /// </summary>
        Auto,
        mdy,
        dmy,
        ymd
    }

    /// <summary>
    /// Predefined skin that can be applied to DatePicker.
    /// </summary>
    public enum DatePickerSkin
    {
        /// <summary>
        /// None emits no style; each other name is used to build a resource key, so it must match a
        /// "DatePicker{name}Style" resource.
        /// </summary>
        None,
        Professional,
        Colorful,
        Green
    }

    [DefaultProperty("SelectedDate")]
    [ToolboxBitmap(typeof(DatePicker), "DatePicker.bmp")]
    [ValidationProperty("SelectedDate")]
    [Designer(typeof(DatePickerDesigner))]
    public class DatePicker : CompositeControl, INamingContainer
    {
        #region private members
     
        /// <summary>
        /// Child controls built in CreateControlHierarchy; they stay null until the children are
        /// created, which is why SelectedDate calls EnsureChildControls before touching textBox.
        /// </summary>
        private TextBox textBox;
        private CustomValidator customValidator;
        private Image button;

        /// <summary>
        /// Created lazily by their properties and saved in the control's view state Triplet rather
        /// than under ViewState keys.
        /// </summary>
        private DatePickerValidationSettings _validationSettings;
        private Style _textBoxStyle;

        #endregion

        #region public properties

        [Description("Date format displayed in text box.")]
        [DefaultValue(DatePickerDateFormat.Auto)]
        [Category("Date Picker")]
        public DatePickerDateFormat DateFormat
        {
            get 
            {
                Object o = ViewState["DateFormat"];
                return o != null ? (DatePickerDateFormat)o : DatePickerDateFormat.Auto;
            }
            set 
            { 
                // The text and parsed date are captured before the new format is stored, because
                // the date has to be read with the old pattern.
                string text = ChildControlsCreated ? textBox.Text : null;
                DateTime? date = ChildControlsCreated ? SelectedDate : null;
                ViewState["DateFormat"] = value;
                // Forces the children to be rebuilt so the image's onclick carries the new client
                // format code.
                ChildControlsCreated = false;
                if (text != null)
                {
                    EnsureChildControls();
                    // A date that parsed is rewritten in the new pattern, while text that did not
                    // parse is kept as typed; if the children did not exist yet, nothing is
                    // restored.
                    if (date.HasValue) SelectedDate = date; else textBox.Text = text;
                }
            }
        }

        [Description("Predefined skin applied to this control.")]
        [DefaultValue(DatePickerSkin.None)]
        [Category("Date Picker")]
        public DatePickerSkin Skin
        {
            get 
            {
                Object o = ViewState["Skin"];
                return o != null ? (DatePickerSkin)o : DatePickerSkin.None;
            }
            set 
            {
                ViewState["Skin"] = value;
            }
        }

        [Description("Selected date. Can be null.")]
        [Category("Date Picker")]
        [DefaultValue(null)]
        public DateTime? SelectedDate
        {
            get
            {
                EnsureChildControls();
                string fmt = getServerDateFormatString(DateFormat);
                DateTime d; 
                // Parses with the exact pattern for DateFormat, so empty or malformed text yields
                // null instead of an exception; with separator "/" and dmy, the pattern is
                // "dd/MM/yyyy".
                return DateTime.TryParseExact(textBox.Text, fmt, CultureInfo.CurrentCulture.DateTimeFormat, 
                    DateTimeStyles.AllowWhiteSpaces, out d) ? d : (DateTime?)null;
            }
            set
            {
                EnsureChildControls();

                // Null clears the box, which then reads back as null.
                if (value == null)
                {
                    textBox.Text = String.Empty;
                    return;
                }
                string fmt = getServerDateFormatString(DateFormat);
                textBox.Text = value.Value.ToString(fmt, CultureInfo.CurrentCulture.DateTimeFormat);
            }
        }

        [Description("Width of the date text box, in characters; 0 leaves the browser's default.")]
        [DefaultValue(0)]
        [Category("Date Picker")]
        public int DateTextboxColumns
        {
            get
            {
                Object o = ViewState["DateTextboxColumns"];
                return o != null ? (int)o : 0;
            }
            set
            {
                ViewState["DateTextboxColumns"] = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Validation settings for DatePicker.")]
        [Category("Date Picker")]
        public DatePickerValidationSettings ValidationSettings
        {
            get
            {
                // Created on first access; if view state tracking has already begun, the new
                // object starts tracking as well so later changes are saved.
                if (_validationSettings == null)
                {
                    _validationSettings = new DatePickerValidationSettings();
                    if (IsTrackingViewState)
                    {
                        ((IStateManager)_validationSettings).TrackViewState();
                    }
                }
                return _validationSettings;
            }
        }

        [Category("Style")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [Description("Style applied to TextBox")]
        public Style TextBoxStyle
        {
            get
            {
                // Same lazy creation and tracking rule as ValidationSettings.
                if (_textBoxStyle == null)
                {
                    _textBoxStyle = new Style();
                    if (IsTrackingViewState)
                        ((IStateManager)_textBoxStyle).TrackViewState();
                }

                return _textBoxStyle;
            }
        }
        #endregion

        #region Control Hierarchy

        protected override void CreateChildControls()
        {
            // Clearing the controls and their child view state lets the hierarchy be rebuilt
            // without duplicates, which the DateFormat setter relies on.
            Controls.Clear();
            ClearChildViewState();

            CreateControlHierarchy();
        }

        protected virtual void CreateControlHierarchy()
        {
            // The text box has to come first: the image's onclick needs its ClientID and the
            // validator needs its ID.
            CreateTextBox(this);

            LiteralControl space = new LiteralControl("&nbsp;");
            Controls.Add(space);

            CreateButton(this);
            CreateDateValidator(this);
        }

        protected virtual void CreateTextBox(Control container)
        {
            textBox = new TextBox();
            textBox.ID = "txtDate";
            container.Controls.Add(textBox);
        }

        protected virtual void CreateButton(Control container)
        {
            button = new Image();
            button.ID = "imgDate";
            button.ImageUrl = Page.ClientScript.GetWebResourceUrl(this.GetType(), "zalnoRo.WebControls.Calendar.gif");
            button.ImageAlign = ImageAlign.AbsMiddle;
            // The client call receives the text box's client id, the format code from
            // getClientDateFormatString and the culture's date separator.
            button.Attributes.Add("onclick", String.Format("displayDatePicker('{0}', false , '{1}', '{2}');",
                textBox.ClientID, getClientDateFormatString(DateFormat), CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator));
            container.Controls.Add(button);
        }

        protected virtual void CreateDateValidator(Control container)
        {
            customValidator = new CustomValidator();
            customValidator.ID = "cvDatePicker";
            
            if (textBox == null) throw new InvalidOperationException("TextBox has to be created before Date Validator.");
            
            customValidator.ControlToValidate = textBox.ID;
            customValidator.Display = ValidatorDisplay.Dynamic;
            customValidator.Text = ValidationSettings.ValidationMessage;
            customValidator.Display = ValidationSettings.Display;
            // Message, display mode and enabled flag are copied once, when the children are built,
            // so later edits to ValidationSettings reach the validator only after a rebuild.
            customValidator.Enabled = ValidationSettings.EnableValidation;
            customValidator.ServerValidate += new ServerValidateEventHandler(customValidator_ServerValidate);
            container.Controls.Add(customValidator);
        }

        private void customValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Uses the same exact-pattern parse as SelectedDate, so the input is valid only when
            // SelectedDate would be non-null; a CustomValidator does not raise this event for
            // empty text unless ValidateEmptyText is set.
            string format = getServerDateFormatString(DateFormat);
            DateTime date;
            args.IsValid = DateTime.TryParseExact(args.Value, format,CultureInfo.CurrentCulture.DateTimeFormat,
                DateTimeStyles.AllowWhiteSpaces, out date);
        }

        #endregion

        #region public methods

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            registerClientScript();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Style and column count are applied at render time, after view state has been loaded,
            // so values restored on postback are the ones used.
            button.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
            textBox.ApplyStyle(TextBoxStyle);
            textBox.Columns = DateTextboxColumns;

            addSkinStyleForRunTime();
            
            base.Render(writer);

            // No client script runs in the designer, so the calendar markup from resources and the
            // skin style are written straight into the output.
            if (DesignMode)
            {
                writer.Write(Resources.Calendar);
                addSkinStyleForDesignTime(writer);
            }
        }
        #endregion

        #region private methods

        private void registerClientScript()
        {
            if (DesignMode)
                return;

            // The script resource is registered only when the request carries no "delta" header.
            if (HttpContext.Current.Request.Headers["delta"] == null)
            {
                Page.ClientScript.RegisterClientScriptResource(this.GetType(), "zalnoRo.WebControls.DatePicker.js");
            }
        }

        private void addSkinStyleForRunTime()
        {
            if (DesignMode)
                return;

            string style = getStyleTextForCurrentSkin();
            if (String.IsNullOrEmpty(style))
                return;

            // There is one style block per page under the key "DatePickerStyle", so when several
            // pickers render, the first one with a skin decides the style.
            if (!Page.ClientScript.IsStartupScriptRegistered("DatePickerStyle"))
                Page.ClientScript.RegisterStartupScript(this.GetType(), "DatePickerStyle","<style>" + style + "</style>");
        }

        private void addSkinStyleForDesignTime(HtmlTextWriter writer)
        {
            if(!DesignMode)
                return;

            string style = getStyleTextForCurrentSkin();
            if (!String.IsNullOrEmpty(style))
            {
                writer.WriteLine("<style>");
                writer.WriteLine(style);
                writer.WriteLine("</style>");
            }
        }

        private string getStyleTextForCurrentSkin()
        {
            if (Skin == DatePickerSkin.None)
                return null;

            string skinName = getSkinName();
            
            // Builds the resource key from the enum name; for example, Green gives
            // "DatePickerGreenStyle".
            return Resources.ResourceManager.GetString(String.Format("DatePicker{0}Style", skinName));
        }

        private string getSkinName()
        {
            return Enum.GetName(typeof(DatePickerSkin), Skin);
        }

        private string getServerDateFormatString(DatePickerDateFormat dateFormat)
        {
            switch (dateFormat)
            {
                case DatePickerDateFormat.Auto:
                    // Auto tests only the first letter of ShortDatePattern: "M/d/yyyy" with
                    // separator "/" gives "MM/dd/yyyy", while a pattern starting with "d" or "y"
                    // gets day-first.
                    return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.StartsWith("M") ?
                        String.Format("MM{0}dd{0}yyyy", CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator) :
                        String.Format("dd{0}MM{0}yyyy", CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator);
                case DatePickerDateFormat.dmy:
                    return String.Format("dd{0}MM{0}yyyy", CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator);
                case DatePickerDateFormat.mdy:
                    return String.Format("MM{0}dd{0}yyyy", CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator);
                case DatePickerDateFormat.ymd:
                    return String.Format("yyyy{0}MM{0}dd", CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator);
            }

            // Reached only for values outside the enum, such as an integer cast to
            // DatePickerDateFormat.
            throw new NotSupportedException("Not supported DatePickerDateFormat while getting server date format string.");
        }

        private string getClientDateFormatString(DatePickerDateFormat dateFormat)
        {
            switch (dateFormat)
            {
                case DatePickerDateFormat.Auto:
                    // Applies the same Auto test as getServerDateFormatString, so the code sent to
                    // the client and the server's parse pattern agree on field order.
                    return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.StartsWith("M") ? "mdy" : "dmy";
                case DatePickerDateFormat.dmy:
                    return "dmy";
                case DatePickerDateFormat.mdy:
                    return "mdy";
                case DatePickerDateFormat.ymd:
                    return "ymd";
            }

            throw new NotSupportedException("Not supported DatePickerDateFormat while getting client date format string.");
        }

        #endregion

        #region ViewState methods

        protected override void TrackViewState()
        {
            // Also starts tracking on the style and validation settings, creating them if needed,
            // so changes after this point are saved.
            base.TrackViewState();
            ((IStateManager)TextBoxStyle).TrackViewState();
            ((IStateManager)ValidationSettings).TrackViewState();
        }

        protected override object SaveViewState()
        {
            object baseState = base.SaveViewState();
            object styleState = ((IStateManager)TextBoxStyle).SaveViewState();
            object validationState = ((IStateManager)ValidationSettings).SaveViewState();
    
            // Slot order is base, style, validation, and LoadViewState reads them in that same
            // order.
            return new Triplet(baseState, styleState, validationState);
        }

        protected override void LoadViewState(object savedState)
        {
            // With no saved state, only the base receives null, and the style and validation
            // settings keep their current values.
            if (savedState == null)
            {
                base.LoadViewState(null);
                return;
            }

            Triplet t = (Triplet)savedState;

            base.LoadViewState(t.First);
            ((IStateManager)TextBoxStyle).LoadViewState(t.Second);
            ((IStateManager)ValidationSettings).LoadViewState(t.Third);
        }
        #endregion
    }
}
