/*
 * On first load, fills the banner's two literals with a translated trial-expiry message showing
 * the days remaining and the cheapest price-and-period string, then data-binds the control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using MediaLibrarianCore;


public class _template_SubscriptionExpiresBanner : BaseUserControl
{
    protected Literal litYourTrialWillExpire;
    protected Literal litSubscriptionFee;

    protected ProfileCommon Profile => (ProfileCommon)this.Context.Profile;
    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)this.Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip this, leaving the literals unchanged.
        if (IsPostBack)
            return;

        // The translated text serves as a format string that receives the remaining-day count.
        this.litYourTrialWillExpire.Text = string.Format(
            MediaLibrarianCore.TH.Translate(this, "Text_YourTrialWillExpire")
            , this.SiteHelperObject.SiteObject.NumberOfDaysRemainingForSubscriptionTrail());

        this.litSubscriptionFee.Text = MediaLibrarianCore.PaymentSchemaManager.Instance.GetLeastExpensivePriceAndPeriodString();

        this.DataBind();
    }
}
