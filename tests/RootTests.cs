using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Compilation;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The root setup's steps and the root admin, behind the licence gate: the setup and root admin
    /// pages themselves are refused, so their controls and the code they call run in test pages.
    /// </summary>
    public class RootTests
    {
        private const string RootAdminPassword = "Root-Secret1";

        /// <summary>The host whose Root/Admin/Web.config these tests write, apart from the pages other classes request at the same time.</summary>
        private static readonly Lazy<WebHost> _admin = new Lazy<WebHost>(WebHost.NewSetUp);

        [Fact]
        public void SetupWizard_IsReachedAtTheSetupAddress_AndRefusedByTheLicence()
        {
            HostResponse wizard = WebHost.NotSetUp.Get("/Root/Setup/Default.aspx");
            Assert.Equal(500, wizard.Status);
            Assert.Contains("LicenseException", wizard.Text);
        }

        [Fact]
        public void SetupCurrencyAndCountry_FollowTheCulture_AndAnUnsupportedCurrencyIsDollars()
        {
            Assert.Equal(Currency.NOK, MediaLibrarianCore.Helpers.LocalizationHelper.GetSupportedCurrencyFromCulture("nb-NO"));
            Assert.Equal(Currency.EUR, MediaLibrarianCore.Helpers.LocalizationHelper.GetSupportedCurrencyFromCulture("de"));
            Assert.Equal(Currency.USD, MediaLibrarianCore.Helpers.LocalizationHelper.GetSupportedCurrencyFromCulture("pt-BR"));
            Assert.Equal("Germany", MediaLibrarianCore.Helpers.LocalizationHelper.GetEnglishCountryNameFromCulture("de"));
        }

        [Fact]
        public void RootAdminPassword_SetBySetup_SignsTheRootAdminIn()
        {
            string adminConfig = Path.Combine(_admin.Value.PhysicalRoot, "Root", "Admin", "Web.config");
            File.WriteAllText(adminConfig, File.ReadAllText(adminConfig).Replace("value=\"" + storedPassword() + "\"", "value=\"\""));
            Assert.Contains("[False No root administrator has been set up yet.]", signIn("admin", RootAdminPassword).Text);

            // The confirmation must match and the password may not be short; then nothing is stored.
            Assert.Contains("[saved False]", _admin.Value.Get("/TestPages/Root/PasswordRootAdmin.aspx", "password=" + RootAdminPassword + "&confirm=Other-Secret1").Text);
            Assert.Contains("[saved False]", _admin.Value.Get("/TestPages/Root/PasswordRootAdmin.aspx", "password=abc&confirm=abc").Text);
            Assert.Equal("", storedPassword());

            Assert.Contains("[saved True]", _admin.Value.Get("/TestPages/Root/PasswordRootAdmin.aspx", "password=" + RootAdminPassword + "&confirm=" + RootAdminPassword).Text);
            Assert.NotEqual("", storedPassword());
            Assert.DoesNotContain(RootAdminPassword, File.ReadAllText(adminConfig));

            HostResponse wrong = signIn("admin", "Root-Secret2");
            Assert.Contains("[False The user name or the password is wrong.]", wrong.Text);
            Assert.Null(ticket(wrong));
            HostResponse right = signIn("ADMIN", RootAdminPassword);
            Assert.Contains("[True Success]", right.Text);
            Assert.NotNull(ticket(right));
        }

        [Fact]
        public void SetupPages_AfterTheFirstSetup_AreTheRootAdminsOnly()
        {
            Assert.Contains("[saved True]", _admin.Value.Get("/TestPages/Root/PasswordRootAdmin.aspx", "password=" + RootAdminPassword + "&confirm=" + RootAdminPassword).Text);
            string adminTicket = ticket(signIn("admin", RootAdminPassword));

            HostResponse anonymous = _admin.Value.Get("/TestPages/Root/Setup.aspx");
            Assert.Equal(302, anonymous.Status);
            Assert.EndsWith("/Root/Admin/Login.aspx", anonymous.Header("Location"));

            var request = new HostRequest { Path = "/TestPages/Root/Setup.aspx" };
            request.Headers.Add(new KeyValuePair<string, string>("Cookie", adminTicket));
            HostResponse admin = _admin.Value.Process(request);
            Assert.Equal(200, admin.Status);
            Assert.Contains("setup content", admin.Text);

            _admin.Value.Run(SignOut_RemovesTheTicketAndSendsToTheLogin, "/Root/Admin/EventLog.aspx");
        }

        private static void SignOut_RemovesTheTicketAndSendsToTheLogin()
        {
            RootAdminAuthentication.SignOut();
            Assert.Equal("/Root/Admin/Login.aspx", HttpContext.Current.Response.RedirectLocation);
            HttpCookie removed = HttpContext.Current.Response.Cookies[RootAdminAuthentication.RootAdminCookieName];
            Assert.Equal("", removed.Value);
            Assert.True(removed.Expires < DateTime.Now);
        }

        [Fact]
        public void ToolsMenu_OffersTheLogoutOnRootAdminPagesOnly()
        {
            WebHost.SetUp.Run(ToolsMenu_OffersTheLogoutOnRootAdminPagesOnlyInWeb);
        }

        private static void ToolsMenu_OffersTheLogoutOnRootAdminPagesOnlyInWeb()
        {
            Assert.IsAssignableFrom<Root_Admin_Controls_Logout>(Assert.Single(toolsMenuRight((Page)BuildManager.CreateInstanceFromVirtualPath("~/Root/Admin/About.aspx", typeof(Page)))));
            Assert.Empty(toolsMenuRight(new Page()));
        }

        /// <summary>
        /// The controls the tools menu puts on its right when it loads on the page (the page is
        /// not run).
        /// </summary>
        private static ControlCollection toolsMenuRight(Page page)
        {
            Control menu = page.LoadControl("~/Controls/ToolsMenu.ascx");
            page.Controls.Add(menu);
            typeof(Controls_ToolsMenu).GetMethod("Page_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { menu, EventArgs.Empty });
            return menu.FindControl("phRightToolsMenu").Controls;
        }

        [Fact]
        public void TabsStep_RenamesTabsInTheSiteMap_AndAnEmptyTitleRestoresTheTranslatedOne()
        {
            string siteMap = Path.Combine(WebHost.SetUp.PhysicalRoot, "Web.sitemap");
            HostResponse form = WebHost.SetUp.Get("/TestPages/Root/SiteNodes.aspx");
            Assert.Equal(200, form.Status);
            // The tabs are the first-level nodes but the licence and admin ones; a translated tab
            // shows its title with an empty box.
            Assert.Contains(">Top Rated<", form.Text);
            Assert.DoesNotContain("Licence", form.Text);
            Assert.DoesNotContain("Root Admin", form.Text);
            Assert.Equal(7, Regex.Matches(form.Text, "name=\"EditRootSiteNodes1\\$rptSiteNodes\\$ctl\\d+\\$editSiteNode1\\$txtTitle\"").Count);
            Assert.DoesNotContain("value=\"Top Rated\"", form.Text);

            HostResponse saved = postBack("/TestPages/Root/SiteNodes.aspx", form, "btnSave", "Save", "EditRootSiteNodes1$rptSiteNodes$ctl01$editSiteNode1$txtTitle", "Best Rated");
            Assert.Contains("[saved]", saved.Text);
            Assert.Equal("title=Best Rated permanentResourceKey=TopRated", siteMapNode(siteMap, "~/Root/TopRated.aspx"));
            Assert.Equal("resourceKey=Latest permanentResourceKey=Latest", siteMapNode(siteMap, "~/Root/Latest.aspx"));
            WebHost.SetUp.Run(TabsStep_RenamedTabIsInTheSiteMapAtOnce);

            HostResponse renamed = WebHost.SetUp.Get("/TestPages/Root/SiteNodes.aspx");
            Assert.Contains("value=\"Best Rated\"", renamed.Text);
            postBack("/TestPages/Root/SiteNodes.aspx", renamed, "btnSave", "Save", "EditRootSiteNodes1$rptSiteNodes$ctl01$editSiteNode1$txtTitle", "");
            Assert.Equal("permanentResourceKey=TopRated resourceKey=TopRated", siteMapNode(siteMap, "~/Root/TopRated.aspx"));
            WebHost.SetUp.Run(TabsStep_ClearedTabIsTranslatedAgain);
        }

        /// <summary>
        /// The attributes but the URL of the site map file's node with the URL.
        /// </summary>
        private static string siteMapNode(string siteMapFile, string url)
        {
            var document = new System.Xml.XmlDocument();
            document.Load(siteMapFile);
            System.Xml.XmlElement node = document.GetElementsByTagName("siteMapNode").Cast<System.Xml.XmlElement>().Single(e => e.GetAttribute("url") == url);
            return String.Join(" ", node.Attributes.Cast<System.Xml.XmlAttribute>().Where(a => a.Name != "url").Select(a => a.Name + "=" + a.Value));
        }

        private static void TabsStep_RenamedTabIsInTheSiteMapAtOnce()
        {
            SiteMapNode node = SiteMap.Provider.FindSiteMapNode("/Root/TopRated.aspx");
            Assert.Equal("Best Rated", node.Title);
            Assert.Equal("/Root/TopRated.aspx", node.Key);
        }

        private static void TabsStep_ClearedTabIsTranslatedAgain()
        {
            SiteMapNode node = SiteMap.Provider.FindSiteMapNode("/Root/TopRated.aspx");
            Assert.Equal("TopRated", node.ResourceKey);
            Assert.Equal("Top Rated", node.Title);
        }

        [Fact]
        public void TextFileStep_SavesTheEditedText_OnlyIntoAnExistingFile()
        {
            string file = Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "RootTests.HomePage.Title.txt");
            File.WriteAllText(file, "Welcome");
            File.SetAttributes(file, FileAttributes.ReadOnly);
            HostResponse form = WebHost.SetUp.Get("/TestPages/Root/TextFile.aspx", "file=~/App_Data/RootTests.HomePage.Title.txt");
            Assert.Contains("Welcome</textarea>", form.Text);

            HostResponse saved = postBack("/TestPages/Root/TextFile.aspx?file=~/App_Data/RootTests.HomePage.Title.txt", form, "btnSave", "", "editTextFile1$txtContent", "Welcome to the portal");
            Assert.Contains("[saved]", saved.Text);
            Assert.Equal("Welcome to the portal", File.ReadAllText(file));

            HostResponse missing = postBack("/TestPages/Root/TextFile.aspx?file=~/App_Data/RootTests.Missing.txt", form, "btnSave", "", "editTextFile1$txtContent", "text");
            Assert.Contains("[IOException]", missing.Text);
            Assert.False(File.Exists(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "RootTests.Missing.txt")));
            Assert.Contains("[InvalidOperationException]", postBack("/TestPages/Root/TextFile.aspx", form, "btnSave", "", "editTextFile1$txtContent", "text").Text);
        }

        [Fact]
        public void MasterAdmin_IsCreatedOnce_AsAMasterUserOfNoSite()
        {
            WebHost.SetUp.Run(MasterAdmin_IsCreatedOnceInWeb);
        }

        private static void MasterAdmin_IsCreatedOnceInWeb()
        {
            var form = (Controls_createNewUserSmall)new Page().LoadControl("~/Controls/createNewUserSmall.ascx");
            ((TextBox)form.FindControl("txtUserName")).Text = "MasterAdmin";
            ((TextBox)form.FindControl("txtEmail")).Text = "master@localhost";
            ((TextBox)form.FindControl("txtPassword")).Text = "abc";
            string password = null;
            bool sendMessage = false;
            Assert.Null(form.CreateMasterAdminUser(ref password, ref sendMessage));

            ((TextBox)form.FindControl("txtPassword")).Text = "Master-1";
            User master = form.CreateMasterAdminUser(ref password, ref sendMessage);
            Assert.NotNull(master);
            Assert.Equal("Master-1", password);
            User stored = UserManager.Instance.RetrieveMaster("masteradmin");
            Assert.Equal(master.UserID, stored.UserID);
            Assert.Null(stored.SiteName);
            Assert.Equal("master@localhost", stored.Email);
            Assert.True(((MediaLibrarianMembershipProvider)Membership.Provider).ValidateUser("MasterAdmin", "Master-1", "any-site"));

            Assert.Null(form.CreateMasterAdminUser(ref password, ref sendMessage));
        }

        [Fact]
        public void CleanUsers_ListsUsersOfAllSites_AndDeletesAUserOnlyWithItsSite()
        {
            WebHost.SetUp.Run(CleanUsers_ListsAndDeletesInWeb);
        }

        private static void CleanUsers_ListsAndDeletesInWeb()
        {
            var provider = (MediaLibrarianMembershipProvider)Membership.Provider;
            var roles = (MediaLibrarianRoleProvider)Roles.Provider;
            MembershipCreateStatus status;
            User owner = provider.CreateUser("owner", "Owner-1", "owner@localhost", true, "cleanusers-a", out status);
            User member = provider.CreateUser("member", "Member-1", "member@localhost", true, "cleanusers-b", out status);
            HttpContext.Current.Items[SiteHelperContextKey] = "cleanusers-a";
            roles.AddUsersToRoles(new[] { "owner" }, new[] { MediaLibrarianRoleProvider.AdministratorsRole });

            var rows = UserManager.GetUsersOfAllSites().Rows.Cast<System.Data.DataRow>().Where(r => ((string)r["ApplicationName"]).StartsWith("cleanusers-")).ToList();
            Assert.Equal(new[] { "cleanusers-a", "cleanusers-b" }, rows.Select(r => (string)r["ApplicationName"]));
            Assert.Equal(owner.UserID, (Guid)rows[0]["UserId"]);
            Assert.Equal("member", rows[1]["UserName"]);
            Assert.True(roles.IsUserInRole("owner", MediaLibrarianRoleProvider.AdministratorsRole, "cleanusers-a"));
            Assert.False(roles.IsUserInRole("member", MediaLibrarianRoleProvider.AdministratorsRole, "cleanusers-b"));

            Assert.False(provider.DeleteUser(owner.UserID, "cleanusers-b", true));
            Assert.NotNull(UserManager.Instance.Retrieve(owner.UserID));
            Assert.True(provider.DeleteUser(owner.UserID, "cleanusers-a", true));
            Assert.Null(UserManager.Instance.Retrieve(owner.UserID));
            Assert.NotNull(UserManager.Instance.Retrieve(member.UserID));
        }

        [Fact]
        public void ContactUsers_AllUsersReachesEveryUserOfTheSite_AndOwnersOnlyItsOwners()
        {
            WebHost.SetUp.Run(ContactUsers_ChoicesReachInWeb);
        }

        /// <summary>
        /// The page passes its second choice as siteOwners; ContactUsersWork, which the licence refuses,
        /// then mails GetAllOwners, else GetAllUsers: these lookups run here.
        /// </summary>
        private static void ContactUsers_ChoicesReachInWeb()
        {
            var provider = (MediaLibrarianMembershipProvider)Membership.Provider;
            var roles = (MediaLibrarianRoleProvider)Roles.Provider;
            MembershipCreateStatus status;
            provider.CreateUser("contact-owner", "Owner-1", "contact-owner@localhost", true, "contactusers", out status);
            provider.CreateUser("contact-member", "Member-1", "contact-member@localhost", true, "contactusers", out status);
            roles.AddUserToRole("contact-owner", MediaLibrarianRoleProvider.SiteOwnersRole, "contactusers");
            Assert.Equal(new[] { "contact-member", "contact-owner" }, provider.GetAllUsers("contactusers").Select(u => u.UserName).OrderBy(n => n));
            Assert.Equal(new[] { "contact-owner" }, provider.GetAllOwners("contactusers", roles).Select(u => u.UserName));
        }

        private static string SiteHelperContextKey
        {
            get { return MediaLibrarianCore.Helpers.SiteHelper.ContextSiteName; }
        }

        [Fact]
        public void EventLogViewer_FiltersByTypeAndSearchText()
        {
            string source = "evlog-" + Guid.NewGuid().ToString("N");
            writeEntries(source);
            HostResponse all = WebHost.SetUp.Get("/TestPages/Root/EventLog.aspx");
            Assert.Equal(200, all.Status);

            HostResponse searched = postBack("/TestPages/Root/EventLog.aspx", all, "viewEventLog1$btnSearch", "Search", "viewEventLog1$txtSearch", source, "viewEventLog1$ddEvenLogType1$ddEnum", "");
            Assert.Contains(source + " disk full", searched.Text);
            Assert.Contains(source + " disk slow", searched.Text);
            Assert.Contains(source + " started", searched.Text);

            HostResponse errors = postBack("/TestPages/Root/EventLog.aspx", searched, "viewEventLog1$btnSearch", "Search",
                "viewEventLog1$txtSearch", source, "viewEventLog1$ddEvenLogType1$ddEnum", ((int)EventLogType.Error).ToString());
            Assert.Contains(source + " disk full", errors.Text);
            Assert.DoesNotContain(source + " disk slow", errors.Text);
            Assert.DoesNotContain(source + " started", errors.Text);
        }

        private static void writeEntries(string source)
        {
            File.WriteAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "RootTests.EventSource.txt"), source);
            WebHost.SetUp.Run(EventLogViewer_WriteEntriesInWeb);
        }

        private static void EventLogViewer_WriteEntriesInWeb()
        {
            string source = File.ReadAllText(HttpContext.Current.Server.MapPath("~/App_Data/RootTests.EventSource.txt"));
            EventLogManager.Instance.WriteEntry(source, EventLogType.Error, "DISK", null, source + " disk full");
            EventLogManager.Instance.WriteEntry(source, EventLogType.Warning, "DISK", null, source + " disk slow");
            EventLogManager.Instance.WriteEntry(source, EventLogType.Information, "START", null, source + " started");
        }

        [Fact]
        public void RootAdminLinks_ListTheAdminPages_AndTheSetupFromAdmin()
        {
            HostResponse links = WebHost.SetUp.Get("/TestPages/Root/AdminLinks.aspx");
            Assert.Equal(200, links.Status);
            Assert.Contains("href=\"/Root/Admin/CleanUsers.aspx\"", links.Text);
            Assert.Contains("href=\"/Root/Admin/EventLog.aspx\"", links.Text);
            Assert.Contains("href=\"/Root/Setup/Default.aspx?" + SetupHelper.InvokedFromAdminQueryParameter + "=true\"", links.Text);
            Assert.Contains("The users of the sites", links.Text);
            Assert.DoesNotContain("href=\"/Root/Admin/Default.aspx\"", links.Text);
        }

        [Fact]
        public void SetupMenu_ShowsPagesThatNeedACompletedSetup_OnlyOnceItHasRun()
        {
            WebHost.SetUp.Run(SetupMenu_ShowsAllPagesInWeb);
            WebHost.NotSetUp.Run(SetupMenu_ShowsOnlyTheFirstSetupInWeb, "/Root/Setup/Default.aspx");
        }

        private static void SetupMenu_ShowsAllPagesInWeb()
        {
            Assert.Equal(new[] { true, true, true }, setupMenuVisibility());
        }

        private static void SetupMenu_ShowsOnlyTheFirstSetupInWeb()
        {
            Assert.Equal(new[] { true, false, false }, setupMenuVisibility());
        }

        private static bool[] setupMenuVisibility()
        {
            Control menu = new Page().LoadControl("~/Root/Setup/Controls/SetupMenu.ascx");
            MethodInfo isNodeVisible = typeof(Root_Setup_Controls_SetupMenu).GetMethod("IsNodeVisible", BindingFlags.Instance | BindingFlags.NonPublic);
            SiteMapNodeCollection pages = SiteMap.Providers[SiteMapHelper.SetupXmlSiteMapProviderName].RootNode.ChildNodes;
            return pages.Cast<SiteMapNode>().Select(node => (bool)isNodeVisible.Invoke(menu, new object[] { node })).ToArray();
        }

        private static HostResponse signIn(string user, string password)
        {
            return _admin.Value.Get("/TestPages/Root/SignIn.aspx", "user=" + HttpUtility.UrlEncode(user) + "&password=" + HttpUtility.UrlEncode(password));
        }

        /// <summary>
        /// The root admin's ticket cookie ("name=value") the response sets, or null.
        /// </summary>
        private static string ticket(HostResponse response)
        {
            return response.Headers.Where(h => h.Key == "Set-Cookie" && h.Value.StartsWith(RootAdminAuthentication.RootAdminCookieName + "="))
                .Select(h => h.Value.Split(';')[0]).FirstOrDefault();
        }

        private static string storedPassword()
        {
            string config = File.ReadAllText(Path.Combine(_admin.Value.PhysicalRoot, "Root", "Admin", "Web.config"));
            return Regex.Match(config, "key=\"RootAdminPassword\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// Posts the form of a page back with its hidden state fields and the given name/value
        /// pairs (a button's name and text first, to click it).
        /// </summary>
        private static HostResponse postBack(string path, HostResponse form, params string[] fields)
        {
            var body = new StringBuilder();
            foreach (Match hidden in Regex.Matches(form.Text, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                append(body, hidden.Groups[1].Value, HttpUtility.HtmlDecode(hidden.Groups[2].Value));
            for (int i = 0; i < fields.Length; i += 2)
                append(body, fields[i], fields[i + 1]);
            string[] pathAndQuery = path.Split('?');
            var request = new HostRequest { Method = "POST", Path = pathAndQuery[0], Query = pathAndQuery.Length > 1 ? pathAndQuery[1] : "", Body = Encoding.UTF8.GetBytes(body.ToString()) };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
            return WebHost.SetUp.Process(request);
        }

        private static void append(StringBuilder body, string name, string value)
        {
            body.Append(body.Length > 0 ? "&" : "").Append(HttpUtility.UrlEncode(name)).Append('=').Append(HttpUtility.UrlEncode(value));
        }
    }
}
