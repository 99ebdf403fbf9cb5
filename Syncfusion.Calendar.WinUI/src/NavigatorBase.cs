/*
 * Keeps a scrollable calendar grid positioned between a minimum and maximum date, and refreshes
 * the state of each cell after every move. NavigatorState is the shared hub: it holds the scroll
 * Origin, the pixel Delta, FocusedOrigin, InitialBlankCount, the MinDate and MaxDate bounds,
 * SysCalendar and the owning Calendar. Derived navigators supply the per-mode cell arithmetic
 * (AddCell, CalculateDateAndPosition), the layout (GetView) and clamping
 * (FixOriginForMinMaxRange). ScrollToRow turns accumulated pixels into whole rows, moves Origin,
 * recomputes the focused period and button state, then relayouts and raises the scrolled event.
 * UpdateInfo then rewrites each item's date, blackout, disabled, selection and out-of-scope flags.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Syncfusion.UI.Xaml.Editors;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.Foundation;
using Windows.System;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Several members dereference NavigatorState with the null-forgiving operator, so it must be
    /// assigned before scrolling, UpdateInfo or GetFocusedOrigin run.
    /// </summary>
    internal abstract class NavigatorBase
    {
        #region Properties 

        /// <summary>
        /// Gets or sets NavigatorState
        /// </summary>
        public NavigatorState? NavigatorState { get; set; }

        #endregion

        #region Methods 

        /// <summary>
        /// Gets the navigation date
        /// </summary>
        /// <param name="current">current value</param>
        /// <param name="key">key</param>
        /// <returns>navigation date</returns>
        protected internal abstract DateTimeOffset? GetNavigationDate(DateTimeOffset current, VirtualKey key);

        /// <summary>
        /// Scorll next
        /// </summary>
        /// <param name="down">down</param>
        protected internal abstract void ScrollNext(bool down);

        /// <summary>
        /// Scorll to row.
        /// </summary>
        /// <param name="offset">offset</param>
        /// <param name="delta">delta; 0 (the default) moves the origin to offset</param>
        public void ScrollToRow(DateTimeOffset offset, double delta = 0)
        {
            // Delta is the running pixel offset of the grid; a positive value pulls earlier rows
            // into view and a negative one moves toward later rows. It is accumulated before the
            // zero-height check, so a call made before layout still keeps its delta.
            NavigatorState!.Delta += delta;

            // A zero ItemHeight would make the Ceiling division and the modulo below meaningless,
            // so nothing moves until the layout has measured its rows.
            if (GetView().ItemHeight == 0)
            {
                return;
            }

            DateTimeOffset date;
            int failed;
            if (NavigatorState.Delta < 0)
            {
                // One full page of cells; if jumping a page ahead from Origin already reaches the
                // user maximum (GetMaxDate(false)), forward scrolling is cancelled by zeroing
                // Delta.
                var cellDelta = GetView().ColumnCount * GetView().RowCount;
                if (AddCell(NavigatorState.Origin, cellDelta, out failed).IsGreaterThanOrEqualTo(GetMaxDate(false).Date))
                {
                    NavigatorState.Delta = 0;
                }
            }

            int delt = 0;
            // Each pass converts one ItemHeight of positive Delta into one row backward (delt--).
            // Scrolling back stops at the minimum date, or when the page begins with blank cells.
            // Example with ItemHeight 40 and Delta 50: the passes give delt -1 with Delta 10, then
            // delt -2 with Delta -30, and the loop exits.
            while (NavigatorState.Delta >= 0)
            {
                if (NavigatorState.Origin.Date <= GetMinDate(false).Date || NavigatorState.InitialBlankCount != 0)
                {
                    NavigatorState.Delta = 0;
                    break;
                }

                delt--;
                this.NavigatorState.Delta -= GetView().ItemHeight;
            }

            // Negative Delta becomes whole forward rows. Continuing the example, Ceiling(-30/40)
            // is 0, so delt stays -2 and the modulo leaves Delta at -30: two rows back with a 30px
            // partial row, 50px in total. Delta -50 gives delt 1 and Delta -10. Afterwards Delta
            // lies in (-ItemHeight, 0].
            delt -= (int)Math.Ceiling(NavigatorState.Delta / GetView().ItemHeight);
            var count = GetView().ColumnCount * delt;
            this.NavigatorState.Delta = this.NavigatorState.Delta % GetView().ItemHeight;

            // With the default delta of 0, the loop sets Delta to -ItemHeight and the Ceiling step
            // adds the row back, so delt is 0 and Origin becomes the passed offset unchanged.
            if (delt != 0)
            {
                offset = AddCell(offset, count, out failed);
                if (failed == 0)
                {
                    FixOriginForMinMaxRange();
                    // After a successful move, offset is pulled back by InitialBlankCount cells so
                    // the leading blank cells stay in front of the shifted date.
                    if (this.NavigatorState.InitialBlankCount != 0)
                    {
                        offset = AddCell(offset, -this.NavigatorState.InitialBlankCount, out failed);
                    }
                }
            }

            // The new Origin is committed before FocusedOrigin and the button states are derived,
            // because both read NavigatorState.Origin.
            this.NavigatorState.Origin = offset;
            this.FixOriginForMinMaxRange();

            this.NavigatorState.FocusedOrigin = this.GetFocusedOrigin();
            this.SetNavigationButtonVisibility();
            this.GetView().InvalidateLayout();

            this.NavigatorState.RaiseViewScrolled(this.NavigatorState);
        }

        /// <summary>
        /// Adds year
        /// </summary>
        /// <param name="offset">offset</param>
        /// <param name="delta">delta</param>
        /// <param name="failed">failed</param>
        /// <param name="minMaxFilter">minMaxFilter</param>
        /// <param name="systemLimit">systemLimit</param>
        /// <returns>datetime offset</returns>
        internal DateTimeOffset AddYears(DateTimeOffset offset, int delta, out int failed, bool minMaxFilter = false, bool systemLimit = true)
        {
            // Zero and negative deltas take the backward branch. On failure the result is clamped
            // to the limit and failed holds the years that could not be applied. Example: offset
            // year 2020, max year 2023, delta 5 gives the max date and failed 2, or 1 when
            // minMaxFilter is set.
            if (delta > 0)
            {
                var maxValue = this.GetMaxDate(systemLimit);
                var yearDifference = this.GetYear(maxValue) - this.GetYear(offset);
                // TryAddYears is still needed after the year check, because the calendar can
                // reject a date inside the last supported year; on rejection the result falls back
                // to the limit.
                if (yearDifference >= delta && this.TryAddYears(ref offset, delta))
                {
                    failed = 0;
                }
                else
                {
                    offset = maxValue;
                    failed = delta - (yearDifference + (minMaxFilter ? 1 : 0));
                }
            }
            else
            {
                var minValue = this.GetMinDate(systemLimit);
                var yearDifference = this.GetYear(offset) - this.GetYear(minValue);
                // The strict yearDifference > 0 test means an offset already in the minimum year
                // returns the minimum date, even for delta 0.
                if (yearDifference > 0 && yearDifference >= -delta && this.TryAddYears(ref offset, delta))
                {
                    failed = 0;
                }
                else
                {
                    offset = minValue;
                    // Example: delta -5 with the offset 2 years above the minimum gives the
                    // minimum date and failed 3.
                    failed = -delta - yearDifference;
                }
            }

            return offset;
        }

        /// <summary>
        /// Adds days
        /// </summary>
        /// <param name="offset">offset</param>
        /// <param name="delta">delta</param>
        /// <param name="failed">failed</param>
        /// <param name="minMaxFilter">minMaxFilter</param>
        /// <param name="systemLimit">systemLimit</param>
        /// <returns>datetime offset</returns>
        internal DateTimeOffset AddDays(DateTimeOffset offset, int delta, out int failed, bool minMaxFilter = false, bool systemLimit = true)
        {
            // The time of day is dropped because SysCalendar adds days to offset.Date. Forward
            // results are not passed through ToLocalDate, while backward results are.
            if (delta > 0)
            {
                var maxValue = this.GetMaxDate(systemLimit);
                // TimeSpan.Days truncates, so a partial last day toward the limit does not count
                // as reachable.
                var dayDifference = (maxValue - offset).Days;
                if (this.NavigatorState != null && dayDifference > 0 && dayDifference >= delta)
                {
                    offset = (DateTimeOffset)this.NavigatorState.SysCalendar.AddDays(offset.Date, delta);
                    failed = 0;
                }
                else
                {
                    offset = maxValue;
                    failed = delta - (dayDifference + (minMaxFilter ? 1 : 0));
                }
            }
            else
            {
                var minValue = this.GetMinDate(systemLimit);
                var dayDifference = (offset - minValue).Days;
                if (this.NavigatorState != null && dayDifference >= -delta)
                {
                    offset = (DateTimeOffset)this.NavigatorState.SysCalendar.AddDays(offset.Date, delta).ToLocalDate();
                    failed = 0;
                }
                else
                {
                    offset = minValue;
                    // Example: delta -5 with only 2 days above the minimum gives the minimum date
                    // and failed = -5 - 2 = -7.
                    failed = delta - dayDifference;
                }
            }

            return offset;
        }

        /// <summary>
        /// Add month
        /// </summary>
        /// <param name="offset">offset</param>
        /// <param name="delta">delta</param>
        /// <param name="failed">failed</param>
        /// <param name="minMaxFilter">minMaxFilter</param>
        /// <param name="systemLimit">systemLimit</param>
        /// <returns>datetime offset</returns>
        internal DateTimeOffset AddMonths(DateTimeOffset offset, int delta, out int failed, bool minMaxFilter = false, bool systemLimit = true)
        {
            // Same clamp-and-report pattern as AddYears, but in months counted through
            // GetMonthDiff. Both directions require a positive month difference, so an offset in
            // the limit's own month always snaps to the limit.
            if (delta > 0)
            {
                var maxValue = this.GetMaxDate(systemLimit);
                var monthDifference = this.GetMonthDiff(maxValue, offset);
                if (monthDifference > 0 && monthDifference >= delta && this.TryAddMonths(ref offset, delta))
                {
                    failed = 0;
                }
                else
                {
                    offset = maxValue;
                    failed = delta - (monthDifference + (minMaxFilter ? 1 : 0));
                }
            }
            else
            {
                var minValue = this.GetMinDate(systemLimit);
                var monthDifference = this.GetMonthDiff(offset, minValue);
                if (monthDifference > 0 && monthDifference >= -delta && this.TryAddMonths(ref offset, delta))
                {
                    failed = 0;
                }
                else
                {
                    offset = minValue;
                    failed = delta - (monthDifference);
                }
            }

            return offset;
        }
        /// <summary>
        /// Gets the minimum date.
        /// </summary>
        /// <param name="systemLimit">systemLimit</param>
        /// <returns>DateTimeOffset object</returns>
        internal DateTimeOffset GetMinDate(bool systemLimit = true)
        {
            // With systemLimit the bound is the calendar system's own earliest date; without it,
            // the user MinDate is used.
            if (this.NavigatorState != null && systemLimit)
            {
                return (DateTimeOffset)this.NavigatorState.SysCalendar.GetMinSupportedDateTime();
            }
            else
            {
                // Raising MinDate in NavigatorState to the system minimum when it lies below it
                // keeps later calls consistent; this getter therefore writes state.
                if (this.NavigatorState != null && this.NavigatorState.SysCalendar.GetMinSupportedDateTime() > this.NavigatorState.MinDate)
                {
                    this.NavigatorState.MinDate = (DateTimeOffset)this.NavigatorState.SysCalendar.GetMinSupportedDateTime();
                }

                return this.NavigatorState?.MinDate != null ? (DateTimeOffset)this.NavigatorState.MinDate : (DateTimeOffset)this.NavigatorState!.SysCalendar.GetMinSupportedDateTime();
            }
        }

        /// <summary>
        /// Gets the max date.
        /// </summary>
        /// <param name="systemLimit">systemLimit</param>
        /// <returns>DateTimeOffset object</returns>
        internal DateTimeOffset GetMaxDate(bool systemLimit = true)
        {
            if (this.NavigatorState != null && systemLimit)
            {
                return (DateTimeOffset)this.NavigatorState.SysCalendar.GetMaxSupportedDateTime();
            }
            else
            {
                // Lowers the stored MaxDate to the system maximum when the system limit lies
                // before MaxDate's date. Reading .Value here requires MaxDate to be set whenever
                // NavigatorState exists.
                if (this.NavigatorState != null && CalendarExtentions.IsLesserThan(this.NavigatorState.SysCalendar.GetMaxSupportedDateTime(), this.NavigatorState.MaxDate!.Value.Date))
                {
                    this.NavigatorState.MaxDate = (DateTimeOffset)this.NavigatorState.SysCalendar.GetMaxSupportedDateTime();
                }

                return this.NavigatorState?.MaxDate != null ? (DateTimeOffset)this.NavigatorState.MaxDate : (DateTimeOffset)this.NavigatorState!.SysCalendar.GetMaxSupportedDateTime();
            }
        }

        /// <summary>
        /// Gets the year.
        /// </summary>
        /// <param name="offset">offset</param>
        /// <returns>int value</returns>
        internal int GetYear(DateTimeOffset offset)
        {
            // Year and month are read through SysCalendar, so they follow the active calendar
            // system rather than Gregorian numbering.
            return this.NavigatorState!.SysCalendar.GetYear(offset.Date);
        }

        /// <summary>
        /// Gets the month.
        /// </summary>
        /// <param name="offset">offset</param>
        /// <returns>int value</returns>
        internal int GetMonth(DateTimeOffset offset)
        {
            return this.NavigatorState!.SysCalendar.GetMonth(offset.Date);
        }

        /// <summary>
        /// Checks the blackout.
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>bool value</returns>
        internal bool IsBlackout(CalendarItemInfo info)
        {
            // An item counts as blacked out if it was already flagged or if any entry in the
            // Calendar's BlackoutDates matches its date through IsEqualTo.
            if (info.IsBlackout)
            {
                return true;
            }

            var blackoutDates = this.NavigatorState?.Calendar?.BlackoutDates;

            if(blackoutDates != null && blackoutDates.Any(date => date.IsEqualTo(info.Date)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the cell count.
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>integer value</returns>
        internal int GetCellCount(VirtualKey key)
        {
            // Maps arrow and paging keys to a signed cell step; vertical keys move a whole row.
            // With 7 columns, Up gives -7 and Down gives 7; PageUp and PageDown move only one cell
            // here, and any other key gives 0.
            var count = 0;
            switch (key)
            {
                case VirtualKey.Left:
                case VirtualKey.PageUp:
                    count = -1;
                    break;
                case VirtualKey.Up:
                    count = -this.GetView().ColumnCount;
                    break;
                case VirtualKey.Right:
                case VirtualKey.PageDown:
                    count = 1;
                    break;
                case VirtualKey.Down:
                    count = this.GetView().ColumnCount;
                    break;
            }

            return count;
        }

        /// <summary>
        /// Checks whether the date is black out.
        /// </summary>
        /// <param name="selectedDate">selected date</param>
        /// <returns>true if the date is blackout; otherwise false</returns>
        internal bool IsBlackOutDate(DateTimeOffset? selectedDate)
        {
            var blackoutDates = this.NavigatorState?.Calendar?.BlackoutDates;
            if (selectedDate != null && blackoutDates != null)
            {
                foreach (DateTimeOffset blackdate in blackoutDates)
                {
                    if (blackdate.IsEqualTo(selectedDate.Value))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether the date is black out.
        /// </summary>
        /// <param name="dates">selected dates</param>
        /// <returns>true if the date is blackout; otherwise false</returns>
        internal bool IsBlackOutDate(List<DateTimeOffset> dates)
        {
            var blackoutDates = this.NavigatorState?.Calendar?.BlackoutDates;
            // An empty blackout collection returns false without walking the dates; a null dates
            // list also returns false.
            if (blackoutDates != null && dates != null && blackoutDates.Count > 0)
            {
                foreach (var dt in dates)
                {
                    if (this.IsBlackOutDate(dt))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Validates the blackout date.
        /// </summary>
        internal void ValidateBlackOutDate()
        {
            // Checks the current selection against the blackouts according to SelectionMode. In
            // Range mode only the start and end dates are tested, and only when the range
            // HasRange.
            if (this.NavigatorState?.Calendar?.SelectionMode == CalendarSelectionMode.Single)
            {
                if (this.IsBlackOutDate(this.NavigatorState.Calendar.SelectedDate))
                {
                    throw new ArgumentOutOfRangeException(blackoutDateExceptionMessage);
                }
            }
            else if (this.NavigatorState?.Calendar?.SelectionMode == CalendarSelectionMode.Multiple)
            {
                var selectedDates = this.NavigatorState.Calendar.SelectedDates?.ToList();
                if (this.IsBlackOutDate(selectedDates))
                {
                    throw new ArgumentOutOfRangeException(blackoutDateExceptionForSelectedDates);
                }
            }
            else if (this.NavigatorState?.Calendar?.SelectionMode == CalendarSelectionMode.Range)
            {
                var selectedRange = this.NavigatorState.Calendar.SelectedRange;
                if (selectedRange != null && selectedRange.HasRange() && (this.IsBlackOutDate(selectedRange.StartDate) || this.IsBlackOutDate(selectedRange.EndDate)))
                {
                    throw new ArgumentOutOfRangeException(blackoutDateExceptionForSelectedDates);
                }
            }
        }

        /// <summary>
        /// Updates the range selection based on the item.
        /// </summary>
        /// <param name="item">item</param>
        internal void UpdateRangeSelection(CalendarItemInfo item)
        {
            // Selected is cleared first so that an item leaving the range loses the flag; it is
            // re-added, together with the new RangeSelectionState, only when the derived class
            // reports a state other than None.
            item.DateInfo = item.DateInfo.Remove(CalendarDateInfo.Selected);

            var state = this.GetRangeSelectionState(item);
            if (state != RangeSelectionState.None)
            {
                item.RangeSelectionState = state;
                item.DateInfo = item.DateInfo.Add(CalendarDateInfo.Selected);
            }
            else
            {
                item.DateInfo = item.DateInfo.Remove(CalendarDateInfo.Selected);
            }
        }

        /// <summary>
        /// Updates the item display text.
        /// </summary>
        /// <param name="itemInfo">item information</param>
        internal void UpdateItemDisplayText(CalendarItemInfo itemInfo)
        {
            if (itemInfo is CalendarYearRangeItemInfo)
            {
                var calendarInfo = itemInfo as CalendarYearRangeItemInfo;
                if (calendarInfo != null && this.NavigatorState != null)
                {
                    calendarInfo.DisplayText = this.NavigatorState.GetLocalizedText(calendarInfo.StartDate, itemInfo.ItemType);
                    // Year-range cells show start and end on two lines, separated by a dash and a
                    // newline.
                    calendarInfo.DisplayText = calendarInfo.DisplayText + "-\n" + this.NavigatorState?.GetLocalizedText(calendarInfo.EndDate, itemInfo.ItemType);
                }
            }
            else
            {
                if (this.NavigatorState != null)
                {
                    itemInfo.DisplayText = this.NavigatorState.GetLocalizedText(itemInfo.Date, itemInfo.ItemType);
                }
            }
        }

        /// <summary>
        /// Update the calendar info.
        /// </summary>
        internal void UpdateInfo()
        {
            ObservableCollection<CalendarItemInfo>? items = null;
            int first = 0;

            // Picks the item collection for the current display mode. Month view with week numbers
            // starts at NumberOfWeeksInView + 1, skipping those leading entries. Century mode
            // leaves items null, so the decade list is used instead.
            switch (this.NavigatorState?.Calendar?.DisplayMode)
            {
                case CalendarDisplayMode.Month:
                    items = this.NavigatorState.MonthNavigator.Dates;
                    first = this.NavigatorState.Calendar.ShowWeekNumbers ? this.NavigatorState.Calendar.NumberOfWeeksInView + 1 : 0;
                    break;
                case CalendarDisplayMode.Year:
                    items = this.NavigatorState.YearNavigator.Months;
                    break;
                case CalendarDisplayMode.Decade:
                    items = this.NavigatorState.DecadeNavigator.Years;
                    break;
            }

            // CenturyNavigator.Decades must exist for any update to run, even in Month, Year or
            // Decade mode.
            if (this.NavigatorState?.CenturyNavigator?.Decades != null)
            {
                int count = items != null ? items.Count : this.NavigatorState.CenturyNavigator.Decades.Count;
                int offsetCount = 0;
                int delta = 0;
                // ToggleOutOfScope seeds offsetCount; each item whose CalculateDateAndPosition
                // reports failedCount 0 increments it, and only items processed while it equals 1
                // are in scope.
                ToggleOutOfScope(ref offsetCount);
                for (; first < count; first++)
                {
                    // Each item starts again from Origin, with delta counting from 0 at the first
                    // processed item, so the derived class computes the absolute date for that
                    // cell index.
                    var origin1 = this.NavigatorState.Origin;
                    int failedCount = 0;
                    this.CalculateDateAndPosition(ref origin1, ref failedCount, delta++);

                    if (failedCount == 0)
                    {
                        offsetCount++;
                    }

                    CalendarItemInfo info = items != null ? items[first] : this.NavigatorState.CenturyNavigator.Decades[first];

                    var calendarInfo = info as CalendarYearRangeItemInfo;
                    if (calendarInfo != null)
                    {
                        if (this.NavigatorState != null)
                        {
                            var year = this.NavigatorState.SysCalendar.GetYear(origin1.Date);
                            // Extends the range to the end of its decade. Example: year 2013 gives
                            // (2010 + 9) - 2013 = 6, so EndDate is 6 years after origin1, in 2019.
                            var endYear = (year / 10 * 10) + 9;
                            endYear -= year;
                            calendarInfo.StartDate = origin1;
                            calendarInfo.EndDate = this.AddYears(origin1, endYear, out _, false, true);
                        }
                    }

                    // Only a cell whose date changed gets its blackout, disabled and text state
                    // reset and rebuilt; the checks below run for every cell, so selection is
                    // evaluated twice for changed cells.
                    if (!info.Date.IsEqualTo(origin1))
                    {
                        info.IsBlackout = false;
                        info.Remove(CalendarDateInfo.Disabled);
                        info.Date = origin1;
                        info.DisplayText = string.Empty;
                        this.UpdateItemDisplayText(info);
                        this.UpdateCalendarItemSelection(info);
                    }

                    info.IsBlackout = this.IsBlackout(info);

                    // Disabled follows the derived min/max test and is recomputed on every pass,
                    // so cells become enabled again once the range widens.
                    if (this.IsBeyondMinMaxDate(info))
                    {
                        info.Add(CalendarDateInfo.Disabled);
                    }
                    else
                    {
                        info.Remove(CalendarDateInfo.Disabled);
                    }

                    this.UpdateCalendarItemSelection(info);
                    if (offsetCount == 1)
                    {
                        info.Remove(CalendarDateInfo.OutOfScope);
                    }
                    else
                    {
                        info.Add(CalendarDateInfo.OutOfScope);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the origin.
        /// </summary>
        /// <param name="inputDate">Input date</param>
        /// <param name="cellDelta">Cell Delta</param>
        internal void UpdateOrigin(DateTimeOffset inputDate, int cellDelta)
        {
            if (this.NavigatorState != null)
            {
                DateTimeOffset offset;
                int failed;
                // Origin advances one cellDelta step at a time and stops at the last step that
                // does not pass inputDate. Example: cellDelta 42 and inputDate 100 cells after
                // Origin: steps to 42 and 84 are taken, 126 ends the loop. FocusedOrigin follows
                // each step.
                offset = this.AddCell(this.NavigatorState.Origin, cellDelta, out failed);
                // If AddCell is clamped at a limit, the offset stops changing. The loop then
                // ends once the offset no longer moves.
                while (inputDate.IsGreaterThanOrEqualTo(offset))
                {
                    DateTimeOffset currentvalue = offset;
                    this.NavigatorState.Origin = this.NavigatorState.FocusedOrigin = currentvalue;
                    offset = this.AddCell(this.NavigatorState.Origin, cellDelta, out failed);
                    if (offset == currentvalue)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the calendar item selection.
        /// </summary>
        /// <param name="info">calendar item info</param>
        private void UpdateCalendarItemSelection(CalendarItemInfo info)
        {
            // Range mode unselects first and leaves the decision to UpdateRangeSelection; Single
            // and Multiple compare against SelectedDate or SelectedDates.
            switch (this.NavigatorState?.Calendar?.SelectionMode)
            {
                case CalendarSelectionMode.None:
                    CalendarExtentions.UnSelect(info);
                    break;
                case CalendarSelectionMode.Single:
                    this.UpdateSelection(info, this.Compare(info, this.NavigatorState?.Calendar?.SelectedDate));
                    break;
                case CalendarSelectionMode.Multiple:
                    this.UpdateSelection(info, this.Compare(info, this.NavigatorState?.Calendar?.SelectedDates));
                    break;
                case CalendarSelectionMode.Range:
                    CalendarExtentions.UnSelect(info);
                    this.UpdateRangeSelection(info);
                    break;
            }
        }

        /// <summary>
        /// Scrolls to the view.
        /// </summary>
        /// <param name="offset">offset</param>
        protected internal virtual void ScrollToView(DateTimeOffset offset)
        {
            if (NavigatorState != null)
            {
                // Zeroing Delta snaps the grid to a row boundary, with no partial row, before
                // clamping and relayout.
                this.NavigatorState.Delta = 0;

                if (this.GetView() != null)
                {
                    this.FixOriginForMinMaxRange();
                    this.SetNavigationButtonVisibility();
                    this.GetView().InvalidateLayout();
                }

                // The scrolled event is raised even when no view exists yet, so listeners stay in
                // step with state changes.
                this.NavigatorState.RaiseViewScrolled(this.NavigatorState);
            }
        }

        /// <summary>
        /// Updates the selection.
        /// </summary>
        /// <param name="info">calendar items info</param>
        /// <param name="isSelect">defines whether the item is selected</param>
        private void UpdateSelection(CalendarItemInfo info, bool isSelect)
        {
            if (isSelect)
            {
                // Selecting a blacked-out item throws only in Month display mode with Single or
                // Multiple selection; in other modes the item is selected.
                if (info.IsBlackout && this.NavigatorState?.Calendar != null)
                {
                    var calendar = this.NavigatorState.Calendar;
                    if (calendar != null && calendar.DisplayMode == CalendarDisplayMode.Month)
                    {
                        switch (calendar.SelectionMode)
                        {
                            case CalendarSelectionMode.Single:
                                throw new ArgumentOutOfRangeException(blackoutDateExceptionMessage);
                            case CalendarSelectionMode.Multiple:
                                throw new ArgumentOutOfRangeException(blackoutDateExceptionForSelectedDates);
                        }
                    }
                }

                CalendarExtentions.Select(info);
            }
            else
            {
                CalendarExtentions.UnSelect(info);
            }
        }

        /// <summary>
        /// Toggles the out of scope.
        /// </summary>
        /// <param name="segment">segment</param>
        protected internal abstract void ToggleOutOfScope(ref int segment);

        /// <summary>
        /// Checks whether the date is valid and in selection.
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>True if the items is in valid state</returns>
        protected internal abstract bool IsBeyondMinMaxDate(CalendarItemInfo info);

        /// <summary>
        /// Returns whether the this view match with given selected dates
        /// </summary>
        /// <param name="dates">dates</param>
        /// <param name="info">info</param>
        /// <returns>True if the items is selected</returns>
        protected internal abstract bool Compare(CalendarItemInfo info, Syncfusion.UI.Xaml.Editors.DateTimeOffsetCollection dates);

        /// <summary>
        /// Gets header display text
        /// </summary>
        /// <returns>display text</returns>
        protected internal abstract string GetHeaderDisplayText();

        /// <summary>
        /// Compares two dates
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="date">date</param>
        /// <returns>true or false</returns>
        protected internal abstract bool Compare(CalendarItemInfo info, DateTimeOffset? date);

        /// <summary>
        /// Updates the range.
        /// </summary>
        protected internal abstract void UpdateRangeSelection();

        /// <summary>
        /// Calculates the date.
        /// </summary>
        /// <param name="origin">origin</param>
        /// <param name="position">position</param>
        /// <param name="count">count</param>
        protected internal abstract void CalculateDateAndPosition(ref DateTimeOffset origin, ref int position, int count);

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <returns>calendar item</returns>
        protected internal abstract CalendarItemsLayout GetView();

        /// <summary>
        /// Sets the display date.
        /// </summary>
        /// <param name="displayDate">display date</param>
        /// <param name="headerInfo">header info</param>
        protected internal abstract void SetDisplayDate(DateTimeOffset? displayDate, CalendarHeaderInfo headerInfo);

        /// <summary>
        /// Navigate to the parent view.
        /// </summary>
        /// <param name="header">header</param>
        protected internal abstract void NavigateToParentView(Control header);

        /// <summary>
        /// Get range selection state
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>range selection state</returns>
        protected internal abstract RangeSelectionState GetRangeSelectionState(CalendarItemInfo info);

        /// <summary>
        /// Updates the item display text.
        /// </summary>
        protected internal abstract void UpdateItemDisplayText();

        /// <summary>
        /// Fix origin for min max range
        /// </summary>
        protected abstract void FixOriginForMinMaxRange();

        /// <summary>
        /// Adds cell
        /// </summary>
        /// <param name="offset">offset</param>
        /// <param name="cellDelta">cellDelta</param>
        /// <param name="failedCount">failedCount</param>
        /// <param name="systemLimit">systemLimit</param>
        /// <returns>date as DateTimeOffset object</returns>
        protected abstract DateTimeOffset AddCell(DateTimeOffset offset, int cellDelta, out int failedCount, bool systemLimit = true);

        /// <summary>
        /// Gets the month difference.
        /// </summary>
        /// <param name="greater">greater date.</param>
        /// <param name="smaller">smaller date.</param>
        /// <returns>int value as Month</returns>
        private int GetMonthDiff(DateTimeOffset greater, DateTimeOffset smaller)
        {
            // Returns greater minus smaller in months under SysCalendar, negative when the first
            // date's year is earlier. Example: smaller Nov 2022, greater Mar 2024 gives 3 + 12
            // (2023) + (12 - 11) = 16.
            int add;
            bool isneg = false;
            if (this.GetYear(greater) == this.GetYear(smaller))
            {
                // Within one year this is the plain month difference and may be negative, which
                // AddMonths treats as not reachable.
                return this.GetMonth(greater) - this.GetMonth(smaller);
            }
            else
            {
                if (this.GetYear(greater) < this.GetYear(smaller))
                {
                    DateTimeOffset temp = greater;
                    greater = smaller;
                    smaller = temp;
                    isneg = true;
                }

                add = this.GetMonth(greater);
                var greatYear = this.GetYear(greater) - 1;
                var lesYear = this.GetYear(smaller);
                while (greatYear > lesYear)
                {
                    add += this.NavigatorState!.SysCalendar.GetMonthsInYear(greatYear);
                    greatYear--;
                }

                add += this.NavigatorState!.SysCalendar.GetMonthsInYear(lesYear) - this.GetMonth(smaller);
                return isneg ? -add : add;
            }
        }

        /// <summary>
        /// Gets focused orgin
        /// </summary>
        /// <returns>DateTimeOffset object</returns>
        private DateTimeOffset GetFocusedOrigin()
        {
            // Picks which of three consecutive periods (origin's, the next one and the one after)
            // fills the most visible cells, leading blanks excluded. That period becomes
            // FocusedOrigin.
            var count = this.GetView().RowCount * this.GetView().ColumnCount;
            count -= this.NavigatorState!.InitialBlankCount;
            var origin = this.NavigatorState.Origin;
            DateTimeOffset feb;
            DateTimeOffset mar;
            int minus = 0;
            int fmin = 0;
            int nmin = 0;
            switch (this.NavigatorState.Calendar!.DisplayMode)
            {
                case CalendarDisplayMode.Month:
                    // Month view: minus is the number of days left in origin's month after
                    // origin's day, feb the first day of the next month and mar one month later.
                    // fmin and nmin are their lengths.
                    minus = this.NavigatorState.SysCalendar.GetDaysInMonth(this.GetYear(origin), this.GetMonth(origin));
                    minus -= this.NavigatorState.SysCalendar.GetDayOfMonth(origin.Date);
                    feb = this.AddDays(origin, minus + 1, out _);
                    mar = this.AddMonths(feb, 1, out _);
                    fmin = this.NavigatorState.SysCalendar.GetDaysInMonth(this.GetYear(feb), this.GetMonth(feb));
                    nmin = this.NavigatorState.SysCalendar.GetDaysInMonth(this.GetYear(mar), this.GetMonth(mar));
                    break;
                case CalendarDisplayMode.Year:
                    feb = this.AddYears(origin, 1, out _);
                    mar = this.AddYears(feb, 1, out _);
                    minus = this.NavigatorState.SysCalendar.GetMonthsInYear(this.GetYear(origin));
                    minus -= this.GetMonth(origin);
                    fmin = this.NavigatorState.SysCalendar.GetMonthsInYear(this.GetYear(feb));
                    nmin = this.NavigatorState.SysCalendar.GetMonthsInYear(this.GetYear(mar));
                    break;
                case CalendarDisplayMode.Decade:
                    var year = this.GetYear(origin);
                    var tempYear = (year / 10) * 10;
                    // Decade view: origin is rewound to the start of its decade, and minus is the
                    // number of years from origin's year to the decade end. Example: 2013 gives
                    // minus 7, origin 2010, feb 2020, mar 2030.
                    minus = tempYear + 10 - year;
                    origin = this.AddYears(origin, minus - 10, out _);
                    feb = this.AddYears(origin, 10, out _);
                    mar = this.AddYears(feb, 10, out _);
                    fmin = 10;
                    nmin = 10;
                    break;
                case CalendarDisplayMode.Century:
                    var year1 = this.GetYear(origin);
                    var tempYear1 = (year1 / 100) * 100;
                    minus = tempYear1 + 100 - year1;
                    origin = this.AddYears(origin, minus - 100, out _);
                    feb = this.AddYears(origin, 100, out _);
                    mar = this.AddYears(feb, 100, out _);
                    // Century view works like the decade case but in 100-year steps; minus is then
                    // turned into decade cells. Example: 2013 gives 87, then 8.
                    minus /= 10;
                    fmin = 10;
                    nmin = 10;
                    break;
                default:
                    feb = new DateTimeOffset();
                    mar = new DateTimeOffset();
                    break;
            }

            // Example with 42 cells, no blanks and origin on the 25th of a 31-day month: minus 6,
            // fmin 28, nmin 31. 6 < 42 and 34 < 42, but 65 >= 42, and 28 > 42 - 28 - 6 = 8, so feb
            // is returned.
            if (!(minus < count))
            {
                return origin;
            }
            else if (!(minus + fmin < count))
            {
                if (minus > count - minus)
                {
                    return origin;
                }
                else
                {
                    return feb;
                }
            }
            else if (!(minus + fmin + nmin < count))
            {
                if (fmin > count - fmin - minus)
                {
                    return feb;
                }
                else
                {
                    return mar;
                }
            }
            else
            {
                return mar;
            }
        }

        /// <summary>
        /// Sets the visibility of the navigattion buttons.
        /// </summary>
        private void SetNavigationButtonVisibility()
        {
            if (this.NavigatorState != null)
            {
                this.NavigatorState.PreviousScrollButtonEnabled = this.GetNavigationButtonVisibility(false);
                this.NavigatorState.NextScrollButtonEnabled = this.GetNavigationButtonVisibility(true);
            }
        }

        /// <summary>
        /// Gets the visibility of the navigattion buttons.
        /// </summary>
        /// <param name="next">bool value</param>
        /// <returns>Boolean value</returns>
        private bool GetNavigationButtonVisibility(bool next)
        {
            int failed;
            // Next is enabled when a full page forward succeeds, previous when a single cell back
            // succeeds. systemLimit false bounds both by the user MinDate and MaxDate.
            var count = next ? this.GetView().RowCount * this.GetView().ColumnCount : -1;
            this.AddCell(this.NavigatorState!.Origin, count, out failed, false);
            return failed == 0;
        }

        /// <summary>
        /// Try adding the year.
        /// </summary>
        /// <param name="offset">offset</param>
        /// <param name="delta">delta</param>
        /// <returns>bool value</returns>
        private bool TryAddYears(ref DateTimeOffset offset, int delta)
        {
            // The calendar rejects out-of-range results with an ArgumentException (or a subclass
            // such as ArgumentOutOfRangeException). offset is left unchanged in that case and
            // false lets the caller clamp to the limit.
            try
            {
                offset = (DateTimeOffset)this.NavigatorState!.SysCalendar.AddYears(offset.Date, delta).ToLocalDate();
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Try adding the month.
        /// </summary>
        /// <param name="offset">offset</param>
        /// <param name="delta">delta</param>
        /// <returns>bool value</returns>
        private bool TryAddMonths(ref DateTimeOffset offset, int delta)
        {
            try
            {
                offset = (DateTimeOffset)this.NavigatorState!.SysCalendar.AddMonths(offset.Date, delta).ToLocalDate();
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        #endregion

        #region Fields 

        /// <summary>
        /// Messages for the ArgumentOutOfRangeException thrown by ValidateBlackOutDate and
        /// UpdateSelection when a selection hits a blackout date.
        /// </summary>
        string blackoutDateExceptionForSelectedDates = "SelectedDates value is not valid";
        string blackoutDateExceptionMessage = "SelectedDate value is not valid";

        #endregion
    }
}
