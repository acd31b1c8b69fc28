using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using System.Web.UI;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// Forms: building them, filling them in, their results and the video chat.
    /// </summary>
    public class FormsTests
    {
        private const string AllFields = "9.0.AllFields.xml";

        #region building forms

        [Fact]
        public void FormPageAndAdminPageAndEditors_AreRefusedByTheLicence()
        {
            foreach (string page in new[] { "/Form.aspx", "/Admin/ManageForms.aspx" })
            {
                HostResponse response = WebHost.SetUp.Get(page);
                Assert.Equal(500, response.Status);
                Assert.Contains("LicenseException", response.Text);
            }
            WebHost.SetUp.Run(FormEditors_AreRefusedByTheLicenceInWeb);
        }

        private static void FormEditors_AreRefusedByTheLicenceInWeb()
        {
            foreach (string control in new[] { URLs.Controls.EditFormControlURL, "~/Controls/Form/editFormField.ascx" })
                Assert.Contains("LicenseException", Record.Exception(() => new Page().LoadControl(control)).ToString());
        }

        [Fact]
        public void SaveForSite_KeepsTheFieldsInTheirOrderAndMakesTheFormCurrent()
        {
            WebHost.SetUp.Run(SaveForSite_KeepsTheFieldsInTheirOrderAndMakesTheFormCurrentInWeb);
        }

        private static void SaveForSite_KeepsTheFieldsInTheirOrderAndMakesTheFormCurrentInWeb()
        {
            Site site = saveSite("forms-build");
            Form standard = FormsRuntimeManager.Instance.GetCurrentForm(site);
            Assert.Equal("Contact us", standard.Name);
            Assert.Equal(FormsRuntimeManager.DefaultFormFileName, standard.FileName);
            Assert.Single(FormsRuntimeManager.Instance.RetrievePageForObjectDataSourceWithDefault("SiteName = 'forms-build'", null, 20, 0), f => f.Name == "Contact us");
            Assert.Equal(1, FormsRuntimeManager.Instance.Count());

            standard.FormFieldList.RemoveAt(2);
            standard.FormFieldList.Insert(0, new FormField(true) { Type = FormFieldType.Checkboxes, Name = "Topics", DefaultValues = "News;Events" });
            FormManager.Instance.SaveForSite(standard, site);

            Site reloaded = SiteManager.Instance.Retrieve("forms-build");
            Assert.Equal(standard.FormID, reloaded.CurrentFormID);
            Form current = FormsRuntimeManager.Instance.GetCurrentForm(reloaded);
            Assert.NotSame(standard, current);
            Assert.Equal(new[] { "Topics", "Your name", "E-mail", "Message" }, current.FormFieldList.ConvertAll(f => f.Name));
            Assert.Equal(new[] { 0, 1, 2, 3 }, current.FormFieldList.ConvertAll(f => f.WebOrder));
            Assert.Equal("News;Events", current.FormFieldList[0].DefaultValues);
            Assert.Single(FormsRuntimeManager.Instance.RetrievePageForObjectDataSourceWithDefault("SiteName = 'forms-build'", null, 20, 0), f => f.FormID == standard.FormID);

            current.Name = "Contact us again";
            current.FormFieldList.RemoveAt(2);
            FormManager.Instance.SaveForSite(current, reloaded);
            Assert.Equal(new[] { "Topics", "Your name", "Message" }, FormFieldManager.Instance.RetrieveForForm(current.FormID).ConvertAll(f => f.Name));
            Assert.Equal("Contact us again", FormManager.Instance.Retrieve(current.FormID).Name);

            FormManager.Instance.Delete(current);
            Assert.Empty(FormFieldManager.Instance.RetrieveForForm(current.FormID));
            Assert.Equal("Contact us", FormsRuntimeManager.Instance.GetCurrentForm(SiteManager.Instance.Retrieve("forms-build")).Name);
        }

        [Fact]
        public void GetCurrentForm_PrefersTheFormOfTheQueryWhenAskedThenTheSitesThenTheDefault()
        {
            WebHost.SetUp.Run(GetCurrentForm_PrefersTheFormOfTheQueryWhenAskedThenTheSitesThenTheDefaultInWeb);
        }

        private static void GetCurrentForm_PrefersTheFormOfTheQueryWhenAskedThenTheSitesThenTheDefaultInWeb()
        {
            Site site = saveSite("forms-current");
            Form sites = FormsRuntimeManager.Instance.GetDefaultForm();
            sites.Name = "The site's form";
            FormManager.Instance.SaveForSite(sites, site);
            Form other = FormsRuntimeManager.Instance.GetSingleFormFromFileName(AllFields);
            FormManager.Instance.SaveForSite(other, saveSite("forms-other"));

            HttpContext.Current = InProcessHost.NewContext("/Form.aspx?FormID=" + other.FormID, new StringWriter());
            Assert.Equal("All fields", FormsRuntimeManager.Instance.GetCurrentForm(site, true).Name);
            Assert.Equal("The site's form", FormsRuntimeManager.Instance.GetCurrentForm(site, false).Name);
            HttpContext.Current = InProcessHost.NewContext("/Form.aspx?FormID=" + Guid.NewGuid(), new StringWriter());
            Assert.Equal("The site's form", FormsRuntimeManager.Instance.GetCurrentForm(site, true).Name);

            site.CurrentFormID = Guid.NewGuid();
            Assert.Equal("Contact us", FormsRuntimeManager.Instance.GetCurrentForm(site).Name);
            Assert.Throws<ArgumentNullException>(() => FormsRuntimeManager.Instance.GetCurrentForm(null));
        }

        [Fact]
        public void FormFiles_AreListedWithoutTheirLocalizedCopiesAndABrokenOneShowsWhy()
        {
            WebHost.SetUp.Run(FormFiles_AreListedWithoutTheirLocalizedCopiesAndABrokenOneShowsWhyInWeb);
        }

        private static void FormFiles_AreListedWithoutTheirLocalizedCopiesAndABrokenOneShowsWhyInWeb()
        {
            string folder = HostingEnvironment.MapPath(FormsRuntimeManager.FormsFolder);
            File.WriteAllText(Path.Combine(folder, "9.1.Broken.xml"), "<Form><Name>never read");
            File.WriteAllText(Path.Combine(folder, "9.0.AllFields.de.xml"), "<Form><Name>Alle Felder</Name></Form>");

            List<Form> forms = FormsRuntimeManager.Instance.GetAllForms();
            List<string> names = forms.ConvertAll(f => f.Name);
            Assert.Contains("Contact us", names);
            Assert.Contains("All fields", names);
            Assert.DoesNotContain("Alle Felder", names);
            Form broken = forms.Find(f => f.Name == "Unable to load form '9.1.Broken.xml'");
            Assert.NotNull(broken);
            Assert.StartsWith("Inner exception ", broken.Description);

            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                Form german = FormsRuntimeManager.Instance.GetSingleFormFromFileName(AllFields);
                Assert.Equal("Alle Felder", german.Name);
                Assert.Equal(AllFields, german.FileName);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            Assert.Equal("All fields", FormsRuntimeManager.Instance.GetSingleFormFromFileName(AllFields).Name);
            Assert.Throws<ArgumentException>(() => FormsRuntimeManager.Instance.GetSingleFormFromFileName("0.0.DefaultForm.txt"));
            Assert.Throws<ArgumentException>(() => FormsRuntimeManager.Instance.GetSingleFormFromFileName("missing.xml"));
        }

        [Fact]
        public void FormsDropDown_OffersTheFormFilesAndGivesTheChosenForm()
        {
            HostResponse page = WebHost.SetUp.Get("/TestPages/Forms/PickForm.aspx");
            Assert.Contains("<option value=\"0.0.DefaultForm.xml\">Contact us</option>", page.Text);
            Assert.Contains("<option value=\"9.0.AllFields.xml\">All fields</option>", page.Text);

            string select = nameOf(page.Text, "DropDown1");
            HostResponse chosen = post("/TestPages/Forms/PickForm.aspx", "", page.Text, "__EVENTTARGET", select, select, AllFields);
            Assert.Contains("[All fields|13 fields]", chosen.Text);
            Assert.Contains("[none]", post("/TestPages/Forms/PickForm.aspx", "", chosen.Text, "__EVENTTARGET", select, select, "").Text);
        }

        [Fact]
        public void AddingAField_GivesANewFieldOfTheTypeWithItsNameHintAndSampleChoicesAndAPreview()
        {
            HostResponse page = WebHost.SetUp.Get("/TestPages/Forms/AddField.aspx");
            Assert.Contains(">Single line text</a>", page.Text);
            Assert.Contains(">Section break</a>", page.Text);

            HostResponse checkboxes = post("/TestPages/Forms/AddField.aspx", "", page.Text, "__EVENTTARGET", postBackTarget(page.Text, "Check boxes"));
            Assert.Contains("[Checkboxes|Choose any|Tick the choices that apply|Choice 1;Choice 2;Choice 3|True]", checkboxes.Text);
            Assert.Equal(3, Regex.Matches(checkboxes.Text, "<input [^>]*type=\"checkbox\"[^>]*disabled=\"disabled\"").Count);
            Assert.Contains(">Choice 2</label>", checkboxes.Text);

            HostResponse phone = post("/TestPages/Forms/AddField.aspx", "", page.Text, "__EVENTTARGET", postBackTarget(page.Text, "Phone"));
            Assert.Contains("[Phone|Phone|Type your phone number and, if you have one, its extension||True]", phone.Text);
            Assert.Contains("$txtExtension", phone.Text);
        }

        #endregion

        #region filling in forms

        [Fact]
        public void FillingInTheSitesForm_MailsTheEntryToTheOwnerAndKeepsIt()
        {
            WebHost.SetUp.Run(() => { saveSite("forms-fill"); saveOwner("forms-fill", "owner@forms-fill.test"); });

            // requested at the site's address, the form posts back to it and the entry reaches the site
            HostResponse page = WebHost.SetUp.Get("/forms-fill/TestPages/Forms/FillIn.aspx");
            Assert.Contains(">Your name</label>", page.Text);
            Assert.Contains(">Message</label>", page.Text);
            string action = Regex.Match(page.Text, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal("/forms-fill/TestPages/Forms/FillIn.aspx", action);

            HostResponse sent = post(action, "", page.Text, "btnSubmit", "Send",
                nameOf(page.Text, "txtFirstName"), "Ann", nameOf(page.Text, "txtLastName"), "Smith",
                nameOf(page.Text, "txtEmail"), "ann@example.com", nameOf(page.Text, "txtPhone"), "555 1234",
                nameOf(page.Text, "TextBox1"), "line one\r\nline two");

            Assert.Contains("[Your name=Ann Smith][E-mail=ann@example.com][Phone=555 1234][Message=line one\r\nline two]", sent.Text);
            string mail = Mails.Find(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail"), "To: owner@forms-fill.test");
            Assert.NotNull(mail);
            Assert.Contains("<h3>Contact us</h3>", mail);
            Assert.Contains("<td valign=\"top\"><b>Your name</b></td><td>Ann Smith</td>", mail);
            Assert.Contains("<td>line one<br/>line two</td>", mail);
            Assert.Contains("Sent by a visitor who was not signed in", mail);
            WebHost.SetUp.Run(TheEntryIsAmongTheSitesKeptResultsInWeb);
        }

        private static void TheEntryIsAmongTheSitesKeptResultsInWeb()
        {
            var kept = FormResultsManager.Instance.Find("SiteName = 'forms-fill'", "CreatedTime DESC", 20, 0);
            Assert.Single(kept);
            Assert.Equal("Contact us", kept[0].FormName);
            Assert.Contains("Ann Smith", kept[0].Results);
            Assert.Equal(1, FormResultsManager.Instance.Count());
        }

        [Fact]
        public void FillingInEveryFieldType_GivesEachValueAsTheResultsHoldIt()
        {
            HostResponse page = WebHost.SetUp.Get("/TestPages/Forms/FillIn.aspx", "file=" + AllFields);
            Assert.Contains("value=\"Ann\"", page.Text);
            Assert.Contains("value=\"Smith\"", page.Text);
            Assert.Contains("value=\"555-1234\"", page.Text);
            Assert.Contains("value=\"12\"", page.Text);
            Assert.Contains("value=\"06/03/2013\"", page.Text);
            Assert.Contains("<option value=\"\">Pick one</option>", page.Text);
            Assert.Contains(">Tom &amp; Jerry</label>", page.Text);
            Assert.Contains("<hr />", page.Text);

            HostResponse sent = post("/TestPages/Forms/FillIn.aspx", "file=" + AllFields, page.Text, "btnSubmit", "Send",
                nameOf(page.Text, "ctl01$ViewFormField1$FieldControl$txtLine"), "ABC",
                nameOf(page.Text, "TextBox1"), "once upon a time",
                nameOf(page.Text, "txtNumber"), "42",
                nameOf(page.Text, "txtWebsite"), "http://example.com/",
                nameOf(page.Text, "txtDate"), "06/04/2013",
                nameOf(page.Text, "DropDown1"), "Red",
                nameOf(page.Text, "RadioButtonList1"), "Tom &amp; Jerry",
                nameOf(page.Text, "cbList$0"), "a", nameOf(page.Text, "cbList$2"), "c");

            Assert.Contains("[Code=ABC][Title=Mr][Story=once upon a time][Age=42][Mail=me@example.com][Phone=555-1234 ext. 12][Site=http://example.com/][Who=Ann Smith]", sent.Text);
            Assert.Contains("[Day=" + new DateTime(2013, 6, 4).ToString("D", CultureInfo.GetCultureInfo("en-US")) + "]", sent.Text);
            Assert.Contains("[Break=<hr/>][Colour=Red][Cartoon=Tom &amp; Jerry|html][Letters=a;c|html]", sent.Text);
        }

        [Fact]
        public void FillingInWrongly_IsRefusedByTheFieldsValidatorsAndTheCaptcha()
        {
            HostResponse page = WebHost.SetUp.Get("/TestPages/Forms/FillIn.aspx", "file=" + AllFields);
            string code = nameOf(page.Text, "ctl01$ViewFormField1$FieldControl$txtLine");
            var right = new List<string> { "btnSubmit", "Send", code, "ABC", nameOf(page.Text, "DropDown1"), "Green",
                nameOf(page.Text, "RadioButtonList1"), "Bugs", nameOf(page.Text, "cbList$1"), "b" };
            Assert.Contains("[Letters=b|html]", post("/TestPages/Forms/FillIn.aspx", "file=" + AllFields, page.Text, right.ToArray()).Text);

            var wrongs = new[]
            {
                new[] { code, "abc", "revLine" }, new[] { code, "", "rfvLine" }, new[] { nameOf(page.Text, "txtNumber"), "forty", "cmvNumber" },
                new[] { nameOf(page.Text, "DropDown1"), "", "rfvDropDown" }, new[] { nameOf(page.Text, "RadioButtonList1"), "", "rfvRadioButtonList" },
                new[] { nameOf(page.Text, "cbList$1"), "", "Validator1" }, new[] { nameOf(page.Text, "txtExtension"), "twelve", "revExtension" },
                new[] { nameOf(page.Text, "txtEmail"), "not an address", "revEmail" }, new[] { "Captcha1", "a robot was here", "Captcha1" }
            };
            foreach (string[] wrong in wrongs)
            {
                var fields = new List<string>(right);
                int at = fields.IndexOf(wrong[0]);
                if (at >= 0)
                    fields.RemoveRange(at, 2);
                fields.AddRange(new[] { wrong[0], wrong[1] });
                HostResponse refused = post("/TestPages/Forms/FillIn.aspx", "file=" + AllFields, page.Text, fields.ToArray());
                Assert.True(Regex.Match(refused.Text, @"^(\[invalid \w+\])+").Value == "[invalid " + wrong[2] + "]", wrong[0] + "=" + wrong[1] + ": " + refused.Text.Substring(0, 80));
            }
            Assert.Contains("Pick a cartoon", post("/TestPages/Forms/FillIn.aspx", "file=" + AllFields, page.Text, "btnSubmit", "Send").Text);
        }

        #endregion

        #region video chat

        [Fact]
        public void VideoChat_JoinsEveryVisitorOfASiteToOneSessionWithTheStandInScript()
        {
            string first = WebHost.SetUp.Get("/TestPages/Forms/VideoChat.aspx", "sn=video-a").Text;
            string again = WebHost.SetUp.Get("/TestPages/Forms/VideoChat.aspx", "sn=video-a").Text;
            string other = WebHost.SetUp.Get("/TestPages/Forms/VideoChat.aspx", "sn=video-b").Text;

            Assert.Contains("<script src=\"/js/TB.min.js\"", first);
            Assert.Contains("session.connect(apiKey, token)", first);
            Assert.Contains("publisher = session.publish('VideoChat1_myPublisherDiv', publisherProps)", first);
            Assert.Contains("var videoWidth = 300;", first);
            string session = sessionOf(first);
            Assert.StartsWith("1_", session);
            Assert.Equal(session, sessionOf(again));
            Assert.NotEqual(session, sessionOf(other));
            Assert.NotEqual(tokenOf(first), tokenOf(again));

            HostResponse script = WebHost.SetUp.Get("/js/TB.min.js");
            Assert.Equal(200, script.Status);
            Assert.Contains("initSession", script.Text);
        }

        private static string sessionOf(string page)
        {
            return Regex.Match(page, "var sessionId = '([^']*)'").Groups[1].Value;
        }

        private static string tokenOf(string page)
        {
            return Regex.Match(page, "var token = '(T1==[^']*)'").Groups[1].Value;
        }

        #endregion

        private static Site saveSite(string siteName)
        {
            if (SiteManager.Instance.Retrieve(siteName) == null)
                SiteManager.Instance.Save(new Site { SiteName = siteName, Created = DateTime.Now, IsEntireSitePublic = true });
            return SiteManager.Instance.Retrieve(siteName);
        }

        private static void saveOwner(string siteName, string email)
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = siteName;
            Membership.CreateUser("owner", "secret1", email);
            Roles.AddUserToRole("owner", "SiteOwners");
        }

        /// <summary>
        /// The name of the page's one field whose name ends with the suffix.
        /// </summary>
        private static string nameOf(string page, string suffix)
        {
            MatchCollection names = Regex.Matches(page, "name=\"([^\"]*" + Regex.Escape(suffix) + ")\"");
            Assert.True(names.Count > 0, "no field " + suffix);
            return names[0].Groups[1].Value;
        }

        /// <summary>
        /// The control a link of the text posts back for.
        /// </summary>
        private static string postBackTarget(string page, string linkText)
        {
            Match link = Regex.Match(page, "href=\"javascript:__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + Regex.Escape(linkText) + "</a>");
            Assert.True(link.Success, "no link " + linkText);
            return link.Groups[1].Value;
        }

        /// <summary>
        /// Posts the form of a page back with its hidden state fields and the given fields.
        /// </summary>
        private static HostResponse post(string path, string query, string form, params string[] fields)
        {
            var values = new List<string>();
            foreach (string field in new[] { "__VIEWSTATE", "__VIEWSTATEGENERATOR", "__EVENTVALIDATION" })
            {
                Match value = Regex.Match(form, "name=\"" + field + "\"[^>]*value=\"([^\"]*)\"");
                if (value.Success)
                    values.Add(field + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(value.Groups[1].Value)));
            }
            for (int i = 0; i < fields.Length; i += 2)
                values.Add(HttpUtility.UrlEncode(fields[i]) + "=" + HttpUtility.UrlEncode(fields[i + 1]));
            var request = new HostRequest { Method = "POST", Path = path, Query = query, Body = Encoding.ASCII.GetBytes(String.Join("&", values)) };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
            return WebHost.SetUp.Process(request);
        }
    }
}
