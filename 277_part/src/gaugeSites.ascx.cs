/*
 * Shows a gauge of the current site count against the licensed site limit, filled only on the
 * first request; when the license gives no limit, the control hides itself.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

public partial class Root_License_Controls_gaugeSites : System.Web.UI.UserControl
{
    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip both lookups and leave the gauge and visibility untouched.
        if (IsPostBack)
        {
            return;
        }
        long? numberOfSites = LicenseManager.Instance.GetNumberOfSites();
        if (numberOfSites.HasValue)
        {
            // Example: 3 existing sites with a limit of 10 set the gauge to 3 of 10.
            this.GaugeBar1.Value = SiteManager.Instance.GetTotalNumber();
            this.GaugeBar1.Maximum = numberOfSites.Value;
        }
        // A null limit hides the whole control.
        this.Visible = numberOfSites.HasValue;
    }
}
