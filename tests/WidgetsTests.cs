using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// A widget on the frame-loaded widget base with a time frame, for the test pages.
    /// </summary>
    public class TimeFrameTestWidget : FrameLoadedWidgetWithTimeFrameUserControl
    {
        protected override int GetDefaultNumber()
        {
            return 5;
        }
    }

    /// <summary>
    /// The site home page's web parts (zones, catalog, editor zone, settings kept per site), the
    /// widgets and the widget property editors.
    /// </summary>
    public class WidgetsTests
    {
        private const string HomePage = "/TestPages/Widgets/Home.aspx";

        #region Helpers

        /// <summary>
        /// A browser on one page: keeps the page's form fields and posts them back.
        /// </summary>
        private class Browser
        {
            private readonly string _path;
            private readonly string _query;

            public HostResponse Response;

            public Browser(string path, string query = "")
            {
                _path = path;
                _query = query;
                Response = WebHost.SetUp.Process(request(new HostRequest { Path = _path, Query = _query }));
                Assert.True(Response.Status == 200, Response.Text);
            }

            /// <summary>
            /// The site's home page test page, as the site's administrator or a visitor.
            /// </summary>
            public static Browser Home(string siteName, bool admin)
            {
                return new Browser("/" + siteName + HomePage, admin ? "admin=1" : "");
            }

            public string Text
            {
                get { return Response.Text; }
            }

            /// <summary>
            /// The name of the form field whose name ends with the suffix.
            /// </summary>
            public string FieldName(string suffix)
            {
                Match match = Regex.Match(Text, "name=\"([^\"]*" + Regex.Escape(suffix) + ")\"");
                Assert.True(match.Success, suffix + " not in " + Text);
                return match.Groups[1].Value;
            }

            /// <summary>
            /// The target of a postback link or button of the page with the argument.
            /// </summary>
            public string PostBackTarget(string argument)
            {
                Match match = Regex.Match(Text, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;" + Regex.Escape(argument) + "&#39;\\)|__doPostBack\\('([^']*)','" + Regex.Escape(argument) + "'\\)");
                Assert.True(match.Success, argument + " not in " + Text);
                return match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
            }

            /// <summary>
            /// Posts the form as shown (text fields, selected options, ticked boxes) with the
            /// changed fields and the event.
            /// </summary>
            public HostResponse Post(string eventTarget, string eventArgument = "", params string[] fields)
            {
                Dictionary<string, string> values = formValues(Text);
                values["__EVENTTARGET"] = eventTarget ?? "";
                values["__EVENTARGUMENT"] = eventArgument;
                for (int i = 0; i < fields.Length; i += 2)
                    values[fields[i]] = fields[i + 1];
                string body = String.Join("&", values.Where(v => v.Value != null)
                    .Select(v => HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value)));
                HostRequest post = new HostRequest { Method = "POST", Path = _path, Query = _query, Body = Encoding.UTF8.GetBytes(body) };
                post.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
                Response = WebHost.SetUp.Process(request(post));
                return Response;
            }

            /// <summary>
            /// The request as a browser sends it (browser definitions match on the user agent).
            /// </summary>
            private static HostRequest request(HostRequest request)
            {
                request.Headers.Add(new KeyValuePair<string, string>("User-Agent", "Mozilla/5.0 (X11; Linux x86_64; rv:115.0) Gecko/20100101 Firefox/115.0"));
                return request;
            }

            /// <summary>
            /// The name and value of the check box labelled with the text, as posted when ticked.
            /// </summary>
            public string[] CheckBox(string label)
            {
                Match match = Regex.Match(Text, "name=\"([^\"]*)\" value=\"([^\"]*)\" /><label for=\"[^\"]*\">" + Regex.Escape(label) + "</label>");
                Assert.True(match.Success, label + " not in " + Text);
                return new[] { match.Groups[1].Value, match.Groups[2].Value };
            }

            public void PostOk(string eventTarget, string eventArgument = "", params string[] fields)
            {
                Post(eventTarget, eventArgument, fields);
                Assert.True(Response.Status == 200, Response.Text);
            }

            private static Dictionary<string, string> formValues(string html)
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (Match input in Regex.Matches(html, "<input([^>]*)>"))
                {
                    string type = attribute(input.Groups[1].Value, "type") ?? "text";
                    string name = attribute(input.Groups[1].Value, "name");
                    if (name == null || type == "submit" || type == "image")
                        continue;
                    if ((type == "checkbox" || type == "radio") && !input.Groups[1].Value.Contains("checked"))
                        continue;
                    values[name] = attribute(input.Groups[1].Value, "value") ?? (type == "checkbox" ? "on" : "");
                }
                foreach (Match select in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
                {
                    Match option = Regex.Match(select.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
                    if (!option.Success)
                        option = Regex.Match(select.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                    if (option.Success)
                        values[attribute(select.Groups[1].Value, "name")] = HttpUtility.HtmlDecode(option.Groups[1].Success ? option.Groups[1].Value : option.Groups[2].Value);
                }
                return values;
            }

            private static string attribute(string attributes, string name)
            {
                Match match = Regex.Match(attributes, "\\b" + name + "=\"([^\"]*)\"");
                return match.Success ? HttpUtility.HtmlDecode(match.Groups[1].Value) : null;
            }
        }

        /// <summary>
        /// Code run in the web app for one site (a delegate crossing into it must be serializable).
        /// </summary>
        [Serializable]
        private class InSite
        {
            public string SiteName;
            public string Text;

            public void CreateSite()
            {
                SiteManager.Instance.Save(new Site { SiteName = SiteName, Created = DateTime.Now, HomePagerTextMain = Text });
            }

            /// <summary>An appointment of another site, this week.</summary>
            public void CreateOtherSitesAppointment()
            {
                AppointmentManager.Instance.Save(new Appointment { SiteName = "wcalendar2", Subject = Text, Start = DateTime.Today.AddHours(8), End = DateTime.Today.AddHours(9) });
            }

            /// <summary>Text is the only appointment of the site.</summary>
            public void AssertOnlyAppointment()
            {
                Appointment appointment = AppointmentManager.Instance.RetrieveAppointments("SiteName = '" + SiteName + "'").Single();
                Assert.Equal(Text, appointment.Subject);
                Assert.Equal(DateTime.Today.AddHours(10), appointment.Start);
            }

            /// <summary>Text is the saved state of the home page, or null for none.</summary>
            public void AssertSavedState()
            {
                PagePersonalization saved = PagePersonalizationManager.Instance.Retrieve(SiteName, "~" + HomePage);
                Assert.Equal(Text, saved == null ? null : saved.Data);
            }
        }

        private static void createSite(string siteName, string homePageText)
        {
            WebHost.SetUp.Run(new InSite { SiteName = siteName, Text = homePageText }.CreateSite);
        }

        /// <summary>
        /// The settings the test widgets show, in page order.
        /// </summary>
        private static string[] shownWidgets(string html)
        {
            return Regex.Matches(html, "<span class=\"settings\">\\[([^\\]]*)\\]</span>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        #endregion

        [Fact]
        public void SitesOwnHomePage_IsReachedAtTheSitesAddress_AndRefusedByTheLicence()
        {
            createSite("whome", "");
            HostResponse home = WebHost.SetUp.Get("/whome/");
            Assert.Equal(500, home.Status);
            Assert.Contains("LicenseException", home.Text);
        }

        [Fact]
        public void HomePage_RendersItsZoneAsDivsWithTheSiteText_AndLeavesUnauthorizedWidgetsOut()
        {
            createSite("wbrowse", "<p>Hello members</p>");

            Browser browser = Browser.Home("wbrowse", false);

            Assert.Contains("<div id=\"CenterZone\" class=\"dhe-tab-noframe\">", browser.Text);
            Assert.Equal(2, Regex.Matches(browser.Text, "class=\"dhe-portlet\"").Count);
            Assert.Contains("<p>Hello members</p>", browser.Text);
            Assert.Equal(new[] { "TimeFrame1 number=5 height=210px period=NinetyDays" }, shownWidgets(browser.Text));
            Assert.DoesNotContain("WebPart_", browser.Text);
        }
    

        [Fact]
        public void AnAdministratorEditsAWidgetsSettings_WhichApplyToEveryVisitorOfThatSiteOnly()
        {
            createSite("wedit", "");
            createSite("wother", "");
            Browser admin = Browser.Home("wedit", true);

            admin.PostOk("btnEdit");
            Assert.Contains("id=\"WebPart_gwpTimeFrame1\"", admin.Text);
            admin.PostOk(admin.PostBackTarget("edit:gwpTimeFrame1"), "edit:gwpTimeFrame1");
            Assert.Contains("[selected gwpTimeFrame1]", admin.Text);
            Assert.Contains("$edTimePeriod$ddEnum", admin.Text);
            admin.PostOk(admin.FieldName("$btnOK"), "",
                admin.FieldName("$edNumber$ddList"), "7",
                admin.FieldName("$edUserControlHeight$txtUnit"), "300",
                admin.FieldName("$edTimePeriod$ddEnum"), "7");

            Assert.Contains("[selected none]", admin.Text);
            Assert.DoesNotContain("$edNumber$ddList", admin.Text);
            Assert.Contains("TimeFrame1 number=7 height=300px period=Week", shownWidgets(admin.Text));
            Assert.Equal(new[] { "TimeFrame1 number=7 height=300px period=Week" }, shownWidgets(Browser.Home("wedit", false).Text));
            Assert.Equal(new[] { "TimeFrame1 number=5 height=210px period=NinetyDays" }, shownWidgets(Browser.Home("wother", false).Text));
        }

        [Fact]
        public void AnAdministratorEditsTheHomePageText_InTheEditorTheWidgetNames_AndTheSiteKeepsIt()
        {
            createSite("wtext", "Old welcome");
            Browser admin = Browser.Home("wtext", true);
            admin.PostOk("btnEdit");
            admin.PostOk(admin.PostBackTarget("edit:gwpHomePageTextMain1"), "edit:gwpHomePageTextMain1");
            Assert.Matches("<textarea [^>]*name=\"[^\"]*\\$edText\\$txtArea\"[^>]*>\\s*Old welcome</textarea>", admin.Text);

            admin.PostOk(admin.FieldName("$btnOK"), "", admin.FieldName("$edText$txtArea"), "New welcome");

            Assert.Contains(">New welcome</div>", Browser.Home("wtext", false).Text);
        }

        [Fact]
        public void AnInvalidSetting_IsNotApplied_AndTheEditorStaysOpen()
        {
            createSite("winvalid", "");
            Browser admin = Browser.Home("winvalid", true);
            admin.PostOk("btnEdit");
            admin.PostOk(admin.PostBackTarget("edit:gwpTimeFrame1"), "edit:gwpTimeFrame1");

            admin.PostOk(admin.FieldName("$btnApply"), "", admin.FieldName("$edUserControlHeight$txtUnit"), "tall");

            Assert.Contains("$edUserControlHeight$txtUnit", admin.Text);
            Assert.Equal(new[] { "TimeFrame1 number=5 height=210px period=NinetyDays" }, shownWidgets(Browser.Home("winvalid", false).Text));
        }

        [Fact]
        public void WidgetsAreAddedFromTheCatalog_MovedClosedReopenedAndDeleted_AndTheLayoutIsKept()
        {
            createSite("wcatalog", "");
            Browser admin = Browser.Home("wcatalog", true);
            admin.PostOk("btnCatalog");
            Assert.Contains(">Calendar</label>", admin.Text);
            Assert.DoesNotContain("Hidden entry", admin.Text);

            admin.PostOk(admin.FieldName("CatalogZone1$btnAdd"), "", admin.CheckBox("Top rated"));
            Assert.Equal(new[] { "TimeFrame1 number=5 height=210px period=NinetyDays", "TimeFrame2 number=5 height=210px period=NinetyDays" }, shownWidgets(admin.Text));
            admin.PostOk("btnEdit");
            admin.PostOk("CenterZone", "drag:wp1:0");
            admin.PostOk("CenterZone", "close:gwpTimeFrame1");
            Assert.Equal(new[] { "TimeFrame2 number=5 height=210px period=NinetyDays" }, shownWidgets(Browser.Home("wcatalog", false).Text));

            admin.PostOk("btnCatalog");
            admin.PostOk(admin.FieldName("CatalogZone1$btnAdd"), "", admin.CheckBox("Latest"));
            Assert.Equal(new[] { "TimeFrame2 number=5 height=210px period=NinetyDays", "TimeFrame1 number=5 height=210px period=NinetyDays" }, shownWidgets(admin.Text));
            admin.PostOk("btnEdit");
            admin.PostOk("CenterZone", "delete:wp1");
            admin.PostOk("CenterZone", "delete:gwpTimeFrame1");

            Assert.Equal(new[] { "TimeFrame1 number=5 height=210px period=NinetyDays" }, shownWidgets(Browser.Home("wcatalog", false).Text));
        }

        [Fact]
        public void OtherUsers_CanNeitherCustomizeNorChangeWidgets()
        {
            createSite("wvisitor", "");
            Browser visitor = Browser.Home("wvisitor", false);

            Assert.Equal(500, visitor.Post("btnEdit").Status);
            Assert.Contains("needs a user who may modify", visitor.Text);
            visitor = Browser.Home("wvisitor", false);
            visitor.PostOk("CenterZone", "close:gwpTimeFrame1");

            Assert.Equal(new[] { "TimeFrame1 number=5 height=210px period=NinetyDays" }, shownWidgets(visitor.Text));
            WebHost.SetUp.Run(new InSite { SiteName = "wvisitor" }.AssertSavedState);
        }

        [Fact]
        public void ResettingTheLayout_BringsBackTheDeclaredWidgets()
        {
            createSite("wreset", "");
            Browser admin = Browser.Home("wreset", true);
            admin.PostOk("btnEdit");
            admin.PostOk("CenterZone", "close:gwpTimeFrame1");
            Assert.Empty(shownWidgets(Browser.Home("wreset", false).Text));

            Assert.Equal(302, admin.Post("btnReset").Status);

            Assert.Equal("/wreset" + HomePage + "?admin=1", admin.Response.Header("Location"));
            WebHost.SetUp.Run(new InSite { SiteName = "wreset" }.AssertSavedState);
            Assert.Equal(new[] { "TimeFrame1 number=5 height=210px period=NinetyDays" }, shownWidgets(Browser.Home("wreset", false).Text));
        }

        [Fact]
        public void TheCalendarWidget_KeepsTheSitesAppointments_WhichOnlyAdministratorsChange()
        {
            createSite("wcalendar", "");
            WebHost.SetUp.Run(new InSite { Text = "Other site's meeting" }.CreateOtherSitesAppointment);
            Browser admin = Browser.Home("wcalendar", true);
            admin.PostOk("btnCatalog");
            admin.PostOk(admin.FieldName("CatalogZone1$btnAdd"), "", admin.CheckBox("Calendar"));
            string scheduler = admin.PostBackTarget("insert");
            string day = DateTime.Today.ToString("yyyy-MM-dd");

            admin.PostOk(scheduler, "insert", scheduler + "_new_subject", "Members' meeting",
                scheduler + "_new_start", day + "T10:00", scheduler + "_new_end", day + "T11:00");

            WebHost.SetUp.Run(new InSite { SiteName = "wcalendar", Text = "Members' meeting" }.AssertOnlyAppointment);
            Browser visitor = Browser.Home("wcalendar", false);
            Assert.Contains("Members&#39; meeting", visitor.Text);
            Assert.DoesNotContain("Other site", visitor.Text);
            Assert.DoesNotContain("rsInsertForm", visitor.Text);
        }

        [Theory]
        [InlineData("~/Widgets/PropertyEditors/ddNumber.ascx", "100", "int", "100", "Int32:100")]
        [InlineData("~/Widgets/PropertyEditors/ddNumber.ascx", "0", "int", "50", "Int32:50")]
        [InlineData("~/Widgets/PropertyEditors/txtNumber.ascx", null, "string", "12", "Int32:12")]
        [InlineData("~/Widgets/PropertyEditors/txtNumber.ascx", null, "string", "twelve", "null")]
        [InlineData("~/Widgets/PropertyEditors/txtUnit.ascx", null, "unit", "50%", "Unit:50px")]
        [InlineData("~/Widgets/PropertyEditors/cbTrueFalse.ascx", null, "string", "TRUE", "Boolean:True")]
        [InlineData("~/Widgets/PropertyEditors/cbTrueFalse.ascx", null, "null", "", "Boolean:False")]
        [InlineData("~/Widgets/PropertyEditors/txtPlainText.ascx", null, "null", "", "String:")]
        [InlineData("~/Widgets/PropertyEditors/txtTag.ascx", null, "string", "  holiday  ", "String:holiday")]
        [InlineData("~/Widgets/PropertyEditors/txtTime.ascx", null, "string", "10:30", @"DateTime:\d\d/\d\d/\d{4} 10:30:00")]
        [InlineData("~/Widgets/PropertyEditors/txtTime.ascx", null, "int", "5", "null")]
        [InlineData("~/Controls/ddContextTimePeriod.ascx", null, "int", "7", "ContextTimePeriod:Day")]
        public void PropertyEditors_GiveBackTheValueOfTheirPropertyType(string path, string parameter, string kind, string value, string expectedPattern)
        {
            string query = "path=" + HttpUtility.UrlEncode(path) + "&kind=" + kind + "&value=" + HttpUtility.UrlEncode(value)
                + (parameter == null ? "" : "&parameter=" + parameter);

            HostResponse page = WebHost.SetUp.Get("/TestPages/Widgets/Editor.aspx", query);

            Assert.True(page.Status == 200, page.Text);
            Assert.Matches("^\\[" + expectedPattern + "\\]", page.Text);
        }

        [Fact]
        public void TimePeriodLinks_StartOnThisYear_AndSwitchToTheClickedPeriod()
        {
            Browser page = new Browser("/TestPages/Widgets/TimePeriods.aspx");
            Assert.Matches("class=\"[^\"]*btnDisabled\"[^>]*>This year<", page.Text);

            HostResponse posted = page.Post(Regex.Match(page.Text, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">Last 7 days<").Groups[1].Value);

            Assert.StartsWith("[chosen Week]", posted.Text);
            Assert.Matches("class=\"[^\"]*btnDisabled\"[^>]*>Last 7 days<", posted.Text);
            Assert.DoesNotMatch("class=\"[^\"]*btnDisabled\"[^>]*>This year<", posted.Text);
        }
    }
}
