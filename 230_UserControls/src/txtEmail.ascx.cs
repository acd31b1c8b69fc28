/*
 * Wraps an e-mail text box together with a required-field validator and a regular-expression
 * validator, so a page can drop in one control. Outer code reads and writes the entered address
 * through Text, and ValidationProperty("Text") lets page-level validators target that value. The
 * ValidationGroup setter keeps all three inner controls in one group.
 */
namespace UserControls
{
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    [ValidationProperty("Text")]
    public partial class Controls_txtEmail : UserControl
    {
        protected RequiredFieldValidator rfvEmail;

        protected RegularExpressionValidator revEmail;
        
        protected ProfileCommon Profile {
            get {
                return ((ProfileCommon)(this.Context.Profile));
            }
        }
        
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Content visibility makes the designer serialize the inner text box's own properties
        /// instead of a reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextBox TextBoxControl
        {
            get
            {
                return this.txtEmail;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RequiredFieldValidator RequiredFieldValidatorControl
        {
            get
            {
                return this.rfvEmail;
            }
        }
        
        public string Text
        {
            get
            {
                return this.txtEmail.Text;
            }
            set
            {
                this.txtEmail.Text = value;
            }
        }

        protected void revEmail_Init(object sender, EventArgs e)
        {
            // Sets the regular expression for the e-mail input control.
            revEmail.ValidationExpression = "^\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*$";
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The getter reads only rfvEmail, so its result matches the other two controls only when
        /// the group is set through this setter.
        /// </summary>
        public string ValidationGroup
        {
            set
            {
                this.revEmail.ValidationGroup = value;
                this.rfvEmail.ValidationGroup = value;
                this.txtEmail.ValidationGroup = value;
            }
            get
            {
                return rfvEmail.ValidationGroup;
            }
        }


        /// <summary>
        /// Returns the validator of this control
        /// </summary>
        public BaseValidator Validator
        {
            // This returns the required-field validator only, not revEmail.
            get
            {
                return this.rfvEmail;
            }
        }

    }
}
