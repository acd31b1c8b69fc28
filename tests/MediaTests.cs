using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using ICSharpCode.SharpZipLib.Zip;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The media library: uploads through the upload processes (the upload pages themselves are
    /// refused by the licence), the lists of the content pages and widgets, the gauges, the
    /// category drop-down, the slide show and the visitor's profile.
    /// </summary>
    [Collection(NotificationQueueCollection)]
    public class MediaTests
    {
        /// <summary>
        /// The tests that queue notifications, which the notifications' tests count and drain.
        /// </summary>
        public const string NotificationQueueCollection = "Notification queue";

        [Fact]
        public void MediaPages_AreRefusedByTheLicence()
        {
            foreach (string page in new[] { "/Admin/UploadPictures.aspx", "/Admin/UploadAudio.aspx", "/Admin/UploadVideos.aspx", "/Admin/ChangeMediaFilePaths.aspx", "/Category.aspx", "/media-page/Media.aspx" })
            {
                HostResponse response = WebHost.SetUp.Get(page);
                Assert.True(500 == response.Status, page + " answered " + response.Status);
                Assert.Contains("LicenseException", response.Text);
            }
            Assert.EndsWith("/Root/License/LicenseExpired.aspx", WebHost.SetUp.Get("/Root/TopRated.aspx").Header("Location"));
        }

        #region uploads

        [Fact]
        public void UploadPictures_StoresResizedPicturesAndThumbnailsOfImagesAndZips_SavesTheMediaAndQueuesNewMedia()
        {
            WebHost.SetUp.Run(() => createSite("upload-pictures", false));
            HostResponse response = upload("kind=pictures&sn=upload-pictures&cat=Summer 2024",
                Tuple.Create("beach.png", png(400, 300)), Tuple.Create("more.zip", zip(Tuple.Create("dunes.png", png(90, 60)), Tuple.Create("notes.txt", new byte[] { 1 }))));
            Assert.Contains("[valid True ][beach.png within limit True][more.zip within limit True]", response.Text);
            WebHost.SetUp.Run(UploadPictures_StoresResizedPicturesAndThumbnailsInWeb);
        }

        private static void UploadPictures_StoresResizedPicturesAndThumbnailsInWeb()
        {
            IList<Media> media = MediaManager.Instance.RetrieveQuery("SiteName = 'upload-pictures'", "[Order]");
            Assert.Equal(2, media.Count);
            Assert.All(media, m => Assert.StartsWith("~/Upload/Media/upload-pictures/Summer_2024/", m.FilePath));
            Assert.Equal(new[] { 0, 1 }, media.Select(m => m.Order));
            Assert.All(media, m => Assert.Equal(MediaType.Picture, m.Type));
            Assert.Equal("Summer 2024", media[0].MediaCategoryObject.Name);
            Assert.Equal("upload-pictures", media[0].MediaCategoryObject.SiteName);
            using (Image picture = Image.FromFile(HttpContext.Current.Server.MapPath(media.First(m => m.FilePath.Contains("/beach_")).FilePath)))
                Assert.Equal(new Size(200, 150), picture.Size);
            using (Image picture = Image.FromFile(HttpContext.Current.Server.MapPath(media.First(m => m.FilePath.Contains("/dunes")).FilePath)))
                Assert.Equal(new Size(90, 60), picture.Size);
            foreach (Media m in media)
                using (Image thumbnail = Image.FromFile(HttpContext.Current.Server.MapPath(m.ThumbnailFilePath)))
                    Assert.True(thumbnail.Width <= 105 && thumbnail.Height <= 79, m.ThumbnailFilePath);
            // the originals and whatever isn't a picture are gone: only the pictures and their thumbnails stay
            string folder = HttpContext.Current.Server.MapPath("~/Upload/Media/upload-pictures/Summer_2024");
            Assert.Equal(4, Directory.GetFiles(folder).Length);
            dequeue("upload-pictures");
            Assert.Equal(MediaManager.Instance.GetAllMediaSizeInMB("upload-pictures"), media.Sum(m => new FileInfo(HttpContext.Current.Server.MapPath(m.FilePath)).Length) / 1024d / 1024d, 6);
        }

        [Fact]
        public void UploadPictures_RefusesOtherFiles_AndStopsAtTheSitesLimitOfMedia()
        {
            WebHost.SetUp.Run(() => createSite("upload-limit", false));
            Assert.Contains("[valid False All files are expected to be pictures", upload("kind=pictures&sn=upload-limit&cat=a", Tuple.Create("notes.txt", new byte[] { 1 })).Text);
            Assert.Contains("[valid False Please choose a file to upload.]", upload("kind=pictures&sn=upload-limit&cat=a").Text);

            HostResponse response = upload("kind=pictures&sn=upload-limit&cat=a&max=2",
                Tuple.Create("one.png", png(10, 10)), Tuple.Create("more.zip", zip(Tuple.Create("two.png", png(10, 10)), Tuple.Create("three.png", png(10, 10)))));
            Assert.Contains("[one.png within limit True][more.zip within limit False]", response.Text);
            WebHost.SetUp.Run(() => Assert.Equal(2, MediaManager.Instance.GetNumberOfMediaForSite("upload-limit")));
            WebHost.SetUp.Run(() => dequeue("upload-limit"));
        }

        [Fact]
        public void UploadAudioAndVideo_TakeOnlyTheirFormat_TheVideoFallsBackWithoutTheFrameGrabber()
        {
            WebHost.SetUp.Run(() => createSite("upload-clips", false));
            Assert.Contains("[valid False The file is expected to be in one of the formats .mp3.]", upload("kind=audio&sn=upload-clips&cat=a", Tuple.Create("song.wav", new byte[] { 1 })).Text);
            Assert.Contains("[valid False The file is expected to be in the .wmv format.]", upload("kind=videos&sn=upload-clips&cat=a", Tuple.Create("clip.mp4", new byte[] { 1 })).Text);

            Assert.Contains("[valid True ]", upload("kind=audio&sn=upload-clips&cat=Songs", Tuple.Create("song.MP3", new byte[2048])).Text);
            // the frame grabber is a Windows-only library loaded by reflection: its own fallback reports the failure
            Assert.Contains("[thumbnail Can't get thumbnail from file: ", upload("kind=videos&sn=upload-clips&cat=Clips", Tuple.Create("clip.wmv", new byte[1024])).Text);
            WebHost.SetUp.Run(UploadAudioAndVideoInWeb);
        }

        private static void UploadAudioAndVideoInWeb()
        {
            Media audio = MediaManager.Instance.RetrieveScalar("SiteName = 'upload-clips' AND Type = 'Audio'");
            Assert.Equal("~/Pictures/AudioThumb.jpg", audio.ThumbnailFilePath);
            Assert.Matches("^~/TestPages/Media/media/audio/upload-clips/My_clip_[a-z0-9]{4}\\.MP3$", audio.FilePath);
            Assert.Equal("audio/mpeg3", audio.MimeType);
            Assert.Equal(2048, audio.FileSize);
            Media video = MediaManager.Instance.RetrieveScalar("SiteName = 'upload-clips' AND Type = 'Video'");
            Assert.StartsWith("~/App_GlobalResources/Dynamic/Temp/ProcessedMovies/upload-clips/My_clip_", video.FilePath);
            Assert.True(File.Exists(HttpContext.Current.Server.MapPath(video.FilePath)));
            dequeue("upload-clips");
        }

        [Fact]
        public void UploadProcess_DrawsTheVideoIconOntoAThumbnail_AndResizesIntoTheSizeKeepingProportions()
        {
            WebHost.SetUp.Run(UploadProcess_DrawsTheVideoIconInWeb);
        }

        private static void UploadProcess_DrawsTheVideoIconInWeb()
        {
            var process = new UploadVideosProcess();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            File.WriteAllBytes(file, png(300, 100));
            string resized = process.ResizeSingleImage(file, null, 105, 79, false);
            Assert.Equal(Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "_105x79.png"), resized);
            using (Image image = Image.FromFile(resized))
                Assert.Equal(new Size(105, 35), image.Size);
            Assert.True(process.SuperimposeImage(resized, process.GetIconFilePath(MediaType.Video)));
            using (Image image = Image.FromFile(resized))
                Assert.Equal(new Size(105, 35), image.Size);
            Assert.Throws<ArgumentException>(() => process.ResizeSingleImage(Path.ChangeExtension(file, ".txt"), null, 10, 10, false));
        }

        #endregion

        #region lists

        [Fact]
        public void ContentPages_ListTheSitesLatest_MostViewedAndTopRatedMedia()
        {
            WebHost.SetUp.Run(ContentPages_ListMediaInWeb);
            string latest = WebHost.SetUp.Get("/ContentPages/Latest.aspx", "sn=lists&number=2").Text;
            Assert.True(Regex.Matches(latest, "<li class=\"thumbnail\"").Count == 2, latest);
            Assert.True(latest.IndexOf("title='newest'") < latest.IndexOf("title='viewed'"), latest);
            Assert.Contains("href='/lists/Media.aspx?MediaID=", latest);
            Assert.Contains("target='_parent'", latest);

            string mostViewed = WebHost.SetUp.Get("/ContentPages/MostViewed.aspx", "sn=lists&number=5").Text;
            Assert.True(mostViewed.IndexOf("title='viewed'") < mostViewed.IndexOf("title='old'") && !mostViewed.Contains("title='newest'"), mostViewed);
            Assert.Contains("Views: 9", mostViewed);
            string mostViewedThisWeek = WebHost.SetUp.Get("/ContentPages/MostViewed.aspx", "sn=lists&number=5&tc=" + (int)ContextTimePeriod.Week).Text;
            Assert.True(mostViewedThisWeek.Contains("title='viewed'") && !mostViewedThisWeek.Contains("title='old'"), mostViewedThisWeek);

            string topRated = WebHost.SetUp.Get("/ContentPages/TopRated.aspx", "sn=lists&number=5").Text;
            Assert.True(topRated.IndexOf("title='old'") < topRated.IndexOf("title='viewed'") && !topRated.Contains("title='newest'"), topRated);
            Assert.Contains("Rating: 2.5", topRated);
            string topRatedToday = WebHost.SetUp.Get("/ContentPages/TopRated.aspx", "sn=lists&number=5&tc=" + (int)ContextTimePeriod.Day).Text;
            Assert.True(topRatedToday.Contains("title='viewed'") && !topRatedToday.Contains("title='old'"), topRatedToday);
            Assert.DoesNotContain("thumbnail", WebHost.SetUp.Get("/ContentPages/Latest.aspx", "sn=lists").Text);
        }

        private static void ContentPages_ListMediaInWeb()
        {
            createSite("lists", false);
            Media old = saveMedia("lists", "old", DateTime.Now.AddDays(-20), 3);
            Media viewed = saveMedia("lists", "viewed", DateTime.Now.AddDays(-1), 8);
            MediaManager.Instance.IncreaseViewNumber(viewed);
            saveMedia("lists", "newest", DateTime.Now, null);
            rate(old, 3, DateTime.Now.AddDays(-10));
            rate(old, 2, DateTime.Now.AddDays(-10));
            MediaManager.Instance.RateMedia(viewed, 1, null);
        }

        // The media of these tests keep few views and low ratings: the portal's home page test takes
        // the best of all sites.
        [Fact]
        public void PortalLists_TakeOnlyPublicMediaOfVisibleSites_AndDeletingMediaKeepsSharedFiles()
        {
            WebHost.SetUp.Run(PortalListsInWeb);
        }

        private static void PortalListsInWeb()
        {
            createSite("portal-public", false);
            createSite("portal-private", true);
            createSite("portal-hidden", false, true);
            Media open = saveMedia("portal-public", "open", DateTime.Now, 10);
            Media closed = saveMedia("portal-private", "closed", DateTime.Now, 11);
            Media shown = saveMedia("portal-private", "shown", DateTime.Now, 12);
            shown.IsPublic = true;
            MediaManager.Instance.Save(shown);
            Media hidden = saveMedia("portal-hidden", "hidden", DateTime.Now, 13);
            foreach (Media m in new[] { open, closed, shown, hidden })
                rate(m, 1, DateTime.Now);

            var mostViewed = MediaManager.Instance.GetMostViewedMedia(100, true, true, null, null, null).Select(m => m.Title).ToList();
            Assert.Equal(new[] { "shown", "open" }, mostViewed.Where(t => t == "open" || t == "shown" || t == "closed" || t == "hidden"));
            var topRated = MediaRatingManager.Instance.GetTopRatedMedia(PageSize.Hundred, true, true, DateTime.Today, null, null).Select(m => m.Title).ToList();
            Assert.Contains("open", topRated);
            Assert.Contains("shown", topRated);
            Assert.DoesNotContain("closed", topRated);
            Assert.DoesNotContain("hidden", topRated);
            Assert.Empty(MediaRatingManager.Instance.GetTopRatedMedia(0, false, false, null, null, "portal-public"));

            // two media share the audio picture: deleting one keeps it, its own file goes with it
            string ownFile = HttpContext.Current.Server.MapPath(open.FilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(ownFile));
            File.WriteAllBytes(ownFile, new byte[] { 1 });
            closed.ThumbnailFilePath = open.ThumbnailFilePath = "~/Pictures/AudioThumb.jpg";
            MediaManager.Instance.Save(closed);
            MediaManager.Instance.DeleteWithFiles(open, HttpContext.Current.Server);
            Assert.Null(MediaManager.Instance.Retrieve(open.MediaID));
            Assert.Empty(MediaRatingManager.Instance.GetRatingsForMedia(open.MediaID));
            Assert.False(File.Exists(ownFile));
            Assert.True(File.Exists(HttpContext.Current.Server.MapPath("~/Pictures/AudioThumb.jpg")));
        }

        [Fact]
        public void Widgets_LoadTheirContentPageForTheSiteNumberAndPeriod()
        {
            string page = HttpUtility.HtmlDecode(WebHost.SetUp.Get("/TestPages/Media/Widgets.aspx", "sn=widget-site").Text);
            Assert.Contains("Latest in Media", page);
            Assert.Contains("src=\"/ContentPages/Latest.aspx?sn=widget-site&number=8\"", page);
            Assert.Contains("src=\"/ContentPages/MostViewed.aspx?sn=widget-site&number=8&tc=" + (int)ContextTimePeriod.Week + "\"", page);
            Assert.Contains("src=\"/ContentPages/TopRated.aspx?sn=widget-site&number=3&tc=" + (int)ContextTimePeriod.NinetyDays + "\"", page);
            Assert.Contains("refreshFrame('", page);
        }

        #endregion

        #region controls

        [Fact]
        public void Gauges_ShowTheSitesMediaAndStorageAgainstItsLevelsLimits()
        {
            WebHost.SetUp.Run(GaugesInWeb);
        }

        private static void GaugesInWeb()
        {
            SubscriptionLevel level = DataManager.ObjectSpace.GetObject<SubscriptionLevel>();
            level.SubscriptionLevelID = "gauged";
            level.Name = "gauged";
            level.NumberOfMedia = 10;
            level.QuotaInMB = 5;
            SubscriptionLevelManager.Instance.Save(level);
            Site site = createSite("gauges", false);
            site.SubscriptionLevelID = level.SubscriptionLevelID;
            SiteManager.Instance.Save(site);
            Media media = saveMedia("gauges", "big", DateTime.Now, null);
            media.FileSize = 3 * 1024 * 1024 - 1;
            MediaManager.Instance.Save(media);
            saveMedia("gauges", "small", DateTime.Now, null);

            var gauges = (MediaLibrarian.WebCode.GaugesForUploadUserControl)new Page().LoadControl("~/UserControls/GaugesForUpload.ascx");
            gauges.DataSource = site;
            gauges.DataBind();
            Assert.Equal(new[] { 10f, 2f }, new[] { gauges.MediaGaugeControl.Maximum, gauges.MediaGaugeControl.Value });
            Assert.Equal(new[] { 5f, 3f }, new[] { gauges.StorageGaugeControl.Maximum, gauges.StorageGaugeControl.Value });

            level.NumberOfMedia = null;
            SubscriptionLevelManager.Instance.Save(level);
            gauges.DataSource = SiteManager.Instance.Retrieve("gauges");
            gauges.DataBind();
            Assert.False(gauges.MediaGaugeControl.NamingContainer.Visible);
            Assert.True(gauges.StorageGaugeControl.NamingContainer.Visible);
        }

        [Fact]
        public void CategoryDropDown_ListsTheSitesCategories_AndGivesTheSelectedOne_CategoriesGoByYear()
        {
            WebHost.SetUp.Run(CategoriesInWeb);
            string page = WebHost.SetUp.Get("/TestPages/Media/Categories.aspx", "sn=categories&select=This year").Text;
            Assert.Contains("[selected This year]", page);
            Assert.True(page.IndexOf(">Last year</option>") < page.IndexOf(">This year</option>") && !page.Contains("Elsewhere"), page);
        }

        private static void CategoriesInWeb()
        {
            createSite("categories", false);
            createSite("other-categories", false);
            saveCategory("categories", "Last year", DateTime.Now.AddYears(-1));
            MediaCategory thisYear = saveCategory("categories", "This year", DateTime.Now);
            saveCategory("other-categories", "Elsewhere", DateTime.Now);
            Assert.Equal(new[] { DateTime.Now.Year, DateTime.Now.Year - 1 }, MediaCategoryManager.Instance.GetAllYears("categories"));
            Assert.Equal("Last year", MediaCategoryManager.Instance.GetMediaCategoriesForYear(DateTime.Now.Year - 1, "categories").Single().Name);
            Assert.Equal(thisYear.MediaCategoryID, MediaCategoryManager.Instance.GetLatestMediaCategory("categories").MediaCategoryID);
        }

        [Fact]
        public void Slideshow_PassesTheMediaToTheSlideShowService()
        {
            WebHost.SetUp.Run(SlideshowInWeb);
        }

        private static void SlideshowInWeb()
        {
            createSite("slides", false);
            Media first = saveMedia("slides", "first", DateTime.Now, null);
            Media second = saveMedia("slides", "second", DateTime.Now, null);
            var slideshow = (Controls_slideshow)new Page().LoadControl("~/Controls/slideshow.ascx");
            slideshow.DataSource = new List<Media> { first, second, first };
            slideshow.DataBind();
            Assert.Equal(first.MediaID + ";" + second.MediaID, slideshow.SlideShowExtenderControl.ContextKey);
            AjaxControlToolkit.Slide[] slides = new SlideShowWebService().GetSlides(slideshow.SlideShowExtenderControl.ContextKey);
            Assert.Equal(new[] { "first", "second" }, slides.Select(s => s.Name));
            Assert.Equal("/Upload/Media/slides/first.jpg", slides[0].ImagePath);
        }

        private static readonly Guid EditableCategoryID = new Guid("6d4c9b7e-0a51-4f0e-9a3e-2f6a8f1c5e01");

        [Fact]
        public void EditableText_SavesTheDescriptionForTheSitesAdministratorsOnly()
        {
            WebHost.SetUp.Run(EditableTextInWeb, "/Default.aspx?sn=editable");
            string form = "type=MediaCategoryDescription&id=" + EditableCategoryID + "&value=" + HttpUtility.UrlEncode("<b>Trips</b> of 2024");
            Assert.Equal(403, editText("editable", form, null).Status);
            Assert.Equal(403, editText("editable", form, "guest").Status);
            Assert.Equal(400, editText("editable", "type=Title&id=" + EditableCategoryID + "&value=x", "boss").Status);
            Assert.Equal(404, editText("other-editable", form, "boss").Status);
            HostResponse saved = editText("editable", form, "boss");
            Assert.Equal("<b>Trips</b> of 2024", saved.Text);
            WebHost.SetUp.Run(() => Assert.Equal("<b>Trips</b> of 2024", MediaCategoryManager.Instance.Retrieve(EditableCategoryID).Description));
        }

        private static void EditableTextInWeb()
        {
            createSite("editable", false);
            createSite("other-editable", false);
            NotificationsTests.AddMember("editable", "boss", true, true);
            NotificationsTests.AddMember("editable", "guest", true, false);
            NotificationsTests.AddMember("other-editable", "boss", true, true);
            MediaCategoryManager.Instance.Save(new MediaCategory { MediaCategoryID = EditableCategoryID, SiteName = "editable", Name = "Trips", Description = "old" });
        }

        private static HostResponse editText(string siteName, string form, string user)
        {
            var request = new HostRequest { Method = "POST", Path = "/" + siteName + "/editabletext.axd", Body = Encoding.UTF8.GetBytes(form) };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
            if (user != null)
            {
                HostResponse signedIn = WebHost.SetUp.Get("/" + siteName + "/TestPages/Media/SignIn.aspx", "user=" + user);
                request.Headers.Add(new KeyValuePair<string, string>("Cookie", signedIn.Headers.Single(h => h.Key == "Set-Cookie" && h.Value.StartsWith(".MEDIALIBRARIAN=")).Value.Split(';')[0]));
            }
            return WebHost.SetUp.Process(request);
        }

        #endregion

        [Fact]
        public void Comments_AreKeptForTheMediaAndDeletedByKey_AndTheWriterObservesOnlyWhileSubscribed()
        {
            WebHost.SetUp.Run(CommentsInWeb);
        }

        private static void CommentsInWeb()
        {
            createSite("media-talk", false);
            Media media = saveMedia("media-talk", "Harbour", new DateTime(2024, 3, 1), null);
            User member = NotificationsTests.AddMember("media-talk", "mtfan", true, false);

            MediaManager.Instance.SubmitFeedbackForMedia(media, "Lovely", null, "Visitor", "visitor@media-talk.test", null, true);
            MediaFeedback memberFeedback = MediaManager.Instance.SubmitFeedbackForMedia(media, "Where is it?", member, null, null, null, true);
            Assert.True(ObserverManager.Instance.IsUserObservingMedia(member, media, MediaManager.FeedbackEventName));
            MediaManager.Instance.SubmitFeedbackForMedia(media, "Found it", member, null, null, null, false);
            Assert.False(ObserverManager.Instance.IsUserObservingMedia(member, media, MediaManager.FeedbackEventName));
            Assert.Single(ObserverManager.Instance.RetrieveQuery("EventName = 'New_Media_Feedback' AND Email = 'visitor@media-talk.test'"));

            MediaFeedback[] comments = media.MediaFeedbackList.OrderBy(f => f.Comments).ToArray();
            Assert.Equal(new[] { "mtfan", "Visitor", "mtfan" }, comments.Select(f => f.Name));
            Assert.Equal(new Guid?[] { member.UserID, null, member.UserID }, comments.Select(f => f.MembershipID));
            Assert.All(comments, f => Assert.Equal("media-talk", f.SiteName));

            MediaFeedbackManager.Instance.DeleteByKey(memberFeedback.MediaFeedbackID);
            MediaFeedbackManager.Instance.DeleteByKey(Guid.NewGuid());
            Assert.Equal(new[] { "Found it", "Lovely" }, media.MediaFeedbackList.OrderBy(f => f.Comments).Select(f => f.Comments));
        }

        [Fact]
        public void Profile_KeepsTheVisitorsViewedMediaAcrossRequestsByTheVisitorsCookie()
        {
            HostResponse first = WebHost.SetUp.Get("/TestPages/Media/Profile.aspx", "id=" + Guid.NewGuid());
            Assert.Contains("[viewed 1]", first.Text);
            string cookie = first.Headers.Single(h => h.Key == "Set-Cookie" && h.Value.StartsWith(ProfileCommon.VisitorCookieName)).Value.Split(';')[0];

            var again = new HostRequest { Path = "/TestPages/Media/Profile.aspx", Query = "id=" + Guid.NewGuid() };
            again.Headers.Add(new KeyValuePair<string, string>("Cookie", cookie));
            Assert.Contains("[viewed 2]", WebHost.SetUp.Process(again).Text);
            Assert.Contains("[viewed 1]", WebHost.SetUp.Get("/TestPages/Media/Profile.aspx", "id=" + Guid.NewGuid()).Text);
        }

        #region helpers

        /// <summary>
        /// Takes the site's queued NewMedia notification off the queue (there is one a site).
        /// </summary>
        private static void dequeue(string siteName)
        {
            NotificationQueueItemManager.Instance.Delete(NotificationQueueItemManager.Instance.RetrieveQuery("SiteName = '" + siteName + "' AND Serial = 'NewMedia'").Single());
        }

        private static Site createSite(string siteName, bool requiresLogin, bool hidden = false)
        {
            var site = new Site { SiteName = siteName, Created = DateTime.Now, IsEntireSitePublic = !requiresLogin, IsHidden = hidden };
            SiteManager.Instance.Save(site);
            return site;
        }

        private static MediaCategory saveCategory(string siteName, string name, DateTime created)
        {
            MediaCategory category = DataManager.ObjectSpace.GetObject<MediaCategory>();
            category.SiteName = siteName;
            category.Name = name;
            category.CreatedTime = created;
            MediaCategoryManager.Instance.Save(category);
            return category;
        }

        private static Media saveMedia(string siteName, string title, DateTime created, int? views)
        {
            Media media = DataManager.ObjectSpace.GetObject<Media>();
            media.SiteName = siteName;
            media.Title = title;
            media.Created = created;
            media.Views = views;
            media.FilePath = "~/Upload/Media/" + siteName + "/" + title + ".jpg";
            MediaManager.Instance.Save(media);
            return media;
        }

        private static void rate(Media media, short value, DateTime created)
        {
            MediaRating rating = DataManager.ObjectSpace.GetObject<MediaRating>();
            rating.MediaID = media.MediaID;
            rating.RatingValue = value;
            rating.Created = created;
            MediaRatingManager.Instance.Save(rating);
        }

        private static byte[] png(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.SteelBlue);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private static byte[] zip(params Tuple<string, byte[]>[] files)
        {
            using (var stream = new MemoryStream())
            {
                using (var archive = new ZipOutputStream(stream) { IsStreamOwner = false })
                    foreach (var file in files)
                    {
                        archive.PutNextEntry(new ZipEntry("folder/" + file.Item1));
                        archive.Write(file.Item2, 0, file.Item2.Length);
                    }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Posts the files through the upload test page's RadUpload and presses its button.
        /// </summary>
        private static HostResponse upload(string query, params Tuple<string, byte[]>[] files)
        {
            HostResponse form = WebHost.SetUp.Get("/TestPages/Media/Upload.aspx", query);
            string boundary = "----" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string, string, byte[]> part = (name, fileName, content) =>
            {
                string head = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"" +
                    (fileName != null ? "; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream" : "") + "\r\n\r\n";
                body.Write(Encoding.UTF8.GetBytes(head), 0, Encoding.UTF8.GetByteCount(head));
                body.Write(content, 0, content.Length);
                body.Write(Encoding.ASCII.GetBytes("\r\n"), 0, 2);
            };
            foreach (string field in new[] { "__VIEWSTATE", "__VIEWSTATEGENERATOR", "__EVENTVALIDATION" })
            {
                Match value = Regex.Match(form.Text, "name=\"" + field + "\"[^>]*value=\"([^\"]*)\"");
                if (value.Success) part(field, null, Encoding.UTF8.GetBytes(HttpUtility.HtmlDecode(value.Groups[1].Value)));
            }
            part("btnUpload", null, Encoding.ASCII.GetBytes("Upload"));
            for (int i = 0; i < files.Length; i++)
                part("RadUpload1$file" + i, files[i].Item1, files[i].Item2);
            byte[] end = Encoding.ASCII.GetBytes("--" + boundary + "--\r\n");
            body.Write(end, 0, end.Length);
            var request = new HostRequest { Method = "POST", Path = "/TestPages/Media/Upload.aspx", Query = query, Body = body.ToArray() };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "multipart/form-data; boundary=" + boundary));
            return WebHost.SetUp.Process(request);
        }

        #endregion
    }
}
