using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Xml;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// Announcements, fun facts, help and RSS.
    /// </summary>
    public class ContentTests
    {
        private const string Feed = @"<?xml version=""1.0""?>
<rss version=""2.0""><channel><title>Loopback news</title><link>http://127.0.0.1/news</link><description>Items for the tests</description>
<image><title>Image title</title><link>http://127.0.0.1/image</link></image>
<item><title>First &amp; best</title><link>http://127.0.0.1/1</link><pubDate>Mon, 03 Jun 2013 09:00:00 EST</pubDate></item>
<item><title>Second</title><link>http://127.0.0.1/2</link><pubDate>Tue, 04 Jun 2013 09:00:00 GMT</pubDate></item>
<item><title>Third</title><link>http://127.0.0.1/3</link></item>
</channel></rss>";

        #region announcements

        [Fact]
        public void AnnouncementsWidget_ListsThePublicAnnouncementsOfVisibleSitesNewestFirst()
        {
            WebHost.SetUp.Run(saveAnnouncements);

            HostResponse widget = WebHost.SetUp.Get("/TestPages/Content/Announcements.aspx");

            Assert.Equal(200, widget.Status);
            int newer = widget.Text.IndexOf("ann-newer &amp; better");
            int older = widget.Text.IndexOf("ann-older");
            Assert.True(newer >= 0 && older > newer, widget.Text);
            Assert.Contains("ann-never-hidden", widget.Text);
            Assert.Contains("href=\"../../ann-visible/\">ann-visible</a>", widget.Text);
            Assert.Contains("1 day ago", widget.Text);
            Assert.Contains("/Upload/Media/ann-visible/shown_thumb.jpg", widget.Text);
            Assert.Contains("/Pictures/EmptyPhoto.png\" style=\"height:18px;width:24px;\"", widget.Text);
            Assert.Matches("Pictures/EmptySite.gif\"[^>]* width=\"48\" height=\"36\"", widget.Text);
            Assert.DoesNotContain("ann-private", widget.Text);
            Assert.DoesNotContain("ann-of-hidden-site", widget.Text);
        }

        private static void saveAnnouncements()
        {
            saveSite("ann-visible", false);
            saveSite("ann-hidden", true);
            saveSite("ann-nullhidden", null);
            saveAnnouncement("ann-visible", "ann-older", false, -2);
            saveAnnouncement("ann-visible", "ann-newer & better", false, -1);
            saveAnnouncement("ann-visible", "ann-private", true, 0);
            saveAnnouncement("ann-hidden", "ann-of-hidden-site", false, 0);
            saveAnnouncement("ann-nullhidden", "ann-never-hidden", false, -3);
            Media media = DataManager.ObjectSpace.GetObject<Media>();
            media.SiteName = "ann-visible";
            media.Title = "shown";
            media.Created = DateTime.Now;
            media.FilePath = "~/Upload/Media/ann-visible/shown.jpg";
            media.ThumbnailFilePath = "~/Upload/Media/ann-visible/shown_thumb.jpg";
            MediaManager.Instance.Save(media);
        }

        [Fact]
        public void RetrieveForNotHiddenSites_TakesTheNewestUpToTheNumber()
        {
            WebHost.SetUp.Run(RetrieveForNotHiddenSites_TakesTheNewestUpToTheNumberInWeb);
        }

        private static void RetrieveForNotHiddenSites_TakesTheNewestUpToTheNumberInWeb()
        {
            saveSite("ann-number", false);
            saveAnnouncement("ann-number", "ann-number-newest", false, 10);
            saveAnnouncement("ann-number", "ann-number-second", false, 9);

            var two = AnnouncementManager.Instance.RetrieveForNotHiddenSites(2);

            Assert.Equal(2, two.Count);
            Assert.Equal("ann-number-newest", two[0].Description);
            Assert.Equal("ann-number-second", two[1].Description);
            Assert.True(AnnouncementManager.Instance.RetrieveForNotHiddenSites(null).Count > 2);
            Assert.Throws<ArgumentOutOfRangeException>(() => AnnouncementManager.Instance.RetrieveForNotHiddenSites(0));
        }

        [Fact]
        public void AnnouncementsPageAndEditor_AreRefusedByTheLicence()
        {
            HostResponse announcements = WebHost.SetUp.Get("/Announcements.aspx");
            Assert.Equal(500, announcements.Status);
            Assert.Contains("LicenseException", announcements.Text);

            WebHost.SetUp.Run(EditAnnouncement_IsRefusedByTheLicenceInWeb);
        }

        private static void EditAnnouncement_IsRefusedByTheLicenceInWeb()
        {
            Exception refused = Record.Exception(() => new Page().LoadControl("~/Controls/Announcement/editAnnouncement.ascx"));
            Assert.Contains("LicenseException", refused.ToString());
        }

        private static void saveSite(string siteName, bool? isHidden)
        {
            if (SiteManager.Instance.Retrieve(siteName) == null)
                SiteManager.Instance.Save(new Site { SiteName = siteName, Created = DateTime.Now, IsHidden = isHidden });
        }

        private static void saveAnnouncement(string siteName, string description, bool isPrivate, int days)
        {
            Announcement announcement = DataManager.ObjectSpace.GetObject<Announcement>();
            announcement.SiteObject = SiteManager.Instance.Retrieve(siteName);
            announcement.Description = description;
            announcement.IsPrivate = isPrivate;
            announcement.Via = Announcement.DefaultVia;
            announcement.CreatedTime = DateTime.Now.AddDays(days);
            AnnouncementManager.Instance.Save(announcement);
        }

        #endregion

        #region fun facts

        [Fact]
        public void FunFactSettings_SaveWhetherTheSiteHidesTheDates()
        {
            WebHost.SetUp.Run(() => saveSite("funfact-settings", false));
            HostResponse form = WebHost.SetUp.Get("/TestPages/Content/FunFactSettings.aspx", "sn=funfact-settings");
            Assert.Contains("value=\"show\" checked=\"checked\"", form.Text);

            HostResponse saved = post("/TestPages/Content/FunFactSettings.aspx", "sn=funfact-settings", form.Text,
                "__EVENTTARGET", "Settings1$btnSave", "Settings1$rblDisplayDates", "hide");

            Assert.Equal(200, saved.Status);
            Assert.Contains("The settings were saved.", saved.Text);
            Assert.Contains("[settings saved]", saved.Text);
            WebHost.SetUp.Run(() => Assert.True(SiteManager.Instance.Retrieve("funfact-settings").FunFact_HideDates.Value));
            Assert.Contains("value=\"hide\" checked=\"checked\"", WebHost.SetUp.Get("/TestPages/Content/FunFactSettings.aspx", "sn=funfact-settings").Text);
        }

        #endregion

        #region help

        [Fact]
        public void HelpIndex_ListsTheMainTopicsAndShowsTheChosenOne()
        {
            HostResponse index = WebHost.SetUp.Get("/Help/Default.aspx");
            Assert.Equal(200, index.Status);
            Assert.Contains("Welcome to the help", index.Text);
            Assert.Contains("href='?htid=Announcements' class=''", index.Text);
            Assert.Contains("Members&#39; guide", index.Text);
            Assert.DoesNotContain("htid=UploadAudio", index.Text);

            HostResponse topic = WebHost.SetUp.Get("/Help/Default.aspx", "htid=Announcements");
            Assert.Contains("href='?htid=Announcements' class='contentSelected'", topic.Text);
            Assert.Contains("An announcement is a short message", topic.Text);
            Assert.DoesNotContain("Welcome to the help", topic.Text);
        }

        [Fact]
        public void SingleHelpTopic_ShowsTheTopicOrTheVideoWithTheTopicsOtherVideos()
        {
            WebHost.SetUp.Run(addVideoTopic);

            HostResponse topic = WebHost.SetUp.Get("/ContentPages/SingleHelpTopic.aspx", "htid=UploadAudio");
            Assert.Equal(200, topic.Status);
            Assert.Matches("<title>\\s*Help on Uploading audio\\s*</title>", topic.Text);
            Assert.Contains("Pick an audio file", topic.Text);
            Assert.DoesNotContain("helpTopics", topic.Text);
            Assert.DoesNotContain("helpVideos", topic.Text);

            HostResponse videos = WebHost.SetUp.Get("/ContentPages/SingleHelpTopic.aspx", "htid=TestVideos");
            Assert.Contains("test-topic-text", videos.Text);
            Assert.Contains("href='?htid=TestVideos&amp;vt=First+video'", videos.Text);
            Assert.Contains("href='?htid=TestVideos&amp;vt=Second+video'", videos.Text);

            HostResponse video = WebHost.SetUp.Get("/ContentPages/SingleHelpTopic.aspx", "htid=TestVideos&vt=First+video");
            Assert.Contains("first-video-html", video.Text);
            Assert.DoesNotContain("test-topic-text", video.Text);
            Assert.Contains("Other videos about Test videos", video.Text);
            Assert.Contains("href='?htid=TestVideos&amp;vt=Second+video'", video.Text);
            Assert.DoesNotContain("href='?htid=TestVideos&amp;vt=First+video'", video.Text);

            HostResponse unknown = WebHost.SetUp.Get("/ContentPages/SingleHelpTopic.aspx", "htid=NoSuchTopic");
            Assert.Equal(200, unknown.Status);
            Assert.Contains("Welcome to the help", unknown.Text);
        }

        private static void addVideoTopic()
        {
            string path = HostingEnvironment.MapPath(HelpManager.HelpFileURL);
            var help = new XmlDocument();
            help.Load(path);
            if (help.SelectSingleNode("/help/topic[@id='TestVideos']") != null)
                return;
            var fragment = help.CreateDocumentFragment();
            fragment.InnerXml = "<topic id=\"TestVideos\" title=\"Test videos\" contentFile=\"~/App_Data/Help/TestVideos.htm\">"
                + "<video title=\"First video\"><p>first-video-html</p></video><video title=\"Second video\"><p>second-video-html</p></video></topic>";
            help.DocumentElement.AppendChild(fragment);
            help.Save(path);
            File.WriteAllText(HostingEnvironment.MapPath("~/App_Data/Help/TestVideos.htm"), "<p>test-topic-text</p>");
        }

        [Fact]
        public void HelpButton_OpensTheTopicAndVideoInAWindow()
        {
            HostResponse page = WebHost.SetUp.Get("/TestPages/Content/HelpButton.aspx");

            Assert.Equal(200, page.Status);
            Assert.Contains("/ContentPages/SingleHelpTopic.aspx?htid=Upload+Audio&amp;vt=A%26B", page.Text);
        }

        #endregion

        #region RSS

        [Fact]
        public void RssReader_ReadsTheChannelAndItemsUpToHowMany()
        {
            string file = Path.Combine(Path.GetTempPath(), "ml-feed-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, Feed);
            try
            {
                var reader = new RSSReader(file);
                Assert.True(reader.ReadFeedSafe(2));

                Assert.Equal("Loopback news", reader.Title);
                Assert.Equal("http://127.0.0.1/news", reader.Link);
                Assert.Equal(2, reader.Items.Count);
                Assert.Equal("First & best", reader.Items[0].Title);
                Assert.Equal(new DateTime(2013, 6, 3, 14, 0, 0), reader.Items[0].PubDate);
                Assert.Equal(new DateTime(2013, 6, 4, 9, 0, 0, DateTimeKind.Utc).ToLocalTime(), reader.Items[1].PubDate);

                var all = new RSSReader(file);
                all.ReadFeeds(null);
                Assert.Equal(3, all.Items.Count);
                Assert.Null(all.Items[2].PubDate);
            }
            finally
            {
                File.Delete(file);
            }

            var missing = new RSSReader(file);
            Assert.False(missing.ReadFeedSafe(null));
            Assert.Equal("ERROR", missing.Title);
            Assert.Empty(missing.Items);
        }

        [Fact]
        public void RssPage_ShowsAFeedServedOnLoopback()
        {
            using (var server = new FeedServer())
            {
                string feed = HttpUtility.UrlEncode(server.URL + "feed.xml");
                HostResponse page = WebHost.SetUp.Get("/Root/RSS.aspx", "feedurl=" + feed + "&howmany=2&textcolor=%23123456");

                Assert.Equal(200, page.Status);
                Assert.Contains("Loopback news", page.Text);
                Assert.Contains(">First &amp; best</a>", page.Text);
                Assert.Contains("Second", page.Text);
                Assert.DoesNotContain("Third", page.Text);
                Assert.Contains("color:#123456", page.Text);

                HostResponse noHeader = WebHost.SetUp.Get("/Root/RSS.aspx", "feedurl=" + feed + "&hideheader=1");
                Assert.DoesNotContain("Loopback news", noHeader.Text);
                Assert.Contains("Third", noHeader.Text);
            }
        }

        [Fact]
        public void RssReaderWidget_ShowsTheFeedOrWhyNot()
        {
            using (var server = new FeedServer())
            {
                HostResponse widget = WebHost.SetUp.Get("/TestPages/Content/RSSReader.aspx", "feed=" + HttpUtility.UrlEncode(server.URL.Substring("http://".Length) + "feed.xml"));
                Assert.Contains("Loopback news", widget.Text);
                Assert.Contains("Second", widget.Text);
                Assert.DoesNotContain("Third", widget.Text);
                Assert.DoesNotContain("Items for the tests", widget.Text);

                HostResponse failed = WebHost.SetUp.Get("/TestPages/Content/RSSReader.aspx", "feed=" + HttpUtility.UrlEncode(server.URL + "missing.xml"));
                Assert.Contains(">ERROR</a>", failed.Text);
                Assert.Contains("The RSS feed could not be read.", failed.Text);
            }

            HostResponse none = WebHost.SetUp.Get("/TestPages/Content/RSSReader.aspx");
            Assert.Contains("Give the address of an RSS feed", none.Text);
            Assert.DoesNotContain("rssBox", none.Text);
        }

        [Fact]
        public void RssReaderWidget_GivesTheSameAddressOnEveryRead()
        {
            WebHost.SetUp.Run(RssReaderWidget_GivesTheSameAddressOnEveryReadInWeb);
        }

        private static void RssReaderWidget_GivesTheSameAddressOnEveryReadInWeb()
        {
            var widget = (UserControls.Widgets_RSSReader)new Page().LoadControl("~/Widgets/RSSReader.ascx");
            widget.FeedURL = "news.example/feed.xml?tag=a%2Bb";
            Assert.Equal("http://news.example/feed.xml?tag=a+b", widget.FeedURL);
            Assert.Equal("http://news.example/feed.xml?tag=a+b", widget.FeedURL);
        }

        /// <summary>
        /// Serves the test feed at feed.xml on a free loopback port (404 for other paths).
        /// </summary>
        private sealed class FeedServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly Thread _thread;

            public string URL { get; private set; }

            public FeedServer()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                URL = "http://127.0.0.1:" + port + "/";
                _listener.Prefixes.Add(URL);
                _listener.Start();
                _thread = new Thread(serve) { IsBackground = true };
                _thread.Start();
            }

            private void serve()
            {
                try
                {
                    while (_listener.IsListening)
                    {
                        HttpListenerContext context = _listener.GetContext();
                        bool found = context.Request.Url.AbsolutePath == "/feed.xml";
                        byte[] body = Encoding.UTF8.GetBytes(found ? Feed : "not found");
                        context.Response.StatusCode = found ? 200 : 404;
                        context.Response.ContentType = "text/xml";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }

            public void Dispose()
            {
                _listener.Close();
                _thread.Join(5000);
            }
        }

        #endregion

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
