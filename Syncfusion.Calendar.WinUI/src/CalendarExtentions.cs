/*
 * Helpers for the calendar code: set operations on CalendarDateInfo flag values, wrappers that
 * write changed flags back into a CalendarItemInfo, a key-state test, and date comparisons that
 * look only at the calendar day. The flag helpers treat CalendarDateInfo as a bit set. Add, Remove
 * and Toggle return a new combination and do not change their inputs, so the CalendarItemInfo
 * wrappers must assign the result back to DateInfo. Range checks build on the day comparisons:
 * IsInRange first asks HasRange, and IsEqual compares ranges end by end through the nullable day
 * comparison.
 */
using System;
using System.Collections.Generic;
using Syncfusion.UI.Xaml.Editors;
using Windows.Globalization;
using Windows.UI.Core;
using Windows.System;

namespace Syncfusion.UI.Xaml.Calendar
{
    internal static class CalendarExtentions
    {
        /// <summary>
        /// True only when every bit of subset is also set in superset, so an empty subset is always
        /// contained.
        /// </summary>
        public static bool Contains(this CalendarDateInfo superset, CalendarDateInfo subset)
        {
            return (superset & subset) == subset;
        }

        /// <summary>
        /// Clears the subset bits and keeps the rest; bits already clear stay clear, so removing
        /// twice gives the same value.
        /// </summary>
        public static CalendarDateInfo Remove(this CalendarDateInfo superset, CalendarDateInfo subset)
        {
            return superset & ~subset;
        }

        public static CalendarDateInfo Add(this CalendarDateInfo superset, CalendarDateInfo subset)
        {
            return superset | subset;
        }

        /// <summary>
        /// XOR flips each subset bit, so applying Toggle twice with the same subset restores the
        /// original value.
        /// </summary>
        public static CalendarDateInfo Toggle(this CalendarDateInfo superset, CalendarDateInfo subset)
        {
            return superset ^ subset;
        }

        /// <summary>
        /// Select, UnSelect and ToggleSelection change only the Selected bit and keep any other
        /// flags on the item, such as Disabled.
        /// </summary>
        public static void Select(this CalendarItemInfo date)
        {
            date.DateInfo = date.DateInfo.Add(CalendarDateInfo.Selected);
        }

        public static void UnSelect(this CalendarItemInfo date)
        {
            date.DateInfo = date.DateInfo.Remove(CalendarDateInfo.Selected);
        }

        public static void ToggleSelection(this CalendarItemInfo date)
        {
            date.DateInfo = date.DateInfo.Toggle(CalendarDateInfo.Selected);
        }

        public static void Add(this CalendarItemInfo date, CalendarDateInfo info)
        {
            date.DateInfo = date.DateInfo.Add(info);
        }

        public static void Remove(this CalendarItemInfo date, CalendarDateInfo info)
        {
            date.DateInfo = date.DateInfo.Remove(info);
        }

        /// <summary>
        /// Only the lowest bit (value 1) of the key state is tested, so other bits in the returned
        /// state do not affect the result.
        /// </summary>
        public static bool IsKeyPressed(this VirtualKey key)
        {
            var keyStates = DateTimeHandler.GetVirtualKeyStates(key);
            var isPressed = ((int)keyStates & 1) == 1;
            return isPressed;
        }

        /// <summary>
        /// Two null ranges, or the same instance, count as equal, and a null against a non-null
        /// range does not. Otherwise both ends are compared by calendar day, so starts at 09:00 and
        /// 18:00 on the same day match.
        /// </summary>
        public static bool IsEqual(this DateTimeOffsetRange source, DateTimeOffsetRange target)
        {
            var result = false;
            if (ReferenceEquals(source, target))
            {
                result = true;
            }
            else if (source != null && target != null)
            {
                var s1 = IsEqualTo(source.StartDate, target.StartDate);
                var s2 = IsEqualTo(source.EndDate, target.EndDate);
                result = s1 && s2;
            }

            return result;
        }

