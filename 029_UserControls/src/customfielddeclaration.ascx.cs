using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.Xml;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore;
namespace UserControls { 
    public class CustomFieldDeclaration : System.Web.UI.UserControl, IClearableControl {
        
        protected global::zalnoRo.WebControls.TextBoxPlus txtName;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvName;
        
        protected global::System.Web.UI.WebControls.RadioButtonList rblIsMultipleSelect;
        
        protected global::zalnoRo.WebControls.TextBoxPlus txtDefaultValues;
        
        protected global::System.Web.UI.WebControls.CustomValidator cvDefaultValues;
        
        protected global::System.Web.UI.WebControls.Label labDateInfo;
        
        protected global::Root_Setup_Controls_ddCompareOperator ddCompareOperator1;

        /// <summary>
        /// Strongly typed <c>Profile</c> class.
        /// </summary>
        protected new ProfileCommon Profile
        {
			get
			{ 
				return (ProfileCommon)base.Context.Profile;
			}
		}

        protected new ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)base.Context.ApplicationInstance;
            }
        }

        private ClassifiedCustomField _currentClassifiedCustomField;
        /// <summary>
        /// Returns the current instance or creates and returns new instance if not exists.
        /// </summary>
        /// <returns><c>MediaLibrarianCore.ClassifiedCustomField</c> instance</returns>
        protected ClassifiedCustomField GetClassifiedCustomField()
        {
			if (_currentClassifiedCustomField == null)
			{
                _currentClassifiedCustomField = new ClassifiedCustomField();
			}
			return _currentClassifiedCustomField;
		}

        ///<summary>
        /// Instance of data source object.
        /// </summary>
        public MediaLibrarianCore.ClassifiedCustomField DataSource { get; set; }

        /// <summary>
        /// Defaults to true when nothing is stored in ViewState.
        /// </summary>
        public bool Enabled
        {
            get
            {
                object isEnabledObj = ViewState["Enabled"];
                if (isEnabledObj != null) return (bool)isEnabledObj;
                return true;
            }
            set
            {
                ViewState["Enabled"] = value;
            }
        }

        public MediaLibrarianCore.CustomField FieldType
        {
            get
            {
                // Defaults to Text when nothing is stored; Text values get no format check.
                object fieldTypeObj = ViewState["FieldType"];
                if (fieldTypeObj != null) return (MediaLibrarianCore.CustomField)fieldTypeObj;
                return MediaLibrarianCore.CustomField.Text;
            }
            set
            {
                ViewState["FieldType"] = value;
            }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);

            FillControlsFromInstance(DataSource);
        }

        /// <summary>
        /// Returns the <c>MediaLibrarianCore.ClassifiedCustomField</c> instance of the fields on the user control.
        /// </summary>
        /// <returns><c>MediaLibrarianCore.ClassifiedCustomField</c> instance of the fields</returns>
        public MediaLibrarianCore.ClassifiedCustomField GetDataObject()
        {
            // The same cached instance is returned on every call within a request and is refilled
            // from the controls each time.
            MediaLibrarianCore.ClassifiedCustomField _classifiedCustomField = GetClassifiedCustomField();
            FillInstanceFromControls(ref _classifiedCustomField);

            return _classifiedCustomField;
        }

        public string GetXml(bool removeXmlDeclaration)
        {
            var obj = this.GetDataObject();

            var settings = new XmlWriterSettings();
            settings.Indent = true;

            if (removeXmlDeclaration)
            {
                settings.OmitXmlDeclaration = true;
            }

            // The StringWriter is read straight after Serialize. The XmlWriter is not flushed or
            // disposed first.
            var w = new StringWriter();
            var writer = XmlWriter.Create(w, settings);

            var serializer = new XmlSerializer(typeof(MediaLibrarianCore.ClassifiedCustomField));

            var ns = new XmlSerializerNamespaces();
            // An empty prefix and namespace mapping stops the serializer from writing the xsi and
            // xsd namespace declarations on the root element.
            ns.Add("", "");

            serializer.Serialize(writer, obj, ns);

            return w.ToString();
        }

        public string GetXml()
        {
            return GetXml(false);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            txtName.Enabled = Enabled;
            rfvName.Visible = Enabled;
            rblIsMultipleSelect.Enabled = Enabled;
            txtDefaultValues.Enabled = Enabled;
            ddCompareOperator1.DropDownListControl.Enabled = Enabled;

            // Runs after the Enabled assignments above, so in multiple mode the operator dropdown
            // stays disabled even when the control is enabled.
            shapeControls(rblIsMultipleSelect.SelectedIndex == 0);
        }

        /// <summary>
        /// Fill controls from instance. This method should clear controls first.
        /// </summary>
        /// <param name="classifiedCustomField">Instance to get values from</param>
        /// <remarks>
        /// Do not call <c>DataBind()</c> from this method, it's automatically called in <c>OnDataBinding()</c> override, so you must call <c>DataBind()</c> method to make this method call.
        /// </remarks>
        protected void FillControlsFromInstance(MediaLibrarianCore.ClassifiedCustomField classifiedCustomField)
        {
            // Clearing first means a null DataSource leaves the control blank rather than keeping
            // earlier values.
            ClearControl();

            if (classifiedCustomField == null) return;

            txtName.Text = classifiedCustomField.Name;
            // Index 0 of the radio list means multiple select and index 1 means single. The same
            // mapping is read back in FillInstanceFromControls and OnPreRender.
            rblIsMultipleSelect.SelectedIndex = classifiedCustomField.IsMultipleSelect ? 0 : 1;
            txtDefaultValues.Text = TextHelper.JoinString(classifiedCustomField.DefaultValuesArray, "\r\n");
            ddCompareOperator1.SelectedValue = classifiedCustomField.Comparison;
            // FieldType is kept in ViewState, so validation and XML export still know the type on
            // later postbacks without binding again.
            FieldType = classifiedCustomField.Field;
        }

        /// <summary>
        /// Fill instance with values from controls.
        /// </summary>
        /// <param name="classifiedCustomField">Instance to fill with values</param>
        protected void FillInstanceFromControls(ref MediaLibrarianCore.ClassifiedCustomField classifiedCustomField)
        {
            classifiedCustomField.Name = txtName.Text;
            classifiedCustomField.IsMultipleSelect = rblIsMultipleSelect.SelectedIndex == 0;
            // Lines typed one per row are stored joined with ";", e.g. "a\r\nb" becomes "a;b". A
            // value that itself contains ";" can no longer be told apart from two values.
            classifiedCustomField.DefaultValues = TextHelper.JoinString(TextHelper.SplitString(txtDefaultValues.Text, "\r\n"), ";");
            classifiedCustomField.Comparison = ddCompareOperator1.SelectedValue;
            classifiedCustomField.Field = FieldType;
        }
        /// <summary>
        /// Hide or show controls according of the value selected
        /// </summary>
        /// <param name="multipleValues"></param>
        private void shapeControls(bool multipleValues)
        {
            if (multipleValues)
            {
                txtDefaultValues.TextMode = TextBoxMode.MultiLine;
                txtDefaultValues.Rows = 3;
                // Multiple select forces the operator to Like, the only one the field control
                // accepts for several values stored joined by ";".
                ddCompareOperator1.SelectedValue = CompareOperator.Like;
                //Disable dropdown due to multiple select
                ddCompareOperator1.DropDownListControl.Enabled = false;
            }
            else
            {
                //Enable dropdown back
                ddCompareOperator1.DropDownListControl.Enabled = Enabled;
            }
            // The date hint is shown only for the two date field types, matching the types that
            // checkDefaultValues validates as dates.
            labDateInfo.Visible = FieldType == CustomField.DateTime || FieldType == CustomField.DateTimeWithTime;
        }

        #region Mandatory methods
        /// <summary>
        /// Determines whether contains any data
        /// </summary>
        /// <returns>true - contains any data (textboxes are not empty, items added to list etc...); otherwise false.</returns>
        public bool HasData
        {
            get
            {
                // Only the name counts as data; default values alone do not make HasData true.
                return !String.IsNullOrEmpty(txtName.Text);
            }
        }
        /// <summary>
        /// Clears this instance (clear all controls, reset viewstate, etc...)
        /// </summary>
        public void ClearControl()
        {
            txtName.Text = String.Empty;
            // Clearing resets the radio list to multiple select, index 0.
            rblIsMultipleSelect.SelectedIndex = 0;
            txtDefaultValues.Text = String.Empty;
            ddCompareOperator1.ClearControl();
        }
        #endregion

        protected void cvDefaultValues_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Validation uses the same newline split as FillInstanceFromControls, so the values
            // checked are the values that get stored.
            args.IsValid = checkDefaultValues(TextHelper.SplitString(txtDefaultValues.Text, "\r\n"));
        }

        private bool checkDefaultValues(string[] defaultValues)
        {
            // An empty default list is always valid, whatever the field type.
            if (defaultValues == null || defaultValues.Length == 0) return true;
            
            if (FieldType == CustomField.DateTime || FieldType == CustomField.DateTimeWithTime)
            {
                //Check if answer is a valid date or a date tag
                return defaultValues.All(s => isValidDate(s));
            }

            if (FieldType == CustomField.SingleIntegerValue || FieldType == CustomField.MultipleIntegerValue)
            {
                int integer;
                // Each line must fit Int32; blank lines or values with surrounding spaces may be
                // rejected.
                return defaultValues.All(s => Int32.TryParse(s, out integer));
            }

            return true;
        }

        private bool isValidDate(string text)
        {
            if (String.IsNullOrEmpty(text)) return false;
            
            var result = DateTime.Now;
            // TryParse overwrites result, so its initial value is never used; parsing follows the
            // current thread culture.
            var x = DateTime.TryParse(text, out result);
            
            // A value is accepted when it parses as a date or contains a %NOW% or %ADD_DAYS:n%
            // tag, case-insensitive and with spaces allowed inside the percent signs, e.g. "%
            // add_days : 7 %". The regexes are not anchored, so any text containing a tag passes.
            var now = System.Text.RegularExpressions.Regex.IsMatch(text, @"%\s*NOW\s*%", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var add = System.Text.RegularExpressions.Regex.IsMatch(text, @"%\s*ADD_DAYS\s*:\s*(\d+)\s*%", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            return x || now || add ;
        }

    }
}
