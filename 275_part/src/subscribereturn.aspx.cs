/*
 * Fills a literal with subscribe-return content from a shared runtime manager at render time, and
 * lets any request through the base page's authorization check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class SubscribeReturn : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // Set in Render so the content is fetched just before output, after all page events.
        litContent.Text = SubscriptionsRuntimeManager.Instance.GetSubscribeReturnPageContent();
        base.Render(writer);
    }

    protected override bool IsCurrentRequestAuthorized()
    {
        // Any request counts as authorized here.
        return true;
    }
}
