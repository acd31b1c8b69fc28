using System;
using System.IO;
using System.Resources;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.Security;
using MediaLibrarian.WebCode;

/// <summary>
/// Two-column master page showing the logo or site name, a resource-based subtitle and a breadcrumb
/// trail the page can hide.
/// </summary>
public class _template_Root_IntegralPink_2Columns : BaseRootMasterPage {
    
    protected ProfileCommon Profile {
        get {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// hlLogo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HyperLink hlLogo;
    
    /// <summary>
    /// litSubTitle control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Literal litSubTitle;
    
    /// <summary>
    /// cphSide control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ContentPlaceHolder cphSide;
    
    /// <summary>
    /// SiteMapPath1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.SiteMapPath SiteMapPath1;
    
    /// <summary>
    /// phRightToolsMenu control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.PlaceHolder phRightToolsMenu;
    
    /// <summary>
    /// cphMain control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ContentPlaceHolder cphMain;

    protected override void OnInit(EventArgs e) {
        // These assignments run before base.OnInit, so the hyperlink is configured before the base
        // master page initializes.
        hlLogo.NavigateUrl = MediaLibrarianCore.Helpers.ConfigHelper.RootSite.URL;
        hlLogo.ImageUrl = MediaLibrarianCore.Helpers.ConfigHelper.RootSite.LogoURL;
        // The site name is shown as text only when the logo URL is null or empty or the mapped
        // file is absent, so the link still renders visibly. MapPath is only reached for a
        // non-empty URL because of short-circuit evaluation.
        if (String.IsNullOrEmpty(hlLogo.ImageUrl) || (!File.Exists(this.Server.MapPath(hlLogo.ImageUrl)))) {
            hlLogo.Text = MediaLibrarianCore.Helpers.ConfigHelper.RootSite.Name;
        }
        // The subtitle text comes from site resources under this key, not from the markup.
        litSubTitle.Text = RootDataResourceHelper.GetResourceValue("AllPages.LogoSubtitle.txt");
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e) {
        // Only pages deriving from BaseRootPage can hide the breadcrumb; for any other page the
        // SiteMapPath keeps its declared visibility.
        if ((this.Page is BaseRootPage)) {
            SiteMapPath1.Visible = (!((BaseRootPage)(this.Page)).HideBreadcrumbNavigation);
        }
    }
}
