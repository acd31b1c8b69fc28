/*
 * Base for user controls that render site-map nodes; it decides for each node whether it appears
 * in the menu.
 */
using MediaLibrarianCore.Helpers;

public abstract class SiteMapUserControl : BaseUserControl
{
    protected virtual bool IsNodeVisible(System.Web.SiteMapNode node)
    {
        if (node == null)
            return false;

        //showing/hiding classifieds
        if (
            string.Compare(node.Url, this.ResolveUrl(URLs.RootClassifiedsURL), true) == 0
            &&
            !ConfigHelper.Classifieds.Enable
            )
            return false;

        // A node is shown unless ShowInMenu is exactly "NO", compared with case; a missing
        // attribute counts as shown.
        return (node["ShowInMenu"] != "NO");
    }
}
