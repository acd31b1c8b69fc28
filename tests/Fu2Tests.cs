using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using MediaLibrarian.Tests.Host;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The parts that waited for other areas: managing fun facts, the root admin's settings
    /// editors, site chooser and mass mail, and the site template's tools; behind the licence gate.
    /// </summary>
    [Collection(WebHost.UnloadsCollection)]
    public class Fu2Tests
    {
        private const string FunFacts = "/TestPages/Fu2/FunFacts.aspx";

        #region fun facts

        [Fact]
        public void ManageFunFacts_AddsEditsAndDeletesTheSitesFacts_AndQueuesTheNewFactNotice()
        {
            // a copy of its own: the queued notice must not reach the shared copy's queue
            WebHost host = WebHost.NewSetUp();
            host.Run(() => { saveSite("ff-manage", false); saveSite("ff-other", false); createUser("ff-writer", "ff-manage", false); });
            host.Run(() => FunFactManager.Instance.Save(new FunFact { SiteName = "ff-other", DateTime = DateTime.Now, Description = "fact of another site" }));
            const string query = "sn=ff-manage&as=ff-writer";
            HostResponse empty = host.Get(FunFacts, query);
            Assert.Contains("There is nothing here yet.", empty.Text);
            Assert.DoesNotContain("fact of another site", empty.Text);

            HostResponse added = post(host, FunFacts, query, empty, "ManageFunFacts1$txtDateTime", "3/4/2021", "ManageFunFacts1$txtDescription", "", "ManageFunFacts1$btnInsertFunFact", "Save");
            Assert.Contains("(the fun fact)", added.Text);
            Assert.DoesNotContain("There is nothing here yet.", added.Text);
            host.Run(() =>
            {
                FunFact fact = FunFactManager.Instance.RetrieveQuery("SiteName = 'ff-manage'").Single();
                Assert.Equal(new DateTime(2021, 3, 4), fact.DateTime);
                Assert.Equal(UserManager.Instance.Retrieve("ff-writer", "ff-manage").UserID, fact.MembershipID);
                Assert.Contains(NotificationQueueItemManager.Instance.RetrieveAll(), i => i.SiteName == "ff-manage" && i.Serial == NotificationSerial.NewFunFact);
            });

            HostResponse editing = post(host, FunFacts, query, added, "__EVENTTARGET", "ManageFunFacts1$DataList1$ctl00$btnEdit");
            Assert.Contains("name=\"ManageFunFacts1$DataList1$ctl00$txtDescription\"", editing.Text);
            HostResponse edited = post(host, FunFacts, query, editing, "__EVENTTARGET", "ManageFunFacts1$DataList1$ctl00$btnUpdate",
                "ManageFunFacts1$DataList1$ctl00$txtDateTime", "not a date", "ManageFunFacts1$DataList1$ctl00$txtDescription", "edited & kept");
            Assert.Contains("edited &amp; kept", edited.Text);
            Assert.DoesNotContain("DataList1$ctl00$txtDescription", edited.Text);
            host.Run(() => Assert.Equal(DateTime.Today, FunFactManager.Instance.RetrieveQuery("SiteName = 'ff-manage'").Single().DateTime.Date));

            HostResponse deleted = post(host, FunFacts, query, edited, "__EVENTTARGET", "ManageFunFacts1$DataList1$ctl00$btnDelete");
            Assert.Contains("There is nothing here yet.", deleted.Text);
            host.Run(() => Assert.Empty(FunFactManager.Instance.RetrieveQuery("SiteName = 'ff-manage'")));
        }

        [Fact]
        public void FunFactsReadOnly_OffersNoEditing_AndTheSiteMayHideTheDates()
        {
            WebHost.SetUp.Run(() =>
            {
                saveSite("ff-shown", false);
                saveSite("ff-hidden", true);
                foreach (string site in new[] { "ff-shown", "ff-hidden" })
                    FunFactManager.Instance.Save(new FunFact { SiteName = site, DateTime = new DateTime(2020, 1, 2), Description = "fact of " + site });
            });

            HostResponse shown = WebHost.SetUp.Get(FunFacts, "sn=ff-shown&ro=1");
            Assert.Contains("fact of ff-shown", shown.Text);
            Assert.Contains("funFactDate", shown.Text);
            Assert.DoesNotContain("btnInsert", shown.Text);
            Assert.DoesNotContain("btnEdit", shown.Text);

            HostResponse hidden = WebHost.SetUp.Get(FunFacts, "sn=ff-hidden");
            Assert.Contains("fact of ff-hidden", hidden.Text);
            Assert.DoesNotContain("funFactDate", hidden.Text);
            Assert.Contains("btnEdit", hidden.Text);
        }

        [Fact]
        public void FunFactPages_AreRefusedByTheLicence()
        {
            foreach (string page in new[] { "/ff-pages/FunFacts/Default.aspx", "/ff-pages/Admin/ManageFunFacts.aspx" })
            {
                HostResponse response = WebHost.SetUp.Get(page);
                Assert.Equal(500, response.Status);
                Assert.Contains("LicenseException", response.Text);
            }
        }

        #endregion

        #region root admin

        [Fact]
        public void ConfigValues_ListTheFilteredSettingsInEditorsFittingTheirValues()
        {
            const string page = "/TestPages/Fu2/ConfigValues.aspx";
            HostResponse list = WebHost.SetUp.Get(page, "filter=test.,RootSite.Name");
            Assert.Contains("Name of the portal", list.Text);
            Assert.DoesNotContain("Smtp", list.Text);
            Assert.Equal(3, Regex.Matches(list.Text, "name=\"[^\"]*ddTrueFalse\"").Count);

            HostResponse saved = post(WebHost.SetUp, page, "filter=test.,RootSite.Name", list,
                "List1$rptAppSettings$ctl03$configEditorValueControl1$ctl00$ddTrueFalse", "True", "btnSave", "Save");
            Assert.Contains("[valid True][Test.On=true][Test.AlsoOn=true][Test.Off=true][MediaLibrarian.RootSite.Name=MediaLibrarian]", saved.Text);

            HostResponse blank = post(WebHost.SetUp, page, "filter=RootSite.Name", WebHost.SetUp.Get(page, "filter=RootSite.Name"),
                "List1$rptAppSettings$ctl01$configEditorValueControl1$ctl00$txtPlainText", " ", "btnSave", "Save");
            Assert.Contains("[valid False]", blank.Text);

            var editors = new Dictionary<string, string>
            {
                { "key=MediaLibrarian.DefaultTemplate", "ddSiteTemplate" }, { "key=MediaLibrarian.RootSite.Template", "ddSiteTemplate" },
                { "key=Jobs.StartTime&value=7:30 AM", "Widgets_PropertyEditors_txtTime" }, { "key=X&value=FALSE", "Widgets_PropertyEditors_cbTrueFalse" },
                { "key=X&value=42", "Widgets_PropertyEditors_txtNumber" }, { "key=X&value=3.5", "Widgets_PropertyEditors_txtPlainText" }
            };
            foreach (var editor in editors)
                Assert.Contains("[editor " + editor.Value + "]", WebHost.SetUp.Get(page, "filter=none&" + editor.Key).Text);
            HostResponse time = WebHost.SetUp.Get(page, "filter=none&key=Jobs.StartTime&value=7:30 AM");
            Assert.Contains("[value 7:30 AM]", post(WebHost.SetUp, page, "filter=none", time, "btnSave", "Save").Text);
        }

        [Fact]
        public void ConfigEditor_ListsTheSettingsBandedByPrefix_AndSavesAnEditedValueIntoWebConfig()
        {
            WebHost host = WebHost.NewSetUp();
            host.RunToUnload(() => ConfigEditor_SavesInto(host));
            Assert.Contains("<add key=\"MediaLibrarian.Smtp.From\" value=\"mass@localhost\" />", System.IO.File.ReadAllText(System.IO.Path.Combine(host.PhysicalRoot, "Web.config")));
        }

        private static void ConfigEditor_SavesInto(WebHost host)
        {
            const string page = "/TestPages/Fu2/ConfigEditor.aspx";
            HostResponse list = host.Get(page);
            Assert.Contains("PrinoRen.SecretKey", list.Text);
            var alt = Regex.Matches(list.Text, "<tr( class=\"altRow\")?>\\s*<td>([^<]*)</td>").Cast<Match>().ToDictionary(m => m.Groups[2].Value, m => m.Groups[1].Success);
            Assert.Equal(new[] { false, true, false }, new[] { alt["Test.On"], alt["Test.AlsoOn"], alt["Test.Off"] });
            Assert.NotEqual(alt["MediaLibrarian.SetupRun"], alt["MediaLibrarian.RootSite.Name"]);
            Assert.Equal(alt["MediaLibrarian.RootSite.Name"], alt["MediaLibrarian.RootSite.URL"]);
            Assert.Equal(alt["MediaLibrarian.RootSite.Name"], alt["MediaLibrarian.RootAdmin.UserName"]);

            int smtp = alt.Keys.ToList().IndexOf("MediaLibrarian.Smtp.From");
            HostResponse editing = post(host, page, "", list, "__EVENTTARGET", "Editor1$GridView1", "__EVENTARGUMENT", "Edit$" + smtp);
            string field = Regex.Match(editing.Text, "name=\"([^\"]*txtPlainText)\"").Groups[1].Value;
            Assert.Contains("value=\"portal@localhost\"", editing.Text);

            // saving Web.config restarts the application, maybe before the page has answered
            Assert.Equal(200, post(host, page, "", editing, "__EVENTTARGET", "Editor1$GridView1", "__EVENTARGUMENT", "Update$" + smtp, field, "mass@localhost").Status);
        }

        [Fact]
        public void SiteChooser_GivesTheCheckedSites_AndSelectAllChecksThePage()
        {
            WebHost.SetUp.Run(() => { foreach (string site in new[] { "aaa-pick-2", "aaa-pick-1", "aaa-pick-3" }) saveSite(site, false); });
            const string page = "/TestPages/Fu2/Sites.aspx";
            HostResponse list = WebHost.SetUp.Get(page);
            string[] names = Regex.Matches(list.Text, "<td>(aaa-pick-\\d)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "aaa-pick-1", "aaa-pick-2", "aaa-pick-3" }, names);
            Func<string, string> box = site => Regex.Match(list.Text, "name=\"([^\"]*selectedFlg)\" /></td><td>" + site + "<").Groups[1].Value;

            HostResponse picked = post(WebHost.SetUp, page, "", list, box("aaa-pick-1"), "on", box("aaa-pick-3"), "on", "btnPick", "Pick");
            Assert.Contains("[picked aaa-pick-1][picked aaa-pick-3]", picked.Text);
            Assert.DoesNotContain("[picked aaa-pick-2]", picked.Text);

            HostResponse all = post(WebHost.SetUp, page, "", list, "__EVENTTARGET", "Sites1$GridView1$ctl01$cbSelectAll", "Sites1$GridView1$ctl01$cbSelectAll", "on");
            Assert.Contains("selectedFlg\" checked=\"checked\" />", all.Text);
            Assert.DoesNotContain("selectedFlg\" />", all.Text);
            Assert.DoesNotContain("disabled", all.Text);
            Assert.Contains("disabled=\"disabled\"", WebHost.SetUp.Get(page, "off=1").Text);
        }

        [Fact]
        public void ContactUsers_IsRefusedByTheLicence_AndItsMailWorkCantBeMade()
        {
            HostResponse page = WebHost.SetUp.Get("/Root/Admin/ContactUsers.aspx");
            Assert.Equal(302, page.Status);
            Assert.Contains("/Root/License/LicenseExpired.aspx", page.Header("Location"));

            WebHost.SetUp.Run(() => Assert.Throws<LicenseException>(() => new ContactUsersWork(SiteManager.Instance.RetrieveAll("SiteName"), true,
                "from@localhost", null, "subject", "body", null, null)));
        }

        [Fact]
        public void TemplateTools_OfferLoginToVisitors_AndTheMembersAndAdminsTheirLinks()
        {
            WebHost.SetUp.Run(() => { saveSite("tools-site", false); createUser("tools-member", "tools-site", false); createUser("tools-admin", "tools-site", true); });
            const string page = "/tools-site/TestPages/Fu2/Tools.aspx";

            HostResponse visitor = WebHost.SetUp.Get(page);
            Assert.Contains("href=\"../../login.aspx\"", visitor.Text);
            Assert.DoesNotContain("Log out", visitor.Text);
            Assert.Contains("window.open(", visitor.Text);

            HostResponse member = WebHost.SetUp.Get(page, "as=tools-member");
            Assert.Contains("tools-member", member.Text);
            Assert.Contains("href=\"../../profile.aspx\"", member.Text);
            Assert.Contains("href=\"../../Members.aspx\"", member.Text);
            Assert.DoesNotContain("/login.aspx", member.Text);
            Assert.DoesNotContain("ManageFunFacts", member.Text);

            HostResponse admin = WebHost.SetUp.Get(page, "as=tools-admin&admin=1");
            Assert.Contains("href=\"../../Admin/ManageFunFacts.aspx\"", admin.Text);

            HostResponse loggedOut = post(WebHost.SetUp, page, "as=tools-member", member, "__EVENTTARGET", "Tools1$hlLogOut$ctl00");
            Assert.Contains(loggedOut.Headers, h => h.Key == "Set-Cookie" && h.Value.StartsWith(".MEDIALIBRARIAN=") && h.Value.Contains("path=/tools-site"));
        }

        #endregion

        private static void saveSite(string siteName, bool hideFunFactDates)
        {
            if (SiteManager.Instance.Retrieve(siteName) == null)
                SiteManager.Instance.Save(new Site { SiteName = siteName, Created = DateTime.Now, FunFact_HideDates = hideFunFactDates });
        }

        private static void createUser(string name, string siteName, bool admin)
        {
            if (UserManager.Instance.Retrieve(name, siteName) != null)
                return;
            MembershipCreateStatus status;
            ((MediaLibrarianMembershipProvider)Membership.Provider).CreateUser(name, "pw-" + name + "1A", name + "@localhost", true, siteName, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            if (admin)
                ((MediaLibrarianRoleProvider)Roles.Provider).AddUserToRole(name, MediaLibrarianRoleProvider.AdministratorsRole, siteName);
        }

        /// <summary>
        /// Posts the form of the previous answer back with its hidden state fields and the given fields.
        /// </summary>
        private static HostResponse post(WebHost host, string path, string query, HostResponse previous, params string[] fields)
        {
            var values = new List<string>();
            foreach (string field in new[] { "__VIEWSTATE", "__VIEWSTATEGENERATOR", "__EVENTVALIDATION" })
            {
                Match value = Regex.Match(previous.Text, "name=\"" + field + "\"[^>]*value=\"([^\"]*)\"");
                if (value.Success)
                    values.Add(field + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(value.Groups[1].Value)));
            }
            for (int i = 0; i < fields.Length; i += 2)
                values.Add(HttpUtility.UrlEncode(fields[i]) + "=" + HttpUtility.UrlEncode(fields[i + 1]));
            var request = new HostRequest { Method = "POST", Path = path, Query = query, Body = Encoding.UTF8.GetBytes(String.Join("&", values)) };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
            return host.Process(request);
        }
    }
}
