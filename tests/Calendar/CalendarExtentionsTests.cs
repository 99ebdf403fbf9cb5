/*
 * Checks the calendar's small helpers through their results: flag arithmetic on CalendarDateInfo,
 * day-based membership and equality on DateTimeOffsetRange, the Today and Blackout flags that
 * CalendarItemInfo derives from Date, ItemType and IsBlackout, and the blackout strikethrough
 * converter. Each test builds its own values, so the tests share no state.
 */
using System;
using Syncfusion.UI.Xaml.Calendar;
using Xunit;

namespace Syncfusion.WinUI.Tests.Calendar
{
    public class CalendarExtentionsTests
    {
        /// <summary>
        /// Builds midnight, or the given hour, at offset zero, so two moments can fall on one
        /// calendar day and the tests can show that comparisons look only at the day.
        /// </summary>
        private static DateTimeOffset Day(int year, int month, int day, int hour = 0)
        {
            return new DateTimeOffset(year, month, day, hour, 0, 0, TimeSpan.Zero);
        }

        [Fact]
        public void FlagsAreAddedRemovedAndToggledWithoutTouchingOthers()
        {
            var info = CalendarDateInfo.Today.Add(CalendarDateInfo.Selected);
            // Contains with several flags holds only when every one of them is set; here Normal
            // also counts as contained.
            Assert.True(info.Contains(CalendarDateInfo.Selected | CalendarDateInfo.Today));
            Assert.True(info.Contains(CalendarDateInfo.Normal));
            Assert.False(info.Contains(CalendarDateInfo.Selected | CalendarDateInfo.Blackout));
            Assert.Equal(CalendarDateInfo.Today, info.Remove(CalendarDateInfo.Selected));
            // Toggling the same flag twice gives back the original value.
            Assert.Equal(info, info.Toggle(CalendarDateInfo.Blackout).Toggle(CalendarDateInfo.Blackout));

            var item = new CalendarItemInfo();
            // Select on a fresh item leaves exactly Selected, and ToggleSelection clears it back
            // to Normal.
            item.Select();
            Assert.Equal(CalendarDateInfo.Selected, item.DateInfo);
            item.ToggleSelection();
            Assert.Equal(CalendarDateInfo.Normal, item.DateInfo);
        }

        [Fact]
        public void IsInRangeCountsEndDaysOnlyWhenInclusive()
        {
            var range = new DateTimeOffsetRange(Day(2024, 3, 1), Day(2024, 3, 10));
            // With the default inclusive check, 23:00 on the end day still counts, so the end is
            // compared by day; with false, the end day itself is excluded while an inner day stays
            // in.
            Assert.True(Day(2024, 3, 10, 23).IsInRange(range));
            Assert.False(Day(2024, 3, 10).IsInRange(range, false));
            Assert.True(Day(2024, 3, 2).IsInRange(range, false));
            Assert.False(Day(2024, 3, 11).IsInRange(range));
            // A range whose end is null contains nothing, not even a day after its start.
            Assert.False(Day(2024, 3, 5).IsInRange(new DateTimeOffsetRange(Day(2024, 3, 1), null)));
        }

        [Fact]
        public void RangesAreEqualByDayAndNeedBothEndsToCount()
        {
            // Two null ranges are equal, but an empty range and null are not.
            Assert.True(((DateTimeOffsetRange)null).IsEqual(null));
            Assert.False(new DateTimeOffsetRange().IsEqual(null));
            // Starts at 08:00 and 20:00 on one day compare equal, so equality is by day; an end
            // set on one side only makes the ranges differ.
            Assert.True(new DateTimeOffsetRange(Day(2024, 1, 1, 8), null).IsEqual(new DateTimeOffsetRange(Day(2024, 1, 1, 20), null)));
            Assert.False(new DateTimeOffsetRange(Day(2024, 1, 1), Day(2024, 1, 2)).IsEqual(new DateTimeOffsetRange(Day(2024, 1, 1), null)));

            // HasRange needs both ends set; a one-day range whose ends coincide still counts.
            Assert.False(new DateTimeOffsetRange(Day(2024, 1, 1), null).HasRange());
            Assert.True(new DateTimeOffsetRange(Day(2024, 1, 1), Day(2024, 1, 1)).HasRange());
        }

        [Fact]
        public void ItemInfoFlagsTodayForItsTypeAndFollowsBlackout()
        {
            var now = DateTimeOffset.Now;
            var day = new CalendarItemInfo { Date = now };
            Assert.True(day.DateInfo.Contains(CalendarDateInfo.Today));
            day.Date = now.AddDays(1);
            Assert.False(day.DateInfo.Contains(CalendarDateInfo.Today));

            // For a Month item the first of the current month carries Today; for a Decade item
            // January 1 of the decade's first year (for 2025, 2025 / 10 * 10 = 2020) does, so
            // Today is matched at the granularity of ItemType.
            var month = new CalendarItemInfo { ItemType = CalendarItemType.Month, Date = new DateTimeOffset(now.Year, now.Month, 1, 0, 0, 0, now.Offset) };
            Assert.True(month.DateInfo.Contains(CalendarDateInfo.Today));
            var decade = new CalendarItemInfo { ItemType = CalendarItemType.Decade, Date = new DateTimeOffset(now.Year / 10 * 10, 1, 1, 0, 0, 0, now.Offset) };
            Assert.True(decade.DateInfo.Contains(CalendarDateInfo.Today));

            // The date is now tomorrow, so setting IsBlackout leaves Blackout as the only flag,
            // and clearing it returns to Normal.
            day.IsBlackout = true;
            Assert.Equal(CalendarDateInfo.Blackout, day.DateInfo);
            day.IsBlackout = false;
            Assert.Equal(CalendarDateInfo.Normal, day.DateInfo);
        }

        [Fact]
        public void BlackoutConverterStrikesThroughTrue()
        {
            var converter = new BlackoutDateToTextStrikethroughConverter();
            // Convert takes a boxed bool and returns a TextDecorations value; a null value ends in
            // NullReferenceException, as the last assert expects.
            Assert.Equal(Windows.UI.Text.TextDecorations.Strikethrough, converter.Convert(true, null, null, null));
            Assert.Equal(Windows.UI.Text.TextDecorations.None, converter.Convert(false, null, null, null));
            Assert.Throws<NullReferenceException>(() => converter.Convert(null, null, null, null));
        }
    }
}
