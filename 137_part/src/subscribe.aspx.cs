/*
 * Shows the subscribe page, or its update form when the query value "upd" is "1". Page_Load shows
 * the "m" message, OnPreRender sets the upgrade text and section visibility, and Render loads the
 * page content just before output.
 */
using System;
using System.Web;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using System.Web.UI.HtmlControls;
using UserControls;

public partial class Subscribe : BasePage
{
    protected bool IsUpdate
    {
        get { return (Request.QueryString["upd"] == "1"); }
    }

    protected bool UpdateNotRequired
    {
        get { return (Request.QueryString["notreq"] == "1"); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Encoding after decoding makes the query text display as plain text, not markup.
        InlineMessage1.Text = HttpUtility.HtmlEncode(URLs.DecodeURLSafe(Request.QueryString["m"]));
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        litUpgrade.Text = UpdateNotRequired ? Resources.CommonStrings.Upgrade : TH.Translate(this,"Text_UpgradeNeeded");

        // Example: upd=1 without notreq=1 shows the limitation block.
        divLimitation.Visible = IsUpdate && !UpdateNotRequired;
        phUpgrade.Visible = IsUpdate;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        litContent.Text = IsUpdate ? SubscriptionsRuntimeManager.Instance.GetUpdatePageContent(SiteHelperObject.SiteObject) : SubscriptionsRuntimeManager.Instance.GetSubscribePageContent();

        base.Render(writer);
    }

    /// <summary>
    /// Any request may view this page.
    /// </summary>
    protected override bool IsCurrentRequestAuthorized()
    {
        return true;
    }
}
