/*
 * Fixed date-filter labels, plus a mapping from a label to a UTC start and end range. Both ends
 * are null when no range applies.
 */
namespace Spotter.Mobile.Core.Features.Dashboard
{
    using System;

    public static class DateFilterOption
    {
        public const string None = "All";

        public const string Yesterday = "Yesterday";

        public const string LastWeek = "Last Week";

        public const string LastMonth = "Last Month";

        public const string Custom = "Custom";

        /// <summary>
        /// These are the labels offered for choice. Yesterday is not among them, though
        /// GetDateRange still handles it.
        /// </summary>
        public static string[] Values
        {
            get
            {
                return new[] { DateFilterOption.None, DateFilterOption.LastWeek, DateFilterOption.LastMonth, DateFilterOption.Custom };
            }
        }

        /// <summary>
        /// Both ends are inclusive: each end falls one millisecond before the next period starts.
        /// None, Custom, null or any unknown label returns (null, null).
        /// </summary>
        public static Tuple<DateTime?, DateTime?> GetDateRange(string option)
        {
            DateTime dt;

            switch (option)
            {
                case DateFilterOption.Yesterday:
                    dt = DateTime.UtcNow.Date;
                    return new Tuple<DateTime?, DateTime?>(dt.AddDays(-1), dt.AddMilliseconds(-1));
                case DateFilterOption.LastWeek:
                    // DayOfWeek counts Sunday as 0, so on a Wednesday this steps back 3 days to
                    // Sunday midnight, then 7 more days to the previous Sunday.
                    dt = DateTime.UtcNow.AddDays(-((int)DateTime.UtcNow.DayOfWeek)).Date.AddDays(-7);
                    return new Tuple<DateTime?, DateTime?>(dt, dt.AddDays(7).AddMilliseconds(-1));
                case DateFilterOption.LastMonth:
                    // This is the first day of the current month, moved back one month. The range
                    // ends at the last millisecond of that month.
                    dt = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1).AddMonths(-1);
                    return new Tuple<DateTime?, DateTime?>(dt, dt.AddMonths(1).AddMilliseconds(-1));
                default:
                    return new Tuple<DateTime?, DateTime?>(null, null);
            }
        }
    }
}
