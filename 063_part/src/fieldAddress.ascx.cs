/*
 * A form field that collects a postal address in five text boxes and a country dropdown, and turns
 * the entered values into one labelled text block. FillControlsFromInstance first calls
 * ClearControl, then applies the field's default country, hint and required flag. OnPreRender
 * disables the panel and its validators when the field is disabled. GetSelectedValue builds the
 * submitted text from whichever parts are filled in.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls;
using MediaLibrarianCore;

    public class Controls_Form_FormFields_fieldAddress : FormFieldBoundUserControl
    {
        protected TextBoxPlus txtAddress1;
        protected RequiredFieldValidator rfvAddress1;
        protected TextBoxPlus txtAddress2;
        protected TextBoxPlus txtCity;
        protected RequiredFieldValidator rfvCity;
        protected TextBoxPlus txtState;
        protected RequiredFieldValidator rfvState;
        protected TextBoxPlus txtZip;
        protected RequiredFieldValidator rfvZip;
        protected Controls_ddCountry ddCountry1;
        protected Panel panelAddress;

        protected ProfileCommon Profile
        {
            get
            {
                return (ProfileCommon)this.Context.Profile;
            }
        }

        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// When instance is null the method returns right after ClearControl, so no default, hint
        /// or required flag is applied.
        /// </summary>
        protected override void FillControlsFromInstance(FormField instance)
        {
            this.ClearControl();

            if (instance == null) return;

            // DefaultValues is used as the country dropdown's selected value, and only when it is
            // non-empty.
            if (!string.IsNullOrEmpty(instance.DefaultValues))
            {
                ddCountry1.SelectedValue= instance.DefaultValues;
            }

            panelAddress.ToolTip = instance.Hint;
            // One required flag drives the validators for four text boxes; the second address line
            // has no validator, so it is always optional.
            rfvAddress1.Visible = instance.IsRequired;
            rfvCity.Visible = instance.IsRequired;
            rfvState.Visible = instance.IsRequired;
            rfvZip.Visible = instance.IsRequired;
            ddCountry1.IsRequired = instance.IsRequired;
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The panel's enabled state follows Disabled on every render, but validators are only
            // hidden here when the field is disabled.
            panelAddress.Enabled = !this.Disabled;
            if (this.Disabled)
            {
                this.DisableValidators(panelAddress);
                // Inside this branch the expression is always false, so the country validator is
                // hidden along with the panel's validators.
                ddCountry1.ValidatorControl.Visible = !this.Disabled;
            }
        }

        public override string GetSelectedValue()
        {
            // Each non-empty part adds a newline, its translated label, a space and the value, so
            // the result begins with a newline; with only the city "Oslo" filled in, the result is
            // NewLine + label + " Oslo". Empty parts are skipped, and the country part uses the
            // dropdown's SelectedValue.
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(txtAddress1.Text))
            {
                sb.AppendFormat("{0}{1} {2}", Environment.NewLine, TH.Translate(this, "Text_Address1"), txtAddress1.Text);
            }
            if (!String.IsNullOrEmpty(txtAddress2.Text))
            {
                sb.AppendFormat("{0}{1} {2}", Environment.NewLine, TH.Translate(this, "Text_Address2"), txtAddress2.Text);
            }
            if (!String.IsNullOrEmpty(txtCity.Text))
            {
                sb.AppendFormat("{0}{1} {2}", Environment.NewLine, TH.Translate(this, "Text_City"), txtCity.Text);
            }
            if (!String.IsNullOrEmpty(txtState.Text))
            {
                sb.AppendFormat("{0}{1} {2}", Environment.NewLine, TH.Translate(this, "Text_State"), txtState.Text);
            }
            if (!String.IsNullOrEmpty(txtZip.Text))
            {
                sb.AppendFormat("{0}{1} {2}", Environment.NewLine, TH.Translate(this, "Text_ZipCode"), txtZip.Text);
            }
            if (!string.IsNullOrEmpty(ddCountry1.SelectedValue))
            {
                sb.AppendFormat("{0}{1} {2}", Environment.NewLine, TH.Translate(this, "Text_Country"), ddCountry1.SelectedValue);
            }

            return sb.ToString();
        }

        public override bool DisplaysDefaultValuesInHtml
        {
            get
            {
                return false;
            }
        }

    }
