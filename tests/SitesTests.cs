using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The site creation wizard's page for the tests: btnBehindGate runs what the wizard's create
    /// button runs after the licence check (which refuses every new site), and writes the result.
    /// </summary>
    public class CreateSiteTestPage : Page
    {
        protected UserControl wizard1;

        protected void btnBehindGate_Click(object sender, EventArgs e)
        {
            Validate();
            if (!IsValid)
            {
                Response.Write("[invalid]");
                return;
            }
            Type wizard = wizard1.GetType().BaseType;
            object[] created = new object[4];
            if (!(bool)wizard.GetMethod("CreateSiteWithNewAdmin", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard1, created))
            {
                Response.Write("[not created]");
                return;
            }
            var siteHelper = new SiteHelper(((Site)created[0]).SiteName);
            wizard.GetMethod("SendSiteCreatedEmail", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard1, new[] { created[1], siteHelper, created[2], created[3] });
            Response.Write(String.Format("[created {0} {1} {2}]", siteHelper.SiteName, ((User)created[1]).UserName, created[3]));
        }
    }

    /// <summary>
    /// The header editor's page for the tests: it binds a stored header image and writes what the
    /// editor gives back to be saved.
    /// </summary>
    public class HeaderInfoTestPage : Page
    {
        protected Controls_headerInfo HeaderInfo1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
                return;
            HeaderInfo1.HeaderText = "Stored text";
            HeaderInfo1.HeaderIsImage = true;
            HeaderInfo1.HeaderImage = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
            HeaderInfo1.HeaderImageType = "image/png";
            HeaderInfo1.DataBind();
        }

        protected void btnRead_Click(object sender, EventArgs e)
        {
            byte[] image = HeaderInfo1.GetHeaderImage();
            Response.Write(String.Format("[image {0} valid {1} bytes {2} type {3}]", HeaderInfo1.GetHeaderIsImage(), HeaderInfo1.DataIsValidToGet,
                image == null ? 0 : image.Length, HeaderInfo1.GetHeaderImageType()));
        }
    }

    /// <summary>
    /// Site creation, the site's settings and the site templates (skins).
    /// </summary>
    public class SitesTests
    {
        private static Dictionary<string, string> wizardFields(string siteName, string userName, string password, string access)
        {
            return new Dictionary<string, string>
            {
                { "wizard1$SiteName1$txtSiteName1$txtSiteName", siteName },
                { "wizard1$ddSiteTemplate1$ddList1", "The_Summer" },
                { "wizard1$rblSiteAccessLevel$rblAccess", access },
                { "wizard1$createNewUserSmall1$txtUserName", userName },
                { "wizard1$createNewUserSmall1$txtEmail", userName + "@sites.example.com" },
                { "wizard1$createNewUserSmall1$txtPassword", password },
                { "wizard1$createNewUserSmall1$txtPasswordConfirm", password },
                { "wizard1$cbTOS", "on" },
            };
        }

        [Fact]
        public void CreatingASite_IsRefusedByTheLicence_AndBehindItMakesTheSiteItsAdministratorAndTheMail()
        {
            Dictionary<string, string> fields = wizardFields("summerhouse", "anna", "secret1", "PrivateWithRegistration");
            fields.Add("wizard1$btnCreate", "Create my site");
            HostResponse refused = Forms.Post("/TestPages/Sites/CreateSite.aspx", fields);
            Assert.Equal(302, refused.Status);
            Assert.Contains("/Root/License/LicenseLimit.aspx?", refused.Header("Location"));
            WebHost.SetUp.Run(CreatingASite_RefusedStoresNothingInWeb);

            fields = wizardFields("summerhouse", "anna", "secret1", "PrivateWithRegistration");
            fields.Add("btnBehindGate", "x");
            Assert.Contains("[created summerhouse anna False]", Forms.Post("/TestPages/Sites/CreateSite.aspx", fields).Text);
            WebHost.SetUp.Run(CreatingASite_MakesTheSiteItsAdministratorAndTheMailInWeb);
        }

        private static void CreatingASite_RefusedStoresNothingInWeb()
        {
            Assert.Null(SiteManager.Instance.Retrieve("summerhouse"));
            Assert.Null(UserManager.Instance.Retrieve("anna", "summerhouse"));
        }

        private static void CreatingASite_MakesTheSiteItsAdministratorAndTheMailInWeb()
        {
            Site site = SiteManager.Instance.Retrieve("summerhouse");
            Assert.Equal("The_Summer", site.TemplateName);
            Assert.False(site.IsEntireSitePublic);
            Assert.True(site.RequiresRegistration);
            Assert.True(site.RunSetupSiteWizard);
            Assert.Equal(DateTime.Today, site.Created.Date);

            Assert.Equal("anna", SecurityHelper.GetSiteOwnerName("summerhouse"));
            User owner = UserManager.Instance.Retrieve("anna", "summerhouse");
            Assert.True(owner.IsInRole(MediaLibrarianRoleProvider.AdministratorsRole));
            Assert.True(((MediaLibrarianMembershipProvider)Membership.Provider).ValidateUser("anna", "secret1", "summerhouse"));
            Assert.False(owner.AutoGeneratedPasswordOrDefault);

            MembershipInvitation invitation = MembershipInvitationManager.Instance.RetrieveQuery("SiteName = 'summerhouse'").Single();
            Assert.Equal("Default", invitation.Name);
            Assert.Equal("An invitation to become a member", invitation.MessageTemplateObject.Subject);

            string mail = Mails.Find(HttpContext.Current.Server.MapPath("~/App_Data/Mail"), "To: anna@sites.example.com");
            Assert.Contains("Subject: Your new site summerhouse at MediaLibrarian", mail);
            Assert.Contains("Visit it at: http://127.0.0.1:8080/summerhouse/", mail);
            Assert.Contains("Manage it at: http://127.0.0.1:8080/summerhouse/Admin/EditSite.aspx", mail);
            Assert.DoesNotContain("Your password:", mail);
        }

        [Fact]
        public void CreatingASite_WithAMadeUpPasswordMailsIt_AndARefusedAccountLeavesNoSite()
        {
            Dictionary<string, string> fields = wizardFields("springfield", "bert", "", "Public");
            fields.Add("btnBehindGate", "x");
            Assert.Contains("[created springfield bert True]", Forms.Post("/TestPages/Sites/CreateSite.aspx", fields).Text);

            fields = wizardFields("autumnleaves", "carl", "ab", "Public");
            fields.Add("btnBehindGate", "x");
            string refused = Forms.Post("/TestPages/Sites/CreateSite.aspx", fields).Text;
            Assert.Contains("[not created]", refused);
            Assert.Contains("The password is too short.", refused);
            Assert.Contains("The administrator&#39;s account could not be created", refused.Replace("'", "&#39;"));
            WebHost.SetUp.Run(CreatingASite_WithAMadeUpPasswordMailsIt_AndARefusedAccountLeavesNoSiteInWeb, "/Default.aspx?sn=springfield");
        }

        private static void CreatingASite_WithAMadeUpPasswordMailsIt_AndARefusedAccountLeavesNoSiteInWeb()
        {
            Site site = SiteManager.Instance.Retrieve("springfield");
            Assert.True(site.IsEntireSitePublic);
            Assert.False(site.RequiresRegistrationOrDefault);
            User owner = UserManager.Instance.Retrieve("bert", "springfield");
            Assert.True(owner.AutoGeneratedPasswordOrDefault);
            string password = ((MediaLibrarianMembershipProvider)Membership.Provider).GetPassword("bert", null);
            string mail = Mails.Find(HttpContext.Current.Server.MapPath("~/App_Data/Mail"), "To: bert@sites.example.com");
            Assert.Contains("Your password: " + password, mail);

            Assert.Null(SiteManager.Instance.Retrieve("autumnleaves"));
            Assert.Null(UserManager.Instance.Retrieve("carl", "autumnleaves"));
        }
        [Fact]
        public void SiteName_RefusesReservedTakenAndMalformedNames_AndTakesTheNameOfTheLink()
        {
            WebHost.SetUp.Run(SiteName_TakesOneSiteAndTheLinkOfAnotherInWeb);
            var refused = new Dictionary<string, string>
            {
                { "Controls", "This name is reserved, please choose another one." },
                { "root", "This name is reserved, please choose another one." },
                { "TakenPlace", "The name &#39;TakenPlace&#39; is taken, please choose another one." },
                { "a b", "Use 3 to 30 letters" },
            };
            foreach (var name in refused)
            {
                Dictionary<string, string> fields = wizardFields(name.Key, "eva", "secret1", "Public");
                fields.Add("btnBehindGate", "x");
                string page = Forms.Post("/TestPages/Sites/CreateSite.aspx", fields).Text;
                Assert.Contains("[invalid]", page);
                Assert.Contains(name.Value, page.Replace("'", "&#39;"));
            }

            // a link of the root portal names the site: the name is shown, not asked for
            string query = "snc=" + HttpUtility.UrlEncode(File.ReadAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "snc.txt")));
            HostResponse linked = WebHost.SetUp.Get("/TestPages/Sites/CreateSite.aspx", query);
            Assert.Contains(">linkedplace</span>", linked.Text);
            Assert.DoesNotContain("txtSiteName1$txtSiteName", linked.Text);
            Dictionary<string, string> linkedFields = wizardFields("", "dora", "secret1", "Public");
            linkedFields.Remove("wizard1$SiteName1$txtSiteName1$txtSiteName");
            linkedFields.Add("btnBehindGate", "x");
            Assert.Contains("[created linkedplace dora False]", Forms.Post("/TestPages/Sites/CreateSite.aspx", linkedFields, linked, query).Text);
        }

        private static void SiteName_TakesOneSiteAndTheLinkOfAnotherInWeb()
        {
            SiteManager.Instance.Save(new Site(true) { SiteName = "takenplace" });
            File.WriteAllText(HttpContext.Current.Server.MapPath("~/App_Data/snc.txt"), new PrinoRen.Cryptography.Symmetric().EncryptURLSafe("linkedplace"));
        }
        [Fact]
        public void TemplateChooser_OffersTheTemplatesOfTheMasterPages_FiltersTheirThumbnailsAndTakesTheOneClicked()
        {
            const string page = "/TestPages/Sites/Templates.aspx";
            const string thumbnails = "ddSiteTemplate1$TemplateThumbnails1$";
            HostResponse list = WebHost.SetUp.Get(page);
            string[] offered = Regex.Matches(list.Text, "<option[^>]*value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Contains("The_Winter", offered);
            Assert.Contains("Midnight", offered);
            Assert.DoesNotContain("Root", offered);

            HostResponse browsed = Forms.Post(page, new Dictionary<string, string> { { "ddSiteTemplate1$btnBrowse.x", "3" }, { "ddSiteTemplate1$btnBrowse.y", "3" } }, list);
            string cookie = browsed.Header("Set-Cookie").Split(';')[0];
            Assert.Equal(offered.Length, Regex.Matches(browsed.Text, "name=\"[^\"]*btnTemplateThumb\"").Count);
            Assert.Contains("= All templates =", browsed.Text);

            HostResponse seasons = Forms.Post(page, new Dictionary<string, string> { { "__EVENTTARGET", thumbnails + "ddCategories" }, { thumbnails + "ddCategories", "Seasons" } }, browsed, "", cookie);
            Assert.Equal(new[] { "The_Autumn", "The_Spring", "The_Summer", "The_Winter" }, thumbnailNames(seasons.Text));

            HostResponse baby = Forms.Post(page, new Dictionary<string, string> { { thumbnails + "txtKeyword", "BABY" }, { thumbnails + "btnSearch", "Search" } }, seasons, "", cookie);
            Assert.Empty(thumbnailNames(baby.Text));
            HostResponse found = Forms.Post(page, new Dictionary<string, string> { { thumbnails + "ddCategories", "" }, { thumbnails + "txtKeyword", "SNOW" }, { thumbnails + "btnSearch", "Search" } }, baby, "", cookie);
            Assert.Equal(new[] { "The_Winter" }, thumbnailNames(found.Text));

            string walls = Regex.Match(browsed.Text, "name=\"([^\"]*btnTemplateThumb)\"[^>]*title=\"Walls\"").Groups[1].Value;
            HostResponse chosen = Forms.Post(page, new Dictionary<string, string> { { walls + ".x", "1" }, { walls + ".y", "1" } }, browsed, "", cookie);
            Assert.Matches("<option selected=\"selected\" value=\"Walls\">", chosen.Text);
        }

        private static string[] thumbnailNames(string html)
        {
            return Regex.Matches(html, "name=\"[^\"]*btnTemplateThumb\"[^>]*title=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
        [Fact]
        public void HeaderEditor_ShowsTheStoredImage_UploadsAResizedOneAndRemovesIt()
        {
            const string page = "/headerplace/TestPages/Sites/HeaderInfo.aspx";
            HostResponse stored = WebHost.SetUp.Get(page);
            Assert.Contains("src=\"data:image/png;base64,iVBORw0KGgo", stored.Text);
            string upload = Regex.Match(stored.Text, "name=\"([^\"]*UploadSingleImageWithResize1\\$)FileUpload1\"").Groups[1].Value;
            string tabs = Regex.Match(stored.Text, "name=\"([^\"]*Tabs1)\"").Groups[1].Value;

            HostResponse notAnImage = Forms.PostFile(page, stored, upload + "FileUpload1", "notes.txt", Encoding.ASCII.GetBytes("text"), new Dictionary<string, string> { { upload + "btnUpload", "Upload" }, { tabs, "1" } });
            Assert.Contains("Only JPG, GIF, PNG and BMP images can be uploaded.", notAnImage.Text);
            Assert.False(Directory.Exists(Path.Combine(WebHost.SetUp.PhysicalRoot, "Upload", "headerplace")));

            HostResponse uploaded = Forms.PostFile(page, stored, upload + "FileUpload1", "C:\\pictures\\wide.png", Png(600, 300), new Dictionary<string, string> { { upload + "btnUpload", "Upload" }, { tabs, "1" } });
            string folder = Path.Combine(WebHost.SetUp.PhysicalRoot, "Upload", "headerplace", "Header");
            string original = Directory.GetFiles(folder, "wide_*.png").Single(f => !f.EndsWith("_small.png"));
            using (Image smaller = Image.FromFile(Path.ChangeExtension(original, null) + "_small.png"))
                Assert.Equal(new Size(500, 250), smaller.Size);
            Assert.Contains("image.axd?imagepath=" + HttpUtility.UrlEncode("~/Upload/headerplace/Header/" + Path.GetFileName(original)), HttpUtility.HtmlDecode(uploaded.Text));
            Assert.DoesNotContain("data:image/png", uploaded.Text);

            HostResponse read = Forms.Post(page, new Dictionary<string, string> { { "btnRead", "Read" }, { tabs, "1" } }, uploaded);
            Assert.Contains("[image True valid True bytes " + File.ReadAllBytes(original).Length + " type image/png]", read.Text);

            HostResponse removed = Forms.Post(page, new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(read.Text, "__doPostBack\\(&#39;([^&]*btnRemoveImage)").Groups[1].Value }, { tabs, "1" } }, read);
            Assert.False(File.Exists(original));
            Assert.DoesNotContain("btnRemoveImage", removed.Text);
            Assert.Contains("[image False valid True bytes 0 type image/png]", Forms.Post(page, new Dictionary<string, string> { { "btnRead", "Read" }, { tabs, "0" } }, removed).Text);
        }

        public static byte[] Png(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
        [Fact]
        public void SetupWizard_SavesTheTitleAndHomeText_AndEitherWayStopsShowing()
        {
            WebHost.SetUp.Run(SetupWizard_TwoNewSitesInWeb);
            const string page = "/wizardplace/ContentPages/SetupSite.aspx";
            HostResponse form = WebHost.SetUp.Get(page);
            Assert.Equal(200, form.Status);
            HostResponse saved = Forms.Post(page, new Dictionary<string, string>
            {
                { "txtHeaderTitle", "Our place" },
                { Regex.Match(form.Text, "name=\"(txtHtml1\\$[^\"]*)\"").Groups[1].Value, "<p>Welcome</p>" },
                { "btnSaveChanges", "Save" },
            }, form);
            Assert.Contains(RadAjaxHelper.CloseCurrentWindowScript, saved.Text);
            Forms.Post("/cancelplace/ContentPages/SetupSite.aspx", new Dictionary<string, string> { { "txtHeaderTitle", "Not saved" }, { "btnCancelChanges", "Not now" } });
            WebHost.SetUp.Run(SetupWizard_SavesTheTitleAndHomeText_AndEitherWayStopsShowingInWeb);
        }

        private static void SetupWizard_TwoNewSitesInWeb()
        {
            foreach (string name in new[] { "wizardplace", "cancelplace" })
                SiteManager.Instance.Save(new Site(true) { SiteName = name, HeaderTitle = "New site", RunSetupSiteWizard = true });
        }

        private static void SetupWizard_SavesTheTitleAndHomeText_AndEitherWayStopsShowingInWeb()
        {
            Site saved = SiteManager.Instance.Retrieve("wizardplace");
            Assert.Equal("Our place", saved.HeaderTitle);
            Assert.Equal("<p>Welcome</p>", saved.HomePagerTextMain);
            Assert.False(saved.RunSetupSiteWizard);
            Site cancelled = SiteManager.Instance.Retrieve("cancelplace");
            Assert.Equal("New site", cancelled.HeaderTitle);
            Assert.False(cancelled.RunSetupSiteWizard);
        }

        [Fact]
        public void PageSize_PreselectsTheDefault_AndReportsTheSizeClicked()
        {
            HostResponse sizes = WebHost.SetUp.Get("/TestPages/Sites/PageSize.aspx");
            Assert.Contains("[selected 20]", sizes.Text);
            Assert.Equal(new[] { "10", "20", "50", "100" }, Regex.Matches(sizes.Text, ">(\\d+)</a>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray());
            string fifty = Regex.Match(sizes.Text, "__doPostBack\\(&#39;([^&]*)&#39;[^>]*>50</a>").Groups[1].Value;
            HostResponse changed = Forms.Post("/TestPages/Sites/PageSize.aspx", new Dictionary<string, string> { { "__EVENTTARGET", fifty } }, sizes);
            Assert.Contains("[changed 50][selected 50]", changed.Text);
        }
        [Fact]
        public void SiteTemplates_HaveTheirThemeThumbnailsAndDescription_AndTheirHeaderAndTheSiteEditorAreLicensed()
        {
            WebHost.SetUp.Run(SiteTemplates_ASiteInWeb);
            HostResponse skinned = WebHost.SetUp.Get("/skinplace/TestPages/Sites/Skin.aspx");
            Assert.Equal(500, skinned.Status);
            Assert.Contains("LicenseException", skinned.Text);
            Assert.DoesNotContain("skinned content", skinned.Text);
            WebHost.SetUp.Run(SiteTemplates_HaveTheirThemeThumbnailsAndDescription_AndTheSiteEditorIsLicensedInWeb);
        }

        private static void SiteTemplates_ASiteInWeb()
        {
            SiteManager.Instance.Save(new Site(true) { SiteName = "skinplace", TemplateName = "The_Winter" });
        }

        private static void SiteTemplates_HaveTheirThemeThumbnailsAndDescription_AndTheSiteEditorIsLicensedInWeb()
        {
            List<string> categories;
            List<SiteTemplateUI> templates = TemplateHelper.GetAllTemplatesCached(null, out categories);
            Assert.Equal(13, templates.Count);
            foreach (SiteTemplateUI template in templates)
            {
                Assert.NotEmpty(TemplateHelper.GetCssFilePathsForSiteTemplateCached(template.Name));
                Assert.True(File.Exists(HttpContext.Current.Server.MapPath(template.ThumbnailAppRelativeURL)), template.Name);
                Assert.True(File.Exists(HttpContext.Current.Server.MapPath(template.BigThumbnailAppRelativeURL)), template.Name);
                Assert.NotEmpty(template.Description.CategoriesList);
            }
            Assert.Equal(categories.Distinct().Count(), categories.Count);
            foreach (string master in new[] { "Main.master", "Main_WithSide.master", "Main_NoSide.master" })
                Assert.True(File.Exists(HttpContext.Current.Server.MapPath(TemplateHelper.ResolveRuntimeMasterPageFileForTemplate(master, TemplateHelper.DefaultTemplateName))), master);

            Exception refused = Record.Exception(() => new Page().LoadControl("~/Controls/Site/editSite.ascx"));
            while (refused != null && !(refused is LicenseException))
                refused = refused.InnerException;
            Assert.NotNull(refused);
        }

        [Fact]
        public void TabStrip_ShowsTheRootPagesAndMarksTheCurrentOne()
        {
            WebHost.SetUp.Run(TabStrip_ShowsTheRootPagesAndMarksTheCurrentOneInWeb);
        }

        private static void TabStrip_ShowsTheRootPagesAndMarksTheCurrentOneInWeb()
        {
            var html = new StringWriter();
            HttpContext.Current = InProcessHost.NewContext("/Root/Create.aspx", html);
            var page = (IHttpHandler)System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/TestPages/Sites/TabStrip.aspx", typeof(Page));
            page.ProcessRequest(HttpContext.Current);
            HttpContext.Current.Response.Flush();
            Assert.Matches("<li class=\"currentTab\">\\s*<a[^>]*href=\"/Root/Create.aspx\"", html.ToString());
            Assert.Matches("<li class=\"\">\\s*<a[^>]*href=\"/Root/Latest.aspx\"", html.ToString());
        }
        [Fact]
        public void AccountForm_CreatesTheMasterAdministratorOnce()
        {
            var fields = new Dictionary<string, string>
            {
                { "createNewUserSmall1$txtUserName", "chiefadmin" },
                { "createNewUserSmall1$txtEmail", "chief@sites.example.com" },
                { "createNewUserSmall1$txtPassword", "secret1" },
                { "createNewUserSmall1$txtPasswordConfirm", "secret1" },
                { "btnCreate", "Create" },
            };
            Assert.Contains("[created chiefadmin False]", Forms.Post("/TestPages/Sites/MasterAdmin.aspx", fields).Text);
            string again = Forms.Post("/TestPages/Sites/MasterAdmin.aspx", fields).Text;
            Assert.Contains("[not created]", again);
            Assert.Contains("This user name is taken", again);
            WebHost.SetUp.Run(AccountForm_CreatesTheMasterAdministratorOnceInWeb);
        }

        private static void AccountForm_CreatesTheMasterAdministratorOnceInWeb()
        {
            User master = UserManager.Instance.RetrieveMaster("chiefadmin");
            Assert.Null(master.SiteName);
            Assert.True(((MediaLibrarianMembershipProvider)Membership.Provider).ValidateUser("chiefadmin", "secret1", "anysite"));
        }
    }

    /// <summary>
    /// Posts a page's form as a browser does: the hidden state fields of the page (as last
    /// answered, else as a GET answers) with the given fields.
    /// </summary>
    public static class Forms
    {
        public static HostResponse Post(string path, IDictionary<string, string> fields, HostResponse previous = null, string query = "", string cookie = null)
        {
            string form = (previous ?? WebHost.SetUp.Get(path, query)).Text;
            var values = new List<KeyValuePair<string, string>>();
            foreach (string field in new[] { "__VIEWSTATE", "__VIEWSTATEGENERATOR", "__EVENTVALIDATION" })
            {
                Match value = Regex.Match(form, "name=\"" + field + "\"[^>]*value=\"([^\"]*)\"");
                if (value.Success)
                    values.Add(new KeyValuePair<string, string>(field, HttpUtility.HtmlDecode(value.Groups[1].Value)));
            }
            values.AddRange(fields);
            var request = new HostRequest
            {
                Method = "POST",
                Path = path,
                Query = query,
                Body = Encoding.UTF8.GetBytes(String.Join("&", values.Select(v => HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value))))
            };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
            if (cookie != null)
                request.Headers.Add(new KeyValuePair<string, string>("Cookie", cookie));
            return WebHost.SetUp.Process(request);
        }

        /// <summary>
        /// Posts the form of the previous answer with a file as multipart/form-data.
        /// </summary>
        public static HostResponse PostFile(string path, HostResponse previous, string fileField, string fileName, byte[] content, IDictionary<string, string> fields)
        {
            string boundary = "----" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string> write = text => { byte[] bytes = Encoding.UTF8.GetBytes(text); body.Write(bytes, 0, bytes.Length); };
            var values = new Dictionary<string, string>(fields);
            foreach (string field in new[] { "__VIEWSTATE", "__VIEWSTATEGENERATOR", "__EVENTVALIDATION" })
            {
                Match value = Regex.Match(previous.Text, "name=\"" + field + "\"[^>]*value=\"([^\"]*)\"");
                if (value.Success)
                    values[field] = HttpUtility.HtmlDecode(value.Groups[1].Value);
            }
            foreach (var value in values)
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + value.Key + "\"\r\n\r\n" + value.Value + "\r\n");
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(content, 0, content.Length);
            write("\r\n--" + boundary + "--\r\n");
            var request = new HostRequest { Method = "POST", Path = path, Body = body.ToArray() };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "multipart/form-data; boundary=" + boundary));
            return WebHost.SetUp.Process(request);
        }
    }
}
