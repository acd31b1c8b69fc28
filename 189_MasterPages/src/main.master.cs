/*
 * Serves as the master page for setup screens. It exposes the request's profile and application
 * instance through typed casts and reports the engine version as major.minor. Before rendering, it
 * shows the navigate-away control only when setup has run and was not started from admin, unless a
 * suppression flag is set.
 */
namespace MasterPages {
    using zalnoRo.WebControls;
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public partial class RootSetupTemplateMain : global::BaseSetupMasterPage {
        
        protected global::ProfileCommon Profile {
            get {
                // A direct cast, so a profile of another type throws InvalidCastException.
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public global::System.Web.UI.Control NavigateAwayControl {
            get {
                return this.navigateAway1;
            }
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
        }
        
        protected string GetVersion() {
            Version ver = MediaLibrarianCore.Helpers.Engine.GetCurrentVersion();
            return ver.ToString(2);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // When suppressed, the control keeps whatever visibility it already had.
            if (!this.SuppressNavigateAwayControlVisibilityChange)
                this.NavigateAwayControl.Visible = MediaLibrarianCore.Helpers.ConfigHelper.SetupRun && !SetupHelper.WasSetupInvokedFromAdmin();
        }
    }
}