        /// <summary>
        /// These comparisons use the Date part of each value and drop the time of day. For
        /// DateTimeOffset this is the date on each value's own clock, not the converted instant.
        /// </summary>
        internal static bool IsGreaterThan(this DateTimeOffset source, DateTimeOffset target)
        {
            if (source.Date > target.Date)
            {
                return true;
            }
            return false;
        }

        internal static bool IsLesserThan(this DateTimeOffset source, DateTimeOffset target)
        {
            if (source.Date < target.Date)
            {
                return true;
            }
            return false;
        }


        internal static bool IsGreaterThan(this DateTime source, DateTime target)
        {
            if (source.Date > target.Date)
            {
                return true;
            }
            return false;
        }

        internal static bool IsLesserThan(this DateTime source, DateTime target)
        {
            if (source.Date < target.Date)
            {
                return true;
            }
            return false;
        }

        internal static bool IsGreaterThanOrEqualTo(this DateTimeOffset source, DateTimeOffset target)
        {
            if (source.Date >= target.Date)
            {
                return true;
            }
            return false;
        }

        internal static bool IsLesserThanOrEqualTo(this DateTimeOffset source, DateTimeOffset target)
        {
            if (source.Date <= target.Date)
            {
                return true;
            }
            return false;
        }

        internal static bool IsEqualTo(this DateTimeOffset source, DateTimeOffset target)
        {
            if (source.Date == target.Date)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The supported bound is passed through ToLocalDate, so it becomes local time only when
        /// the conversion keeps the same day.
        /// </summary>
        internal static DateTime GetMinSupportedDateTime(this System.Globalization.Calendar systemCalendar)
        {
            return systemCalendar.MinSupportedDateTime.ToLocalDate();
        }

        internal static DateTime GetMaxSupportedDateTime(this System.Globalization.Calendar systemCalendar)
        {
            return systemCalendar.MaxSupportedDateTime.ToLocalDate();
        }

        /// <summary>
        /// A range counts as usable only when it is non-null and both StartDate and EndDate are
        /// set.
        /// </summary>
        internal static bool HasRange(this DateTimeOffsetRange source)
        {
            if (source == null)
            {
                return false;
            }

            if (source.StartDate == null)
            {
                return false;
            }

            if (source.EndDate == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example with a range from day 5 to day 10: day 5 gives true when inclusive and false
        /// when exclusive, day 7 is true either way, and every date gives false when the range
        /// lacks an end.
        /// </summary>
        internal static bool IsInRange(this DateTimeOffset date, DateTimeOffsetRange dateRange, bool isInclusive = true)
        {
            var result = false;
            if (HasRange(dateRange) && dateRange.StartDate != null && dateRange.EndDate != null)
            {
                if (isInclusive)
                {
                    result = IsGreaterThanOrEqualTo(date, dateRange.StartDate.Value) && IsLesserThanOrEqualTo(date, dateRange.EndDate.Value);
                }
                else
                {
                    result = IsGreaterThan(date, dateRange.StartDate.Value) && IsLesserThan(date, dateRange.EndDate.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts to local time but returns the input when the conversion moves it onto another
        /// day. For example, a Utc value at 23:00 in a UTC+2 zone becomes 01:00 the next day, so
        /// the input is returned.
        /// </summary>
        internal static DateTime ToLocalDate(this DateTime date)
        {
            var local = date.ToLocalTime();
            if (date.Date == local.Date)
            {
                // This is the DateTime we are interested in FOR LOCAL Implementation
                return local;
            }
            else
            {
                return date;
            }
        }

        /// <summary>
        /// Nullable day comparison used by IsEqual: both null is equal, exactly one null is not,
        /// and two values are compared by calendar day.
        /// </summary>
        private static bool IsEqualTo(this DateTimeOffset? source, DateTimeOffset? target)
        {
            var result = false;
            if (source == target)
            {
                result = true;
            }
            else if (source != null && target != null)
            {
                result = IsEqualTo(source.Value, target.Value);
            }

            return result;
        }
    }
}
