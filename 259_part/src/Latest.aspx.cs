/*
 * Builds the latest-items page by fetching body content from three configured URLs and inserting
 * each as literal markup into the left, top and bottom placeholders during initialization.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;

public partial class Root_Latest : BaseRootPage
{
    protected override void OnInit(EventArgs e)
    {
        // LiteralControl renders its text unencoded, so fetched markup appears as HTML.
        phLeft.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.LatestLeftURL)));
        
        phTop.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.LatestTopURL)));
        
        phBottom.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.LatestBottomURL)));

        // Placeholders are filled before the base page's OnInit runs.
        base.OnInit(e);
    }
}
