/*
 * On page load, points the unsubscribe image link at PayPal's subscription lookup for the
 * configured business account, using the sandbox or live URL and the current language.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.PayPal;
using Resources;

public partial class Controls_Subscriptions_btnUnsubscribe : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The sandbox flag picks which PayPal base URL the link targets.
        var uri =  ConfigHelper.PayPal.UseSandbox ? ConfigHelper.PayPal.SandboxUrl : ConfigHelper.PayPal.RegularUrl;
        imgUnsubscribe.ImageUrl = ResolveUrl(ImagePaths.btn_unsubscribe_LG);
        // The business email is URL-encoded because it goes into the query string as the alias
        // value.
        imgUnsubscribe.NavigateUrl = string.Format("{0}?cmd=_subscr-find&alias={1}&lc={2}", uri, Server.UrlEncode(ConfigHelper.PayPal.BusinessEmail), PayPalHelper.GetCurrentLanguage());
    }
}
