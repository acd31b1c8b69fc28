using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using MediaLibrarian.Tests.Host;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The parts that waited for other areas: log-in and sign-up, the invitation mail's senders,
    /// the address field of forms, the site admin menu and the meta-tag editor, behind the
    /// licence gate.
    /// </summary>
    public class Fu1Tests
    {
        private static string MailFolder
        {
            get { return Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail"); }
        }

        [Fact]
        public void LoginSiteSettingsAndSEOPages_AreRefusedByTheLicence()
        {
            foreach (string page in new[] { "/fu1-gate/login.aspx", "/fu1-gate/Admin/EditSite.aspx", "/fu1-gate/Admin/SEO.aspx" })
            {
                HostResponse answer = WebHost.SetUp.Get(page);
                Assert.Equal(500, answer.Status);
                Assert.Contains("LicenseException", answer.Text);
            }
        }

        #region sign-up and log-in

        [Fact]
        public void SigningUpToAPublicSite_ApprovesSignsInAndTellsTheAdmins()
        {
            WebHost.SetUp.Run(SaveSitesWithOwnersInWeb);
            HostResponse joined = signUp("fu1-public", "pete", "");
            Assert.Contains("[joined pete approved=True owner=False canLogIn=True]", joined.Text);
            Assert.Contains(joined.Headers, h => h.Key == "Set-Cookie" && h.Value.StartsWith(".MEDIALIBRARIAN=") && h.Value.Contains("path=/fu1-public"));
            Assert.Contains(joined.Headers, h => h.Key == "Set-Cookie" && h.Value.StartsWith(RootAuthentication.RootAuthenticationCookieName + "="));
            string mail = Mails.Find(MailFolder, "A new member joined fu1-public");
            Assert.Contains("To: owner@fu1-public.example.com", mail);
            Assert.Contains("User name: pete", mail);
        }

        [Fact]
        public void SigningUpToAPrivateSite_WaitsForTheApprovalTheAdminsGetALinkFor()
        {
            WebHost.SetUp.Run(SaveSitesWithOwnersInWeb);
            HostResponse joined = signUp("fu1-private", "pia", "secret1");
            Assert.Contains("[joined pia approved=False owner=False canLogIn=False]", joined.Text);
            Assert.DoesNotContain(joined.Headers, h => h.Key == "Set-Cookie" && h.Value.StartsWith(".MEDIALIBRARIAN="));
            string mail = Mails.Find(MailFolder, "A new member of fu1-private awaits your approval");
            Assert.Contains("To: owner@fu1-private.example.com", mail);
            string link = Regex.Match(mail, @"http://127\.0\.0\.1:8080(/fu1-private/Approve\.aspx\?uid=[\w-]+)").Groups[1].Value;
            Assert.NotEqual("", link);
            WebHost.SetUp.Run(TheApproveLinkFindsTheMemberWhoThenLogsInInWeb, link);
        }

        private static void SaveSitesWithOwnersInWeb()
        {
            foreach (string site in new[] { "fu1-public", "fu1-private" })
            {
                if (SiteManager.Instance.Retrieve(site) != null)
                    continue;
                SiteManager.Instance.Save(new Site(true) { SiteName = site, IsEntireSitePublic = site == "fu1-public", RequiresRegistration = true });
                HttpContext.Current.Items[SiteHelper.ContextSiteName] = site;
                Membership.CreateUser("owner", "secret1", "owner@" + site + ".example.com");
                Roles.AddUserToRole("owner", MediaLibrarianRoleProvider.SiteOwnersRole);
                Roles.AddUserToRole("owner", MediaLibrarianRoleProvider.AdministratorsRole);
            }
        }

        private static void TheApproveLinkFindsTheMemberWhoThenLogsInInWeb()
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = "fu1-private";
            User member = StateHelper.GetCurrentUserSecured();
            Assert.Equal("pia", member.UserName);
            SecurityHelper.ApproveUser(member, new SiteHelper("fu1-private"));
            Assert.True(Membership.Provider.ValidateUser("pia", "secret1"));
            Assert.Equal("owner", SecurityHelper.GetSiteOwnerName("fu1-private"));
        }

        private static HostResponse signUp(string site, string userName, string password)
        {
            return Forms.Post("/TestPages/Fu1/SignUp.aspx", new Dictionary<string, string>
            {
                { "CreateNewUserSmall1$txtUserName", userName },
                { "CreateNewUserSmall1$txtEmail", userName + "@fu1.example.com" },
                { "CreateNewUserSmall1$txtPassword", password },
                { "CreateNewUserSmall1$txtPasswordConfirm", password },
                { "btnSignUp", "Sign up" },
            }, null, "sn=" + site);
        }

        [Fact]
        public void LoggingIn_NeedsTheSampleCookieBack()
        {
            WebHost.SetUp.Run(SaveSitesWithOwnersInWeb);
            HostResponse page = WebHost.SetUp.Get("/TestPages/Fu1/SignUp.aspx", "sn=fu1-public");
            Assert.Contains(page.Headers, h => h.Key == "Set-Cookie" && h.Value.StartsWith(CookieHelper.SampleCookieName + "=1"));
            var fields = new Dictionary<string, string> { { "txtLoginUser", "owner" }, { "txtLoginPassword", "secret1" }, { "btnLogin", "Log in" } };

            HostResponse refused = Forms.Post("/TestPages/Fu1/SignUp.aspx", fields, page, "sn=fu1-public");
            Assert.Equal(302, refused.Status);
            Assert.EndsWith("/Root/NoCookies.aspx", refused.Header("Location"));

            Assert.Contains("[valid=True]", Forms.Post("/TestPages/Fu1/SignUp.aspx", fields, page, "sn=fu1-public", CookieHelper.SampleCookieName + "=1").Text);
            fields["txtLoginPassword"] = "wrong";
            Assert.Contains("[valid=False]", Forms.Post("/TestPages/Fu1/SignUp.aspx", fields, page, "sn=fu1-public", CookieHelper.SampleCookieName + "=1").Text);
        }

        [Fact]
        public void WelcomeMail_UsesOnlyTheVariablesTheLoginPageFillsIn()
        {
            WebHost.SetUp.Run(WelcomeMail_UsesOnlyTheVariablesTheLoginPageFillsInInWeb);
        }

        private static void WelcomeMail_UsesOnlyTheVariablesTheLoginPageFillsInInWeb()
        {
            string text = FileUtils.ReadAllTextFromURL("~/App_Data/Email.User.Welcome.txt", true);
            var filled = new[] { "UserName", "Password", "AdminPasswordNote", "ApprovalNote", "SiteName", "ChangePasswordURL", "HomeURL", "RootSiteName", "MembersGuide" };
            string[] used = Regex.Matches(text, "%(\\w+)%").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
            Assert.Empty(used.Except(filled));
            Assert.Contains("AdminPasswordNote", used);
            Assert.Contains("ApprovalNote", used);
            Assert.Equal("Welcome to fu1 at MediaLibrarian", String.Format(TH.Translate("Login", "MemberWelcomeEmailSubject"), "fu1", SiteHelper.RootSiteName));
        }

        #endregion

        [Fact]
        public void InvitationTemplate_KeepsItsSenderAndCopies()
        {
            WebHost.SetUp.Run(InvitationTemplate_KeepsItsSenderAndCopiesInWeb);
        }

        private static void InvitationTemplate_KeepsItsSenderAndCopiesInWeb()
        {
            var message = new MessageTemplate(true) { From = "owner@fu1.example.com", Cc = "cc@fu1.example.com", BCC = "bcc@fu1.example.com", Subject = "Join us", Body = "Hello", IsBodyHtml = false };
            MessageTemplateManager.Instance.Save(message);
            var invitation = new MembershipInvitation { MembershipInvitationID = Guid.NewGuid(), SiteName = "fu1-invite", Name = "Friends", MessageTemplateObject = message };
            MembershipInvitationManager.Instance.Save(invitation);

            MessageTemplate kept = MembershipInvitationManager.Instance.RetrieveQuery("SiteName = 'fu1-invite'").Single().MessageTemplateObject;
            Assert.Equal(new[] { "owner@fu1.example.com", "cc@fu1.example.com", "bcc@fu1.example.com", "Join us" }, new[] { kept.From, kept.Cc, kept.BCC, kept.Subject });
        }

        [Fact]
        public void AddressField_PreselectsTheCountryAndGivesOneLinePerFilledInput()
        {
            const string path = "/TestPages/Forms/FillIn.aspx", query = "file=9.2.Address.xml";
            HostResponse page = WebHost.SetUp.Get(path, query);
            Assert.Contains("<option selected=\"selected\" value=\"Norway\">Norway</option>", page.Text);

            var fields = new Dictionary<string, string>
            {
                { nameOf(page.Text, "txtAddress1"), "1 Main St" }, { nameOf(page.Text, "txtCity"), "Oslo" }, { nameOf(page.Text, "txtState"), "Oslo" },
                { nameOf(page.Text, "txtZip"), "0150" }, { nameOf(page.Text, "ddCountry"), "Norway" }, { "btnSubmit", "Send" },
            };
            string sent = Forms.Post(path, fields, page, query).Text;
            Assert.Contains("[Where=\nAddress: 1 Main St\nCity: Oslo\nState: Oslo\nZip code: 0150\nCountry: Norway]", sent.Replace("\r\n", "\n"));

            fields[nameOf(page.Text, "txtCity")] = "";
            Assert.StartsWith("[invalid rfvCity]", Forms.Post(path, fields, page, query).Text);
        }

        [Fact]
        public void MetaTagEditor_ReadsTheSitesTagsAndWritesThemBackEscaped_AndTheMenuOffersSEOToPublicSitesOnly()
        {
            WebHost.SetUp.Run(SaveSEOSitesInWeb);
            HostResponse page = WebHost.SetUp.Get("/TestPages/Fu1/SEO.aspx", "sn=fu1-seo");
            Assert.Contains("value=\"Our title\"", page.Text);
            Assert.Contains("<option selected=\"selected\" value=\"NOINDEX,FOLLOW\">", page.Text);
            Assert.Contains("<option selected=\"selected\" value=\"de-DE\">", page.Text);
            Assert.Contains("value=\"Ann Lee\"", page.Text);
            Assert.Contains("value=\"&amp;copy; " + DateTime.Now.Year + " Fu1-Seo\"", page.Text);
            Assert.Contains("/fu1-seo/Admin/SEO.aspx", page.Text);
            Assert.Contains(">Manage the Forms<", page.Text);
            Assert.DoesNotContain("/Admin/SEO.aspx", WebHost.SetUp.Get("/TestPages/Fu1/SEO.aspx", "sn=fu1-members").Text);

            var fields = new Dictionary<string, string> { { "EditMetaTags1$txtTitle", "Say \"hi\" 1>0" }, { "EditMetaTags1$ddRobots", "NOINDEX,FOLLOW" }, { "btnSave", "Save" } };
            Assert.Contains("[saved]", Forms.Post("/TestPages/Fu1/SEO.aspx", fields, page, "sn=fu1-seo").Text);
            WebHost.SetUp.Run(SavedTagsAreEscapedInWeb);
        }

        private static void SaveSEOSitesInWeb()
        {
            if (SiteManager.Instance.Retrieve("fu1-seo") != null)
                return;
            SiteManager.Instance.Save(new Site(true) { SiteName = "fu1-seo", IsEntireSitePublic = true, Author = "Ann Lee",
                SeoMetaTags = "<meta name=\"title\" content=\"Our title\">\n<meta name=\"robots\" content=\"ALL,NOINDEX,FOLLOW\">\n<meta name=\"language\" content=\"de-DE\">" });
            SiteManager.Instance.Save(new Site(true) { SiteName = "fu1-members", IsEntireSitePublic = true, RequiresRegistration = true });
        }

        private static void SavedTagsAreEscapedInWeb()
        {
            string tags = SiteManager.Instance.Retrieve("fu1-seo").SeoMetaTags;
            Assert.Contains("<meta name=\"title\" content=\"Say &quot;hi&quot; 1&gt;0\">", tags);
            Assert.Contains("<meta name=\"robots\" content=\"ALL,NOINDEX,FOLLOW\">", tags);
            Assert.Contains("<meta name=\"language\" content=\"de-DE\">", tags);
            Assert.Contains("<meta name=\"author\" content=\"Ann Lee\">", tags);
        }

        private static string nameOf(string page, string suffix)
        {
            return Regex.Match(page, "name=\"([^\"]*\\$" + suffix + ")\"").Groups[1].Value;
        }
    }
}
