/*
 * Relabels DateTime values as local without shifting the clock time, passes nullable nulls through
 * unchanged, and formats a date as two-digit month, day and year plus 12-hour time with an AM/PM
 * marker.
 */
using System;
using Spotter.Common;

namespace Spotter.Mobile.Core.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime SetLocalKind(this DateTime toChange)
        {
            return DateTime.SpecifyKind(toChange, DateTimeKind.Local);
        }

        public static DateTime? SetLocalKind(this DateTime? toChange)
        {
            return toChange == null ? (DateTime?)null : DateTime.SpecifyKind(toChange.Value, DateTimeKind.Local);
        }

        public static string GetPrettyDate(this DateTime d)
        {
            return d.ToString("MM/dd/yy h:mm tt");
        }
    }
}
