/*
 * Code-behind for a two-column master page: during init it fills the header logo link and subtitle
 * from site configuration and resources, and on load it lets the content page hide the breadcrumb
 * trail.
 */
using System;
using System.IO;
using System.Web.UI.WebControls;

using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public class _template_Root_IntegralGreen_2Columns : BaseRootMasterPage
{
    protected HyperLink hlLogo;
    protected Literal litSubTitle;
    protected ContentPlaceHolder cphSide;
    protected SiteMapPath SiteMapPath1;
    #region Сol "Archive" Controls
    protected PlaceHolder phRightToolsMenu;
    #endregion
    protected ContentPlaceHolder cphMain;
    protected ProfileCommon Profile { get { return (ProfileCommon)this.Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }
    protected override void OnInit(EventArgs e)
    {
        hlLogo.NavigateUrl = ConfigHelper.RootSite.URL;
        hlLogo.ImageUrl = ConfigHelper.RootSite.LogoURL;
        // When no logo image is configured or its mapped file is missing on disk, the site name
        // becomes the link text, so the link still shows something.
        if (String.IsNullOrEmpty(hlLogo.ImageUrl) || !File.Exists(this.Server.MapPath(hlLogo.ImageUrl)))
        {
            hlLogo.Text = ConfigHelper.RootSite.Name;
        }
        litSubTitle.Text = RootDataResourceHelper.GetResourceValue("AllPages.LogoSubtitle.txt");
        base.OnInit(e);
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only BaseRootPage pages carry the hide flag; other pages keep the breadcrumb's markup
        // visibility.
        if (Page is BaseRootPage) SiteMapPath1.Visible = !((BaseRootPage) Page).HideBreadcrumbNavigation;
    }
}
