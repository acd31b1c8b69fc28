using System;
using System.Collections.Generic;
using System.Linq;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The kinds of media a site's library holds.
    /// </summary>
    public enum MediaType
    {
        Picture = 0,
        Audio = 1,
        Video = 2
    }

    public partial class Media : IComponent
    {
        private double? _averageRating;
        private bool _averageRatingRead;

        public MediaType Type { get; set; }

        public string MimeType { get; set; }

        public Guid? MediaCategoryID { get; set; }

        /// <summary>
        /// Whether visitors who aren't logged in see the media of a site that requires login.
        /// </summary>
        public bool IsPublic { get; set; }

        public int? Width { get; set; }

        public int? Height { get; set; }

        /// <summary>
        /// The length of an audio or video, in seconds.
        /// </summary>
        public int? Duration { get; set; }

        /// <summary>
        /// The size of the media file in bytes when it was stored.
        /// </summary>
        public long? FileSize { get; set; }

        public MediaCategory MediaCategoryObject
        {
            get { return MediaCategoryID.HasValue ? MediaCategoryManager.Instance.Retrieve(MediaCategoryID.Value) : null; }
        }

        public IList<MediaFeedback> MediaFeedbackList
        {
            get { return MediaFeedbackManager.Instance.GetFeedbackForMedia(MediaID); }
        }

        /// <summary>
        /// The average of the media's ratings, null when it has none; read once until
        /// InvalidateAverageRatingCache.
        /// </summary>
        public double? AverageRating
        {
            get
            {
                if (!_averageRatingRead)
                {
                    IList<MediaRating> ratings = MediaRatingManager.Instance.GetRatingsForMedia(MediaID);
                    _averageRating = ratings.Count == 0 ? (double?)null : ratings.Average(rating => rating.RatingValue);
                    _averageRatingRead = true;
                }
                return _averageRating;
            }
        }

        public void InvalidateAverageRatingCache()
        {
            _averageRatingRead = false;
        }

        public string GetExternalURL(SiteHelper siteHelper)
        {
            if (siteHelper == null) throw new ArgumentNullException("siteHelper", "siteHelper can't be null");
            return URLs.ResolveToExternal(String.Format(siteHelper.MediaPageWithParameter, MediaID));
        }
    }

    public partial class MediaCategory
    {
        public MediaCategory()
        {
            CreatedTime = DateTime.Now;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsPublic { get; set; }

        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// The site of the category; setting it sets SiteName.
        /// </summary>
        public Site SiteObject
        {
            get { return SiteName == null ? null : SiteManager.Instance.Retrieve(SiteName); }
            set { SiteName = value == null ? null : value.SiteName; }
        }

        /// <summary>
        /// The media of the category in their order.
        /// </summary>
        public IList<Media> MediaList
        {
            get { return MediaManager.Instance.GetMediaForCategory(MediaCategoryID); }
        }
    }
}
