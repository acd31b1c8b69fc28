/*
 * Builds a page whose four placeholders are filled with body content fetched from configured URLs
 * during initialisation, before the base page's init runs. When the site-creation wizard raises
 * its SiteCreated event, the top placeholder's content is hidden.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore.Helpers;
using DataPaths;
using MediaLibrarian.WebCode;



/// <summary>
/// Summary description for CreateSite
/// </summary>
public partial class Root_Create : BaseRootPage
{
    protected override void OnInit(EventArgs e)
    {
        // Runs on every request, postbacks included, so each region's content is fetched and added
        // again each time.
        this.phLeft.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.CreateSiteLeftURL)));
        this.phTop.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.CreateSiteTopURL)));
        this.phRight.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.CreateSiteRightURL)));
        this.phBottom.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.CreateSiteBottomURL)));
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Hiding phTop applies to this response once a site is created.
    /// </summary>
    protected void wizardCreateNewSite1_SiteCreated(object sender, SiteCreatedEventArgs e)
    {
        this.phTop.Visible = false;
    }
}
