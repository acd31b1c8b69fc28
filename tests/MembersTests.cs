using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using MediaLibrarian.Tests.Host;
using MediaLibrarian.WebCode;
using MediaLibrarian.WebCode.HttpHandlers;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MembershipUtilities;
using PrinoRen.Security;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// Member accounts behind the licence gate: the provider, SecurityHelper, StateHelper, the
    /// members' controls and content page, the image handler and the managers they call.
    /// </summary>
    public class MembersTests
    {
        private static string MailFolder
        {
            get { return Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail"); }
        }

        private static MediaLibrarianMembershipProvider Provider
        {
            get { return (MediaLibrarianMembershipProvider)Membership.Provider; }
        }

        private static User NewUser(string siteName, string name, string email, bool isApproved)
        {
            MembershipCreateStatus status;
            User user = Provider.CreateUser(name, "pw-" + name, email, isApproved, siteName, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            return user;
        }

        private static HostResponse PostForm(string path, params string[] namesAndValues)
        {
            var form = new StringBuilder("__EVENTTARGET=&__EVENTARGUMENT=");
            for (int i = 0; i < namesAndValues.Length; i += 2)
                form.Append('&').Append(HttpUtility.UrlEncode(namesAndValues[i])).Append('=').Append(HttpUtility.UrlEncode(namesAndValues[i + 1]));
            var request = new HostRequest { Method = "POST", Path = path, Body = Encoding.ASCII.GetBytes(form.ToString()) };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
            return WebHost.SetUp.Process(request);
        }

        [Fact]
        public void MemberPages_AnswerTheLicenceRefusal()
        {
            foreach (string page in new[] { "Approve.aspx", "optout.aspx", "ChangePassword.aspx", "RetrievePassword.aspx", "Members.aspx" })
            {
                HostResponse response = WebHost.SetUp.Get("/pages-site/" + page);
                Assert.Equal(500, response.Status);
                Assert.Contains("LicenseException", response.Text);
            }
        }

        [Fact]
        public void RetrievePassword_MailsThePasswordOfTheSitesUser()
        {
            WebHost.SetUp.Run(() => NewUser("retrieve-site", "rita", "rita@example.com", true));

            HostResponse sent = PostForm("/retrieve-site/TestPages/Members/RetrievePassword.aspx",
                "retrievePassword1$txtUserOrEmail", "RITA@example.com", "retrievePassword1$btnRetrievePassword", "x");
            Assert.Contains("Your password has been e-mailed to you.", sent.Text);
            string mail = Mails.Find(MailFolder, "To: rita@example.com");
            Assert.NotNull(mail);
            Assert.Contains("Your password: pw-rita", mail);
            Assert.Contains("retrieve-site", mail);

            HostResponse unknown = PostForm("/retrieve-site/TestPages/Members/RetrievePassword.aspx",
                "retrievePassword1$txtUserOrEmail", "nobody", "retrievePassword1$btnRetrievePassword", "x");
            Assert.Contains("No member with this user name or e-mail was found.", unknown.Text);
            Assert.Contains("E-mail my password", unknown.Text);
        }

        [Fact]
        public void Approve_TheSecuredLinkFindsTheUserWhoIsApprovedAndMailed()
        {
            WebHost.SetUp.Run(Approve_TheSecuredLinkFindsTheUserWhoIsApprovedAndMailedInWeb);
        }

        private static void Approve_TheSecuredLinkFindsTheUserWhoIsApprovedAndMailedInWeb()
        {
            User user = NewUser("approve-site", "amos", "amos@example.com", false);
            string link = new GuidQueryParameter(user.UserID, null).EncryptedString;
            HttpContext.Current = InProcessHost.NewContext("/Approve.aspx?uid=" + link, TextWriter.Null);
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = "approve-site";
            User found = StateHelper.GetCurrentUserSecured();
            Assert.Equal(user.UserID, found.UserID);
            Assert.False(Provider.ValidateUser("amos", "pw-amos", "approve-site"));

            SecurityHelper.ApproveUser(found, new SiteHelper("approve-site"));
            Assert.True(Provider.ValidateUser("amos", "pw-amos", "approve-site"));
            string mail = Mails.Find(HttpRuntime.AppDomainAppPath + "App_Data/Mail", "To: amos@example.com");
            Assert.Contains("approve-site", mail);
            Assert.Contains("RetrievePassword.aspx", mail);

            HttpContext.Current = InProcessHost.NewContext("/Approve.aspx?uid=" + link.Substring(1), TextWriter.Null);
            Assert.Null(StateHelper.GetCurrentUserSecured());
        }

        [Fact]
        public void OptOut_TheUserOfTheLinkGetsNoMoreMails()
        {
            WebHost.SetUp.Run(OptOut_TheUserOfTheLinkGetsNoMoreMailsInWeb);
        }

        private static void OptOut_TheUserOfTheLinkGetsNoMoreMailsInWeb()
        {
            User user = NewUser("optout-site", "otto", "otto@example.com", true);
            HttpContext.Current = InProcessHost.NewContext("/optout.aspx?uid=" + user.UserID, TextWriter.Null);
            SecurityHelper.OptOutUser(StateHelper.GetCurrentUser(), true);
            User stored = UserManager.Instance.Retrieve(user.UserID);
            Assert.True(stored.NotificationsOptOut);
            Assert.True(stored.NotificationsOptOutByUser);

            SecurityHelper.OptInUser(stored);
            Assert.False(UserManager.Instance.Retrieve(user.UserID).NotificationsOptOut);
            HttpContext.Current = InProcessHost.NewContext("/optout.aspx?uid=not-a-guid", TextWriter.Null);
            Assert.Null(StateHelper.GetCurrentUser());
        }

        [Fact]
        public void UserPage_ShowsAPublicProfileAndTheEmailOnlyWithTheSecuredFlag()
        {
            WebHost.SetUp.Run(UserPage_ShowsAPublicProfileAndTheEmailOnlyWithTheSecuredFlagInWeb);
            string[] ids = File.ReadAllLines(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "view-site.txt"));
            string publicID = ids[0], privateID = ids[1], seml = ids[2];

            string page = WebHost.SetUp.Get("/view-site/ContentPages/User.aspx", "uid=" + publicID).Text;
            Assert.Contains("vera", page);
            Assert.Contains("Graz", page);
            Assert.Contains("Austria", page);
            Assert.Contains("Female", page);
            Assert.Contains("I &lt;3 photos", page);
            Assert.Contains("Comments: 1", page);
            Assert.Contains("/image.axd?imagepath=" + HttpUtility.UrlEncode("~/Pictures/EmptyFemale.png"), page);
            Assert.DoesNotContain("vera@example.com", page);
            Assert.Contains("vera@example.com", WebHost.SetUp.Get("/view-site/ContentPages/User.aspx", "uid=" + publicID + "&" + seml.Split('?')[1]).Text);

            HostResponse hidden = WebHost.SetUp.Get("/view-site/ContentPages/User.aspx", "uid=" + privateID);
            Assert.Equal(200, hidden.Status);
            Assert.DoesNotContain("paul", hidden.Text);
            Assert.Equal(200, WebHost.SetUp.Get("/view-site/ContentPages/User.aspx").Status);
        }

        private static void UserPage_ShowsAPublicProfileAndTheEmailOnlyWithTheSecuredFlagInWeb()
        {
            User user = NewUser("view-site", "vera", "vera@example.com", true);
            user.FirstName = "Vera";
            user.City = "Graz";
            user.Country = "Austria";
            user.Gender = Gender.Female;
            user.AboutMe = "I <3 photos";
            user.IsPrivate = false;
            UserManager.Instance.Save(user);
            MediaFeedbackManager.Instance.Save(new MediaFeedback { MembershipID = user.UserID });
            User hidden = NewUser("view-site", "paul", "paul@example.com", true);
            string seml = URLs.AddSecureQueryParameter("User.aspx", "seml", true, false, "view-site");
            File.WriteAllLines(HttpRuntime.AppDomainAppPath + "App_Data/view-site.txt", new[] { user.UserID.ToString(), hidden.UserID.ToString(), seml });
        }

        [Fact]
        public void ImageHandler_ServesImagesAndTheEmptyImageForAnythingElse()
        {
            HostResponse image = WebHost.SetUp.Get("/image.axd", "imagepath=~/Pictures/EmptyMale.png");
            Assert.Equal(200, image.Status);
            Assert.Equal("image/png", image.Header("Content-Type"));
            Assert.Contains("PNG", image.Text);
            // a file name with a plus keeps it through the link the program builds
            File.Copy(Path.Combine(WebHost.SetUp.PhysicalRoot, "Pictures", "EmptyMale.png"), Path.Combine(WebHost.SetUp.PhysicalRoot, "Pictures", "a+b.png"), true);
            Assert.Equal("image/png", WebHost.SetUp.Get("/image.axd", ImageHandler.ResolveImagePath("~/Pictures/a+b.png", true).Split('?')[1]).Header("Content-Type"));

            Assert.Equal("image/gif", WebHost.SetUp.Get("/image.axd", "imagepath=~/Pictures/Missing.png").Header("Content-Type"));
            HostResponse notAnImage = WebHost.SetUp.Get("/image.axd", "imagepath=~/App_Data/Email.PasswordRetrieve.txt");
            Assert.Equal("image/gif", notAnImage.Header("Content-Type"));
            Assert.DoesNotContain("Password", notAnImage.Text);
        }

        [Fact]
        public void UploadPicture_KeepsTheOriginalBesideAResizedCopyOrOnlyTheResizedOne()
        {
            WebHost.SetUp.Run(UploadPicture_KeepsTheOriginalBesideAResizedCopyOrOnlyTheResizedOneInWeb);
        }

        private static void UploadPicture_KeepsTheOriginalBesideAResizedCopyOrOnlyTheResizedOneInWeb()
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = "upload-site";
            byte[] photo;
            using (var bitmap = new Bitmap(1000, 500))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                photo = stream.ToArray();
            }
            var upload = (UserControls.UploadSingleImageWithResize)new Page().LoadControl("~/UserControls/UploadSingleImageWithResize.ascx");
            upload.DestinationFolderName = "Profile";

            upload.KeepOriginal = true;
            ImageFileUploadedArgs kept = upload.SaveImage("me.png", photo);
            Assert.StartsWith("~/Upload/upload-site/Profile/me_", kept.RootOperatorFilePath);
            Assert.Equal(photo, File.ReadAllBytes(kept.PhysicalFilePath));
            using (Image small = Image.FromFile(kept.SmallerImageFilePath))
                Assert.Equal(new Size(500, 250), small.Size);
            Assert.True(kept.WasResized);
            Assert.Equal("image/png", kept.MimeType);

            upload.KeepOriginal = false;
            ImageFileUploadedArgs resized = upload.SaveImage("me.png", photo);
            Assert.Null(resized.RootOperatorSmallerImageFilePath);
            using (Image only = Image.FromFile(resized.PhysicalFilePath))
                Assert.Equal(500, only.Width);

            Assert.Null(upload.SaveImage("notes.png", Encoding.ASCII.GetBytes("no image")));
        }

        [Fact]
        public void Provider_UpdatesFindsAndTellsThePasswordOfTheSitesUsersOnly()
        {
            WebHost.SetUp.Run(Provider_UpdatesFindsAndTellsThePasswordOfTheSitesUsersOnlyInWeb);
        }

        private static void Provider_UpdatesFindsAndTellsThePasswordOfTheSitesUsersOnlyInWeb()
        {
            User user = NewUser("provider-site", "pia", "pia@example.com", true);
            user.City = "Oslo";
            Provider.UpdateUser(user, "PROVIDER-SITE");
            Assert.Equal("Oslo", UserManager.Instance.Retrieve(user.UserID).City);
            Assert.Throws<System.Configuration.Provider.ProviderException>(() => Provider.UpdateUser(user, "other-site"));

            Assert.Equal(user.UserID, Provider.GetUserByNameOrEmail("PIA", "provider-site").UserID);
            Assert.Equal(user.UserID, Provider.GetUserByNameOrEmail("Pia@Example.com", "provider-site").UserID);
            Assert.Null(Provider.GetUserByNameOrEmail("pia", "other-site"));
            Assert.Equal("pw-pia", Provider.GetPasswordForUser("pia", "provider-site"));
            Assert.Null(Provider.GetPasswordForUser("pia", "other-site"));
        }

        [Fact]
        public void Users_ArePagedByADynamicCondition()
        {
            WebHost.SetUp.Run(Users_ArePagedByADynamicConditionInWeb);
        }

        private static void Users_ArePagedByADynamicConditionInWeb()
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = "list-site";
            NewUser("list-site", "owen", "owen@example.com", true);
            Roles.AddUserToRole("owen", MediaLibrarianRoleProvider.SiteOwnersRole);
            User master = NewUser("list-site", "max", "max@example.com", true);
            master.IsMaster = true;
            UserManager.Instance.Save(master);
            foreach (string name in new[] { "cleo", "bea", "abe" })
                NewUser("list-site", name, name + "@example.com", true);
            Assert.True(Provider.ValidateUser("bea", "pw-bea", "list-site"));
            Assert.True(Provider.ValidateUser("cleo", "pw-cleo", "list-site"));

            List<User> page = UserManager.Instance.RetrieveSiteUsersForObjectDataSource("list-site",
                "NotificationsOptOutOrDefault == @0 && LoggedInAtLeastOnce == @1 ", new object[] { false, true }, 1, 1);
            Assert.Equal(new[] { "cleo" }, page.Select(u => u.UserName));
            Assert.Equal(2, UserManager.Instance.GetTotalCount());
            Assert.Equal(5, UserManager.Instance.RetrieveSiteUsersForObjectDataSource("list-site", null, null, 0, 0).Count);
        }

        [Fact]
        public void MembersPage_TakesTheAdministratorsAsOwnersAndEveryUserAsMember()
        {
            WebHost.SetUp.Run(MembersPage_TakesTheAdministratorsAsOwnersInWeb);
        }

        private static void MembersPage_TakesTheAdministratorsAsOwnersInWeb()
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = "owners-site";
            foreach (string name in new[] { "olga", "ari", "ben" })
                NewUser("owners-site", name, name + "@example.com", true);
            Roles.AddUserToRole("olga", MediaLibrarianRoleProvider.AdministratorsRole);
            List<User> owners, members;
            // As Members.aspx takes them.
            UserManager.Instance.GetAllUsers("owners-site", out members, out owners, true);
            Assert.Equal(new[] { "olga" }, owners.Select(u => u.UserName));
            Assert.Equal(new[] { "ari", "ben", "olga" }, members.Select(u => u.UserName).OrderBy(n => n));
        }

        [Fact]
        public void UsersList_MarksTheSignedInMember()
        {
            WebHost.SetUp.Run(UsersList_MarksTheSignedInMemberInWeb);
        }

        private static void UsersList_MarksTheSignedInMemberInWeb()
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = "mark-site";
            NewUser("mark-site", "mia", "mia@example.com", true);
            NewUser("mark-site", "mo", "mo@example.com", true);
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("mo"), new string[0]);
            var list = (Controls_Membership_listUsers)new Page().LoadControl("~/Controls/Membership/listUsers.ascx");
            list.DataSource = UserManager.Instance.GetAllUsers("mark-site");
            list.DataBind();
            var html = new StringWriter();
            list.RenderControl(new HtmlTextWriter(html));
            Assert.Contains("class=\"user\"", html.ToString());
            Assert.Equal(1, html.ToString().Split(new[] { "class=\"user currentUser\"" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void Sites_AreFoundByTheirUsersAndPickedAtRandomOutsideTheExcluded()
        {
            WebHost.SetUp.Run(Sites_AreFoundByTheirUsersAndPickedAtRandomOutsideTheExcludedInWeb);
        }

        private static void Sites_AreFoundByTheirUsersAndPickedAtRandomOutsideTheExcludedInWeb()
        {
            foreach (string name in new[] { "find-b", "find-a", "find-c" })
                SiteManager.Instance.Save(new Site { SiteName = name, Created = DateTime.Now });
            NewUser("find-b", "finn", "finn@example.com", true);
            NewUser("find-a", "fred", "finn@example.com", true);

            Assert.Equal(new[] { "find-a", "find-b" }, SiteManager.Instance.RetrieveForUserOrEmail("FINN@example.com").Select(s => s.SiteName));
            Assert.Equal(new[] { "find-b" }, SiteManager.Instance.RetrieveForUserOrEmail("finn").Select(s => s.SiteName));
            Assert.Empty(SiteManager.Instance.RetrieveForUserOrEmail("nobody"));

            var excluded = SiteManager.Instance.RetrieveQuery("SiteName <> 'find-c'");
            var picked = SiteManager.Instance.RetrieveRandom(5, excluded).Select(s => s.SiteName).ToList();
            Assert.Contains("find-c", picked);
            Assert.DoesNotContain(picked, n => excluded.Any(s => s.SiteName == n));
            Assert.Equal(new[] { "find-a", "find-b", "find-c" },
                SiteManager.Instance.RetrieveSQLQuery("(IsDemo IS NULL) AND SiteName LIKE 'find-%'", "SiteName").Select(s => s.SiteName));
        }

        [Fact]
        public void RootAuthentication_TheTicketCarriesUserAndSiteAndRefusesTampering()
        {
            WebHost.SetUp.Run(RootAuthentication_TheTicketCarriesUserAndSiteAndRefusesTamperingInWeb);
        }

        private static void RootAuthentication_TheTicketCarriesUserAndSiteAndRefusesTamperingInWeb()
        {
            RootAuthentication.SetAuthCookie("ruth", "root-site");
            string ticket = HttpContext.Current.Response.Cookies[RootAuthentication.RootAuthenticationCookieName].Value;
            string siteName, userName;

            HttpContext.Current = InProcessHost.NewContext("/Default.aspx", TextWriter.Null);
            Assert.False(RootAuthentication.CurrentRequestHoldsValidTicket(out siteName, out userName));
            HttpContext.Current.Request.Cookies.Add(new HttpCookie(RootAuthentication.RootAuthenticationCookieName, ticket));
            Assert.True(RootAuthentication.CurrentRequestHoldsValidTicket(out siteName, out userName));
            Assert.Equal("root-site", siteName);
            Assert.Equal("ruth", userName);

            HttpContext.Current = InProcessHost.NewContext("/Default.aspx", TextWriter.Null);
            HttpContext.Current.Request.Cookies.Add(new HttpCookie(RootAuthentication.RootAuthenticationCookieName, "00" + ticket.Substring(2)));
            Assert.False(RootAuthentication.CurrentRequestHoldsValidTicket(out siteName, out userName));
            Assert.Null(userName);
        }

        [Fact]
        public void MembershipUserODS_UpdatesOnlyWhatChangedAndDeletes()
        {
            WebHost.SetUp.Run(MembershipUserODS_UpdatesOnlyWhatChangedAndDeletesInWeb);
        }

        private static void MembershipUserODS_UpdatesOnlyWhatChangedAndDeletesInWeb()
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = "ods-site";
            User user = NewUser("ods-site", "oda", "oda@example.com", false);
            MembershipUserODS.Update("oda", true);
            Assert.True(UserManager.Instance.Retrieve(user.UserID).IsApproved);
            MembershipUserODS.Update("oda", "new@example.com", false, "a note", DateTime.MinValue, DateTime.MinValue);
            User stored = UserManager.Instance.Retrieve(user.UserID);
            Assert.Equal("new@example.com", stored.Email);
            Assert.Equal("a note", stored.Comment);
            Assert.False(stored.IsApproved);

            MembershipUserODS.Delete("oda");
            Assert.Null(UserManager.Instance.Retrieve(user.UserID));
        }

        [Fact]
        public void FieldControls_ListCountriesAndGendersAndLinkToTheLogin()
        {
            string page = WebHost.SetUp.Get("/field-site/TestPages/Members/Controls.aspx").Text;
            Assert.Contains("<option value=\"Germany\">Germany</option>", page);
            Assert.True(page.IndexOf(">Austria<") < page.IndexOf(">Germany<"));
            Assert.Contains("<option value=\"2\">Female</option>", page);
            Assert.Contains("[Germany", page);
            Assert.Contains("<a href=\"/field-site/login.aspx\">Log in</a> to leave comments.", page);
        }
    }
}
