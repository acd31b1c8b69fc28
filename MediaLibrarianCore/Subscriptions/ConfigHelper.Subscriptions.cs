using System;
using System.Web.Configuration;

namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        /// <summary>
        /// The currency of new payment schemas and PayPal buttons.
        /// </summary>
        public static Currency DefaultCurrency
        {
            get { return EnumHelper.GetEnumOrDefault(GetAppSettingOrDefault("MediaLibrarian.DefaultCurrency", null), true, Currency.USD); }
        }

        /// <summary>
        /// Whether the UI culture follows the browser (globalization uiCulture="auto...").
        /// </summary>
        public static bool IsUICultureSettingAuto
        {
            get
            {
                var section = WebConfigurationManager.GetSection("system.web/globalization") as GlobalizationSection;
                return section != null && section.UICulture.StartsWith(Constants.UICultureAutoValue, StringComparison.OrdinalIgnoreCase);
            }
        }

        public static partial class PayPal
        {
            /// <summary>
            /// Whether payments go to the sandbox (SandboxUrl) instead of RegularUrl.
            /// </summary>
            public static bool UseSandbox
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.PayPal.UseSandbox", true); }
            }

            /// <summary>
            /// Where test payments and their notifications are sent and verified.
            /// </summary>
            public static string SandboxUrl
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.PayPal.SandboxUrl", "http://127.0.0.1:8095/cgi-bin/webscr"); }
            }

            /// <summary>
            /// Where payments and their notifications are sent and verified.
            /// </summary>
            public static string RegularUrl
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.PayPal.RegularUrl", "http://127.0.0.1:8095/cgi-bin/webscr"); }
            }

            /// <summary>
            /// The e-mail of the PayPal account subscriptions are paid to.
            /// </summary>
            public static string BusinessEmail
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.PayPal.BusinessEmail", String.Empty); }
            }
        }
    }

    public static partial class URLs
    {
        public const string RootAdminSitesURL = "~/Root/Admin/Sites.aspx";

        /// <summary>
        /// Where PayPal posts its notifications (IPN) of subscription payments.
        /// </summary>
        public const string PayPalIPNURL = "~/PayPalIPN.ashx";

        public static partial class Controls
        {
            public const string EditCustomerControlURL = "~/Root/Admin/Controls/editCustomer.ascx";
            public const string EditPaymentSchemaControlURL = "~/Root/Admin/Controls/editPaymentSchema.ascx";
            public const string EditSubscriptionLevelControlURL = "~/Root/Admin/Controls/editSubscriptionLevel.ascx";
            public const string ListButtonSubscribeControlURL = "~/Controls/Subscriptions/ListBtnSubscribe.ascx";
            public const string StandardMatrixControlURL = "~/Controls/Subscriptions/standardMatrix.ascx";
        }
    }

    public partial class SiteHelper
    {
        public string SubscribeReturnURL
        {
            get { return GetSiteURL("SubscribeReturn.aspx"); }
        }

        public string External_SubscribeReturn
        {
            get { return URLs.ResolveToExternal(SubscribeReturnURL); }
        }
    }
}
