/*
 * Builds a two-level setup menu from the "SetupXmlSiteMapProvider" site map. The sub-menu data
 * source starts at the current node, or at its parent when that parent is below the root and has
 * children, so sibling pages stay listed. Nodes flagged setupCompletionRequired are hidden while
 * ConfigHelper.SetupRun is false.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore.Helpers;

public partial class Root_Setup_Controls_SetupMenu : SiteMapUserControl
{
    protected Repeater rptMenu;
    protected SiteMapDataSource SiteMapDataSource1;
    protected Repeater rptSubMenu;
    protected SiteMapDataSource SiteMapDataSource2;

    protected ProfileCommon Profile => (ProfileCommon)Context.Profile;
    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
    protected SiteMapProvider CurrentSiteMapProvider => SiteMap.Providers["SetupXmlSiteMapProvider"];
    protected SiteMapNode CurrentNode => CurrentSiteMapProvider.CurrentNode;

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Example: on a page under a non-root section, the sub-menu lists that section's pages; on a
    /// top-level page it lists the page's own children.
    /// </summary>
    protected void SiteMapDataSource2_Init(object sender, EventArgs e)
    {
        var datasource = (SiteMapDataSource)sender;

        var node = HasParentNodeChildren() ? CurrentNode.ParentNode : CurrentNode;
        datasource.StartingNodeUrl = node.Url;
    }

    protected string GetCssClass(SiteMapNode node)
    {
        // Matching the parent as well keeps the section item highlighted while one of its
        // sub-pages is open.
        return (node == CurrentNode || node == CurrentNode.ParentNode)
                    ? "current_page_item"
                    : string.Empty;
    }

    protected override bool IsNodeVisible(SiteMapNode node)
    {
        if (node == null)
            return false;

        // The comparison ignores case, so "True" also counts. A missing attribute never equals
        // "true", so the node stays unrestricted.
        bool setupRequired =
            string.Compare(node["setupCompletionRequired"], "true",
                true) == 0;

        var isNodeVisible = setupRequired ? ConfigHelper.SetupRun : true;

        return base.IsNodeVisible(node) && isNodeVisible;
    }

    private bool HasParentNodeChildren()
    {
        if (CurrentNode == null)
            return false;

        if (CurrentNode.ParentNode == null)
            return false;

        // Children of the root are top-level items, so the sub-menu must not start from the root.
        if (CurrentNode.ParentNode == CurrentSiteMapProvider.RootNode)
            return false;

        return CurrentNode.ParentNode.HasChildNodes;
    }
}
