namespace MediaLibrarianCore
{
    /// <summary>
    /// The time periods content can be listed for; a value is the period's length in days.
    /// </summary>
    public enum ContextTimePeriod
    {
        [LocalizedDescription("ContextTimePeriod_AllTime", "All time")]
        AllTime = 0,
        [LocalizedDescription("ContextTimePeriod_Day", "Today")]
        Day = 1,
        [LocalizedDescription("ContextTimePeriod_Week", "Last 7 days")]
        Week = 7,
        [LocalizedDescription("ContextTimePeriod_Month", "Last 30 days")]
        Month = 30,
        [LocalizedDescription("ContextTimePeriod_NinetyDays", "Last 90 days")]
        NinetyDays = 90,
        [LocalizedDescription("ContextTimePeriod_ThisYear", "This year")]
        THIS_YEAR = 366
    }
}

namespace MediaLibrarianCore.eup
{
    /// <summary>
    /// Query parameters of the portal's pages.
    /// </summary>
    public static class BaseWebPage
    {
        /// <summary>
        /// The ContextTimePeriod (as a number) of a time-based list.
        /// </summary>
        public const string ParameterContextTimePeriod = "tc";
    }
}
