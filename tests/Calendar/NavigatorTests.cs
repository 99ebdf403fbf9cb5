/*
 * Drives the four navigators of a NavigatorState built with no owner: month, year, decade and
 * century. The tests check the date each key leads to, clamping to MinDate and MaxDate, month
 * arithmetic at month ends, the mapping from identifier to Calendar, and which cells fall outside
 * the allowed range. Before any navigation, State fixes a GregorianCalendar, the bounds and the
 * month navigator as active.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Calendar;
using Windows.System;
using Xunit;

namespace Syncfusion.WinUI.Tests.Calendar
{
    public class NavigatorTests
    {
        private static DateTimeOffset Day(int year, int month, int day)
        {
            return new DateTimeOffset(year, month, day, 0, 0, 0, TimeSpan.Zero);
        }

        /// <summary>
        /// SysCalendar, MinDate and MaxDate are set on the shared state, so every navigator taken
        /// from it reads the same calendar and bounds.
        /// </summary>
        private static NavigatorState State(DateTimeOffset min, DateTimeOffset max)
        {
            var state = new NavigatorState(null) { SysCalendar = new GregorianCalendar(), MinDate = min, MaxDate = max };
            state.ActiveNavigator = state.MonthNavigator;
            return state;
        }

        private static DateTime Go(NavigatorBase navigator, DateTimeOffset from, VirtualKey key)
        {
            // Keeps only the date part; for a key it does not handle, GetNavigationDate returns
            // null and .Value would throw, so callers pass only handled keys.
            return navigator.GetNavigationDate(from, key).Value.Date;
        }

        [Fact]
        public void GetCalendarMapsIdentifiersAndCachesThem()
        {
            var gregorian = NavigatorState.GetCalendar("GregorianCalendar");
            Assert.IsType<GregorianCalendar>(gregorian);
            // A second call for the same identifier returns the same instance, so calendars are
            // cached; an unknown identifier gives null rather than an exception.
            Assert.Same(gregorian, NavigatorState.GetCalendar("GregorianCalendar"));
            Assert.IsType<ThaiBuddhistCalendar>(NavigatorState.GetCalendar("ThaiCalendar"));
            Assert.IsType<HijriCalendar>(NavigatorState.GetCalendar("HijriCalendar"));
            Assert.Null(NavigatorState.GetCalendar("MoonCalendar"));
        }

        [Fact]
        public void AddMonthsKeepsTheLastDayOfAShorterMonth()
        {
            var state = State(Day(1920, 1, 1), Day(2120, 12, 31));
            // One month on from January 31 2024 gives February 29, the last day of the shorter
            // leap-year month, and the out value reports zero failed steps.
            var result = state.MonthNavigator.AddMonths(Day(2024, 1, 31), 1, out int failed);
            Assert.Equal(new DateTime(2024, 2, 29), result.Date);
            Assert.Equal(0, failed);
        }

        [Fact]
        public void KeysMoveByTheStepOfEachView()
        {
            var state = State(Day(1800, 1, 1), Day(2120, 12, 31));
            var june = Day(2024, 6, 10);
            // Month view: Home and End go to the first and last day of the month, PageUp moves
            // back one month keeping the day, Right moves one day.
            Assert.Equal(new DateTime(2024, 6, 1), Go(state.MonthNavigator, june, VirtualKey.Home));
            Assert.Equal(new DateTime(2024, 6, 30), Go(state.MonthNavigator, june, VirtualKey.End));
            Assert.Equal(new DateTime(2024, 5, 10), Go(state.MonthNavigator, june, VirtualKey.PageUp));
            Assert.Equal(new DateTime(2024, 6, 11), Go(state.MonthNavigator, june, VirtualKey.Right));

            // Year view: Home and End go to January and December keeping the day, PageDown moves
            // one year.
            Assert.Equal(new DateTime(2024, 1, 10), Go(state.YearNavigator, june, VirtualKey.Home));
            Assert.Equal(new DateTime(2024, 12, 10), Go(state.YearNavigator, june, VirtualKey.End));
            Assert.Equal(new DateTime(2025, 6, 10), Go(state.YearNavigator, june, VirtualKey.PageDown));

            var y1987 = Day(1987, 3, 1);
            // Decade view: from 1987, Home and End give 1980 and 1989, and PageDown adds ten years
            // to reach 1997.
            Assert.Equal(1980, Go(state.DecadeNavigator, y1987, VirtualKey.Home).Year);
            Assert.Equal(1989, Go(state.DecadeNavigator, y1987, VirtualKey.End).Year);
            Assert.Equal(1997, Go(state.DecadeNavigator, y1987, VirtualKey.PageDown).Year);

            // Century view: Home gives 1900, End gives 1990, the start of its last decade, and
            // PageDown adds a hundred years to reach 2087; a key it does not handle, such as A,
            // gives null.
            Assert.Equal(1900, Go(state.CenturyNavigator, y1987, VirtualKey.Home).Year);
            Assert.Equal(1990, Go(state.CenturyNavigator, y1987, VirtualKey.End).Year);
            Assert.Equal(2087, Go(state.CenturyNavigator, y1987, VirtualKey.PageDown).Year);
            Assert.Null(state.CenturyNavigator.GetNavigationDate(y1987, VirtualKey.A));
        }

        [Fact]
        public void KeysStopAtMinDateAndMaxDate()
        {
            var state = State(Day(2024, 5, 20), Day(2024, 6, 15));
            // With bounds of May 20 to June 15, PageDown from June 10 would reach July 10 but is
            // held at MaxDate, and Right from MaxDate stays there.
            Assert.Equal(new DateTime(2024, 6, 15), Go(state.MonthNavigator, Day(2024, 6, 10), VirtualKey.PageDown));
            Assert.Equal(new DateTime(2024, 6, 15), Go(state.MonthNavigator, Day(2024, 6, 15), VirtualKey.Right));
            Assert.Equal(new DateTime(2024, 5, 20), Go(state.MonthNavigator, Day(2024, 5, 20), VirtualKey.Left));
            // The other views clamp the same way: PageUp by a year stops at MinDate, and Right in
            // decade view, a year on, stops at MaxDate.
            Assert.Equal(new DateTime(2024, 5, 20), Go(state.YearNavigator, Day(2024, 6, 10), VirtualKey.PageUp));
            Assert.Equal(new DateTime(2024, 6, 15), Go(state.DecadeNavigator, Day(2024, 6, 10), VirtualKey.Right));
        }

        [Fact]
        public void UpdateOriginStopsAtTheLastSupportedDate()
        {
            var state = State(Day(2024, 1, 1), Day(2077, 11, 16));
            state.SysCalendar = new UmAlQuraCalendar();
            state.Origin = Day(2077, 11, 1);
            // The task and the five-second wait turn a call that never returns into a test failure
            // instead of a stalled run; the origin must end exactly on the target date.
            var moving = Task.Run(() => state.MonthNavigator.UpdateOrigin(Day(2077, 11, 16), 7));
            Assert.True(moving.Wait(5000));
            Assert.Equal(new DateTime(2077, 11, 16), state.Origin.Date);
        }

        [Fact]
        public void MinDateAndMaxDateDisableCellsInEveryView()
        {
            var state = State(Day(2005, 3, 15), Day(2031, 8, 1));
            // Month view compares by day: the day before MinDate is disabled and MinDate itself is
            // not.
            Assert.True(state.MonthNavigator.IsBeyondMinMaxDate(new CalendarItemInfo { Date = Day(2005, 3, 14) }));
            Assert.False(state.MonthNavigator.IsBeyondMinMaxDate(new CalendarItemInfo { Date = Day(2005, 3, 15) }));

            // Year view compares by month: February 2005 lies before a March 15 MinDate, while
            // March 2005 stays enabled even though its first day is earlier.
            Assert.True(state.YearNavigator.IsBeyondMinMaxDate(new CalendarItemInfo { Date = Day(2005, 2, 1) }));
            Assert.False(state.YearNavigator.IsBeyondMinMaxDate(new CalendarItemInfo { Date = Day(2005, 3, 1) }));

            // Decade view compares by year: 2004 is out, 2031 stays in although MaxDate is August
            // 1, and 2032 is out.
            Assert.True(state.DecadeNavigator.IsBeyondMinMaxDate(new CalendarItemInfo { Date = Day(2004, 1, 1) }));
            Assert.False(state.DecadeNavigator.IsBeyondMinMaxDate(new CalendarItemInfo { Date = Day(2031, 1, 1) }));
            Assert.True(state.DecadeNavigator.IsBeyondMinMaxDate(new CalendarItemInfo { Date = Day(2032, 1, 1) }));

            // Century cells are year ranges: 1990–1999 lies wholly before 2005 and is disabled,
            // 2000–2009 overlaps the bounds and stays enabled, and 2040–2049 lies wholly after
            // 2031.
            Assert.True(state.CenturyNavigator.IsBeyondMinMaxDate(new CalendarYearRangeItemInfo { StartDate = Day(1990, 1, 1), EndDate = Day(1999, 12, 31) }));
            Assert.False(state.CenturyNavigator.IsBeyondMinMaxDate(new CalendarYearRangeItemInfo { StartDate = Day(2000, 1, 1), EndDate = Day(2009, 12, 31) }));
            Assert.True(state.CenturyNavigator.IsBeyondMinMaxDate(new CalendarYearRangeItemInfo { StartDate = Day(2040, 1, 1), EndDate = Day(2049, 12, 31) }));
        }
    }
}
