/*
 * A web user control that shows one classified custom field as a single input: a text box, a date
 * picker, a drop-down list or a check box list. Binding runs FillControlsFromInstance, which
 * clears the inputs, sets the label and calls ShapeControls to fill the lists and pick which input
 * is visible. Default values may hold %NOW% and %ADD_DAYS:N% tokens, which are turned into dates.
 * The getters read whichever input is visible. The SetValue overloads write into several inputs at
 * once and need a positive DataKey first.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;
using zalnoRo.WebControls;

namespace UserControls
{
    public partial class Controls_Classifieds_CustomField : InstanceBoundUserControl<ClassifiedCustomField, int>, IClearableControl
    {
        #region private members

        /// <summary>
        /// Upper limit on the string form of the value. GetValueAsString throws above 512
        /// characters, which can happen when many check box values are joined.
        /// </summary>
        public const int CHAR_FIELD_LENGTH = 512;

        #endregion private members

        #region public members

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// A DataKey of zero or below counts as unbound. GetDataObject and EnsureDataBind both
        /// depend on this test.
        /// </summary>
        public bool IsDataKeyEmpty
        {
            get { return (this.DataKey <= 0); }
        }

        /// <summary>
        /// Returns bound entity or queries its instance if not bound
        /// </summary>
        public virtual ClassifiedCustomField GetDataObject()
        {
            // A bound DataSource is returned as is; ValidateObject only runs on the cache lookup
            // path below.
            if (this.DataSource != null)
            {
                return this.DataSource;
            }
            else
            {
                ClassifiedCustomField instance = null;
                if (!this.IsDataKeyEmpty)
                {
                    // The integer key is cast to CustomField to query the cached field
                    // definitions.
                    instance = ClassifiedsRuntimeManager.Instance.CustomFieldManager.RetrieveCached((CustomField)this.DataKey);
                }

                // Reached with null when the key is empty or the cache has no entry for it.
                if (instance == null)
                {
                    throw new NotSupportedException("Could not determine ClassifiedCustomField neither from DataSource nor from DataKey. This is not supported. Please data bind the control first to valid ClassifiedCustomField object.");
                }
                else
                {
                    ValidateObject(instance);
                    return instance;
                }
            }

        }

        protected virtual void ValidateObject(ClassifiedCustomField instance)
        {
            // Multiple-select fields must use the Like comparison; any other operator is rejected
            // here.
            if (instance.IsMultipleSelect && instance.Comparison != CompareOperator.Like)
            {
                throw new NotSupportedException(String.Format("Only 'Like' comparison operator is supported for 'IsMultipleSelect=\"true\"' classified custom fields. Invalid field found: '{0}'", instance.Name));
            }
        }

        /// <summary>
        /// Returns the value of control as string (stored in its corresponding TextBox regardless of the control type)
        /// </summary>
        /// <returns></returns>
        public string GetValueAsString()
        {
            string result = this.getValueAsStringInternal();
            // Null and empty values skip the length check; only non-empty text longer than
            // CHAR_FIELD_LENGTH throws.
            if (!string.IsNullOrEmpty(result) && result.Length > CHAR_FIELD_LENGTH)
            {
                throw new InvalidOperationException(string.Format("The length of string-based value of ClassifiedCustomField can not exceed '{0}' characters", CHAR_FIELD_LENGTH));
            }

            return result;
        }

        private string getValueAsStringInternal()
        {
            // The checks run in this order and the first visible input wins. ShapeControls
            // normally leaves only one input visible.
            if (this.TextBox1.Visible)
            {
                return this.TextBox1.Text;
            }
            else if (this.DropDownList1.Visible)
            {
                return this.DropDownList1.SelectedValue;
            }
            else if (this.CheckBoxList1.Visible)
            {
                List<string> result = new List<string>();
                foreach (ListItem item in CheckBoxList1.Items)
                {
                    if (item.Selected) result.Add(item.Value);
                }
                // Checked values are joined with ';', so checking A and C gives "A;C", and
                // checking nothing gives an empty string.
                return string.Join(";", result.ToArray());
            }
            else if (this.DatePicker1.Visible)
            {
                // An empty picker gives an empty string; otherwise the date is formatted with the
                // current culture's short date pattern.
                return this.DatePicker1.SelectedDate == null ? string.Empty : this.DatePicker1.SelectedDate.Value.ToShortDateString();
            }
            else
            {
                // No visible input gives null, which GetValueAsString passes through.
                return null;
            }
        }

        /// <summary>
        /// Returns the value of control as integer (or number)
        /// </summary>
        /// <returns></returns>
        public Nullable<int> GetValueAsInteger()
        {
            // Only the text box or the drop-down is read; check boxes and the date picker yield
            // null. Text that is not an integer, such as "12a", also gives null.
            string value = this.TextBox1.Visible ? this.TextBox1.Text : (this.DropDownList1.Visible ? this.DropDownList1.SelectedValue : null);
            if (!string.IsNullOrEmpty(value))
            {
                int number;
                bool convertedSuccessfully = int.TryParse(value, out number);
                return convertedSuccessfully ? number : (Nullable<int>)null;
            }
            else
            {
                return (Nullable<int>)null;
            }
        }

        /// <summary>
        /// Returns the value of control as DateTime
        /// </summary>
        /// <returns></returns>
        public Nullable<DateTime> GetValueAsDateTime()
        {
            // The date picker takes precedence. Otherwise the text box or drop-down value is
            // parsed with the current culture.
            if (this.DatePicker1.Visible)
            {
                return this.DatePicker1.SelectedDate;
            }
            else
            {
                string value = this.TextBox1.Visible ? this.TextBox1.Text : (this.DropDownList1.Visible ? this.DropDownList1.SelectedValue : null);
                if (!string.IsNullOrEmpty(value))
                {
                    DateTime number;
                    bool convertedSuccessfully = DateTime.TryParse(value, out number);
                    return convertedSuccessfully ? number : (Nullable<DateTime>)null;
                }
                else
                {
                    return (Nullable<DateTime>)null;
                }
            }
        }

        /// <summary>
        /// Sets the string object (regardless whether it is string or number) in the sub controls
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(string value)
        {
            // The value is written into every input, so whichever one ShapeControls made visible
            // shows it.
            this.EnsureDataBind();
            this.TextBox1.Text = value;
            // FindByValue gives null for an unknown value, so IndexOf returns -1, which leaves no
            // item selected.
            this.DropDownList1.SelectedIndex = DropDownList1.Items.IndexOf(DropDownList1.Items.FindByValue(value));
            string[] values = TextHelper.SplitString(value, ";");
            // If the split yields nothing, the check box states are left unchanged.
            if (values != null && values.Length > 0)
            {
                foreach (ListItem check in this.CheckBoxList1.Items)
                {
                    // Each box is checked only if its trimmed value is in the list: "A;C" checks A
                    // and C and unchecks B.
                    check.Selected = (Array.IndexOf(values, check.Value.Trim()) >= 0);
                }
            }
            DateTime dt;
            // Text that does not parse as a date clears the picker.
            this.DatePicker1.SelectedDate = DateTime.TryParse(value, out dt) ? dt : (Nullable<DateTime>)null; 
        }

        /// <summary>
        /// Sets the numeric object (integer) in the control
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(Nullable<int> value)
        {
            this.EnsureDataBind();
            this.TextBox1.Text = (value == null ? string.Empty : value.Value.ToString());
            // This overload leaves the check boxes and date picker untouched.
            this.DropDownList1.ClearSelection();
            if (value != null)
            {
                this.DropDownList1.SelectedIndex = DropDownList1.Items.IndexOf(DropDownList1.Items.FindByValue(value.Value.ToString()));
            }
        }

        /// <summary>
        /// Sets the date object into the control
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(Nullable<DateTime> value)
        {
            this.EnsureDataBind();
            this.DatePicker1.SelectedDate = value;
            // The text box and drop-down receive the short date form, so a list entry matches only
            // if it was stored in that same format.
            this.TextBox1.Text = (value == null ? string.Empty : value.Value.ToShortDateString());
            this.DropDownList1.ClearSelection();
            if (value != null)
            {
                this.DropDownList1.SelectedIndex = DropDownList1.Items.IndexOf(DropDownList1.Items.FindByValue(value.Value.ToShortDateString()));
            }
        }

        /// <summary>
        /// Ensures that this control is data bound
        /// </summary>
        protected void EnsureDataBind()
        {
            // Only DataKey is checked, so a control bound through DataSource alone with no
            // positive key still throws here.
            if (this.IsDataKeyEmpty)
            {
                throw new InvalidOperationException("Can not set values on ClassifiedCustomField control that hasn't been bound (=shaped) yet");
            }
        }

        /// <summary>
        /// Customizes sub controls depending on the sub-control's definition (uses Instance properties)
        /// </summary>
        protected override void FillControlsFromInstance(ClassifiedCustomField instance)
        {
            // The inputs are cleared before the null check, so a null instance leaves an emptied
            // control with its label unchanged.
            this.ClearControl();
            if (instance == null) return;

            this.label1.InnerHtml = instance.Name;
            this.ShapeControls(instance);
        }

        protected virtual void ShapeControls(ClassifiedCustomField instance)
        {
            if (instance == null) throw new ArgumentNullException("instance");

            //field that uses 'DefaultValues' as text must use replaceVariable on that, as it may be as single default value
            string defaultValuesAsText = this.replaceVariable(instance.DefaultValues);

            //use raw value in textbox
            this.TextBox1.Text = instance.DefaultValues;
            // Integer fields get a narrow six-column text box.
            if (instance.IsIntegerType)
            {
                this.TextBox1.Columns = 6;
            }

            DateTime dt;
            // The date default comes from the resolved text, so "%ADD_DAYS:7%" preselects the date
            // one week from today.
            if (DateTime.TryParse(defaultValuesAsText, out dt))
                this.DatePicker1.SelectedDate = dt;
            else
                this.DatePicker1.SelectedDate = null;

            //performs variable replacement on default values array (used in dropdowns and checkboxes)
            string[] defaultValuesArray = this.replaceVariables(instance.DefaultValuesArray);
            // replaceVariables overwrites the elements of the array it receives and returns that
            // same array.
            this.DropDownList1.DataSource = defaultValuesArray;
            this.DropDownList1.DataBind();
            // An empty-valued prompt at index 0 makes "no choice" read back as an empty string,
            // which GetValueAsInteger turns into null.
            this.DropDownList1.Items.Insert(0, new ListItem(TH.Translate(this, "Text_Select"), ""));
            this.CheckBoxList1.DataSource = defaultValuesArray;
            this.CheckBoxList1.DataBind();
            // A list is used only when there is more than one default value. A single default
            // stays as the text box or date picker default.
            bool hasMultipleChoices = (
                instance.DefaultValuesArray != null &&
                instance.DefaultValuesArray.Length > 1);
            CustomField field = instance.Field;
            // Multiple choices select the drop-down or the check boxes; otherwise the field type
            // selects the text box or the date picker.
            this.TextBox1.Visible = (!hasMultipleChoices && (instance.IsStringType || instance.IsIntegerType));
            this.DatePicker1.Visible = (!hasMultipleChoices && instance.IsDateTimeType);
            this.DropDownList1.Visible = (hasMultipleChoices && !instance.IsMultipleSelect);
            this.CheckBoxList1.Visible = (hasMultipleChoices && instance.IsMultipleSelect);
            // The integer validator is active only when the text box is shown for an integer
            // field.
            this.IntegerCompareValidator1.Visible = this.TextBox1.Visible && instance.IsIntegerType;
        }

        private string[] replaceVariables(string[] defaultValuesArray)
        {
            // Null or empty arrays are returned unchanged.
            if (defaultValuesArray == null || defaultValuesArray.Length == 0)
            {
                return defaultValuesArray;
            }

            for (int i = 0; i < defaultValuesArray.Length; i++)
            {
                defaultValuesArray[i] = replaceVariable(defaultValuesArray[i]);
            }

            return defaultValuesArray;
        }

        /// <summary>
        /// Performs solving and replacing various variables given as percent-quoted string. Now supported:
        /// %now% which is replaced with todays date (ToShortDateString method),
        /// %ADD_DAYS:X% where X is any number - adds X days to current date 
        /// </summary>
        private string replaceVariable(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            //now
            text = Regex.Replace(text, @"%\s*NOW\s*%", DateTime.Now.ToShortDateString(), RegexOptions.IgnoreCase);

            //add days
            Regex rgxAddDays = new Regex(@"%\s*ADD_DAYS\s*:\s*(\d+)\s*%", RegexOptions.IgnoreCase);
            // Each token found in the text is checked in turn. A token with zero days is never
            // replaced, because the check below requires more than zero.
            foreach (Match m in rgxAddDays.Matches(text))
            {
                int addDays;
                // TryParse gives 0 for digit runs too large for an int, so such a token is left
                // unresolved.
                int.TryParse(m.Groups[1].Value, out addDays);
                if (addDays > 0)
                {
                    // Regex.Replace substitutes every ADD_DAYS token still in the text with this
                    // match's date, not just the current match.
                    text = rgxAddDays.Replace(text, DateTime.Now.AddDays(addDays).ToShortDateString());
                }
            }

            return text;
        }

        #endregion public members



        # region IClearableControl

        /// <summary>
        /// Resets the value in all four inputs; visibility and list items set by ShapeControls are
        /// kept.
        /// </summary>
        void IClearableControl.ClearControl()
        {
            this.TextBox1.Text = string.Empty;
            this.DropDownList1.ClearSelection();
            this.CheckBoxList1.ClearSelection();
            this.DatePicker1.SelectedDate = null;
        }

        #endregion
    }
}
