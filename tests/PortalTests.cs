using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Compilation;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The root portal's pages and templates: the pages are refused by the licence, so their jobs
    /// run through the code they call, the controls they declare and their master pages around
    /// plain test pages (TestPages/Portal; its Configured folder has its own settings).
    /// </summary>
    public class PortalTests
    {
        private const string ConfiguredPath = "/TestPages/Portal/Configured/x.aspx";

        /// <summary>
        /// The pickup folder of the hosted copy, seen from the test or from inside the copy.
        /// </summary>
        private static string mailFolder()
        {
            return HttpContext.Current != null ? HttpContext.Current.Server.MapPath("~/App_Data/Mail") : Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail");
        }

        /// <summary>
        /// Posts the form of a page back: its hidden state fields, the given fields and, when
        /// eventTarget is given, the control that raised the postback.
        /// </summary>
        private static HostResponse postBack(string path, string query, HostResponse form, string eventTarget, params string[] namesAndValues)
        {
            var body = new StringBuilder();
            foreach (string field in new[] { "__VIEWSTATE", "__VIEWSTATEGENERATOR", "__EVENTVALIDATION" })
            {
                Match value = Regex.Match(form.Text, "name=\"" + field + "\"[^>]*value=\"([^\"]*)\"");
                if (value.Success)
                    body.Append(field).Append('=').Append(HttpUtility.UrlEncode(HttpUtility.HtmlDecode(value.Groups[1].Value))).Append('&');
            }
            if (eventTarget != null)
                body.Append("__EVENTTARGET=").Append(HttpUtility.UrlEncode(eventTarget)).Append("&__EVENTARGUMENT=&");
            for (int i = 0; i < namesAndValues.Length; i += 2)
                body.Append(HttpUtility.UrlEncode(namesAndValues[i])).Append('=').Append(HttpUtility.UrlEncode(namesAndValues[i + 1])).Append('&');
            var request = new HostRequest { Method = "POST", Path = path, Query = query, Body = Encoding.ASCII.GetBytes(body.ToString()) };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
            return WebHost.SetUp.Process(request);
        }

        #region pages and templates

        [Fact]
        public void RootPortalPages_AreRefusedByTheLicenceOnceTheirTemplateIsApplied()
        {
            foreach (string page in new[] { "/Root/Default.aspx", "/Root/TOS.aspx", "/Root/NoCookies.aspx", "/Root/Latest.aspx", "/Root/Contact.aspx" })
            {
                HostResponse response = WebHost.SetUp.Get(page);
                Assert.True(302 == response.Status, page + " answered " + response.Status + ": " + response.Text);
                Assert.EndsWith("/Root/License/LicenseExpired.aspx", response.Header("Location"));
            }
        }

        [Fact]
        public void RootPage_TakesTheMasterOfTheConfiguredTemplate_ElseOfTheFirstTemplateThatHasIt()
        {
            WebHost.SetUp.Run(RootPage_TakesTheMasterOfTheConfiguredTemplate_ElseOfTheFirstTemplateThatHasItInWeb);
        }

        private static void RootPage_TakesTheMasterOfTheConfiguredTemplate_ElseOfTheFirstTemplateThatHasItInWeb()
        {
            Assert.Equal(new[] { "~/_template/Root/Default/2Columns.master", "Default" }, masterAfterPreInit("2Columns.master"));
            HttpContext.Current = InProcessHost.NewContext(ConfiguredPath, new StringWriter());
            Assert.Equal(new[] { "~/_template/Root/MidnightGold/2Columns.master", "MidnightGold" }, masterAfterPreInit("2Columns.master"));
            // MidnightGold has no one-column master
            Assert.Equal(new[] { "~/_template/Root/Default/1Column.master", "Default" }, masterAfterPreInit("1Column.master"));

            foreach (string template in Directory.GetDirectories(HttpContext.Current.Server.MapPath(URLs.RootTemplateFolder)))
                Assert.NotEmpty(Directory.GetFiles(template, "*.css"));
        }

        private static string[] masterAfterPreInit(string runtimeMasterPageFile)
        {
            var page = new Root_NoCookies { RuntimeMasterPageFile = runtimeMasterPageFile };
            typeof(Page).GetField("_context", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, HttpContext.Current);
            typeof(Page).GetMethod("OnPreInit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { EventArgs.Empty });
            return new[] { page.MasterPageFile, page.RootTemplateUsed };
        }

        [Fact]
        public void RootMasterPages_ShowTheNameOrLogo_TheEditableTexts_TheSiteMapAndTheFeedbackLink()
        {
            HostResponse page = WebHost.SetUp.Get("/TestPages/Portal/Master.aspx");
            Assert.Equal(200, page.Status);
            Assert.Matches("<a [^>]*class=\"logo\" href=\"http://127.0.0.1:8080/\">MediaLibrarian</a>", page.Text);
            Assert.Contains("Media sites for everyone", page.Text);
            Assert.Contains("<meta name=\"description\" content=\"Create your own media site\" />", page.Text);
            Assert.Contains("href=\"/Root/Contact.aspx\">Contact</a>", page.Text);
            Assert.DoesNotContain("LicenseLimit.aspx", page.Text);
            Assert.Contains("href=\"mailto:portal@localhost?subject=Feedback on MediaLibrarian.\"", page.Text);
            Assert.DoesNotContain("class=\"subTabs\"", page.Text);
            Assert.Contains("main content", page.Text);

            HostResponse withLogo = WebHost.SetUp.Get("/TestPages/Portal/Configured/Master.aspx");
            Assert.Matches("<a [^>]*class=\"logo\"[^>]*><img [^>]*src=\"[^\"]*logo.png\"", withLogo.Text);

            // every template's master pages fill their placeholders
            string folder = Path.Combine(WebHost.SetUp.PhysicalRoot, "TestPages", "Portal");
            foreach (string master in Directory.GetFiles(Path.Combine(WebHost.SetUp.PhysicalRoot, "_template", "Root"), "*.master", SearchOption.AllDirectories))
            {
                string template = Path.GetFileName(Path.GetDirectoryName(master)), file = Path.GetFileNameWithoutExtension(master);
                string content = "<asp:Content ContentPlaceHolderID=\"cphMain\" runat=\"server\">[main]</asp:Content>";
                if (file != "1Column")
                    content += "<asp:Content ContentPlaceHolderID=\"cphSide\" runat=\"server\">[side]</asp:Content>";
                if (file == "3Columns")
                    content += "<asp:Content ContentPlaceHolderID=\"cphRight\" runat=\"server\">[right]</asp:Content>";
                File.WriteAllText(Path.Combine(folder, template + file + ".aspx"),
                                  "<%@ Page Language=\"C#\" MasterPageFile=\"~/_template/Root/" + template + "/" + file + ".master\" %>" + content);
                HostResponse response = WebHost.SetUp.Get("/TestPages/Portal/" + template + file + ".aspx");
                Assert.True(response.Status == 200, template + "/" + file + ": " + response.Text);
                Assert.Equal(1 + (file != "1Column" ? 1 : 0) + (file == "3Columns" ? 1 : 0), Regex.Matches(response.Text, @"\[(main|side|right)\]").Count);
                Assert.Contains("href=\"/Root/TOS.aspx\">Terms of Service</a>", response.Text);
            }
        }

        [Fact]
        public void SubTabsAndTabStrip_MarkTheCurrentNode_AndSubTabsItsParentToo()
        {
            WebHost.SetUp.Run(SubTabsAndTabStrip_MarkTheCurrentNode_AndSubTabsItsParentTooInWeb, "/Root/Admin/Subscriptions/BasicSettings.aspx");
        }

        private static void SubTabsAndTabStrip_MarkTheCurrentNode_AndSubTabsItsParentTooInWeb()
        {
            SiteMapNode current = SiteMap.CurrentNode;
            MethodInfo subTabsClass = typeof(_template_Root_SubTabs).GetMethod("GetClassName", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo tabStripClass = typeof(Controls_TabStrip).GetMethod("GetClassName", BindingFlags.Instance | BindingFlags.NonPublic);
            var subTabs = new _template_Root_SubTabs();
            var tabStrip = new Controls_TabStrip();
            Assert.Equal("currentTab", subTabsClass.Invoke(subTabs, new object[] { current }));
            Assert.Equal("currentTab", subTabsClass.Invoke(subTabs, new object[] { current.ParentNode }));
            Assert.Equal("", subTabsClass.Invoke(subTabs, new object[] { current.ParentNode.ParentNode }));
            Assert.Equal("currentTab", tabStripClass.Invoke(tabStrip, new object[] { current }));
            Assert.Equal("", tabStripClass.Invoke(tabStrip, new object[] { current.ParentNode }));

            HttpContext.Current = InProcessHost.NewContext("/TestPages/Portal/Master.aspx", new StringWriter());
            Assert.Equal("", subTabsClass.Invoke(subTabs, new object[] { SiteMap.RootNode }));
        }

        #endregion

        #region home page

        [Fact]
        public void HomePage_ListsTheNewestAnnouncementsOfTheSitesThatAreNotHidden()
        {
            WebHost.SetUp.Run(HomePage_ListsTheNewestAnnouncementsOfTheSitesThatAreNotHiddenInWeb);
            HostResponse page = WebHost.SetUp.Get("/TestPages/Portal/Announcements.aspx");
            Assert.Equal(200, page.Status);
            int newer = page.Text.IndexOf("newer news &lt;b&gt;", StringComparison.Ordinal), older = page.Text.IndexOf("older news", StringComparison.Ordinal);
            Assert.True(newer >= 0 && older > newer, page.Text);
            Assert.Matches("annshown/['\"]>annshown</a>", page.Text);
            Assert.DoesNotContain("hidden news", page.Text);
        }

        private static void HomePage_ListsTheNewestAnnouncementsOfTheSitesThatAreNotHiddenInWeb()
        {
            SiteManager.Instance.Save(new Site { SiteName = "annshown", Created = DateTime.Now });
            SiteManager.Instance.Save(new Site { SiteName = "annhidden", Created = DateTime.Now, IsHidden = true });
            foreach (var news in new[] { Tuple.Create("annshown", "older news", -2), Tuple.Create("annshown", "newer news <b>", -1), Tuple.Create("annhidden", "hidden news", 0) })
                AnnouncementManager.Instance.Save(new Announcement { SiteObject = SiteManager.Instance.Retrieve(news.Item1), Description = news.Item2, CreatedTime = DateTime.Now.AddMinutes(news.Item3), Via = Announcement.DefaultVia });

            IList<Announcement> all = AnnouncementManager.Instance.RetrieveForNotHiddenSites(null);
            Assert.DoesNotContain(all, a => a.SiteName == "annhidden");
            Assert.True(all.Select(a => a.Description).ToList().IndexOf("newer news <b>") < all.Select(a => a.Description).ToList().IndexOf("older news"));
            Assert.Single(AnnouncementManager.Instance.RetrieveForNotHiddenSites(1));
        }

        [Fact]
        public void HomePage_TopRatedAndMostViewedMedia_ComeFromTheNextTimePeriod_OfSitesThatAreNotHidden()
        {
            WebHost.SetUp.Run(HomePage_TopRatedAndMostViewedMedia_ComeFromTheNextTimePeriod_OfSitesThatAreNotHiddenInWeb);
        }

        private static void HomePage_TopRatedAndMostViewedMedia_ComeFromTheNextTimePeriod_OfSitesThatAreNotHiddenInWeb()
        {
            SiteManager.Instance.Save(new Site { SiteName = "topshown", Created = DateTime.Now });
            SiteManager.Instance.Save(new Site { SiteName = "tophidden", Created = DateTime.Now, IsHidden = true });
            // recent: rated today (4 on average) and viewed 100 times; old: added and rated two
            // years ago, better rated (5) and viewed more; hidden: the best, but of a hidden site
            Media recent = saveMedia("topshown", "Portal recent", DateTime.Now, 100, 5, 3);
            Media old = saveMedia("topshown", "Portal old", DateTime.Now.AddYears(-2), 1000, 5);
            saveMedia("tophidden", "Portal hidden", DateTime.Now, 100000, 5, 5, 5);

            var topRated = new Dictionary<ContextTimePeriod, Guid>();
            var mostViewed = new Dictionary<ContextTimePeriod, Guid>();
            for (int i = 0; i < 6; i++)
            {
                ContextTimePeriod period;
                Media media = MediaRatingManager.Instance.GetNextTopRatedSingleMedia(out period);
                topRated.Add(period, media.MediaID);
                media = MediaManager.Instance.GetNextMostViewedSingleMedia(out period);
                mostViewed.Add(period, media.MediaID);
            }
            foreach (var periods in new[] { topRated, mostViewed })
            {
                Assert.Equal(6, periods.Count);
                Assert.Equal(old.MediaID, periods[ContextTimePeriod.AllTime]);
                Assert.All(periods.Where(p => p.Key != ContextTimePeriod.AllTime), p => Assert.Equal(recent.MediaID, p.Value));
            }
        }

        private static Media saveMedia(string siteName, string title, DateTime created, int views, params short[] ratings)
        {
            var media = new Media { SiteName = siteName, Title = title, Created = created, Views = views };
            MediaManager.Instance.Save(media);
            foreach (short rating in ratings)
                MediaRatingManager.Instance.Save(new MediaRating { MediaID = media.MediaID, RatingValue = rating, Created = created });
            return media;
        }

        [Fact]
        public void HomePage_DemoSite_IsCreatedWithItsAdministratorMailed_AndCleanedWhenOld()
        {
            WebHost.SetUp.Run(HomePage_DemoSite_IsCreatedWithItsAdministratorMailed_AndCleanedWhenOldInWeb);
        }

        private static void HomePage_DemoSite_IsCreatedWithItsAdministratorMailed_AndCleanedWhenOldInWeb()
        {
            var membership = (MediaLibrarianMembershipProvider)Membership.Provider;
            var roles = (MediaLibrarianRoleProvider)Roles.Provider;
            string sent;
            Site demo = SiteManager.Instance.CreateDemoSite(HttpContext.Current.Server.MapPath("~/DemoSite/"), HttpRuntime.AppDomainAppPath,
                                                            HttpContext.Current.Server.MapPath("~/App_Data/Invitation.Default.txt"), "demo-owner@example.com", membership, roles, out sent);
            Assert.True(demo.IsDemo);
            Assert.Matches("^demo[0-9]{6}$", demo.SiteName);
            Assert.Equal("demo-owner@example.com", sent);
            string mail = Mails.Find(mailFolder(), demo.SiteName);
            Assert.Contains("To: demo-owner@example.com", mail);
            string password = Regex.Match(mail, "Password: (\\S+)").Groups[1].Value;
            Assert.True(membership.ValidateUser(SiteManager.DemoAdministratorUserName, password, demo.SiteName));
            Assert.True(membership.GetUser(SiteManager.DemoAdministratorUserName, demo.SiteName).IsInRole(MediaLibrarianRoleProvider.AdministratorsRole));

            // an address that isn't one leaves nothing behind
            int sites = SiteManager.Instance.GetTotalNumber();
            Assert.Null(SiteManager.Instance.CreateDemoSite(null, null, null, "not an address", membership, roles, out sent));
            Assert.Equal(sites, SiteManager.Instance.GetTotalNumber());
            Assert.Equal(String.Empty, sent);

            Site oldDemo = new Site { SiteName = "olddemo", Created = DateTime.Now.AddDays(-2), IsDemo = true };
            SiteManager.Instance.Save(oldDemo);
            MembershipCreateStatus status;
            membership.CreateUser("Admin", "secret1", "old@example.com", true, "olddemo", out status);
            SiteManager.Instance.Save(new Site { SiteName = "oldsite", Created = DateTime.Now.AddDays(-2) });
            SiteManager.Instance.CleanDemoSites(membership, roles, HttpContext.Current.Server);
            Assert.Null(SiteManager.Instance.Retrieve("olddemo"));
            Assert.Empty(UserManager.Instance.GetAllUsers("olddemo"));
            Assert.NotNull(SiteManager.Instance.Retrieve("oldsite"));
            Assert.NotNull(SiteManager.Instance.Retrieve(demo.SiteName));
        }

        [Fact]
        public void SiteNames_OfTheRootAndOfTheApplicationsFolders_AreForbidden()
        {
            WebHost.SetUp.Run(SiteNames_OfTheRootAndOfTheApplicationsFolders_AreForbiddenInWeb);
        }

        private static void SiteNames_OfTheRootAndOfTheApplicationsFolders_AreForbiddenInWeb()
        {
            string[] forbidden = SiteManager.ForbiddenSiteNames;
            Assert.Contains("Root", forbidden);
            Assert.Contains("Controls", forbidden);
            Assert.Contains("_template", forbidden);
            Assert.DoesNotContain("mysite", forbidden);
        }

        #endregion

        #region terms, latest, contact

        [Fact]
        public void TermsOfService_FillsTheSiteAddress_AndDropsThePricesWithoutSubscriptions()
        {
            WebHost.SetUp.Run(TermsOfService_FillsTheSiteAddress_AndDropsThePricesWithoutSubscriptionsInWeb);
        }

        private static void TermsOfService_FillsTheSiteAddress_AndDropsThePricesWithoutSubscriptionsInWeb()
        {
            string text = termsOfService();
            Assert.StartsWith("Terms of Service<br><br>These terms", text);
            Assert.Contains("created at 127.0.0.1:8080/. By", text);
            Assert.DoesNotContain("Pricing", text);
            Assert.DoesNotContain("%", text);
            Assert.Contains("Thank you for using 127.0.0.1:8080/.", text);

            // with subscriptions the trial and the price a day cheapest are filled in
            PaymentSchemaManager.Instance.Save(new PaymentSchema { Period = 1, PeriodUnit = PaymentPeriodUnit.M, PricePerPeriod = 5m, Currency = Currency.USD });
            PaymentSchemaManager.Instance.Save(new PaymentSchema { Period = 1, PeriodUnit = PaymentPeriodUnit.Y, PricePerPeriod = 50m, Currency = Currency.USD });
            HttpContext.Current = InProcessHost.NewContext(ConfiguredPath, new StringWriter());
            text = termsOfService();
            Assert.Contains("free of charge for 30 days", text);
            Assert.Contains("from 50.00 USD / 1 Year.", text);
        }

        private static string termsOfService()
        {
            var page = new Root_TOS();
            var content = new Literal();
            typeof(Root_TOS).GetField("litContent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, content);
            typeof(Root_TOS).GetMethod("Page_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
            return content.Text;
        }

        [Fact]
        public void LatestPage_ShowsTheBodyOfTheRootContentFile_OfTheUICultureWhenThereIsOne()
        {
            WebHost.SetUp.Run(LatestPage_ShowsTheBodyOfTheRootContentFile_OfTheUICultureWhenThereIsOneInWeb);
        }

        private static void LatestPage_ShowsTheBodyOfTheRootContentFile_OfTheUICultureWhenThereIsOneInWeb()
        {
            Assert.Equal("<h1>Latest additions</h1>", TextHelper.GetBodyContentFromURL(DataPaths.RootContent.LatestTopURL).Trim());

            File.WriteAllText(HttpContext.Current.Server.MapPath("~/RootData/RootContent/Latest$Top.de.htm"), "<html><BODY class=\"x\">Neu</BODY></html>");
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("Neu", TextHelper.GetBodyContentFromURL(DataPaths.RootContent.LatestTopURL));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            Assert.Equal(String.Empty, TextHelper.GetBodyContentFromURL("~/RootData/RootContent/Missing$Top.htm"));
        }

        [Fact]
        public void ContactPage_LinksTheFeedbackAddressInItsContent()
        {
            WebHost.SetUp.Run(ContactPage_LinksTheFeedbackAddressInItsContentInWeb);
        }

        private static void ContactPage_LinksTheFeedbackAddressInItsContentInWeb()
        {
            MethodInfo replace = typeof(Root_Contact).GetMethod("replaceVariables", BindingFlags.Instance | BindingFlags.NonPublic);
            string content = (string)replace.Invoke(new Root_Contact(), new object[] { TextHelper.GetBodyContentFromURL(DataPaths.RootContent.ContactContentURL) });
            Assert.Contains("Write to us at <a href='mailto:portal@localhost'>portal@localhost</a>,", content);
            Assert.Equal("<a href='mailto:portal@localhost'>portal@localhost</a>", replace.Invoke(new Root_Contact(), new object[] { "% feedbackEMAIL %" }));
            Assert.Null(replace.Invoke(new Root_Contact(), new object[] { null }));
        }

        [Fact]
        public void ContactForm_MailsTheQuestionToTheHelpAddress()
        {
            HostResponse form = WebHost.SetUp.Get("/TestPages/Portal/Feedback.aspx");
            HostResponse sent = postBack("/TestPages/Portal/Feedback.aspx", "", form, "feedbackQuestion1$btnAsk",
                                         "feedbackQuestion1$txtEmail", "visitor@example.com", "feedbackQuestion1$txtQuestion", "How do I add a video? (portal form)");
            Assert.Equal(200, sent.Status);
            Assert.Contains("your question has been sent", sent.Text);
            Assert.DoesNotContain("feedbackQuestion1$txtEmail", sent.Text);

            string mail = Mails.Find(mailFolder(), "How do I add a video? (portal form)");
            Assert.Contains("From: portal@localhost", mail);
            Assert.Contains("To: portal@localhost", mail);
            Assert.Contains("Subject: A question from a user", mail);
            Assert.Contains("Portal URL: 'http://127.0.0.1:8080/'", mail);
            Assert.Contains("Portal: 'MediaLibrarian'", mail);
            Assert.Contains("E-mail given: 'visitor@example.com'", mail);
            Assert.DoesNotContain("User name:", mail);
        }

        [Fact]
        public void ContactForm_SendsFromTheVisitorWhenSoConfigured_AndFailsOnAnAddressThatIsNoAddress()
        {
            const string page = "/TestPages/Portal/Configured/Feedback.aspx";
            postBack(page, "", WebHost.SetUp.Get(page), "feedbackQuestion1$btnAsk",
                     "feedbackQuestion1$txtEmail", "visitor@example.com", "feedbackQuestion1$txtQuestion", "Sent from the visitor (portal form)");
            Assert.Contains("From: visitor@example.com", Mails.Find(mailFolder(), "Sent from the visitor (portal form)"));

            HostResponse refused = postBack(page, "", WebHost.SetUp.Get(page), "feedbackQuestion1$btnAsk",
                                            "feedbackQuestion1$txtEmail", "no address", "feedbackQuestion1$txtQuestion", "Never sent (portal form)");
            Assert.Equal(500, refused.Status);
            Assert.Null(Mails.Find(mailFolder(), "Never sent (portal form)"));
        }

        #endregion

        #region site menu and footer

        [Fact]
        public void SiteMenu_TabsRenamedOrHiddenInTheEditMode_AreSavedForTheSite_AndTheFooterShowsTheSite()
        {
            WebHost.SetUp.Run(SiteMenu_TabsRenamedOrHiddenInTheEditMode_AreSavedForTheSite_AndTheFooterShowsTheSiteInWeb);
            const string page = "/TestPages/Portal/SiteMenu.aspx";
            HostResponse view = WebHost.SetUp.Get(page, "sn=menusite");
            Assert.Equal(200, view.Status);
            Assert.Matches("<a [^>]*href=\"[^\"]*/menusite/Category.aspx\"[^>]*>Media</a>", view.Text);
            Assert.DoesNotContain("type=\"checkbox\"", view.Text);
            Assert.DoesNotContain(">Admin</a>", view.Text);
            Assert.Contains("&copy; " + DateTime.Now.Year + " Ann &amp; Co", view.Text);
            Assert.Contains("<i>our footer</i>", view.Text);

            HostResponse edit = WebHost.SetUp.Get(page, "sn=menusite&edit=1");
            Assert.Contains("type=\"checkbox\"", edit.Text);
            // a postback that stays in the edit mode keeps the tabs' paths
            edit = postBack(page, "sn=menusite", edit, null);
            HostResponse saved = postBack(page, "sn=menusite", edit, null, "btnDone", "Done",
                                          "TopMenu1$txtHome", "Home", "TopMenu1$cbHome", "on", "TopMenu1$txtMedia", "<b>Photos</b>", "TopMenu1$cbMedia", "on",
                                          "TopMenu1$txtFunFacts", "Fun facts", "TopMenu1$cbFunFacts", "on", "TopMenu1$txtBlog", "Blog",
                                          "TopMenu1$txtForm", "Form", "TopMenu1$cbForm", "on");
            Assert.Equal(200, saved.Status);
            foreach (HostResponse response in new[] { saved, WebHost.SetUp.Get(page, "sn=menusite") })
            {
                Assert.Matches("<a id=\"TopMenu1_hlMedia\"[^>]*>Photos</a>", response.Text);
                Assert.DoesNotContain("TopMenu1_hlBlog", response.Text);
                Assert.Contains("TopMenu1_hlFunFacts", response.Text);
            }
            Assert.DoesNotContain("Photos", WebHost.SetUp.Get(page, "sn=othermenusite").Text);
        }

        private static void SiteMenu_TabsRenamedOrHiddenInTheEditMode_AreSavedForTheSite_AndTheFooterShowsTheSiteInWeb()
        {
            SiteManager.Instance.Save(new Site { SiteName = "menusite", Created = DateTime.Now, Author = "Ann & Co", FooterText = "<i>our footer</i>" });
            SiteManager.Instance.Save(new Site { SiteName = "othermenusite", Created = DateTime.Now });
        }

        #endregion
    }
}
