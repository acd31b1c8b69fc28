/*
 * Typed access to the profile, application instance and parent master for a master page nested
 * inside RootSetupTemplateMain, with the navigate-away members passed through to that parent so
 * pages using this master can reach them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace MasterPages
{
    public partial class RootSetupTemplate1Column : BaseSetupMasterPage
    {
        /// <summary>
        /// Hides the inherited Profile and casts the context profile to ProfileCommon.
        /// </summary>
        protected new ProfileCommon Profile
        {
            get
            {
                return (ProfileCommon)Context.Profile;
            }
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The cast fails unless this master is nested under RootSetupTemplateMain, and every
        /// forwarding member below depends on it.
        /// </summary>
        public new RootSetupTemplateMain Master
        {
            get
            {
                return (RootSetupTemplateMain)base.Master;
            }
        }

        public Control NavigateAwayControl
        {
            get
            {
                return Master.NavigateAwayControl;
            }
        }

        /// <summary>
        /// Holds no state of its own, so reads and writes go straight to the parent master's flag.
        /// </summary>
        public bool SuppressNavigateAwayControlVisibilityChange
        {
            get
            {
                return Master.SuppressNavigateAwayControlVisibilityChange;
            }
            set
            {
                Master.SuppressNavigateAwayControlVisibilityChange = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
