using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    public partial class Media
    {
        /// <summary>
        /// The app-relative path of the media's thumbnail picture.
        /// </summary>
        public string ThumbnailFilePath { get; set; }

        public DateTime Created { get; set; }

        /// <summary>
        /// How many times the media was viewed.
        /// </summary>
        public int? Views { get; set; }
    }

    /// <summary>
    /// A visitor's rating of a media.
    /// </summary>
    public partial class MediaRating
    {
        [DataObjectField(true)]
        public Guid MediaRatingID { get; set; }

        public Guid MediaID { get; set; }

        public short RatingValue { get; set; }

        public DateTime Created { get; set; }
    }

    /// <summary>
    /// The portal's home page shows one top rated and one most viewed media; each request shows
    /// those of the next time period (a day, a week ... all time), skipping periods with none.
    /// </summary>
    internal static class TopMediaPeriods
    {
        private static readonly ContextTimePeriod[] _periods =
            {
                ContextTimePeriod.Day, ContextTimePeriod.Week, ContextTimePeriod.Month,
                ContextTimePeriod.NinetyDays, ContextTimePeriod.THIS_YEAR, ContextTimePeriod.AllTime
            };

        /// <summary>
        /// The first media found by the query, trying the periods from the one after the last
        /// call's; null (with AllTime) when there is none in any period.
        /// </summary>
        public static Media FindNext(ref int lastIndex, Func<DateTime, Media> findSince, out ContextTimePeriod period)
        {
            int start = Interlocked.Increment(ref lastIndex);
            for (int i = 0; i < _periods.Length; i++)
            {
                period = _periods[(int)((uint)(start + i) % _periods.Length)];
                Media media = findSince(EnumHelper.GetDateBasedOnTimePeriod(period));
                if (media != null)
                    return media;
            }
            period = ContextTimePeriod.AllTime;
            return null;
        }

        /// <summary>
        /// Media of the sites that are not hidden.
        /// </summary>
        public const string OfNotHiddenSites = "SiteName IN (SELECT SiteName FROM [Site] WHERE IsHidden IS NULL OR IsHidden = 0)";
    }

    /// <summary>
    /// The ratings of the media.
    /// </summary>
    public sealed partial class MediaRatingManager : ORMapperBasedManager<MediaRating, Guid>
    {
        private static readonly object _syncLock = new object();
        private static MediaRatingManager _instance;
        private int _lastTopRatedPeriod = -1;

        private MediaRatingManager()
        {
        }

        public static MediaRatingManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new MediaRatingManager();
                return _instance;
            }
        }

        /// <summary>
        /// The media with the best average of the ratings given in the next time period (see
        /// TopMediaPeriods), or null; the period is given back.
        /// </summary>
        public Media GetNextTopRatedSingleMedia(out ContextTimePeriod timePeriod)
        {
            return TopMediaPeriods.FindNext(ref _lastTopRatedPeriod, since =>
            {
                Collection<Media> found = ObjectSpace.GetCollection<Media>(
                    TopMediaPeriods.OfNotHiddenSites + " AND MediaID IN (SELECT MediaID FROM [MediaRating] WHERE Created >= @p0)",
                    "(SELECT AVG(RatingValue) FROM [MediaRating] r WHERE r.MediaID = [Media].MediaID AND r.Created >= @p0) DESC, Title",
                    1, 0, since);
                return found.Count > 0 ? found[0] : null;
            }, out timePeriod);
        }
    }

    public sealed partial class MediaManager
    {
        private int _lastMostViewedPeriod = -1;

        /// <summary>
        /// The most viewed of the media added in the next time period (see TopMediaPeriods), or
        /// null; the period is given back.
        /// </summary>
        public Media GetNextMostViewedSingleMedia(out ContextTimePeriod timePeriod)
        {
            return TopMediaPeriods.FindNext(ref _lastMostViewedPeriod, since =>
            {
                Collection<Media> found = ObjectSpace.GetCollection<Media>(TopMediaPeriods.OfNotHiddenSites + " AND Views > 0 AND Created >= @p0",
                                                                           "Views DESC, Title", 1, 0, since);
                return found.Count > 0 ? found[0] : null;
            }, out timePeriod);
        }
    }
}
