/*
 * Builds the public front page. It fills four placeholders with HTML body content fetched from
 * configured URLs, sets the title and button texts from custom resource files with translated
 * fallbacks, and lists announcements. On a first request it also shows top-rated and most-viewed
 * media. The demo button reuses a demo site named in a cookie or creates a new one, then redirects
 * to it. The reserve button passes the encrypted site name to the site-creation page.
 */
using System;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using System.Web;
using UserControls;
using PrinoRen.Cryptography;

using ConfigHelper = MediaLibrarianCore.Helpers.ConfigHelper;

public partial class Root_Default : BaseRootPage
{
    /// <summary>
    /// Placeholders and texts are set before base.OnInit runs, so the base page's init sees the
    /// dynamic content already in place.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        phLeft.Controls.Add(new System.Web.UI.LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.DefaultLeftURL)));
        phTop.Controls.Add(new System.Web.UI.LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.DefaultTopURL)));
        phRight.Controls.Add(new System.Web.UI.LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.DefaultRightURL)));
        phBottom.Controls.Add(new System.Web.UI.LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.DefaultBottomURL)));

        Title = GetResourceValue("HomePage.Title.txt", "PageResource1.Title");
        btnReserverSite.Text = GetResourceValue("HomePage.btnReserveSite.Text.txt", "btnReserverSiteResource1.Text");
        btnTryLiveDemo.Text = GetResourceValue("HomePage.btnTryLiveDemo.Text.txt", "btnTryLiveDemoResource1.Text");

        phTopMedia.Visible = ConfigHelper.RootSite.DisplayTopMediaOnFrontPage;

        base.OnInit(e);
    }

    private string GetResourceValue(string rootDataResourceFileName, string resourceKey)
    {
        string customResourceValue = RootDataResourceHelper.GetResourceValue(rootDataResourceFileName);
        // A non-empty custom file value wins; if the file value is empty or null, the text comes
        // from TH.Translate with resourceKey.
        return !string.IsNullOrEmpty(customResourceValue) ? customResourceValue : TH.Translate(this, resourceKey);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        //Load Announcements:
        listAnnouncements1.DataSource = AnnouncementManager.Instance.RetrieveForNotHiddenSites(ConfigHelper.Announcements.HowMany);
        listAnnouncements1.DataBind();

        ContextTimePeriod ctx;
        // These media queries run only on a first request and only when the front page shows top
        // media; postbacks skip them.
        if (!IsPostBack && ConfigHelper.RootSite.DisplayTopMediaOnFrontPage)
        {
            //Load the most rated the one which is being shown in the front page:
            thumbTopRated.DataSource = MediaRatingManager.Instance.GetNextTopRatedSingleMedia(out ctx);
            thumbTopRated.DataBind();
            // The heading is the translated word in upper case plus the description of the time
            // period that the call returned through ctx.
            litTopRated.Text = TH.Translate("CommonStrings", "TopRated").ToUpper() + " " + EnumHelper.GetDescription(ctx);

            //Load the most viewed media
            thumbMostViewed.DataSource = MediaManager.Instance.GetNextMostViewedSingleMedia(out ctx);
            thumbMostViewed.DataBind();
            litMostViewed.Text = TH.Translate("CommonStrings", "MostViewed").ToUpper() + " " + EnumHelper.GetDescription(ctx);
        }
    }

    protected void btnTryLiveDemo_Click(object sender, EventArgs e)
    {
        //Clean old demo sites:
        SiteManager.Instance.CleanDemoSites((MediaLibrarianMembershipProvider)System.Web.Security.Membership.Provider, (MediaLibrarianRoleProvider)System.Web.Security.Roles.Provider, Server);

        //Check if the user should be redirected to an existing demo site:
        string demoSiteName = CookieHelper.GetDemoSiteNameFromCookie();
        // Old demo sites are cleaned first, so a cookie may name a site that no longer exists;
        // Retrieve then gives null and a new site is created.
        if (!string.IsNullOrEmpty(demoSiteName))
        {
            Site siteDemo = SiteManager.Instance.Retrieve(demoSiteName);
            if (siteDemo != null)
            {
                RedirectToDemoSite(siteDemo);
                return;
            }
        }

        //Create a new demo site:
        string administratorEmailSent = string.Empty;
        Site demoSite = SiteManager.Instance.CreateDemoSite(Server.MapPath("~/DemoSite/"), Request.PhysicalApplicationPath,
                                                            LocalizationHelper.GetLocalizedFilePath(Server.MapPath("~/App_Data/Invitation.Default.txt")),
                                                            ConfigHelper.Smtp.From, (MediaLibrarianMembershipProvider)System.Web.Security.Membership.Provider,
                                                            (MediaLibrarianRoleProvider)System.Web.Security.Roles.Provider, out administratorEmailSent);
        // A null result means creation failed: an inline error is shown and no cookie is saved.
        if (demoSite == null)
        {
            InlineMessageDemoSite.Text = TH.Translate(this, "Error.ProblemsWithDemo");
            return;
        }

        //Redirect the user to the new demo site and create a cookie for future visits:
        CookieHelper.SaveDemoSiteCookie(demoSite);
        RedirectToDemoSite(demoSite);
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Visibility is set after base pre-render, from configuration, on every request including
        // postbacks.
        panelAnnouncements.Visible = ConfigHelper.Announcements.Enabled;
        phTryDemo.Visible = ConfigHelper.RootSite.AllowTryDemo;
        rootLogin1.Visible = ConfigHelper.RootSite.DisplayLoginOnFrontPage;
    }

    private void RedirectToDemoSite(Site demoSite)
    {
        if (demoSite == null) throw new ArgumentNullException("demoSite");
        // For a site named demo1 the target is ~/demo1/.
        Response.Redirect(string.Format("~/{0}/", demoSite.SiteName));
    }

    protected void btnReserverSite_Click(object sender, EventArgs e)
    {
        //First make sure SiteName is correctly written in the Login box:
        if (Page.IsValid)
        {
            Symmetric criptografia = new Symmetric();
            // The typed name is encrypted in URL-safe form into the snc parameter; the redirect
            // ends the response.
            string redirectURL = string.Format("{0}?snc={1}", URLs.RootCreateSiteURL, criptografia.EncryptURLSafe(txtSiteName1.Text));
            Response.Redirect(redirectURL, true);
        }
    }
}
