/*
 * Master page code-behind that exposes the request's profile and application instance under their
 * generated types, and data-binds the home control on load.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Compilation;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;

public partial class _template_Touch_Main : BaseMasterPage {

    /// <summary>
    /// Hides the inherited Profile with a typed view; the cast throws if Context.Profile is another
    /// type.
    /// </summary>
    protected new ProfileCommon Profile {
        get {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }

    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
        // No IsPostBack check, so home is re-bound on every request, postbacks included.
        this.home.DataBind();
    }
}
