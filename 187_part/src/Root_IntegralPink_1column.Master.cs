/*
 * Master page that loads shared meta tags from a resource into a literal during init, and exposes
 * the request's profile and application instance as their typed forms.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class _template_Root_IntegralPink_1Column : BaseRootMasterPage
{
    /// <summary>
    /// Hides the base Profile; the cast throws if the context profile is not a ProfileCommon.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)this.Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        // Runs before base.OnInit, so the meta tags are set before the base class's init handling.
        this.litMetaTags.Text = RootDataResourceHelper.GetResourceValue("AllPages.MetaTags.txt");
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
