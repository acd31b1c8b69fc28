using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Xml.Serialization;
using MediaLibrarian.Tests.Host;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// Classifieds: browsing, searching and viewing ads, their comments, writing to the owner, the
    /// widget, and the categories and custom fields of the root setup.
    /// </summary>
    public class ClassifiedsTests
    {
        private const string ListPage = "/TestPages/Classifieds/List.aspx";
        private const string ViewPage = "/TestPages/Classifieds/View.aspx";
        private const string SetupPage = "/TestPages/Classifieds/Setup.aspx";
        private const string Search = "listClassifieds1$";
        private const string CustomFieldInput = "listClassifieds1$ListEditCustomFields1$rptCustomFields$ctl0{0}$CustomFieldControl${1}";

        private static string MailFolder
        {
            get { return Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail"); }
        }

        [Fact]
        public void PagesAndEditors_AreRefusedByTheLicence()
        {
            foreach (string page in new[] { "/cls-gate/Classified.aspx", "/cls-gate/Admin/ManageClassifieds.aspx" })
            {
                HostResponse response = WebHost.SetUp.Get(page);
                Assert.Equal(500, response.Status);
                Assert.Contains("LicenseException", response.Text);
            }
            HostResponse root = WebHost.SetUp.Get("/Root/Classifieds.aspx");
            Assert.Equal(302, root.Status);
            Assert.Contains("/Root/License/LicenseExpired.aspx", root.Header("Location"));
            WebHost.SetUp.Run(PagesAndEditors_AreRefusedByTheLicenceInWeb);
        }

        private static void PagesAndEditors_AreRefusedByTheLicenceInWeb()
        {
            Assert.Contains("LicenseException", Record.Exception(() => new Page().LoadControl(URLs.Controls.EditClassifiedControlURL)).ToString());
        }

        #region browsing and viewing

        [Fact]
        public void ListAndWidget_ShowTheUnexpiredAdsOfVisibleSites_AndTheSearchFiltersThem()
        {
            WebHost.SetUp.Run(ListAndWidget_ShowTheUnexpiredAdsOfVisibleSitesInWeb);

            HostResponse list = WebHost.SetUp.Get(ListPage, "sn=cls-list&number=1");
            string widget = Regex.Match(list.Text, "<div id=\"widget\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("Blue cart", widget);
            Assert.DoesNotContain("Red cart", widget);
            Assert.Contains("Red cart", list.Text);
            Assert.Contains("cls-list/Classified.aspx?ClassifiedID=", list.Text);
            Assert.DoesNotContain("Old cart", list.Text);
            Assert.DoesNotContain("Hidden cart", list.Text);
            Assert.Contains("<option value=\"2\">Vehicles</option>", list.Text);

            Assert.Equal(new[] { "Red cart" }, titles(search(list, "cart", "Used", "", "")));
            Assert.Equal(new[] { "Blue cart" }, titles(search(list, "cart", "", "2020", "")));
            Assert.Equal(new[] { "Blue cart" }, titles(search(list, "cart", "", "", "200")));
            Assert.Equal(new[] { "Blue cart", "Red cart" }, titles(search(list, "cart", "", "", "")));
        }

        private static void ListAndWidget_ShowTheUnexpiredAdsOfVisibleSitesInWeb()
        {
            saveSite("cls-list", false);
            saveSite("cls-hidden", true);
            saveAd("cls-list", "Red cart", 5, a => { a.UdfChar1 = "Used"; a.UdfInt1 = 2019; a.Compensation = 120m; });
            saveAd("cls-list", "Old cart", -1, null);
            saveAd("cls-hidden", "Hidden cart", 5, null);
            saveAd("cls-list", "Blue cart", 5, a => { a.UdfChar1 = "New"; a.UdfInt1 = 2021; a.Compensation = 300m; });
        }

        private static HostResponse search(HostResponse list, string text, string condition, string year, string minimumPrice)
        {
            return Forms.Post(ListPage, new Dictionary<string, string>
            {
                { Search + "txtSearch", text },
                { String.Format(CustomFieldInput, 0, "DropDownList1"), condition },
                { String.Format(CustomFieldInput, 1, "TextBox1"), year },
                { Search + "txtCompensationMin", minimumPrice },
                { Search + "btnSearch", "Search" }
            }, list, "sn=cls-list");
        }

        private static string[] titles(HostResponse list)
        {
            Assert.Equal(200, list.Status);
            return Regex.Matches(list.Text, "listClassifieds1_GridView1_[^\"]*_hlClassified\" href=\"[^\"]*\">([^<]*)</a>").Cast<Match>()
                .Select(m => m.Groups[1].Value).Where(t => t.EndsWith(" cart")).OrderBy(t => t).ToArray();
        }

        [Fact]
        public void View_ShowsTheAdWithItsCategoryAndCustomFields_AndACommentIsMailedToTheObservers()
        {
            WebHost.SetUp.Run(View_ShowsTheAdInWeb);
            string query = "sn=cls-view&ClassifiedID=" + File.ReadAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "cls-view.id"));

            HostResponse view = WebHost.SetUp.Get(ViewPage, query);
            Assert.Contains("<h2>Lamp &amp; shade</h2>", view.Text);
            Assert.Contains("Category: Electronics", view.Text);
            Assert.Contains("Where: Main street, Oslo, Norway", view.Text);
            Assert.Contains("<strong>Condition:</strong> Used", view.Text);
            Assert.DoesNotContain("<strong>Year:</strong>", view.Text);
            Assert.Contains("<p>With a <b>shade</b></p>", view.Text);

            HostResponse commented = Forms.Post(ViewPage, new Dictionary<string, string>
            {
                { "viewClassified1$txtFeedbackComments$txtFeedbackComments", "Is it <still> there?" },
                { "viewClassified1$txtFeedbackComments$txtName", "Visitor" },
                { "viewClassified1$btnSubmitComments", "Add the comment" }
            }, view, query);
            Assert.Contains("Is it &lt;still&gt; there?", commented.Text);
            string mail = Mails.Find(MailFolder, "To: watcher@cls-view.test");
            Assert.NotNull(mail);
            Assert.Contains("Visitor commented on an ad of Classifieds on the site cls-view", mail);
            Assert.Contains("/cls-view/Classified.aspx?ClassifiedID=", mail);
            WebHost.SetUp.Run(View_KeptTheCommentInWeb);
        }

        private static void View_ShowsTheAdInWeb()
        {
            saveSite("cls-view", false);
            saveUser("cls-view", "clsviewowner", "owner@cls-view.test", true);
            Classified ad = saveAd("cls-view", "Lamp & shade", 5, a =>
            {
                a.CategoryID = 3; a.Location = "Main street"; a.City = "Oslo"; a.Country = "Norway";
                a.UdfChar1 = "Used"; a.Description = "<p>With a <b>shade</b></p>";
            });
            ClassifiedManager.Instance.SubmitFeedbackForClassified(ad, "Nice", null, "Watcher", "watcher@cls-view.test", null, true);
            File.WriteAllText(HttpContext.Current.Server.MapPath("~/App_Data/cls-view.id"), ad.ClassifiedID.ToString());
        }

        private static void View_KeptTheCommentInWeb()
        {
            Classified ad = ClassifiedManager.Instance.RetrieveQuery("SiteName = 'cls-view'").Single();
            Assert.Equal(new[] { "Watcher", "Visitor" }, ad.ClassifiedFeedbackList.Select(f => f.Name).ToArray());
            Assert.Equal("Is it &lt;still&gt; there?", ad.ClassifiedFeedbackList[1].Comments);
            Assert.Equal(new[] { "Visitor", "Watcher" }, FeedbackManager.Instance.GetLatestCombinedFeedback("cls-view", 5).Select(f => f.Name).ToArray());
        }

        [Fact]
        public void AFreeAd_StoredWithCompensationZero_IsShownAsFreeInTheViewListAndWidget()
        {
            WebHost.SetUp.Run(AFreeAd_IsSavedInWeb);
            string id = File.ReadAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "cls-free.id"));

            Assert.Contains("Price: Free", WebHost.SetUp.Get(ViewPage, "sn=cls-free&ClassifiedID=" + id).Text);
            HostResponse list = WebHost.SetUp.Get(ListPage, "sn=cls-free&number=1");
            Assert.Contains(">Free sofa</a> - Free", list.Text);
            HostResponse found = Forms.Post(ListPage, new Dictionary<string, string> { { Search + "txtSearch", "Free sofa" }, { Search + "btnSearch", "Search" } }, list, "sn=cls-free");
            Assert.Contains(">Free sofa</a></td><td>cls-free</td><td>Free</td>", found.Text);
        }

        private static void AFreeAd_IsSavedInWeb()
        {
            saveSite("cls-free", false);
            Classified ad = saveAd("cls-free", "Free sofa", 5, a => a.Compensation = 0m);
            File.WriteAllText(HttpContext.Current.Server.MapPath("~/App_Data/cls-free.id"), ad.ClassifiedID.ToString());
        }

        [Fact]
        public void Views_CountWithoutChangingTheAd_AndTheViewedAdsKeepTheirTimeInTheProfile()
        {
            WebHost.SetUp.Run(Views_CountWithoutChangingTheAdInWeb);
        }

        private static void Views_CountWithoutChangingTheAdInWeb()
        {
            saveSite("cls-views", false);
            Classified ad = saveAd("cls-views", "Counted", 5, null);
            DateTime? updated = ad.UpdatedTime;
            Assert.Equal(1, ClassifiedManager.Instance.IncreaseViewNumber(ad));
            Assert.Equal(2, ClassifiedManager.Instance.IncreaseViewNumber(ClassifiedManager.Instance.Retrieve(ad.ClassifiedID)));
            Classified stored = ClassifiedManager.Instance.Retrieve(ad.ClassifiedID);
            Assert.Equal(2, stored.Views);
            Assert.Equal(updated, stored.UpdatedTime);
            Assert.NotEqual(DateTime.MinValue, stored.CreatedTime);

            var viewed = new ViewedClassifiedIDsDictionary();
            DateTime when = new DateTime(2020, 5, 1, 23, 0, 0);
            viewed.Add(ad.ClassifiedID, when);
            var serializer = new XmlSerializer(typeof(ViewedClassifiedIDsDictionary));
            var writer = new StringWriter();
            serializer.Serialize(writer, viewed);
            var read = (ViewedClassifiedIDsDictionary)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(when, read[ad.ClassifiedID]);
        }

        #endregion

        #region writing to the owner

        [Fact]
        public void ContactOwner_TakesTheOwnerOfAnotherSite_AndMailsTheAdsOwner()
        {
            WebHost.SetUp.Run(ContactOwner_SeedInWeb);
            string query = "sn=cls-contact&classifiedid=" + File.ReadAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "cls-contact.id"));
            const string page = "/ContentPages/ContactOwner.aspx";
            const string confirm = "contactOwner1$ConfirmAccount1$";

            HostResponse ask = WebHost.SetUp.Get(page, query);
            Assert.Equal(200, ask.Status);
            Assert.Contains(confirm.Replace('$', '_') + "txtUserName", ask.Text);

            HostResponse member = Forms.Post(page, new Dictionary<string, string>
            {
                { confirm + "txtUserName", "clsmember" }, { confirm + "txtPassword", "secret1" }, { confirm + "txtSite", "cls-writer" }, { confirm + "btnConfirm", "Confirm" }
            }, ask, query);
            Assert.DoesNotContain("contactOwner1$btnSendMessage", member.Text);

            HostResponse contact = Forms.Post(page, new Dictionary<string, string>
            {
                { confirm + "txtUserName", "clswriter" }, { confirm + "txtPassword", "secret1" }, { confirm + "txtSite", "cls-writer" }, { confirm + "btnConfirm", "Confirm" }
            }, ask, query);
            Assert.Contains("You write as a member of the site cls-writer.", contact.Text);
            Assert.Contains("value=\"Re: Garden chair\"", contact.Text);
            Assert.Contains("value=\"writer@cls-writer.test\"", contact.Text);

            HostResponse sent = Forms.Post(page, new Dictionary<string, string>
            {
                { "contactOwner1$txtFrom$txtEmail", "writer@cls-writer.test" },
                { "contactOwner1$txtSubject", "Re: Garden chair" },
                { "contactOwner1$txtBody", "Is the chair still for sale?" },
                { "contactOwner1$btnSendMessage", "Send" }
            }, contact, query);
            Assert.Contains("Your message has been sent to the owner of the site cls-contact.", sent.Text);
            string mail = Mails.Find(MailFolder, "To: owner@cls-contact.test");
            Assert.NotNull(mail);
            Assert.Contains("Subject: Re: Garden chair", mail);
            Assert.Contains("From the owner of the site 'cls-writer'", mail);
            Assert.Contains("Who gave the following e-mail: 'writer@cls-writer.test'", mail);
            Assert.Contains("Is the chair still for sale?", mail);

            HostResponse signedOut = Forms.Post(page, new Dictionary<string, string> { { "__EVENTTARGET", "contactOwner1$btnLogOut" } }, contact, query + "&ref=a%2Bb");
            Assert.Equal(302, signedOut.Status);
            Assert.EndsWith("/ContentPages/ContactOwner.aspx?" + query + "&ref=a%2Bb", signedOut.Header("Location"));
        }

        private static void ContactOwner_SeedInWeb()
        {
            saveSite("cls-contact", false);
            saveSite("cls-writer", false);
            saveUser("cls-contact", "clsowner", "owner@cls-contact.test", true);
            saveUser("cls-writer", "clswriter", "writer@cls-writer.test", true);
            saveUser("cls-writer", "clsmember", "member@cls-writer.test", false);
            Classified ad = saveAd("cls-contact", "Garden chair", 5, null);
            File.WriteAllText(HttpContext.Current.Server.MapPath("~/App_Data/cls-contact.id"), ad.ClassifiedID.ToString());
        }

        #endregion

        #region categories and custom fields

        [Fact]
        public void SetupCategories_EditTheTreeOrAPredefinedOne_AndSaveItAsCategories()
        {
            HostResponse setup = WebHost.SetUp.Get(SetupPage);
            Assert.Contains("data-value=\"2\"", setup.Text);
            Assert.Contains(">Vehicles</span>", setup.Text);
            Assert.Contains(">Jobs And Services</option>", setup.Text);
            string predefined = Regex.Match(setup.Text, "<option value=\"([^\"]*JobsAndServices.xml)\"").Groups[1].Value;

            HostResponse jobs = Forms.Post(SetupPage, new Dictionary<string, string>
            {
                { "__EVENTTARGET", "ddClassifiedCategories1$ddList" }, { "ddClassifiedCategories1$ddList", predefined }
            }, setup);
            Assert.Contains(">Jobs offered</span>", jobs.Text);
            Assert.DoesNotContain(">Vehicles</span>", jobs.Text);

            HostResponse added = Forms.Post(SetupPage, new Dictionary<string, string>
            {
                { "__EVENTTARGET", "editXmlClassifieds$TreeView1" }, { "__EVENTARGUMENT", "menu|2|0|0" }
            }, jobs);
            // a node dropped below its own child stays where it is
            added = Forms.Post(SetupPage, new Dictionary<string, string>
            {
                { "__EVENTTARGET", "editXmlClassifieds$TreeView1" }, { "__EVENTARGUMENT", "drop|2|2_0|Below" }
            }, added);
            HostResponse saved = Forms.Post(SetupPage, new Dictionary<string, string> { { "btnSave", "Save" } }, added);
            string categories = HttpUtility.HtmlDecode(Regex.Match(saved.Text, @"\[categories\](.*)\[/categories\]", RegexOptions.Singleline).Groups[1].Value);
            Assert.Matches("<Category ID=\"3\" Name=\"Services\">\\s*<Category ID=\"4\" Name=\"New Services\">", categories);
            Assert.Contains("<Category ID=\"1\" Name=\"Jobs offered\">", categories);

            WebHost.SetUp.Run(SetupCategories_TheSavedFileIsReadInWeb);
        }

        private static void SetupCategories_TheSavedFileIsReadInWeb()
        {
            string file = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "cls-categories.xml");
            File.WriteAllText(file, "<Categories><Category ID=\"3\" Name=\"Services\"><Category ID=\"4\" Name=\"New Services\" /></Category></Categories>");
            var categories = new ClassifiedCategoryManager(file);
            Assert.Equal("New Services", categories.RetrieveCached(4).Name);
            Assert.Null(categories.RetrieveCached(9));
        }

        [Fact]
        public void SetupCustomFields_ShowTheDeclaredFields_CheckTheirDefaultValues_AndWriteThemBack()
        {
            HostResponse setup = WebHost.SetUp.Get(SetupPage);
            const string date = "editClassifiedsCustomFields1$customField7$";
            Assert.Contains("value=\"Condition\"", setup.Text);
            Assert.Matches("<textarea[^>]* name=\"editClassifiedsCustomFields1\\$customField1\\$txtDefaultValues\"", setup.Text);
            Assert.DoesNotContain(date + "txtName", setup.Text);

            HostResponse enabled = Forms.Post(SetupPage, new Dictionary<string, string>
            {
                { "__EVENTTARGET", "editClassifiedsCustomFields1$cbEnable7" }, { "editClassifiedsCustomFields1$cbEnable1", "on" },
                { "editClassifiedsCustomFields1$cbEnable6", "on" }, { "editClassifiedsCustomFields1$cbEnable7", "on" }, { "editClassifiedsCustomFields1$cbEnable8", "on" }
            }, setup);
            Assert.Contains(date + "txtName", enabled.Text);
            Assert.Contains("%ADD_DAYS:n%", enabled.Text);

            var fields = new Dictionary<string, string>
            {
                { "editClassifiedsCustomFields1$cbEnable1", "on" }, { "editClassifiedsCustomFields1$cbEnable6", "on" }, { "editClassifiedsCustomFields1$cbEnable7", "on" },
                { "editClassifiedsCustomFields1$cbEnable8", "on" },
                { date + "txtName", "Free from" }, { date + "rblIsMultipleSelect", "false" }, { date + "ddCompareOperator1$ddEnum", "3" },
                { date + "txtDefaultValues", "next week" }, { "btnSave", "Save" }
            };
            HostResponse refused = Forms.Post(SetupPage, fields, enabled);
            Assert.DoesNotContain("[fields]", refused.Text);
            string validator = Regex.Match(refused.Text, "<span id=\"editClassifiedsCustomFields1_customField7_cvDefaultValues\"[^>]*>").Value;
            Assert.NotEmpty(validator);
            Assert.DoesNotContain("display:none", validator);
            fields[date + "txtDefaultValues"] = "%ADD_DAYS:7%";

            string xml = HttpUtility.HtmlDecode(Regex.Match(Forms.Post(SetupPage, fields, enabled).Text, @"\[fields\](.*)\[/fields\]", RegexOptions.Singleline).Groups[1].Value);
            File.WriteAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "cls-fields.xml"), xml);
            WebHost.SetUp.Run(SetupCustomFields_TheWrittenFieldsAreReadInWeb);
        }

        private static void SetupCustomFields_TheWrittenFieldsAreReadInWeb()
        {
            var manager = ClassifiedCustomFieldManager.Create(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "cls-fields.xml"));
            Assert.Equal(new[] { CustomField.Char1, CustomField.Datetime1, CustomField.Datetime2, CustomField.Int1 }, manager.RetrieveAll().Select(f => f.Field).ToArray());
            ClassifiedCustomField freeFrom = manager.RetrieveCached(CustomField.Datetime2);
            Assert.Equal("Free from", freeFrom.Name);
            Assert.Equal("%ADD_DAYS:7%", freeFrom.DefaultValues);
            Assert.Equal(CompareOperator.LessThanOrEqualTo, freeFrom.Comparison);
            Assert.Equal(new[] { "New", "Used" }, manager.RetrieveCached(CustomField.Char1).DefaultValuesArray);
            Assert.Null(manager.RetrieveCached(CustomField.Char2));
        }

        [Fact]
        public void SetupCustomFields_AFieldWithSeveralValues_IsWrittenWithTheLikeComparison()
        {
            const string extras = "editClassifiedsCustomFields1$customField2$";
            HostResponse enabled = Forms.Post(SetupPage, new Dictionary<string, string>
            {
                { "__EVENTTARGET", "editClassifiedsCustomFields1$cbEnable2" }, { "editClassifiedsCustomFields1$cbEnable2", "on" }
            });
            HostResponse saved = Forms.Post(SetupPage, new Dictionary<string, string>
            {
                { "editClassifiedsCustomFields1$cbEnable2", "on" }, { extras + "txtName", "Extras" }, { extras + "rblIsMultipleSelect", "true" },
                { extras + "txtDefaultValues", "Towbar\r\nRoof rack" }, { "btnSave", "Save" }
            }, enabled);
            Assert.Contains("<Comparison>Like</Comparison>", HttpUtility.HtmlDecode(saved.Text));
        }

        [Fact]
        public void CustomFieldSearch_ComparesByTheFieldsOperatorAndKind()
        {
            WebHost.SetUp.Run(CustomFieldSearch_ComparesByTheFieldsOperatorAndKindInWeb);
        }

        private static void CustomFieldSearch_ComparesByTheFieldsOperatorAndKindInWeb()
        {
            var manager = ClassifiedsRuntimeManager.Instance.CustomFieldManager;
            Func<CustomField, CompareOperator, string, string> compare = (field, comparison, value) =>
                manager.GetDBComparisonString(new ClassifiedCustomField { Field = field, Comparison = comparison }, value);
            Assert.Equal("LIKE '%O''Brien%'", compare(CustomField.Char2, CompareOperator.Like, "O'Brien"));
            Assert.Equal("= 'O''Brien'", compare(CustomField.Char2, CompareOperator.EqualTo, "O'Brien"));
            Assert.Equal(">= 2020", compare(CustomField.Int1, CompareOperator.GreaterThanOrEqualTo, "2020"));
            Assert.Equal("= '20x'", compare(CustomField.Int1, CompareOperator.EqualTo, "20x"));
            string day = new DateTime(2021, 3, 4).ToShortDateString();
            Assert.Equal("BETWEEN '2021-03-04' AND '2021-03-04 23:59:59'", compare(CustomField.Datetime1, CompareOperator.EqualTo, day));
            Assert.Equal("<= '2021-03-04 23:59:59'", compare(CustomField.Datetime2, CompareOperator.LessThanOrEqualTo, day));

            saveSite("cls-dates", false);
            saveAd("cls-dates", "On the day", 5, a => a.UdfDatetime1 = new DateTime(2021, 3, 4, 15, 30, 0));
            saveAd("cls-dates", "Day after", 5, a => a.UdfDatetime1 = new DateTime(2021, 3, 5));
            string where = "SiteName = 'cls-dates' AND Datetime1 " + compare(CustomField.Datetime1, CompareOperator.EqualTo, day);
            Assert.Equal(new[] { "On the day" }, ClassifiedManager.Instance.RetrieveQuery(where).Select(a => a.Title).ToArray());
        }

        #endregion

        #region helpers (in the web app)

        private static void saveSite(string siteName, bool hidden)
        {
            if (SiteManager.Instance.Retrieve(siteName) == null)
                SiteManager.Instance.Save(new Site { SiteName = siteName, Created = DateTime.Now, IsEntireSitePublic = true, IsHidden = hidden });
        }

        private static Classified saveAd(string siteName, string title, int daysLeft, Action<Classified> set)
        {
            var ad = new Classified { ClassifiedID = Guid.NewGuid(), SiteName = siteName, Title = title, ExpirationDate = DateTime.Today.AddDays(daysLeft) };
            if (set != null)
                set(ad);
            ClassifiedManager.Instance.Save(ad);
            return ad;
        }

        private static void saveUser(string siteName, string userName, string email, bool owner)
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = siteName;
            Membership.CreateUser(userName, "secret1", email);
            if (owner)
                Roles.AddUserToRole(userName, "SiteOwners");
        }

        #endregion
    }
}
