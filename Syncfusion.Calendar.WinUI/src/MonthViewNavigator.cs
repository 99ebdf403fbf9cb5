/*
 * Drives the calendar's month view. It binds a CalendarItemsLayout to itself and then answers the
 * base navigator's questions about day cells: where keyboard focus moves, where a scroll lands,
 * how the origin and blank cells are placed, and what header text and range-selection state each
 * cell shows. Shared state lives in NavigatorState. FocusedOrigin is the first day of the focused
 * month, and Origin is that day moved back to the start of its week. NavigatorState also holds the
 * blank-cell counts and the system calendar used for day, month and year parts. All date steps go
 * through the base AddDays and AddMonths helpers, which also report how many steps failed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Windows.System;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml;
using Syncfusion.UI.Xaml.Core;
using Syncfusion.UI.Xaml.Editors;

namespace Syncfusion.UI.Xaml.Calendar
{
    internal class MonthViewNavigator : NavigatorBase, IDisposable
    {
        /// <summary>
        /// Layout that renders the day cells. SetView sets it and Dispose disposes it. While it is
        /// null, GetView returns a new layout instead, and the scroll and blank-count code does
        /// nothing.
        /// </summary>
        private CalendarItemsLayout monthView;

        /// <summary>
        /// Item infos for the visible day cells. SetDisplayDate and the two update methods read
        /// them, and each checks for null because Dispose sets the collection to null.
        /// </summary>
        internal ObservableCollection<CalendarItemInfo> Dates { get; set; }
        
        public MonthViewNavigator()
        {
            Dates = new ObservableCollection<CalendarItemInfo>();
        }

        /// <summary>
        /// Clears and drops the cell list, detaches the shared state and disposes the layout. Each
        /// step checks for null first, so a second call finds nothing left to release.
        /// </summary>
        public void Dispose()
        {
            if (Dates != null)
            {
                Dates.Clear();
                Dates = null;
            }

            if (this.NavigatorState != null)
            {
                this.NavigatorState = null;
            }

            if (monthView != null)
            {
                monthView.Dispose();
                monthView = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Links both ways: the layout is handed this navigator and then switched to month mode.
        /// </summary>
        internal void SetView(CalendarItemsLayout month)
        {
            this.monthView = month;
            this.monthView.SetNavigator(this);
            this.monthView.SetView(CalendarDisplayMode.Month);
        }

        protected internal override void SetDisplayDate(DateTimeOffset? displayDate, CalendarHeaderInfo headerInfo)
        {
            // Asks the shared state to move only when the requested date is not already one of the
            // visible cells.
            if (this.Dates != null && displayDate.HasValue && !this.Dates.Any(date => CalendarExtentions.IsEqualTo(date.Date, displayDate.Value)))
            {
                this.NavigatorState?.SetDisplayDate(displayDate.Value, headerInfo);
            }
        }

        /// <summary>
        /// Returns the date that focus moves to for an arrow, page, Home or End key. It returns
        /// null when there is no active navigator or the key is not handled.
        /// </summary>
        protected internal override DateTimeOffset? GetNavigationDate(DateTimeOffset current, VirtualKey key)
        {
            if (this.NavigatorState?.ActiveNavigator == null)
            {
                return null;
            }

            // The base GetCellCount gives a signed step, used as days for arrow keys and as months
            // for page keys.
            int count = this.GetCellCount(key);
            switch (key)
            {
                case VirtualKey.Left:
                case VirtualKey.Up:
                case VirtualKey.Right:
                case VirtualKey.Down:
                    // When the target is a blackout date, GetKeyBoardFocusedDate keeps stepping
                    // one more day in the key's direction until it finds a date that is not
                    // blacked out.
                    if (this.NavigatorState.ActiveNavigator.IsBlackOutDate(current.AddDays(count)))
                        return this.GetKeyBoardFocusedDate(current.AddDays(count), key);
                    return this.AddDays(current, count, out _, false, false);
                case VirtualKey.PageUp:
                case VirtualKey.PageDown:
                    return this.AddMonths(current, count, out _, false, false);
                case VirtualKey.Home:
                case VirtualKey.End:
                    int day = this.NavigatorState.SysCalendar.GetDayOfMonth(current.Date);
                    int month = this.NavigatorState.SysCalendar.GetMonth(current.Date);
                    int year = this.NavigatorState.SysCalendar.GetYear(current.Date);
                    // Home and End replace the step: Home moves back to the 1st and End moves
                    // forward to the month's last day. For example, on day 14 of a 30-day month,
                    // Home gives -13 and End gives 16.
                    count = key == VirtualKey.Home ? (1 - day) : (this.NavigatorState.SysCalendar.GetDaysInMonth(year, month) - day);
                    return this.AddDays(current, count, out _, false, false);
            }
            return null;
        }

        protected internal override void CalculateDateAndPosition(ref DateTimeOffset origin, ref int position, int count)
        {
            if (this.NavigatorState?.Origin != null)
            {
                // Moves origin count days past the shared Origin and reports position as its
                // zero-based day of month; landing on the 5th gives position 4.
                origin = this.AddDays(this.NavigatorState.Origin, count, out _, false, true);
                position = this.NavigatorState.SysCalendar.GetDayOfMonth(origin.Date) - 1;
            }
        }

        protected internal override void ToggleOutOfScope(ref int segment)
        {
            // Applies only when the grid starts after the 1st of a month. The segment becomes 1
            // when focus and origin are the same date and 0 otherwise; in all other cases it is
            // left as passed in.
            if (this.NavigatorState != null && this.NavigatorState.SysCalendar.GetDayOfMonth(this.NavigatorState.Origin.Date) > 1)
            {
                segment = CalendarExtentions.IsEqualTo(this.NavigatorState.FocusedOrigin, this.NavigatorState.Origin) ? 1 : 0;
            }
        }

        protected internal override string GetHeaderDisplayText()
        {
            if (this.NavigatorState?.Calendar != null)
            {
                // Formats the focused month's first day with the calendar's MonthHeaderFormat.
                return this.NavigatorState.GetLocalizedText(this.NavigatorState.FocusedOrigin, null, this.NavigatorState.Calendar.MonthHeaderFormat);
            }
            return null;
        }

        protected internal override void UpdateRangeSelection()
        {
            if (this.Dates != null)
            {
                foreach (CalendarItemInfo month in this.Dates)
                {
                    this.UpdateRangeSelection(month);
                }
            }
        }

        protected internal override void UpdateItemDisplayText()
        {
            if (this.Dates != null)
            {
                foreach (CalendarItemInfo date in this.Dates)
                {
                    this.UpdateItemDisplayText(date);
                }
            }
        }

        protected internal override CalendarItemsLayout GetView()
        {
            return this.monthView != null ? this.monthView : new CalendarItemsLayout();
        }
        protected internal override void ScrollNext(bool down)
        {
            if (this.monthView != null && this.NavigatorState != null)
            {
                // Down moves forward one unit and up moves back one. With six or more rows a whole
                // month is paged through FocusedOrigin. With five rows Origin moves by four weeks
                // (28 days for 7 columns). With fewer rows it moves by exactly one screenful of
                // cells.
                var scrollValue = down ? 1 : -1;
                int failedCount;

                if (this.monthView.RowCount >= 6)
                {
                    this.ScrollToView(this.AddMonths(this.NavigatorState.FocusedOrigin, scrollValue, out failedCount, false, true));
                }
                else if (this.monthView.RowCount == 5)
                {
                    this.ScrollToRow(this.AddDays(this.NavigatorState.Origin, 4 * this.monthView.ColumnCount * scrollValue, out failedCount, false, true));
                }
                else
                {
                    this.ScrollToRow(this.AddDays(this.NavigatorState.Origin, (this.monthView.RowCount * this.monthView.ColumnCount) * scrollValue, out failedCount, false, true));
                }
            }
        }

        protected internal override void ScrollToView(DateTimeOffset offset)
        {
            // The date before snapping is kept so that UpdateOrigin can align layouts of five rows
            // or fewer to it.
            var temp = offset;
            if (this.NavigatorState != null)
            {
                // Snaps to the 1st of the month; for the 20th, firstOrigin is 19.
                var firstOrigin = this.NavigatorState.SysCalendar.GetDayOfMonth(offset.Date) - 1;
                this.NavigatorState.FocusedOrigin = offset = this.AddDays(offset, -firstOrigin, out var _, false, true);

                // Days between the 1st and the first day of the week, wrapped by ColumnCount. With
                // Sunday first, a Wednesday 1st gives 3; with Thursday first it gives -1, which
                // becomes 6.
                var focusedOriginDiff = (int)offset.DayOfWeek - (int)this.NavigatorState.GetFirstDayOfWeek();
                if (focusedOriginDiff < 0 && this.monthView != null)
                {
                    focusedOriginDiff += this.monthView.ColumnCount;
                }

                this.NavigatorState.Origin = this.AddDays(this.NavigatorState.FocusedOrigin, -focusedOriginDiff, out _, false, true);
                if (this.monthView != null && this.monthView.RowCount <= 5)
                {
                    this.UpdateOrigin(temp, this.monthView.ColumnCount);
                }

                base.ScrollToView(offset);
            }
        }

        protected internal override bool Compare(CalendarItemInfo info, DateTimeOffset? date)
        {
            // True only when a date is given and IsEqualTo matches it with the cell's date.
            if (date.HasValue && CalendarExtentions.IsEqualTo(date.Value, info.Date))
            {
                return true;
            }
            return false;
        }

        protected internal override bool IsBeyondMinMaxDate(CalendarItemInfo info)
        {
            // Both bounds come from the base helpers with false passed in, and a cell outside
            // either bound counts as beyond range.
            var mindate = this.GetMinDate(false);
            var maxdate = this.GetMaxDate(false);
            if (CalendarExtentions.IsLesserThan(info.Date, mindate) || (CalendarExtentions.IsGreaterThan(info.Date, maxdate)))
            {
                return true;
            }

            return false;
        }
        protected internal override bool Compare(CalendarItemInfo info, DateTimeOffsetCollection dates)
        {
            // A null or empty collection never matches.
            if (dates != null && dates.Count > 0 && dates.Any(date => CalendarExtentions.IsEqualTo(date, info.Date)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Start and End are combined as flags, so a one-day range marks its cell Start | End.
        /// </summary>
        protected internal override RangeSelectionState GetRangeSelectionState(CalendarItemInfo info)
        {
            var rangeSelectionState = RangeSelectionState.None;
            var dateTimeOffsetRange = this.NavigatorState?.Calendar?.SelectedRange;
            if (dateTimeOffsetRange != null)
            {
                if (dateTimeOffsetRange.StartDate.HasValue && CalendarExtentions.IsEqualTo(info.Date, dateTimeOffsetRange.StartDate.Value))
                {
                    rangeSelectionState = RangeSelectionState.Start;
                }

                if (dateTimeOffsetRange.EndDate.HasValue && CalendarExtentions.IsEqualTo(info.Date, dateTimeOffsetRange.EndDate.Value))
                {
                    rangeSelectionState = rangeSelectionState == RangeSelectionState.None ? RangeSelectionState.End : (RangeSelectionState.Start | RangeSelectionState.End);
                }
                else
                {
                    // Any cell that is not the end date is checked with IsInRange, and a true
                    // result replaces a Start flag set just above.
                    rangeSelectionState = CalendarExtentions.IsInRange(info.Date, dateTimeOffsetRange, false) ? RangeSelectionState.InRange : rangeSelectionState;
                }
            }
            return rangeSelectionState;
        }

        protected internal override void NavigateToParentView(Control header)
        {
            // Switches to the year view, passing the focused month's first day and the header
            // control.
            this.NavigatorState?.NavigateTo(this.NavigatorState.FocusedOrigin, CalendarDisplayMode.Year, header);
        }

        protected override DateTimeOffset AddCell(DateTimeOffset offset, int cellDelta, out int failedCount, bool systemLimit = true)
        {
            // In this view one cell is one day, so cell steps map directly onto day steps.
            offset = this.AddDays(offset, cellDelta, out failedCount, false, systemLimit);
            return offset;
        }

        protected override void FixOriginForMinMaxRange()
        {
            // Both counts are reset to 0 first, so without a layout no stale blank counts remain.
            if (this.NavigatorState != null)
            {
                this.NavigatorState.InitialBlankCount = 0;
                this.NavigatorState.LastBlankCount = 0;
            }

            if (this.monthView != null && this.NavigatorState != null)
            {
                var firstDayOfWeek = this.NavigatorState.GetFirstDayOfWeek();
                if (this.NavigatorState.Origin.DayOfWeek != firstDayOfWeek)
                {
                    // Leading blanks are how far Origin lies past the first day of the week,
                    // wrapped by ColumnCount in the same way as ScrollToView.
                    this.NavigatorState.InitialBlankCount = (int)this.NavigatorState.Origin.DayOfWeek - (int)firstDayOfWeek;
                    if (this.NavigatorState.InitialBlankCount < 0)
                    {
                        this.NavigatorState.InitialBlankCount += this.monthView.ColumnCount;
                    }
                }

                // Walks one row more than the grid holds, minus the leading blanks. The number of
                // day steps that fail against the limits becomes the trailing blank count.
                var cellCount = (this.monthView.ColumnCount * (this.monthView.RowCount + 1)) - this.NavigatorState.InitialBlankCount;
                this.AddDays(this.NavigatorState.Origin, cellCount, out var count, true, true);
                this.NavigatorState.LastBlankCount = count;
            }
        }

        /// <summary>
        /// Moves one day at a time, treating Up like Left and Down like Right, and recurses until
        /// it reaches a date that is not a blackout. It is only called from the arrow-key branch.
        /// </summary>
        private DateTimeOffset? GetKeyBoardFocusedDate(DateTimeOffset date, VirtualKey key)
        {
            switch (key)
            {
                case VirtualKey.Right:
                    date = date.AddDays(1);
                    break;
                case VirtualKey.Left:
                    date = date.AddDays(-1);
                    break;
                case VirtualKey.Up:
                    date = date.AddDays(-1);
                    break;
                case VirtualKey.Down:
                    date = date.AddDays(1);
                    break;
            }

            if (this.NavigatorState?.ActiveNavigator != null && this.NavigatorState.ActiveNavigator.IsBlackOutDate(date))
            {
                return this.GetKeyBoardFocusedDate(date, key);
            }

            return date;
        }
    }
}
