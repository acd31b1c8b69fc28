using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Workflow.Runtime;
using MediaLibrarian.Tests.Host;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The application class, its modules and its start, through requests to a hosted copy.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void BeforeSetup_AspxOutsideSetupIsRedirectedToSetup()
        {
            HostResponse page = WebHost.NotSetUp.Get("/TestPages/Culture.aspx");
            Assert.Equal(302, page.Status);
            Assert.EndsWith("/Root/Setup/", page.Header("Location"));

            // setup pages, the login page and other files stay reachable
            Assert.NotEqual(302, WebHost.NotSetUp.Get("/Root/Setup/Missing.aspx").Status);
            Assert.Equal(200, WebHost.NotSetUp.Get("/TestPages/login.aspx").Status);
            Assert.NotEqual(302, WebHost.NotSetUp.Get("/TestPages/GeoIP.dat").Status);
        }

        [Fact]
        public void ApplicationStart_StoresTheWorkflowRuntime()
        {
            WebHost.SetUp.Get("/TestPages/Culture.aspx");
            WebHost.SetUp.Run(ApplicationStart_StoresTheWorkflowRuntimeInWeb);
        }

        private static void ApplicationStart_StoresTheWorkflowRuntimeInWeb()
        {
            Assert.IsType<WorkflowRuntime>(HttpContext.Current.Application["GlobalSynchronousWorkflowRuntime"]);
        }

        [Fact]
        public void UICultureParameter_SwitchesTheUICultureAndABadValueIsIgnored()
        {
            Assert.Equal("de-DE", WebHost.SetUp.Get("/TestPages/Culture.aspx", "uiculture=de-DE").Text.Trim());
            Assert.Equal(WebHost.SetUp.Get("/TestPages/Culture.aspx").Text.Trim(), WebHost.SetUp.Get("/TestPages/Culture.aspx", "uiculture=bad!").Text.Trim());
        }

        [Fact]
        public void SiteFolder_ReachesThePageWithTheSiteName_AndLoginRedirectCarriesIt()
        {
            HostResponse redirect = WebHost.SetUp.Get("/alpha/TestPages/Secure/Page.aspx");
            Assert.Equal(302, redirect.Status);
            Assert.Contains("login.aspx?ReturnUrl=&sn=alpha", redirect.Header("Location"));
        }

        [Fact]
        public void PortalModule_SplitsLoginPathInfo()
        {
            Assert.Equal("/TestPages/login.aspx|/alpha/x", WebHost.SetUp.Get("/TestPages/login.aspx/alpha/x").Text.Trim());
        }

        [Fact]
        public void ApplicationError_MailsTheErrorWhenEnabled()
        {
            Assert.Equal(500, WebHost.SetUp.Get("/TestPages/Throw.aspx").Status);
            string mail = Mails.Find(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail"), "Test page failure");
            Assert.NotNull(mail);
            Assert.Contains("To: " + WebHost.ErrorsTo, mail);
        }
    }
}
