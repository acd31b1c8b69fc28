namespace MediaLibrarianCore
{
    public partial class SubscriptionLevel
    {
        /// <summary>
        /// The most media a site of the level may hold; null for no limit.
        /// </summary>
        public int? NumberOfMedia { get; set; }

        /// <summary>
        /// The storage a site of the level may use, in MB; null for no limit.
        /// </summary>
        public int? QuotaInMB { get; set; }

        public bool IncludeVideos { get; set; }

        public bool IncludeAudio { get; set; }
    }
}
