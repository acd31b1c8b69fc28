/*
 * Builds the HTML for a PayPal payment button and hands it to subscribers through the Insert
 * event. The first tab builds the button from form fields: seller email, item name, price,
 * currency and image style. The second tab converts button code pasted from PayPal. OnInit puts
 * each tab's inputs in their own validation group and fills in defaults. GetPayPalCode chooses the
 * builder by the active tab, and btnInsert_OnClick raises Insert with the result. OnPreRender
 * registers browser script that picks button images the same way resolvePayPalImageButtonURL does
 * on the server.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls;
using System.Globalization;
using AjaxControlToolkit;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianWeb.CustomWebControls;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.PayPal;

public partial class Controls_Payments_PayPalButton : BaseUserControl
{
    protected HtmlAnchor btnPayment;
    protected TextBoxPlus txtItemName;
    protected RequiredFieldValidator rfvItemName;
    protected TextBoxPlus txtPrice;
    protected Controls_ddCurrency ddCurrency;
    protected RequiredFieldValidator rfvPrice;
    protected CompareValidator cbPrice;
    protected UserControls.Controls_txtEmail txtEmail;
    protected RadioButtonList rblType;
    protected FixedCheckBox cbCCImages;
    protected HtmlImage imgPayPalBtn;
    protected LinkButton btnInsert;
    protected TabPanel TabPanel1;
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected TextBoxPlus txtPayPalCode;
    protected RequiredFieldValidator rfvPayPalCode;
    protected LinkButton btnInsertCode;
    protected TabPanel TabPanel2;
    protected TabContainer TabContainer1;
    protected Panel panelPaymentOptions;
    protected PopupControlExtender popupPaymentOptions;

    protected new ProfileCommon Profile {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    #region Events

    /// <summary>
    /// The key is static, so all instances share it, but the handlers are kept in each instance's
    /// own Events list.
    /// </summary>
    private static readonly Object _insertEventKey = new Object();

    public event EventHandler<DataObjectArgs<string>> Insert {
        add { Events.AddHandler(_insertEventKey, value); }
        remove { Events.RemoveHandler(_insertEventKey, value); }
    }

    /// <summary>
    /// Looks up the handlers stored under the shared key; with no subscriber nothing happens.
    /// </summary>
    protected virtual void OnInsert(DataObjectArgs<string> args) {
        EventHandler<DataObjectArgs<string>> handler =
            Events[_insertEventKey] as EventHandler<DataObjectArgs<string>>;
        if (handler != null) handler(this, args);
    }
    #endregion

    /// <summary>
    /// Group names include the instance hash code, so two instances with different hash codes keep
    /// separate groups; a hash of 1234 gives "1234_ValidationGroup1".
    /// </summary>
    public string ValidationGroup1 { get { return String.Format("{0}_ValidationGroup1", GetHashCode()); } }
    public string ValidationGroup2 { get { return String.Format("{0}_ValidationGroup2", GetHashCode()); } }

    /// <summary>
    /// Tab 0 builds a link button from the form fields, and tab 1 converts pasted code. Any other
    /// index returns an empty string.
    /// </summary>
    public string GetPayPalCode()
    {
        if (TabContainer1.ActiveTabIndex == 0)
        {
            return buildHttpGetButtonCode();
        }
        else if (TabContainer1.ActiveTabIndex == 1)
        {
            bool parsingSucceeded;
            // The form client ID is passed in with the pasted text, and the out flag reports
            // whether the text could be parsed.
            string code =
                PayPalHelper.ConvertExistingButtonCodeSafe(
                    txtPayPalCode.Text, Page.Form.ClientID, out parsingSucceeded);

            if (!parsingSucceeded) {
                // Reopens the options popup so the user sees the error beside the pasted code; the
                // caller still gets an empty string.
                showPopup();
                InlineMessage1.Text = string.Concat(TH.Translate(this, "Text_InvalidPayPalCode"),
                                                    "<br/>", TH.Translate(this, "Text_PleaseCopyAndPasteCodeFromPayPal"));
                return String.Empty;
            }

            // Argument 1 is the class and argument 0 is the newline, so code X becomes <div
            // class="wrap-paypalButton">, newline, X, newline, </div>.
            return string.Format("<div class=\"{1}\">{0}{2}{0}</div>", Environment.NewLine, "wrap-paypalButton", code);
        }

        return String.Empty;
    }

    #region Events

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        
        // Group 1 holds the form tab's fields, validator and insert button, so validating it
        // ignores the paste tab.
        rfvPrice.ValidationGroup = ValidationGroup1;
        rfvItemName.ValidationGroup = ValidationGroup1;
        txtItemName.ValidationGroup = ValidationGroup1;
        txtPrice.ValidationGroup = ValidationGroup1;
        btnInsert.ValidationGroup = ValidationGroup1;
        txtEmail.ValidationGroup = ValidationGroup1;

        // Group 2 covers only the paste tab, so its required field doesn't block the form tab's
        // button.
        txtPayPalCode.ValidationGroup = ValidationGroup2;
        btnInsertCode.ValidationGroup = ValidationGroup2;
        rfvPayPalCode.ValidationGroup = ValidationGroup2;

        imgPayPalBtn.Src = ResolveUrl(Resources.ImagePaths.btn_buynow_LG);

        // The email is prefilled only for a signed-in user; otherwise the field keeps its value.
        var user = SecurityHelper.GetCurrentUser();

        if (user != null)
            txtEmail.Text = user.Email;

        ddCurrency.SelectedValue = ConfigHelper.DefaultCurrency;
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // jQuery is included before the image-resolving script is registered.
        ClientScriptHelper.RegisterJQueryInclude(this.Page);
        registerClientScripts();
    }

    protected override void Render(HtmlTextWriter writer)
    {
        base.Render(writer);
    }

    #endregion

    #region ButtonGeneration

    protected void btnInsert_OnClick(object sender, EventArgs e)
    {
        // The active tab decides the code, so subscribers may receive an empty string after a
        // failed conversion.
        var code = this.GetPayPalCode();
        OnInsert(new DataObjectArgs<string>(code));
    }

    /// <summary>
    /// The image is chosen by the card-image checkbox and by the radio list, where index 0 means
    /// buy now. The link points at the configured PayPal URL with the button parameters in its
    /// query string.
    /// </summary>
    private string buildHttpGetButtonCode()
    {
        var code = new StringBuilder();
    
        code.AppendFormat("<div class=\"{0}\">", "wrap-paypalButton");
        code.AppendFormat("<a href=\"{0}?{1}\">", 
            ConfigHelper.PayPal.RegularUrl, buildQueryStringButtonParams());
        code.AppendFormat("<img src=\"{0}\" border=\"0\" alt=\"{1}\">", 
            resolvePayPalImageButtonURL(cbCCImages.Checked, rblType.SelectedIndex == 0), 
            "PayPal");
        code.Append("</a>");
        code.Append("</div>");

        return code.ToString();
    }

    private string buildQueryStringButtonParams()
    {
        var code = new StringBuilder();

        // Each value is URL-encoded so characters such as & or spaces in the item name don't break
        // the query string.
        code.Append("cmd=_xclick");
        code.Append("&business=" + HttpUtility.UrlEncode(txtEmail.Text));
        code.Append("&item_name=" + HttpUtility.UrlEncode(txtItemName.Text));
        // Parsed with the current culture, so "12,50" is 12.5 under a culture with a comma decimal
        // separator. Text that doesn't parse throws here.
        decimal amount = decimal.Parse(txtPrice.Text, NumberFormatInfo.CurrentInfo);       
        code.Append("&amount=" + HttpUtility.UrlEncode(
            PayPalHelper.GetAmountRepresentation(amount)));
        code.Append("&currency_code=" + HttpUtility.UrlEncode(ddCurrency.SelectedValue.ToString()));
        // The lc parameter is sent only when the UI culture isn't set to auto; in the auto case
        // PayPal picks the language itself.
        if (!ConfigHelper.IsUICultureSettingAuto)
            code.Append("&lc=" + HttpUtility.UrlEncode(PayPalHelper.GetCurrentLanguage()));
        // no_shipping=1 is always sent.
        code.Append("&no_shipping=1");

        return code.ToString();
    }

    private string buildHttpPostButtonCode()
    {
        var code = new StringBuilder();

        code.AppendFormat("<div class=\"{0}\">", "wrap-paypalButton");
        code.AppendFormat("<input type=\"image\" src=\"{0}\" border=\"0\" name=\"submit\" alt=\"{1}\" onclick=\"{2}(this,'{3}','{4}','{5}')\"/>",
            resolvePayPalImageButtonURL(cbCCImages.Checked, rblType.SelectedIndex == 0),
            "PayPal - The safer, easier way to pay online!", "PayPalSubmit",
            "wrap-paypalButton", this.Page.Form.ClientID, ConfigHelper.PayPal.RegularUrl);
        code.Append("<input type=\"hidden\" name=\"cmd\" value=\"_xclick\"/>");
        code.AppendFormat("<input type=\"hidden\" name=\"business\" value=\"{0}\"/>", txtEmail.Text);
        code.AppendFormat("<input type=\"hidden\" name=\"item_name\" value=\"{0}\"/>",
                                 PayPalHelper.FilterName(txtItemName.Text));
        decimal amount = decimal.Parse(txtPrice.Text, NumberFormatInfo.CurrentInfo);
        code.AppendFormat("<input type=\"hidden\" name=\"amount\" value=\"{0}\"/>", 
            PayPalHelper.GetAmountRepresentation(amount));
        code.Append("<input type=\"hidden\" name=\"no_shipping\" value=\"1\"/>");
        code.AppendFormat("<input type=\"hidden\" name=\"currency_code\" value=\"{0}\"/>", ddCurrency.SelectedValue);
        if (!ConfigHelper.IsUICultureSettingAuto)
            code.AppendFormat("<input type=\"hidden\" name=\"lc\" value=\"{0}\">", PayPalHelper.GetCurrentLanguage());
        code.Append("</div>");

        return code.ToString();
    }

    #endregion

    #region Utilities

    private void showPopup()
    {
        // Doubled braces are literal braces for string.Format. add_load waits until client
        // components exist, so $find can locate the popup behavior by its client ID.
        string script = string.Format("Sys.Application.add_load(function() {{ $find('{0}').showPopup(); }});",
                                      popupPaymentOptions.ClientID);
        ScriptManager.RegisterStartupScript(this, GetType(), "ShowPopup", script, true);
    }

    private void registerClientScripts()
    {
        // The four URLs are resolved on the server and placed into a browser function with the
        // same branches as resolvePayPalImageButtonURL. Because of this, the browser picks the
        // same image the server would.
        string script = string.Format("function resolvePayPalImageURL(ccImages, isBuyNow) {{\r\n        if (ccImages) {{\r\n            if (isBuyNow) return '{0}';\r\n            else return '{1}';\r\n        }}\r\n        if (isBuyNow) return '{2}';\r\n        return '{3}';\r\n    }}",
            ResolveUrl(Resources.ImagePaths.btn_buynowCC_LG),
            ResolveUrl(Resources.ImagePaths.btn_paynowCC_LG),
            ResolveUrl(Resources.ImagePaths.btn_buynow_LG),
            ResolveUrl(Resources.ImagePaths.btn_paynow_LG)
            );
        // Registered under the fixed key "ResolvePayPalImage", so the block is emitted once per
        // page for this control type.
        ScriptManager.RegisterClientScriptBlock(this, GetType(), "ResolvePayPalImage", script, true);
    }

    /// <summary>
    /// Two flags choose one of four images. For example, true and false give the pay-now image with
    /// card logos, and false and true give the plain buy-now image.
    /// </summary>
    private string resolvePayPalImageButtonURL(bool addCCImages, bool isBuyNow)
    {
        if (addCCImages) {
            if (isBuyNow)
                return ResolveUrl(Resources.ImagePaths.btn_buynowCC_LG);
            else
                return ResolveUrl(Resources.ImagePaths.btn_paynowCC_LG);
        }
        else {
            if (isBuyNow)
                return ResolveUrl(Resources.ImagePaths.btn_buynow_LG);
            else
                return ResolveUrl(Resources.ImagePaths.btn_paynow_LG);
        }
    }
    #endregion
}
