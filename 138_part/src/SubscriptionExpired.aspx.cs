/*
 * Serves the page shown for an expired subscription. It answers true to the base page's
 * authorization check, fills the feedback mailto link on load, and before rendering registers a
 * script that opens the send-message window at a contact page URL carrying an encrypted flag and
 * the site name.
 */
using System;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using PrinoRen.Cryptography;

public partial class SubscriptionExpired : BasePage
{
    #region Properties

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax) Context.ApplicationInstance; }
    }

    #endregion
    
    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        DataBind();
        // The translated subject becomes part of the format string, so the site name fills any {1}
        // it contains.
        hlFeedback.NavigateUrl = string.Format(@"mailto:{0}?subject=" + 
            TH.Translate(this, "Text_QuestionAboutSite"),
            ConfigHelper.FeedbackEmail, SiteHelperObject.SiteName);
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        registerJavaScript();
    }

    #endregion

    #region Methods

    protected override bool IsCurrentRequestAuthorized()
    {
        return true;
    }

    private void registerJavaScript()
    {
        // Doubled braces escape the JavaScript body for string.Format; {0} is the window's client
        // ID and {1} the resolved contact URL.
        string script = string.Format(
        @"function OpenSendMessageWindow(siteName) {{
            var wnd = $find('{0}');
            if (!wnd) return;
            var url = '{1}' + '&sn=' + siteName;
            wnd.setUrl(url);
            wnd.Show();
            return false;
        }}", wndSendMessage.ClientID, ResolveUrl(string.Format("~/ContentPages/ContactOwner.aspx?arl={0}", new Symmetric().EncryptURLSafe(bool.TrueString))));
        // The fixed key with the page type lets only one block under this key register per
        // request.
        ScriptManager.RegisterClientScriptBlock(this, GetType(), "OpenSendMessageWindow", script, true);
    }

    #endregion
}
