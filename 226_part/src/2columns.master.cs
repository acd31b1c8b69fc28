using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarian.WebCode;

/// <summary>
/// Two-column master page for the MidnightGold template.
/// </summary>
public partial class _template_Root_MidnightGold_2Columns : BaseRootMasterPage
{


    #region Properties
    /// <summary>
    /// Hides the base Profile with the typed ProfileCommon. The cast throws InvalidCastException if
    /// Context.Profile is not that type, so access only fails on use.
    /// </summary>
    protected new ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
    protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
    #endregion


    #region Methods


    #region Event Handlers

    /// <summary>
    /// Handles the Page_Load event of the _template_Root_MidnightGold_2Columns masterpage control.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Pages not derived from BaseRootPage leave SiteMapPath1 at its markup setting. Only
        // BaseRootPage pages can hide the breadcrumb.
        if (this.Page is BaseRootPage)
            SiteMapPath1.Visible = !((BaseRootPage)this.Page).HideBreadcrumbNavigation;
    }
    #endregion


    #endregion
}
