using System;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Dates and times as the portal shows them.
    /// </summary>
    public static class DateTimeHelper
    {
        public const string TextGroup = "DateTimeHelper";

        /// <summary>
        /// How long ago the time was, in its largest whole unit, e.g. "3 hours ago"; a time less
        /// than a minute ago, or in the future, is "just now".
        /// </summary>
        public static string GetTimeDifference(DateTime time)
        {
            TimeSpan difference = DateTime.Now - time;
            if (difference.TotalDays >= 365)
                return format("YearsAgo", (int)(difference.TotalDays / 365));
            if (difference.TotalDays >= 30)
                return format("MonthsAgo", (int)(difference.TotalDays / 30));
            if (difference.TotalDays >= 1)
                return format("DaysAgo", (int)difference.TotalDays);
            if (difference.TotalHours >= 1)
                return format("HoursAgo", (int)difference.TotalHours);
            if (difference.TotalMinutes >= 1)
                return format("MinutesAgo", (int)difference.TotalMinutes);
            return TH.Translate(TextGroup, "JustNow");
        }

        private static string format(string key, int number)
        {
            return String.Format(TH.Translate(TextGroup, number == 1 ? key + "One" : key), number);
        }
    }
}
