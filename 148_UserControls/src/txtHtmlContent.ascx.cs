/*
 * Wraps an HTML editor text area as a user control whose Text property reads and writes the area's
 * value. Required-ness works by showing or hiding a custom validator that rejects empty text. A
 * PayPal button is shown at pre-render only when configuration and the EnablePayPalButton flag
 * both allow it, and any content it inserts is appended to the text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Moxiecode.TinyMCE.Web;
using MediaLibrarianCore.Helpers;

namespace UserControls
{
    [ValidationProperty("Text")]
    [ControlValueProperty("Text")]
    public class txtHtmlContent : HtmlEditorUserControl, IClearableControl
    {
        protected Controls_Payments_PayPalButton PayPalButton1;
        protected TextArea txtArea;
        protected CustomValidator cvBody;

        protected ProfileCommon Profile => (ProfileCommon)Context.Profile;

        protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

        public bool EnablePayPalButton { get; set; }

        public bool IsRequired
        {
            // A hidden validator is skipped during validation, so setting this false lets empty
            // text pass.
            get { return cvBody.Visible; }
            set { cvBody.Visible = value; }
        }

        public string Text
        {
            get { return txtArea.Value; }
            set { txtArea.Value = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Both switches must be true, so EnablePayPalButton has to be set before pre-render to
            // take effect.
            PayPalButton1.Visible = ConfigHelper.PayPal.SupportHtmlEditors && EnablePayPalButton;
        }

        public void ClearControl()
        {
            txtArea.Value = string.Empty;
        }

        protected override TextArea TextAreaControl
        {
            get { return txtArea; }
        }

        protected override bool LinkCssFiles { get { return true; } }

        protected void cvBody_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Only null or empty text fails, so whitespace-only text counts as present.
            args.IsValid = !string.IsNullOrEmpty(txtArea.Value);
        }

        protected void PayPalButton1_Insert(object sender, DataObjectArgs<string> e)
        {
            // Inserted content goes after the existing text.
            txtArea.Value += e.DataObject;
        }
    }
}
