using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The conditions the media lists share.
    /// </summary>
    internal static class MediaQueries
    {
        /// <summary>
        /// Media anyone may see: marked public, or of a site that doesn't require login.
        /// </summary>
        public const string PublicMedia = "(IsPublic = 1 OR SiteName IN (SELECT SiteName FROM [Site] WHERE IsEntireSitePublic = 1 AND (RequiresRegistration IS NULL OR RequiresRegistration = 0)))";

        /// <summary>
        /// The where expression of a media list and its parameters: of the site (null for all),
        /// public only, of sites that aren't hidden only, and created in the period.
        /// </summary>
        public static string Build(string siteName, bool onlyPublicMedia, bool onlyVisibleSites, DateTime? startDate, DateTime? endDate, List<object> parameters)
        {
            var conditions = new List<string>();
            if (siteName != null)
                conditions.Add(addParameter("SiteName = ", siteName, parameters));
            if (onlyPublicMedia)
                conditions.Add(PublicMedia);
            if (onlyVisibleSites)
                conditions.Add(TopMediaPeriods.OfNotHiddenSites);
            if (startDate.HasValue)
                conditions.Add(addParameter("Created >= ", startDate.Value, parameters));
            if (endDate.HasValue)
                conditions.Add(addParameter("Created <= ", endDate.Value, parameters));
            return String.Join(" AND ", conditions.ToArray());
        }

        private static string addParameter(string condition, object value, List<object> parameters)
        {
            parameters.Add(value);
            return condition + "@p" + (parameters.Count - 1);
        }
    }

    public sealed partial class MediaManager
    {
        private const string ChangedCacheKeyPrefix = "MediaManager.Changed:";
        private const int LatestMediaCacheMinutes = 10;

        /// <summary>
        /// A new media of a stored file, in the site and category given, last in the category's
        /// order; the file paths under the application's folder become app-relative ("~/...").
        /// When saved, the category is given the site and saved too.
        /// </summary>
        public Media CreateMediaObject(string mediaFilePath, string thumbnailFilePath, string physicalApplicationPath, string mimeType,
            MediaType mediaType, MediaCategory mediaCategory, Site siteObject, bool makePublic, int? mediaWidth, int? mediaHeight, bool saveMediaObject)
        {
            if (String.IsNullOrEmpty(mediaFilePath)) throw new ArgumentNullException("mediaFilePath", "mediaFilePath can't be null");
            if (physicalApplicationPath == null) throw new ArgumentNullException("physicalApplicationPath", "physicalApplicationPath can't be null");
            if (mediaCategory == null) throw new ArgumentNullException("mediaCategory", "mediaCategory can't be null");
            if (siteObject == null) throw new ArgumentNullException("siteObject", "siteObject can't be null");

            Media media = ObjectSpace.GetObject<Media>();
            media.SiteName = siteObject.SiteName;
            media.MediaCategoryID = mediaCategory.MediaCategoryID;
            media.Type = mediaType;
            media.MimeType = mimeType;
            media.IsPublic = makePublic;
            media.Width = mediaWidth;
            media.Height = mediaHeight;
            media.Title = Path.GetFileNameWithoutExtension(mediaFilePath);
            media.FilePath = toAppRelativePath(mediaFilePath, physicalApplicationPath);
            media.ThumbnailFilePath = String.IsNullOrEmpty(thumbnailFilePath) ? null : toAppRelativePath(thumbnailFilePath, physicalApplicationPath);
            if (File.Exists(mediaFilePath))
                media.FileSize = new FileInfo(mediaFilePath).Length;
            media.Created = DateTime.Now;
            media.Order = GetMediaForCategory(mediaCategory.MediaCategoryID).Count;

            if (saveMediaObject)
            {
                mediaCategory.SiteObject = siteObject;
                MediaCategoryManager.Instance.Save(mediaCategory);
                Save(media);
            }
            return media;
        }

        private static string toAppRelativePath(string path, string physicalApplicationPath)
        {
            if (path.StartsWith("~") || !Path.IsPathRooted(path))
                return path;
            return PathHelper.ConvertPhysicalPathToRootOperatorPath(path, physicalApplicationPath);
        }

        public override void Save(Media instance, bool persistChanges)
        {
            base.Save(instance, persistChanges);
            invalidateCache(instance.SiteName);
        }

        public override void Delete(Media instance)
        {
            base.Delete(instance);
            invalidateCache(instance.SiteName);
        }

        /// <summary>
        /// Deletes the media with its ratings and comments, and its files that no other media uses.
        /// </summary>
        public void DeleteWithFiles(Media media, HttpServerUtility server)
        {
            if (media == null) throw new ArgumentNullException("media", "media can't be null");
            if (server == null) throw new ArgumentNullException("server", "server can't be null");
            foreach (MediaRating rating in MediaRatingManager.Instance.GetRatingsForMedia(media.MediaID))
                MediaRatingManager.Instance.Delete(rating);
            foreach (MediaFeedback feedback in MediaFeedbackManager.Instance.GetFeedbackForMedia(media.MediaID))
                MediaFeedbackManager.Instance.Delete(feedback);
            Delete(media);
            foreach (string path in new[] { media.FilePath, media.ThumbnailFilePath })
            {
                if (String.IsNullOrEmpty(path) || Query("FilePath = @p0 OR ThumbnailFilePath = @p0", null, path).Count > 0)
                    continue;
                string physicalPath = path.StartsWith("~") ? server.MapPath(path) : path;
                if (File.Exists(physicalPath))
                    File.Delete(physicalPath);
            }
        }

        /// <summary>
        /// Counts one more view of the media.
        /// </summary>
        public void IncreaseViewNumber(Media media)
        {
            if (media == null) throw new ArgumentNullException("media", "media can't be null");
            media.Views = media.Views.GetValueOrDefault(0) + 1;
            Save(media);
        }

        /// <summary>
        /// Stores a rating of the media by the member, or by a visitor when user is null.
        /// </summary>
        public MediaRating RateMedia(Media media, short ratingValue, User user)
        {
            if (media == null) throw new ArgumentNullException("media", "media can't be null");
            MediaRating rating = ObjectSpace.GetObject<MediaRating>();
            rating.MediaID = media.MediaID;
            rating.RatingValue = ratingValue;
            rating.Created = DateTime.Now;
            rating.MembershipID = user == null ? (Guid?)null : user.UserID;
            MediaRatingManager.Instance.Save(rating);
            media.InvalidateAverageRatingCache();
            return rating;
        }

        public IList<Media> GetMediaForCategory(Guid mediaCategoryID)
        {
            return Query("MediaCategoryID = @p0", "[Order], Created", mediaCategoryID);
        }

        public int GetNumberOfMediaForSite(string siteName)
        {
            return Query("SiteName = @p0", null, siteName).Count;
        }

        /// <summary>
        /// The size of the site's media files, in MB.
        /// </summary>
        public double GetAllMediaSizeInMB(string siteName)
        {
            return Query("SiteName = @p0", null, siteName).Sum(media => media.FileSize.GetValueOrDefault(0)) / 1024d / 1024d;
        }

        /// <summary>
        /// The site's newest media, kept in the cache for a while or until the site's media change.
        /// </summary>
        public Collection<Media> GetLatestMediaCached(int number, string siteName)
        {
            if (number <= 0)
                return new Collection<Media>();
            string changedKey = ChangedCacheKeyPrefix + siteName;
            Cache cache = HttpRuntime.Cache;
            if (cache[changedKey] == null)
                cache.Insert(changedKey, DateTime.Now);
            string key = String.Format("MediaManager.Latest:{0}:{1}", siteName, number);
            var latest = cache[key] as Collection<Media>;
            if (latest == null)
            {
                latest = ObjectSpace.GetCollection<Media>("SiteName = @p0", "Created DESC", number, 0, siteName);
                cache.Insert(key, latest, new CacheDependency(null, new[] { changedKey }), DateTime.Now.AddMinutes(LatestMediaCacheMinutes), Cache.NoSlidingExpiration);
            }
            return latest;
        }

        private static void invalidateCache(string siteName)
        {
            HttpRuntime.Cache.Remove(ChangedCacheKeyPrefix + siteName);
        }

        /// <summary>
        /// The most viewed media (of the site, or of all sites when siteName is null) created in
        /// the period, the most viewed first.
        /// </summary>
        public IList<Media> GetMostViewedMedia(int number, bool onlyPublicMedia, bool onlyVisibleSites, DateTime? startDate, DateTime? endDate, string siteName)
        {
            if (number <= 0)
                return new Collection<Media>();
            var parameters = new List<object>();
            string where = MediaQueries.Build(siteName, onlyPublicMedia, onlyVisibleSites, startDate, endDate, parameters);
            where = where.Length == 0 ? "Views > 0" : where + " AND Views > 0";
            return ObjectSpace.GetCollection<Media>(where, "Views DESC, Title", number, 0, parameters.ToArray());
        }
    }

    public sealed partial class MediaRatingManager
    {
        public IList<MediaRating> GetRatingsForMedia(Guid mediaID)
        {
            return Query("MediaID = @p0", null, mediaID);
        }

        public IList<Media> GetTopRatedMedia(PageSize pageSize, bool onlyPublicMedia, bool onlyVisibleSites, DateTime? startDate, DateTime? endDate, string siteName)
        {
            return GetTopRatedMedia((int)pageSize, onlyPublicMedia, onlyVisibleSites, startDate, endDate, siteName);
        }

        /// <summary>
        /// The media (of the site, or of all sites when siteName is null) with the best average of
        /// the ratings given in the period, the best first.
        /// </summary>
        public IList<Media> GetTopRatedMedia(int number, bool onlyPublicMedia, bool onlyVisibleSites, DateTime? startDate, DateTime? endDate, string siteName)
        {
            if (number <= 0)
                return new Collection<Media>();
            var parameters = new List<object>();
            string where = MediaQueries.Build(siteName, onlyPublicMedia, onlyVisibleSites, null, null, parameters);
            string ratings = "FROM [MediaRating] r WHERE r.MediaID = [Media].MediaID";
            if (startDate.HasValue)
            {
                parameters.Add(startDate.Value);
                ratings += " AND r.Created >= @p" + (parameters.Count - 1);
            }
            if (endDate.HasValue)
            {
                parameters.Add(endDate.Value);
                ratings += " AND r.Created <= @p" + (parameters.Count - 1);
            }
            where = (where.Length == 0 ? "" : where + " AND ") + "EXISTS (SELECT 1 " + ratings + ")";
            return ObjectSpace.GetCollection<Media>(where, "(SELECT AVG(RatingValue) " + ratings + ") DESC, Title", number, 0, parameters.ToArray());
        }
    }

    public sealed partial class MediaFeedbackManager
    {
        public IList<MediaFeedback> GetFeedbackForMedia(Guid mediaID)
        {
            return Query("MediaID = @p0", null, mediaID);
        }
    }

    public sealed partial class MediaCategoryManager
    {
        /// <summary>
        /// The site's newest category, or null.
        /// </summary>
        public MediaCategory GetLatestMediaCategory(string siteName)
        {
            Collection<MediaCategory> found = ObjectSpace.GetCollection<MediaCategory>("SiteName = @p0", "CreatedTime DESC", 1, 0, siteName);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>
        /// The years the site's categories were created in, the latest first.
        /// </summary>
        public IList<int> GetAllYears(string siteName)
        {
            return Query("SiteName = @p0", "CreatedTime DESC", siteName).Select(category => category.CreatedTime.Year).Distinct().ToList();
        }

        public Collection<MediaCategory> GetMediaCategoriesForYear(int year, string siteName)
        {
            return Query("SiteName = @p0 AND CreatedTime >= @p1 AND CreatedTime < @p2", "CreatedTime DESC", siteName, new DateTime(year, 1, 1), new DateTime(year + 1, 1, 1));
        }
    }
}
