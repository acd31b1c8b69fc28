using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Xml.Linq;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The blog behind the licence gate: its managers, its controls on test pages, its content
    /// pages, the comments with their mails and the feed.
    /// </summary>
    public class BlogTests
    {
        private static readonly Guid TalkPostID = new Guid("b1000000-0000-0000-0000-000000000001");
        private static readonly Guid StrictPostID = new Guid("b1000000-0000-0000-0000-000000000002");

        private static string MailFolder
        {
            get { return Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail"); }
        }

        #region helpers (run in the web app)

        private static Site saveSite(string siteName, Action<Site> change = null)
        {
            Site site = SiteManager.Instance.Retrieve(siteName) ?? new Site { SiteName = siteName, Created = DateTime.Now, IsEntireSitePublic = true };
            if (change != null)
                change(site);
            SiteManager.Instance.Save(site);
            return site;
        }

        private static BlogPost addPost(string siteName, string title, DateTime? posted, string tags, string text = null)
        {
            BlogPost post = DataManager.ObjectSpace.GetObject<BlogPost>();
            post.SiteName = siteName;
            post.Title = title;
            post.PostDate = posted;
            post.Description = text ?? "<p>About " + title + "</p>";
            TagManager.Instance.AddTagsFromString(post.TagList, tags);
            BlogPostManager.Instance.Save(post);
            return post;
        }

        private static string[] titles(IEnumerable<BlogPost> posts)
        {
            return posts.Select(p => p.Title).ToArray();
        }

        #endregion

        [Fact]
        public void BlogPages_AreRefusedByTheLicence()
        {
            foreach (string page in new[] { "/blog-gate/Blog.aspx", "/blog-gate/Admin/ManageBlog.aspx" })
            {
                HostResponse response = WebHost.SetUp.Get(page);
                Assert.Equal(500, response.Status);
                Assert.Contains("LicenseException", response.Text);
            }
        }

        [Fact]
        public void Posts_AreFoundByTagAndMonth_NewestFirst_OnlyOnceTheyArePosted()
        {
            WebHost.SetUp.Run(Posts_AreFoundByTagAndMonth_NewestFirst_OnlyOnceTheyArePostedInWeb);
        }

        private static void Posts_AreFoundByTagAndMonth_NewestFirst_OnlyOnceTheyArePostedInWeb()
        {
            const string site = "blog-rules";
            BlogPost first = addPost(site, "March one", new DateTime(2023, 3, 5, 10, 0, 0), " Travel, food, travel ,,");
            BlogPost second = addPost(site, "March two", new DateTime(2023, 3, 20), "travel");
            addPost(site, "May", new DateTime(2024, 5, 1), "Food");
            addPost(site, "Draft", null, "travel");
            addPost(site, "Tomorrow", DateTime.Now.AddDays(1), "travel");
            addPost("blog-elsewhere", "Elsewhere", new DateTime(2023, 3, 6), "travel");

            // the tags are stored with the post, trimmed and once each
            BlogPost stored = BlogPostManager.Instance.Retrieve(first.BlogPostID);
            Assert.Equal(new[] { "Travel", "food" }, stored.TagList);
            Assert.Equal("Travel, food", TagManager.Instance.GetString(stored.TagList));
            stored.TagList.Clear();
            TagManager.Instance.AddTagsFromString(stored.TagList, "travel, city");
            BlogPostManager.Instance.Save(stored);
            Assert.Equal(new[] { "travel", "city" }, BlogPostManager.Instance.Retrieve(first.BlogPostID).TagList);

            BlogPostManager posts = BlogPostManager.Instance;
            Assert.Equal(new[] { "May", "March two", "March one" }, titles(posts.RetrievePostedForSite(site, null, null)));
            Assert.Equal(new[] { "March two", "March one" }, titles(posts.RetrievePostedForSite(site, "TRAVEL", null)));
            Assert.Equal(new[] { "March two" }, titles(posts.RetrievePostedForSite(site, "travel", 1)));
            Assert.Equal(new[] { "March two", "March one" }, titles(posts.RetrievePostedForSite(site, 3, 2023, null)));
            Assert.Empty(posts.RetrievePostedForSite(site, 4, 2023, null));
            Assert.Empty(posts.RetrievePostedForSite(site, 13, 2023, null));

            // the latest posts leave out those displayed
            Assert.Equal(new[] { "May", "March one" }, titles(posts.RetrieveLatest(site, 5, new[] { second })));
            Assert.Equal(new[] { "May" }, titles(posts.RetrieveLatest(site, 1, null)));
            Assert.Empty(posts.RetrieveLatest(site, -1, null));

            Dictionary<int, Dictionary<int, int>> stats = posts.GetStats(site);
            Assert.Equal(new[] { 2024, 2023 }, stats.Keys.ToArray());
            Assert.Equal(2, stats[2023][3]);
            Assert.Equal(1, stats[2024][5]);

            SortedDictionary<string, int> usage = TagManager.Instance.GetUsageForBlog(site);
            Assert.Equal(new[] { "city", "Food", "travel" }, usage.Keys.ToArray());
            Assert.Equal(new[] { 1, 1, 2 }, usage.Values.ToArray());
        }

        [Fact]
        public void BlogLists_ShowPreviews_TheTagCloud_TheMonths_AndTheLatestPosts_AndTheWidgetsFrameThem()
        {
            WebHost.SetUp.Run(() =>
            {
                const string site = "blog-lists";
                saveSite(site, s => { s.Blog_PostsPerPage = 2; s.Blog_ShowPostPreviews = true; });
                addPost(site, "Old news", new DateTime(2022, 12, 24), "rare, common");
                addPost(site, "Spring", new DateTime(2023, 3, 2), "common");
                addPost(site, "Long read", new DateTime(2023, 3, 9), "common, big", "<p>" + String.Concat(Enumerable.Repeat("word ", 70)) + "</p><p>tail end</p>");
                addPost(site, "Summer", new DateTime(2023, 6, 9), "common, big");
            });
            const string page = "/TestPages/Blog/Lists.aspx";

            string all = WebHost.SetUp.Get(page, "sn=blog-lists").Text;
            Assert.Contains(">Summer</a>", all);
            Assert.Contains(">Long read</a>", all);
            Assert.Contains(String.Concat(Enumerable.Repeat("word ", 60)).Substring(0, 300) + "...", all);
            Assert.DoesNotContain("tail end", all);
            Assert.DoesNotContain(">Spring</a>", all.Substring(0, all.IndexOf("tagCloud")));
            Assert.Contains("<a class='biggest' href='?tag=common'>common</a>", all);
            Assert.Contains("<a class='medium' href='?tag=big'>big</a>", all);
            Assert.Contains("<a class='small' href='?tag=rare'>rare</a>", all);
            Assert.Contains("March (2)", all);
            Assert.Contains("June (1)", all);
            Assert.Contains("<span>2023</span>\n            <ul class=\"months\" style='display:block'>".Replace("\n", Environment.NewLine), all.Replace("\r\n", Environment.NewLine));
            Assert.Contains("style='display:none'", all);
            // the latest list leaves out the two posts the page lists
            string latest = all.Substring(all.IndexOf("latestPosts"));
            Assert.Contains(">Spring</a>", latest);
            Assert.DoesNotContain(">Summer</a>", latest);
            Assert.Contains("target='_self'", latest);

            // the widgets frame the content pages of the site
            Assert.Contains("Latest in the Blog", all);
            Assert.Contains("src=\"/ContentPages/LatestBlogPosts.aspx?sn=blog-lists&amp;number=5\"", all);
            Assert.Contains("src=\"/ContentPages/RecentComments.aspx?sn=blog-lists&amp;number=3\"", all);
            Assert.Matches("onload=\"toggleProgress\\(&#39;[^&]*imgProgressRecentComments&#39;,this\\)\"|onload=\"toggleProgress\\('[^']*imgProgressRecentComments',this\\)\"", all);

            string tagged = WebHost.SetUp.Get(page, "sn=blog-lists&tag=rare").Text;
            Assert.Contains("<a class='small selected' href='?tag=rare'>", tagged);
            Assert.Contains(">Old news</a>", tagged);
            Assert.DoesNotContain(">Summer</a>", tagged.Substring(0, tagged.IndexOf("tagCloud")));

            string march = WebHost.SetUp.Get(page, "sn=blog-lists&year=2022&month=12").Text;
            Assert.Contains("<a class='month selected'", march);
            Assert.Contains("href='/TestPages/Blog/Lists.aspx?sn=blog-lists&amp;year=2022&amp;month=12'", march);
            Assert.Contains("<span>2023</span>\n            <ul class=\"months\" style='display:none'>".Replace("\n", Environment.NewLine), march.Replace("\r\n", Environment.NewLine));
            Assert.Contains(">Old news</a>", march.Substring(0, march.IndexOf("tagCloud")));

            string empty = WebHost.SetUp.Get(page, "sn=blog-lists&tag=nothing").Text;
            Assert.Contains("class=\"noContent\"", empty);
        }

        [Fact]
        public void ContentPages_ListTheLatestPosts_AndTheRecentCommentsOfEveryKind()
        {
            WebHost.SetUp.Run(() =>
            {
                const string site = "blog-content";
                saveSite(site);
                addPost(site, "First", new DateTime(2023, 1, 1), null);
                addPost(site, "Second", new DateTime(2023, 2, 1), null);
                BlogPost third = addPost(site, "Third", new DateTime(2023, 3, 1), null);
                Media media = DataManager.ObjectSpace.GetObject<Media>();
                media.SiteName = site;
                media.ThumbnailFilePath = "~/Media/blog-content/thumb.jpg";
                MediaManager.Instance.Save(media);
                Action<Feedback, string, int> save = (feedback, text, minutes) =>
                {
                    feedback.SiteName = site;
                    feedback.Name = "Ann";
                    feedback.Comments = text;
                    feedback.Created = new DateTime(2023, 4, 1).AddMinutes(minutes);
                    DataManager.ObjectSpace.StartTracking(feedback, Wilson.ORMapper.InitialState.Inserted);
                    DataManager.ObjectSpace.PersistChanges(feedback);
                };
                save(new MediaFeedback { MediaID = media.MediaID }, "On the picture", 1);
                save(new MediaFeedback { MediaID = Guid.NewGuid() }, "On a deleted picture", 2);
                save(new BlogPostFeedback { BlogPostID = third.BlogPostID }, "On the post", 3);
                save(new ClassifiedFeedback { ClassifiedID = Guid.NewGuid() }, "On the ad", 4);
            });

            string latest = WebHost.SetUp.Get("/ContentPages/LatestBlogPosts.aspx", "sn=blog-content&number=2").Text;
            Assert.Contains(">Third</a>", latest);
            Assert.Contains(">Second</a>", latest);
            Assert.DoesNotContain(">First</a>", latest);
            Assert.Matches("href='/blog-content/Blog.aspx\\?BlogPostID=[0-9a-f-]{36}' target='_parent'", latest);
            Assert.DoesNotContain("latestPosts", WebHost.SetUp.Get("/ContentPages/LatestBlogPosts.aspx", "sn=blog-content").Text);

            string comments = WebHost.SetUp.Get("/ContentPages/RecentComments.aspx", "sn=blog-content&number=3").Text;
            int ad = comments.IndexOf("On the ad"), post = comments.IndexOf("On the post"), deleted = comments.IndexOf("On a deleted picture");
            Assert.True(ad > 0 && ad < post && post < deleted, comments);
            Assert.DoesNotContain("On the picture", comments);
            Assert.Contains("/Pictures/Thumbnails/classified40.gif", comments);
            Assert.Contains("/Pictures/Thumbnails/blog40.gif", comments);
            Assert.Contains("/Pictures/EmptyPhoto.png", comments);
            Assert.Contains("/Media/blog-content/thumb.jpg", WebHost.SetUp.Get("/ContentPages/RecentComments.aspx", "sn=blog-content&number=9").Text);
        }

        [Fact]
        public void Comment_IsStoredEncoded_MailsTheObservers_AndNotifiesTheSiteAdmins()
        {
            WebHost.SetUp.Run(() =>
            {
                const string site = "blog-talk";
                saveSite(site);
                User owner = NotificationsTests.AddMember(site, "owner", true, true);
                Roles.AddUserToRole(owner.UserName, MediaLibrarianRoleProvider.SiteOwnersRole);
                User reader = NotificationsTests.AddMember(site, "reader", true, false);
                BlogPost post = addPost(site, "Talk", new DateTime(2023, 5, 1), "talk");
                post.BlogPostID = TalkPostID;
                BlogPostManager.Instance.Save(post);
                ObserverManager.Instance.StartObserving(TalkPostID, BlogPostManager.NewFeedbackEvent, reader, null);
                ObserverManager.Instance.StartObserving(TalkPostID, BlogPostManager.NewFeedbackEvent, null, "fan@blog-talk.example.com");
                ObserverManager.Instance.StartObserving(TalkPostID, BlogPostManager.NewFeedbackEvent, null, "fan@blog-talk.example.com");
            });
            const string page = "/TestPages/Blog/Post.aspx";
            string query = "sn=blog-talk&BlogPostID=" + TalkPostID;

            HostResponse form = WebHost.SetUp.Get(page, query);
            Assert.Contains("Comments (0)", form.Text);
            Assert.Contains("txtName", form.Text);
            Assert.DoesNotContain("btnDeleteComments", form.Text);
            HostResponse posted = Forms.Post(page, new Dictionary<string, string>
            {
                { "viewBlogPost1$txtFeedbackComments$txtName", "Tom & Jerry" },
                { "viewBlogPost1$txtFeedbackComments$txtWebsite", "Tom.Example.com" },
                { "viewBlogPost1$txtFeedbackComments$txtFeedbackComments", "5 > 3 & \"so\"" },
                { "viewBlogPost1$btnSubmitComments", "Post the comment" }
            }, form, query);
            Assert.Equal(200, posted.Status);
            Assert.Contains("5 &gt; 3 &amp; &quot;so&quot;", posted.Text);
            Assert.Contains("href=\"http://tom.example.com\">Tom &amp; Jerry</a>", posted.Text);

            string postURL = "http://127.0.0.1:8080/blog-talk/Blog.aspx?BlogPostID=" + TalkPostID;
            string observer = Mails.Find(MailFolder, "To: reader@blog-talk.example.com");
            Assert.Contains("Subject: New comment in the Blog of blog-talk (MediaLibrarian)", observer);
            Assert.Contains("Tom & Jerry commented on a post of the Blog of blog-talk", observer);
            Assert.Contains("5 &gt; 3 &amp; &quot;so&quot;", observer);
            Assert.Contains(postURL, observer);
            Assert.Single(Directory.GetFiles(MailFolder, "*.eml").Select(Mails.Read), m => m.Contains("To: fan@blog-talk.example.com"));
            string admin = Mails.Find(MailFolder, "To: owner@blog-talk.example.com");
            Assert.Contains("Subject: New comment in the Blog of blog-talk", admin);
            Assert.Contains(postURL, admin);

            // a member comments under the member's name and, unsubscribing, stops observing
            string member = "sn=blog-talk&as=reader&BlogPostID=" + TalkPostID;
            HostResponse memberForm = WebHost.SetUp.Get(page, member);
            Assert.Contains("checked=\"checked\"", memberForm.Text);
            Assert.DoesNotContain("txtName", memberForm.Text);
            Forms.Post(page, new Dictionary<string, string>
            {
                { "viewBlogPost1$txtFeedbackComments$txtFeedbackComments", "Thanks" },
                { "viewBlogPost1$btnSubmitComments", "Post the comment" }
            }, memberForm, member);
            WebHost.SetUp.Run(() =>
            {
                User reader = UserManager.Instance.Retrieve("reader", "blog-talk");
                BlogPostFeedback[] comments = BlogPostManager.Instance.Retrieve(TalkPostID).BlogPostFeedbackList.ToArray();
                Assert.Equal(new[] { "Tom & Jerry", "reader" }, comments.Select(c => c.Name));
                Assert.Equal(new Guid?[] { null, reader.UserID }, comments.Select(c => c.MembershipID));
                Assert.Equal("blog-talk", comments[1].SiteName);
                Assert.False(ObserverManager.Instance.IsUserObserving(reader, TalkPostID, BlogPostManager.NewFeedbackEvent));
            });
        }

        [Fact]
        public void SiteAdmin_DeletesComments_AndASiteWithoutPublicCommentsAsksVisitorsToLogIn()
        {
            WebHost.SetUp.Run(() =>
            {
                const string site = "blog-strict";
                saveSite(site, s => s.DisablePublicComments = true);
                User owner = NotificationsTests.AddMember(site, "boss", true, true);
                Roles.AddUserToRole(owner.UserName, MediaLibrarianRoleProvider.SiteOwnersRole);
                BlogPost post = addPost(site, "Strict", new DateTime(2023, 5, 1), null);
                post.BlogPostID = StrictPostID;
                BlogPostManager.Instance.Save(post);
                BlogPostManager.Instance.SubmitFeedbackForBlogPost(post, "From the boss", owner, null, null, null, false);
                BlogPostManager.Instance.SubmitFeedbackForBlogPost(post, "Rude words", null, "Troll", null, null, false);
            });
            const string page = "/TestPages/Blog/Post.aspx";

            string visitor = WebHost.SetUp.Get(page, "sn=blog-strict&BlogPostID=" + StrictPostID).Text;
            Assert.Contains("Log in</a> to leave comments", visitor);
            Assert.DoesNotContain("txtFeedbackComments", visitor);
            Assert.Contains("<li class='commentsAdmin'>", visitor);
            Assert.Contains("<li class='commentsRegular'>", visitor);

            string admin = "sn=blog-strict&as=boss&admin=1&BlogPostID=" + StrictPostID;
            HostResponse list = WebHost.SetUp.Get(page, admin);
            Assert.Contains("txtFeedbackComments", list.Text);
            MatchCollection deletes = Regex.Matches(list.Text, "__doPostBack\\((?:&#39;|')([^&']*btnDeleteComments)");
            Assert.Equal(2, deletes.Count);
            HostResponse deleted = Forms.Post(page, new Dictionary<string, string> { { "__EVENTTARGET", deletes[1].Groups[1].Value }, { "__EVENTARGUMENT", "" } }, list, admin);
            Assert.DoesNotContain("Rude words", deleted.Text);
            Assert.Contains("From the boss", deleted.Text);
            WebHost.SetUp.Run(() => Assert.Single(BlogPostFeedbackManager.Instance.RetrieveQuery("SiteName = 'blog-strict'")));
        }

        [Fact]
        public void Feed_ListsTheLatestPostedPosts_AndKeepsAPrivateSitesBlogToItsMembers()
        {
            WebHost.SetUp.Run(() =>
            {
                saveSite("blog-feed");
                addPost("blog-feed", "Older", new DateTime(2023, 1, 2, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), null, "<p>Older text</p>");
                addPost("blog-feed", "Newer", new DateTime(2023, 2, 3, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), null);
                addPost("blog-feed", "Draft", null, null);
                saveSite("blog-private", s => s.IsEntireSitePublic = false);
                addPost("blog-private", "Secret", new DateTime(2023, 1, 2), null);
            });

            HostResponse feed = WebHost.SetUp.Get("/blog-feed/BlogFeed.axd");
            Assert.Equal(200, feed.Status);
            XElement channel = XDocument.Parse(feed.Text).Root.Element("channel");
            Assert.Equal("blog-feed - Blog", (string)channel.Element("title"));
            Assert.Equal("http://127.0.0.1:8080/blog-feed/Blog.aspx", (string)channel.Element("link"));
            XElement[] items = channel.Elements("item").ToArray();
            Assert.Equal(new[] { "Newer", "Older" }, items.Select(i => (string)i.Element("title")));
            Assert.Matches("^http://127.0.0.1:8080/blog-feed/Blog.aspx\\?BlogPostID=[0-9a-f-]{36}$", (string)items[1].Element("link"));
            Assert.Equal("<p>Older text</p>", (string)items[1].Element("description"));
            Assert.Equal("Mon, 02 Jan 2023 10:00:00 GMT", (string)items[1].Element("pubDate"));

            Assert.Equal(403, WebHost.SetUp.Get("/blog-private/BlogFeed.axd").Status);
            Assert.Equal(404, WebHost.SetUp.Get("/blog-nosuchsite/BlogFeed.axd").Status);
        }

        [Fact]
        public void Settings_SaveThePostsAPageAndThePreviews()
        {
            WebHost.SetUp.Run(() => saveSite("blog-settings"));
            const string page = "/TestPages/Blog/Settings.aspx";
            const string query = "sn=blog-settings";
            HostResponse form = WebHost.SetUp.Get(page, query);
            Assert.Contains("<option selected=\"selected\" value=\"\">All</option>", form.Text);
            Assert.Contains("<option value=\"30\">30</option>", form.Text);

            HostResponse saved = Forms.Post(page, new Dictionary<string, string>
            {
                { "__EVENTTARGET", "Settings1$btnSave" }, { "Settings1$ddPostsPerPage", "10" }, { "Settings1$cbShowPreviews", "on" }
            }, form, query);
            Assert.Contains("The settings were saved.", saved.Text);
            WebHost.SetUp.Run(() =>
            {
                Site site = SiteManager.Instance.Retrieve("blog-settings");
                Assert.Equal(10, site.Blog_PostsPerPage);
                Assert.True(site.Blog_ShowPostPreviews);
            });
            Assert.Contains("<option selected=\"selected\" value=\"10\">10</option>", WebHost.SetUp.Get(page, query).Text);

            Forms.Post(page, new Dictionary<string, string> { { "__EVENTTARGET", "Settings1$btnSave" }, { "Settings1$ddPostsPerPage", "" } }, form, query);
            WebHost.SetUp.Run(() => Assert.Null(SiteManager.Instance.Retrieve("blog-settings").Blog_PostsPerPage));
        }
    }
}
