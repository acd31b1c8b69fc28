/*
 * Wraps a TinyMCE text area as a reusable HTML editor whose contents are exposed as Text, with an
 * optional required check and an optional PayPal button that appends its output to the editor.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore.Helpers;
using Moxiecode.TinyMCE.Web;


[ValidationProperty("Text")]
[ControlValueProperty("Text")]
public class Controls_txtHtml : HtmlEditorUserControlForSite, IClearableControl
{
    protected Controls_Payments_PayPalButton PayPalButton1;
    protected TextArea txtArea;
    protected CustomValidator cvBody;

    protected new ProfileCommon Profile => (ProfileCommon)Context.Profile;

    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    public bool EnablePayPalButton { get; set; }



    /// <summary>
    /// Being required is just the validator's visibility, since a hidden validator is skipped
    /// during page validation.
    /// </summary>
    public bool IsRequired
    {
        get { return cvBody.Visible; }
        set { cvBody.Visible = value; }
    }

    public string Text
    {
        get { return txtArea.Value; }
        set { txtArea.Value = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public TextArea TextAreaPublicControl => txtArea;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Decided at prerender, so flags changed during postback event handling still count; the
        // button shows only when the site setting, the page flag and the subscription all allow
        // it.
        PayPalButton1.Visible = ConfigHelper.PayPal.SupportHtmlEditors && EnablePayPalButton && SubscriptionIncludesPayPal;
    }

    public void ClearControl()
    {
        txtArea.Value = String.Empty;
    }

    protected void cvBody_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Only null or empty fails, so whitespace-only markup passes.
        args.IsValid = !String.IsNullOrEmpty(txtArea.Value);
    }

    protected void PayPalButton1_Insert(object sender, DataObjectArgs<string> e)
    {
        // Appended at the end with no separator.
        txtArea.Value += e.DataObject;
    }

    protected override TextArea TextAreaControl => txtArea;

    protected override bool LinkCssFiles => true;
}
