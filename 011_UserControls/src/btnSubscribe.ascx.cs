/*
 * Renders a PayPal subscription button for one payment schema and one subscription level.
 * FillControlsFromInstance overrides the base class's fill step. It clears the control, then fills
 * litContent with a complete HTML form built by BuildContent and litPriceAndPeriod with the
 * schema's price-and-period text. DataSourceSubscriptionLevel must be assigned before the fill,
 * because BuildContent throws when it is null. The form posts to the sandbox or the regular PayPal
 * URL, depending on configuration.
 */
namespace UserControls
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using MediaLibrarian.WebCode;
    using MediaLibrarianCore;
    using MediaLibrarianCore.Helpers;
    using MediaLibrarianCore.PayPal;
    using Resources;

    public class btnSubscribe :
        InstanceBoundUserControl<PaymentSchema, Guid>
    {
        /// <summary>
        /// litContent receives the form markup and litPriceAndPeriod the readable price text; both
        /// are set only when a schema instance is present.
        /// </summary>
        protected Literal litPriceAndPeriod, litContent;

        /// <summary>
        /// Typed view of the request's profile; the cast throws if the context profile is of
        /// another type.
        /// </summary>
        protected ProfileCommon Profile
        {
            get { return (ProfileCommon)this.Context.Profile; }
        }

        protected ASP.global_asax ApplicationInstance
        {
            get { return (ASP.global_asax)this.Context.ApplicationInstance; }
        }

        private SubscriptionLevel _dataSourceSubscriptionLevel;

        /// <summary>
        /// Level whose Name and SubscriptionLevelID go into the item_name and item_number fields;
        /// it has to be set before the fill, since BuildContent rejects null.
        /// </summary>
        public SubscriptionLevel DataSourceSubscriptionLevel
        {
            get { return _dataSourceSubscriptionLevel; }
            set { _dataSourceSubscriptionLevel = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void FillControlsFromInstance(PaymentSchema instance)
        {
            // ClearControl runs before the null check, so a null instance returns with both
            // literals left unset by this method.
            ClearControl();

            if (instance == null)
                return;

            // The content depends on both the bound schema and the separately assigned
            // subscription level.
            litContent.Text = this.BuildContent(instance, this.DataSourceSubscriptionLevel);
            litPriceAndPeriod.Text = PaymentSchemaManager.Instance.GetPriceAndPeriodString(instance);
        }

        /// <summary>
        /// Builds the PayPal form as one string, in a fixed order. Hidden fields carry the amount
        /// per cycle (a3), the cycle length (p3) and its unit (t3), the currency, and the renewal
        /// flags. The custom field joins the site name and the schema ID with a dollar sign, giving
        /// something like "site$" followed by the GUID, so the schema can be matched when PayPal
        /// sends the value back.
        /// </summary>
        protected string BuildContent(PaymentSchema paymentSchema, SubscriptionLevel subscriptionLevel)
        {
            // Both arguments are checked before any markup is produced, so a failure never yields
            // a partial form.
            if (paymentSchema == null)
                throw new ArgumentNullException("paymentSchema", "Invalid paymentSchema while building the content of btnSubscribe control.");

            if (subscriptionLevel == null)
                throw new ArgumentNullException("subscriptionLevel", "Invalid subscriptionLevel while building the content of btnSubscribe control.");

            // The lc field is appended only when the UI culture setting is not automatic. For
            // item_name, a root site "Media" and a level "Gold" give "Media - Gold" before
            // FilterName runs.
            var sb = new System.Text.StringBuilder();

            //start of the form
            sb.AppendFormat("<form action=\"{0}\" method=\"post\">", (ConfigHelper.PayPal.UseSandbox ? ConfigHelper.PayPal.SandboxUrl : ConfigHelper.PayPal.RegularUrl));

            //submit button
            sb.AppendFormat("<input type=\"image\" src=\"{0}\" border=\"0\" name=\"submit\" alt=\"{1}\"/>",
                            ResolveUrl(ImagePaths.btn_subscribeCC_LG),
                            TH.Translate(this, "Text_SubscribeSecurely"));

            //cmd - signals PayPal that this form creates subscribtion for the products/services.
            sb.Append("<input type=\"hidden\" name=\"cmd\" value=\"_xclick-subscriptions\"/>");

            //business - identifies PayPal account
            sb.AppendFormat("<input type=\"hidden\" name=\"business\" value=\"{0}\"/>", ConfigHelper.PayPal.BusinessEmail);

            //language settings
            if (!ConfigHelper.IsUICultureSettingAuto)
                sb.AppendFormat("<input type=\"hidden\" name=\"lc\" value=\"{0}\">", PayPalHelper.GetCurrentLanguage());

            //item_name - name of the service
            sb.AppendFormat("<input type=\"hidden\" name=\"item_name\" value=\"{0}\"/>", PayPalHelper.FilterName(String.Format("{0} - {1}", ConfigHelper.RootSite.Name, subscriptionLevel.Name)));

            //item_number - identifier of the subscription level
            sb.AppendFormat("<input type=\"hidden\" name=\"item_number\" value=\"{0}\"/>", subscriptionLevel.SubscriptionLevelID);

            //no checkout notes forms
            sb.Append("<input type=\"hidden\" name=\"no_note\" value=\"1\"/>");

            //no need to collect address
            sb.Append("<input type=\"hidden\" name=\"no_shipping\" value=\"1\"/>");

            //value for interval cycle
            sb.AppendFormat("<input type=\"hidden\" name=\"a3\" value=\"{0}\"/>", PayPalHelper.GetAmountRepresentation(paymentSchema.PricePerPeriod));
            //period
            sb.AppendFormat("<input type=\"hidden\" name=\"p3\" value=\"{0}\"/>", paymentSchema.Period);
            //unit
            sb.AppendFormat("<input type=\"hidden\" name=\"t3\" value=\"{0}\"/>", paymentSchema.PeriodUnit);


            //currency for price values
            sb.AppendFormat("<input type=\"hidden\" name=\"currency_code\" value=\"{0}\"/>", paymentSchema.Currency);


            //subscription option - when payment period ends, the subscrption should renew
            sb.Append("<input type=\"hidden\" name=\"src\" value=\"1\"/>");
            //option for recurrent subscription
            sb.Append("<input type=\"hidden\" name=\"sra\" value=\"1\"/>");

            //custom value - extra data to be send back from PayPal IPN
            sb.AppendFormat("<input type=\"hidden\" name=\"custom\" value=\"{0}\"/>", SiteHelperObject.SiteName + "$" + paymentSchema.PaymentSchemaID.ToString());

            //return url specifies where user should be redirected from PayPal.
            sb.AppendFormat("<input type=\"hidden\" name=\"return\" value=\"{0}\"/>", SiteHelperObject.External_SubscribeReturn);

            //end of the form
            sb.Append("</form>");

            // The string is assigned to litContent as is.
            return sb.ToString();
        }
    }
}
