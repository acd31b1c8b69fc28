using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The parts that waited for other areas: the members widget, the text area property editor,
    /// the profile page, the form results editor, the root pages' content editor, the root admin's
    /// clean-up of sites and the setup's favicon upload.
    /// </summary>
    public class Fu3Tests
    {
        private static MediaLibrarianMembershipProvider Provider
        {
            get { return (MediaLibrarianMembershipProvider)Membership.Provider; }
        }

        private static User newUser(string siteName, string name, bool isApproved, bool? isPrivate)
        {
            MembershipCreateStatus status;
            User user = Provider.CreateUser(name, "pw-" + name, name + "@example.com", isApproved, siteName, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            user.IsPrivate = isPrivate;
            UserManager.Instance.Save(user);
            return user;
        }

        [Fact]
        public void ProfileCleanUpAndRootPages_AreRefusedByTheLicence()
        {
            HostResponse profile = WebHost.SetUp.Get("/fu3-profile/profile.aspx");
            Assert.Equal(500, profile.Status);
            Assert.Contains("LicenseException", profile.Text);
            Assert.EndsWith("/Root/License/LicenseExpired.aspx", WebHost.SetUp.Get("/Root/Admin/CleanUp.aspx").Header("Location"));
            HostResponse rootPages = WebHost.SetUp.Get("/Root/Setup/RootPages.aspx", "page=Default");
            Assert.Equal(500, rootPages.Status);
            Assert.Contains("LicenseException", rootPages.Text);
        }

        [Fact]
        public void MembersWidget_ListsApprovedPublicMembers_UpToItsNumber()
        {
            WebHost.SetUp.Run(() =>
            {
                SiteManager.Instance.Save(new Site { SiteName = "fu3-members", Created = DateTime.Now });
                newUser("fu3-members", "ann", true, false);
                newUser("fu3-members", "bob", true, null);
                newUser("fu3-members", "cyd", false, false);
                newUser("fu3-members", "dee", true, false);
                newUser("fu3-members", "eve", true, false);
            });
            Func<string, string[]> shown = query => Regex.Matches(WebHost.SetUp.Get("/fu3-members/TestPages/Fu3/Users.aspx", query).Text, "<li class=\"user\">.*?\\s(\\w+)\\s*</li>", RegexOptions.Singleline)
                .Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "ann", "dee" }, shown("number=2"));
            Assert.Equal(new[] { "ann", "dee", "eve" }, shown("number=0"));
        }

        [Fact]
        public void TextAreaEditor_AppendsAnUploadedImageToTheText()
        {
            const string page = "/fu3-text/TestPages/Fu3/TextArea.aspx";
            HostResponse first = WebHost.SetUp.Get(page);
            Assert.Contains("[Hello]", first.Text);
            string upload = Regex.Match(first.Text, "name=\"([^\"]*usiwrTextMain\\$)FileUpload1\"").Groups[1].Value;
            string text = Regex.Match(first.Text, "name=\"([^\"]*txtArea)\"").Groups[1].Value;
            HostResponse uploaded = Forms.PostFile(page, first, upload + "FileUpload1", "dot.png", SitesTests.Png(10, 10),
                new Dictionary<string, string> { { upload + "btnUpload", "Upload" }, { text, "Hello" } });
            Assert.Matches("\\[Hello<img src=\"/Upload/fu3-text/MainText/dot_\\w+\\.png\" alt=\"\" />\\]", uploaded.Text);
        }

        [Fact]
        public void RootDataEditor_SavesEachPagePartIntoItsFile_AndNoFileOutsideRootContent()
        {
            const string page = "/TestPages/Fu3/RootData.aspx";
            string folder = Path.Combine(WebHost.SetUp.PhysicalRoot, "RootData", "RootContent");
            File.WriteAllText(Path.Combine(folder, "Fu3Test.htm"), "<html><body><p>Main</p></body></html>");
            File.WriteAllText(Path.Combine(folder, "Fu3Test$Side.htm"), "<html><body><p>Side</p></body></html>");

            HostResponse edit = WebHost.SetUp.Get(page, "page=Fu3Test");
            Assert.Contains("<legend>Fu3Test - Side</legend>", edit.Text);
            Assert.Contains("&lt;p&gt;Main&lt;/p&gt;", edit.Text);
            var fields = new Dictionary<string, string> { { "__EVENTTARGET", "editRootData1$btnSave" } };
            foreach (Match item in Regex.Matches(edit.Text, "name=\"(editRootData1\\$rptEdits\\$ctl\\d+\\$)hfFilePath\"[^>]*value=\"([^\"]*)\""))
                fields[item.Groups[1].Value + "txtHtmlContent1$txtArea"] = "<p>New " + Path.GetFileNameWithoutExtension(item.Groups[2].Value) + "</p>";
            Assert.Equal(2, fields.Count - 1);
            Assert.Contains("The changes were saved.", Forms.Post(page, fields, edit, "page=Fu3Test").Text);
            Assert.Contains("<body>\r\n    <p>New Fu3Test$Side</p>\r\n</body>", File.ReadAllText(Path.Combine(folder, "Fu3Test$Side.htm")));
            Assert.Contains("<p>New Fu3Test</p>", File.ReadAllText(Path.Combine(folder, "Fu3Test.htm")));

            string config = Path.Combine(WebHost.SetUp.PhysicalRoot, "Web.config");
            string before = File.ReadAllText(config);
            string hidden = Regex.Match(edit.Text, "name=\"(editRootData1\\$rptEdits\\$ctl00\\$hfFilePath)\"").Groups[1].Value;
            fields[hidden] = Path.Combine(folder, "..", "..", "Web.config");
            HostResponse refused = Forms.Post(page, fields, edit, "page=Fu3Test");
            Assert.Equal(500, refused.Status);
            Assert.Contains("is not located in the root content folder", refused.Text);
            Assert.Equal(before, File.ReadAllText(config));
        }

        [Fact]
        public void Favicon_OnlyANonEmptyIcoIsUploaded_AndSavingMovesItToTheRoot()
        {
            const string page = "/TestPages/Fu3/Favicon.aspx";
            HostResponse first = WebHost.SetUp.Get(page);
            var save = new Dictionary<string, string> { { "btnSave", "Save" } };
            Assert.Contains("[nothing to save]", Forms.Post(page, save, first).Text);
            var upload = new Dictionary<string, string> { { "UploadFavicon1$btnUpload", "Upload" } };
            Assert.Contains("The file must be an .ico file.", Forms.PostFile(page, first, "UploadFavicon1$FileUpload1", "icon.png", SitesTests.Png(16, 16), upload).Text);
            Assert.Contains("The file is empty.", Forms.PostFile(page, first, "UploadFavicon1$FileUpload1", "icon.ico", new byte[0], upload).Text);

            byte[] icon = SitesTests.Png(16, 16);
            HostResponse uploaded = Forms.PostFile(page, first, "UploadFavicon1$FileUpload1", "C:\\icons\\mine.ico", icon, upload);
            Assert.Contains("image.axd?nocache=true&amp;imagepath=" + HttpUtility.UrlEncode("~/App_Data/Temp/favicon.ico"), uploaded.Text);
            string temp = Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Temp", "favicon.ico");
            Assert.Equal(icon, File.ReadAllBytes(temp));

            HostResponse saved = Forms.Post(page, save, uploaded);
            Assert.Contains("[saved]", saved.Text);
            Assert.Equal(icon, File.ReadAllBytes(Path.Combine(WebHost.SetUp.PhysicalRoot, "favicon.ico")));
            Assert.False(File.Exists(temp));
            Assert.Contains("imagepath=" + HttpUtility.UrlEncode("~/favicon.ico"), saved.Text);
        }

        [Fact]
        public void CleanUpSearch_FindsSitesByQuotedTermsOnePageAtATime()
        {
            WebHost.SetUp.Run(() =>
            {
                foreach (string name in new[] { "fu3-find-b", "fu3-find-a", "fu3-find-c" })
                    SiteManager.Instance.Save(new Site { SiteName = name, Created = DateTime.Now, Author = name == "fu3-find-c" ? "O'Hara" : "Ann" });
                Assert.Equal(new[] { "fu3-find-b" }, SiteManager.Instance.RetrieveSites("SiteName LIKE 'fu3-find-%'", null, 1, 1).Select(s => s.SiteName));
                Assert.Equal(3, SiteManager.Instance.GetTotalCount());
                string where = String.Format("(SiteName LIKE '%{0}%' OR Author LIKE '%{0}%')", SqlHelper.CleanValue("o'hara"));
                Assert.Equal(new[] { "fu3-find-c" }, SiteManager.Instance.RetrieveSites(where, "", 0, 0).Select(s => s.SiteName));
            });
        }

        [Fact]
        public void DeleteWithFiles_RemovesTheSiteItsUsersContentAndFiles_AndNoOtherSites()
        {
            WebHost.SetUp.Run(DeleteWithFiles_RemovesTheSiteItsUsersContentAndFiles_AndNoOtherSitesInWeb);
        }

        private static void DeleteWithFiles_RemovesTheSiteItsUsersContentAndFiles_AndNoOtherSitesInWeb()
        {
            var server = HttpContext.Current.Server;
            foreach (string name in new[] { "fu3-gone", "fu3-kept" })
            {
                SiteManager.Instance.Save(new Site { SiteName = name, Created = DateTime.Now });
                newUser(name, "ulla", true, false);
                string file = server.MapPath("~/Upload/" + name + "/Media/song.mp3");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, "tune");
                MediaManager.Instance.Save(new Media { MediaID = Guid.NewGuid(), SiteName = name, FilePath = "~/Upload/" + name + "/Media/song.mp3" });
                AnnouncementManager.Instance.Save(new Announcement { SiteName = name, Description = "news", CreatedTime = DateTime.Now, Via = Announcement.DefaultVia });
            }
            File.WriteAllText(server.MapPath("~/media-of-gone.jpg"), "jpg");
            MediaManager.Instance.Save(new Media { MediaID = Guid.NewGuid(), SiteName = "fu3-gone", FilePath = "~/media-of-gone.jpg" });

            SiteManager.Instance.DeleteWithFiles(SiteManager.Instance.Retrieve("fu3-gone"), Provider, (MediaLibrarianRoleProvider)Roles.Provider, server);

            Assert.Null(SiteManager.Instance.Retrieve("fu3-gone"));
            Assert.Empty(UserManager.Instance.GetAllUsers("fu3-gone"));
            Assert.Equal(0, MediaManager.Instance.Count("SiteName = 'fu3-gone'") + AnnouncementManager.Instance.Count("SiteName = 'fu3-gone'"));
            Assert.False(File.Exists(server.MapPath("~/media-of-gone.jpg")));
            Assert.False(Directory.Exists(server.MapPath("~/Upload/fu3-gone")));

            Assert.NotNull(SiteManager.Instance.Retrieve("fu3-kept"));
            Assert.Single(UserManager.Instance.GetAllUsers("fu3-kept"));
            Assert.Equal(2, MediaManager.Instance.Count("SiteName = 'fu3-kept'") + AnnouncementManager.Instance.Count("SiteName = 'fu3-kept'"));
            Assert.True(File.Exists(server.MapPath("~/Upload/fu3-kept/Media/song.mp3")));
        }
    }
}
