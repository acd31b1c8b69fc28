using System;
using System.ComponentModel;
using System.Reflection;
using System.Web;
using System.Web.Compilation;
using System.Web.UI;
using MediaLibrarian.Tests.Host;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// A page on BasePage, for the licence gate test page.
    /// </summary>
    public class GatedTestPage : BasePage
    {
        protected override bool IsCurrentRequestAuthorized()
        {
            return true;
        }
    }

    /// <summary>
    /// The licence gate at each kind of base, and the shared controls' rules.
    /// </summary>
    public class LicenceGateAndBaseTests
    {
        [Fact]
        public void BasePage_IsRefusedByTheLicence()
        {
            HostResponse page = WebHost.SetUp.Get("/TestPages/Gated.aspx");
            Assert.Equal(500, page.Status);
            Assert.Contains("LicenseException", page.Text);
            Assert.DoesNotContain("gated content", page.Text);
        }

        [Fact]
        public void RootPage_RedirectsToLicenseExpired_WhichRenders()
        {
            HostResponse limit = WebHost.SetUp.Get("/Root/License/LicenseLimit.aspx");
            Assert.Equal(302, limit.Status);
            Assert.EndsWith("/Root/License/LicenseExpired.aspx", limit.Header("Location"));
            HostResponse expired = WebHost.SetUp.Get("/Root/License/LicenseExpired.aspx");
            Assert.Equal(200, expired.Status);
            Assert.Contains("The portal has no valid licence", expired.Text);
        }

        [Fact]
        public void LicenseLimitPage_ExplainsTooManySitesOnly()
        {
            WebHost.SetUp.Run(LicenseLimitPage_ExplainsTooManySitesOnlyInWeb);
        }

        private static void LicenseLimitPage_ExplainsTooManySitesOnlyInWeb()
        {
            object page = BuildManager.CreateInstanceFromVirtualPath("~/Root/License/LicenseLimit.aspx", typeof(Page));
            MethodInfo explain = page.GetType().GetMethod("GetRejectionExplanation", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Contains("allows no more sites", (string)explain.Invoke(page, new object[] { LicenseRejectionReason.TooManySites }));
            Assert.Equal(String.Empty, explain.Invoke(page, new object[] { LicenseRejectionReason.None }));
        }

        [Fact]
        public void LicensedTypes_AreRefused_AndTheLicenceAllowsNoSite()
        {
            WebHost.SetUp.Run(LicensedTypes_AreRefused_AndTheLicenceAllowsNoSiteInWeb);
        }

        private static void LicensedTypes_AreRefused_AndTheLicenceAllowsNoSiteInWeb()
        {
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(BaseSetupMasterPage)));
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(HeaderInfoViewControl)));
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(BaseEditGridView<Site, string>)));
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(LocalizedWebDescriptionAttribute)));
            Assert.False(global::LicenseManager.Instance.AuthorizeLicense());
            Assert.Equal(0, global::LicenseManager.Instance.GetNumberOfSites());
            HttpContext.Current = null;
            Assert.Throws<LicenseException>(() => global::LicenseManager.Instance.CheckNumberOfSites());
        }

        [Fact]
        public void SharedControls_FollowTheirRules()
        {
            string html = WebHost.SetUp.Get("/TestPages/Shared.aspx").Text;
            // an info message is green, an error red, messages appended are joined by a break,
            // and an empty message hides its panel
            Assert.Matches("id=\"Info1_panelMessage\"[^>]*>\\s*<span id=\"Info1_labMessage\" style=\"color:(Green|#008000);\">Saved<br/>Done</span>", html);
            Assert.Matches("<span id=\"Error1_labMessage\" style=\"color:(Red|#FF0000);\">Failed</span>", html);
            Assert.DoesNotContain("Empty1_panelMessage", html);
            // a styled panel puts its templates into its skin's box
            Assert.Matches("class=\"boxGray\">\\s*<div class=\"boxHeader\">box-header</div>\\s*<div class=\"boxContent\">box-content</div>", html);
            // a custom place holder shows only when every setting it names is on
            Assert.Contains("shown-when-all-keys-on", html);
            Assert.DoesNotContain("shown-when-off-key-on", html);
        }
    }
}
