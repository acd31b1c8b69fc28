/*
 * Gives a site map node the class name currentTab when it is the current node or that node's
 * parent, and an empty string otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class _template_Root_SubTabs : RootAdminSiteMapUserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override string GetClassName(SiteMapNode node)
    {
        if (SiteMap.CurrentNode == null)
            return string.Empty;

        if (SiteMap.CurrentNode == node)
            return "currentTab";
        // Only the direct parent matches; a grandparent or higher ancestor gets no class.
        if (SiteMap.CurrentNode.ParentNode == node)
            return "currentTab";
        return string.Empty;
    }
}
