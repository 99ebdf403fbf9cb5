using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Syncfusion.UI.Xaml.Editors;
using Windows.System;
namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Represents class that used to perform navigation operation in century view.
    /// </summary>
    internal class CenturyViewNavigator : NavigatorBase, IDisposable
    {
        #region Fields
        /// <summary>
        /// Represents variable that stores the century view layout.
        /// </summary>
        CalendarItemsLayout centuryView;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the collection of <see cref="CalendarYearRangeItemInfo"/>
        /// </summary>
        internal ObservableCollection<CalendarYearRangeItemInfo> Decades { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CenturyViewNavigator"/> class.
        /// </summary>
        public CenturyViewNavigator()
        {
            // Decades holds one entry per ten-year cell. It is created here so the null checks
            // elsewhere fail only after Dispose.
            Decades = new ObservableCollection<CalendarYearRangeItemInfo>();
        }
        #endregion

        #region IDieoisable Members

        /// <summary>
        /// Disposes the current instance of the <see cref="CenturyViewNavigator"/> class.
        /// </summary>
        public void Dispose()
        {
            // Dispose clears and drops the cells, the shared state and the layout. Each step is
            // guarded, so a second call does nothing.
            if (Decades != null)
            {
                Decades.Clear();
                Decades = null;
            }
            if (NavigatorState != null)
            {
                NavigatorState = null;
            }

            if (centuryView != null)
            {
                 // The layout is disposed only after this navigator has released its own
                 // references to it.
                 centuryView.Dispose();
                centuryView = null;
            }
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Binds the layout in both directions and switches it to century mode. The layout must not
        /// be null.
        /// </summary>
        internal void SetView(CalendarItemsLayout century)
        {
            centuryView = century;
            centuryView.SetNavigator(this);
            centuryView.SetView(CalendarDisplayMode.Century);
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Sets display date for view navigator.
        /// </summary>
        /// <param name="displayDate">The display date.</param>
        /// <param name="headerInfo">The header info</param>
        protected internal override void SetDisplayDate(DateTimeOffset? displayDate, CalendarHeaderInfo headerInfo)
        {
            // The state is told about a display date only when no decade cell already starts on
            // that date. This avoids redundant updates for a date already shown.
            if (
                Decades != null && 
                displayDate != null && 
                !Decades
                .Any(date => date.Date.IsEqualTo((DateTimeOffset)displayDate!.Value.Date)))
            {
                NavigatorState?.SetDisplayDate((DateTimeOffset)displayDate, headerInfo);
            }
        }

        /// <summary>
        /// Gets the date depends on the specified key.
        /// </summary>
        /// <param name="current">The current date which is used for navigation.</param>
        /// <param name="key">The virtual key which indicates the navigation type.</param>
        /// <returns>The <see cref="DateTimeOffset"/> value</returns>
        protected internal override DateTimeOffset? GetNavigationDate(DateTimeOffset current, VirtualKey key)
        {
            int cellcount = this.GetCellCount(key);
            int position, previousEnd, diff;
            switch (key)
            {
                case VirtualKey.Left:
                case VirtualKey.Up:
                case VirtualKey.Right:
                case VirtualKey.Down:
                    // Each cell in this view spans ten years, so a step of N cells moves N * 10
                    // years.
                    return this.AddYears(current, cellcount * 10, out diff, false, false);
                case VirtualKey.PageUp:
                case VirtualKey.PageDown:
                    // A page moves by whole centuries. For example, one page from 1987 gives 2087.
                    return this.AddYears(current, cellcount * 100, out diff, false, false);
                case VirtualKey.Home:
                case VirtualKey.End:
                    // Home goes to the first decade of the current century and End to its last
                    // decade. For 1987, Home adds -87 (giving 1900) and End adds 1900 + 90 - 1987
                    // = 3 (giving 1990).
                    position = NavigatorState!.SysCalendar.GetYear(current.Date);
                    previousEnd = (position / 100) * 100;
                    position = key == VirtualKey.Home ? previousEnd - position : previousEnd + 90 - position;
                    return AddYears(current, position, out diff, false, false);
            }
            // Keys that are not handled return null, which means no navigation.
            return null;
        }

        /// <summary>
        /// Calculate the Date and Position when all child control is loaded.
        /// </summary>
        /// <param name="origin">The origin</param>
        /// <param name="position">The position</param>
        /// <param name="count">The count</param>
        protected internal override void CalculateDateAndPosition(ref DateTimeOffset origin, ref int position, int count)
        {
            if (NavigatorState != null)
            {
                // The new origin is the origin year plus count decades, rounded down to a decade
                // boundary. Origin 1987 with count 3 gives 2017, which becomes 2010 (a shift of
                // +23). Position is then 2010 % 100 = 10.
                int year = NavigatorState!.SysCalendar.GetYear(NavigatorState.Origin.Date);
                var yearIndex = year + (count * 10);
                var previousTenYearIndex = (yearIndex / 10) * 10;
                previousTenYearIndex = previousTenYearIndex - year;
                origin = this.AddYears(NavigatorState.Origin, previousTenYearIndex, out var diff);
                position = NavigatorState.SysCalendar.GetYear(origin.Date) % 100;
            }
        }

        /// <summary>
        /// Toggles the month out of scope.
        /// </summary>
        /// <param name="segment">The segment</param>
        protected internal override void ToggleOutOfScope(ref int segment)
        {
            //inorder to avoid the wrong updation of last century for initial last segment
            if (NavigatorState != null && NavigatorState!.SysCalendar.GetYear(NavigatorState.Origin.Date) % 100 != 0)
            {
                segment = NavigatorState!.FocusedOrigin.IsEqualTo(NavigatorState.Origin) ? 1 : 0;
            }
        }

        /// <summary>
        /// The header text 
        /// </summary>
        /// <returns>The header Text</returns>
        protected internal override string GetHeaderDisplayText()
        {
            if (NavigatorState == null)
            {
                return string.Empty;
            }
            else
            {
                // The header spans from the focused origin to the last year of its century. For
                // focused 1900, the difference is 1999 - 1900 = 99, so the header reads "1900 -
                // 1999".
                int year = NavigatorState!.SysCalendar.GetYear(NavigatorState.FocusedOrigin.Date);
                int initalDiff = ((year / 100) * 100 + 99);
                initalDiff -= year;
                var last = this.AddYears(NavigatorState.FocusedOrigin, initalDiff, out var diff);
                var headerText = NavigatorState.GetLocalizedText(NavigatorState.FocusedOrigin, CalendarItemType.Year)
                + " - " + NavigatorState.GetLocalizedText(last, CalendarItemType.Year);
                return headerText;
            }
        }

        /// <summary>
        /// Updates the range selection.
        /// </summary>
        protected internal override void UpdateRangeSelection()
        {
            if (Decades != null)
            {
                foreach (var year in this.Decades)
                {
                    this.UpdateRangeSelection(year);
                }
            }
        }

        /// <summary>
        /// Updates the item display text.
        /// </summary>
        protected internal override void UpdateItemDisplayText()
        {
            if (Decades != null)
            {
                foreach (var year in Decades)
                {
                    this.UpdateItemDisplayText(year);
                }
            }
        }

        /// <summary>
        /// Gets the view of the navigator.
        /// </summary>
        /// <returns>view of the navigator</returns>
        protected internal override CalendarItemsLayout GetView()
        {
            // Returns a new empty layout when none is set, so callers never receive null.
            return centuryView != null ? centuryView : new CalendarItemsLayout();
        }

        /// <summary>
        /// Scrolls to next or previous.
        /// </summary>
        /// <param name="down">if set to <c>true</c> [down].</param>
        protected internal override void ScrollNext(bool down)
        {
            if (centuryView != null && NavigatorState != null)
            {
                int direction = down ? 1 : -1;
                // A grid of at least ten cells shows a whole century, so scrolling jumps the
                // focused origin by 100 years. A smaller grid scrolls the origin by RowCount *
                // ColumnCount years.
                if (centuryView.RowCount * centuryView.ColumnCount >= 10)
                {
                    this.ScrollToView(AddYears(NavigatorState.FocusedOrigin, 100 * direction, out int diff));
                }
                else
                {
                    this.ScrollToRow(AddYears(NavigatorState.Origin, centuryView.RowCount * centuryView.ColumnCount * direction, out int diff));
                }
            }
        }

        /// <summary>
        /// Scrolls to year.
        /// </summary>
        /// <param name="offset">The date.</param>
        protected internal override void ScrollToView(DateTimeOffset offset)
        {
            // The date is captured before the origins are changed, because UpdateOrigin needs the
            // requested date.
            DateTimeOffset date = offset;
            // These steps compute the years past the century start. For 1987, that is 1987 - 1900
            // = 87, so FocusedOrigin becomes 1900.
            int year = this.GetYear(offset) / 100 * 100;
            year = this.GetYear(offset) - year;
            if (NavigatorState != null)
            {
                NavigatorState.FocusedOrigin = this.AddYears(offset, -year, out int _);
                int index;
                index = this.GetYear(NavigatorState.FocusedOrigin) / 10;
                if (centuryView != null)
                {
                    // The origin is moved back to the first cell of its grid row. With year 1900,
                    // the index is 190. With 4 columns, 190 % 4 = 2, so Origin becomes 1900 - 20 =
                    // 1880.
                    int modValue = index % centuryView.ColumnCount;
                    NavigatorState.Origin = this.AddYears(NavigatorState.FocusedOrigin, -(modValue * 10), out int _);

                    // Grids of two rows or fewer also go through UpdateOrigin with the column
                    // count.
                    if (centuryView.RowCount <= 2)
                    {
                        this.UpdateOrigin(date, centuryView.ColumnCount);
                    }
                }

                // The base call runs last, so it sees the updated FocusedOrigin and Origin.
                base.ScrollToView(offset);
            }
        }

        /// <summary>
        /// Compares the date.
        /// </summary>
        /// <param name="info">The cell info.</param>
        /// <param name="date">The date.</param>
        /// <returns>Returns True or False</returns>
        protected internal override bool Compare(CalendarItemInfo info, DateTimeOffset? date)
        {
            CalendarYearRangeItemInfo? calendarYearRangeInfo = info as CalendarYearRangeItemInfo;
            // The match is inclusive on both ends and compares years only. Null dates and cells
            // that are not year ranges never match.
            if (date != null && calendarYearRangeInfo != null && date.Value.Year >= calendarYearRangeInfo.StartDate.Year && date.Value.Year <= calendarYearRangeInfo.EndDate.Year)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the year range is lesser than mindate or greater than MaxDate.
        /// </summary>
        /// <param name="info">The obj.</param>
        /// <returns>Returns true or false</returns>
        protected internal override bool IsBeyondMinMaxDate(CalendarItemInfo info)
        {
            DateTimeOffset minDate = this.GetMinDate(false);
            DateTimeOffset maxDate = this.GetMaxDate(false);

            if (info is CalendarYearRangeItemInfo calendarYearRangeInfo)
            {
                var startDate = calendarYearRangeInfo.StartDate;
                var endDate = calendarYearRangeInfo.EndDate;
                // A decade is out of bounds only when it lies entirely outside the min/max years.
                // A cell that partly overlaps stays enabled.
                if (startDate.Year > maxDate.Year || endDate.Year < minDate.Year)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares the date.
        /// </summary>
        /// <param name="info">The object</param>
        /// <param name="dates">The dates.</param>
        /// <returns>Returns True or False</returns>
        protected internal override bool Compare(CalendarItemInfo info, DateTimeOffsetCollection dates)
        {
            var yearRangeInfo = info as CalendarYearRangeItemInfo;
            // A cell matches when any date falls within its inclusive year range. A null or empty
            // collection never matches.
            if (dates != null && dates.Count > 0 && yearRangeInfo != null 
                    && dates.Any(item => item.Date.Year >= yearRangeInfo.StartDate.Year
                    && item.Date.Year <= yearRangeInfo.EndDate.Year))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the range selection for the specified cell.
        /// </summary>
        /// <param name="info">CalendarItemInfo value</param>
        /// <returns>Returns Range which is selected.</returns>
        protected internal override RangeSelectionState GetRangeSelectionState(CalendarItemInfo info)
        {
            var calendaryearRangeInfo = info as CalendarYearRangeItemInfo;
            RangeSelectionState state = RangeSelectionState.None;

            var range = this.NavigatorState?.Calendar?.SelectedRange;
            if (range != null)
            {
                // A start date within the cell's years marks it Start. If info is not a year
                // range, the lifted comparison is false.
                if (range.StartDate != null && range.StartDate.GetValueOrDefault().Year >= calendaryearRangeInfo?.StartDate.Year
                    && range.StartDate.GetValueOrDefault().Year <= calendaryearRangeInfo?.EndDate.Year)
                {
                    state = RangeSelectionState.Start;
                }

                if (range.EndDate != null && range.EndDate.GetValueOrDefault().Year >= calendaryearRangeInfo?.StartDate.Year
              && range.EndDate.GetValueOrDefault().Year <= calendaryearRangeInfo?.EndDate.Year)
                {
                    // An end date in the same cell either marks it End or combines with Start into
                    // StartAndEnd.
                    state = state == RangeSelectionState.None ? RangeSelectionState.End : RangeSelectionState.StartAndEnd;
                }
                else
                {
                    // InRange is tested only when the end date is not in this cell, so an existing
                    // Start state is kept unless the date falls inside the range.
                    state = info.Date.IsInRange(range) ? RangeSelectionState.InRange : state;
                }
            }

            return state;
        }

        /// <summary>
        /// Navigates to parent view.
        /// </summary>
        protected internal override void NavigateToParentView(Microsoft.UI.Xaml.Controls.Control header)
        {
            //no parent view
        }

        /// <summary>
        /// Adds the cell.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="cellDelta">The cell delta.</param>
        /// <param name="failedCount">Count of faield span.</param>
        /// <param name="systemLimit">Explor calendar minimum and maximum.</param>
        /// <returns>
        /// Returns the added date and time
        /// </returns>
        protected override DateTimeOffset AddCell(DateTimeOffset offset, int cellDelta, out int failedCount, bool systemLimit = true)
        {
            // A cell delta is scaled to years. With systemLimit, failedCount reports how many
            // years could not be added.
            offset = this.AddYears(offset, (cellDelta * 10), out  failedCount, false, systemLimit);
            return offset;
        }

        /// <summary>
        /// Fix the Origin For MinMax Range
        /// </summary>
        protected override void FixOriginForMinMaxRange()
        {
            if (centuryView != null && NavigatorState != null)
            {
                // Both blank counts are reset first, so a calculation that is skipped leaves no
                // stale values.
                NavigatorState.InitialBlankCount = 0;
                NavigatorState.LastBlankCount = 0;
                var year = this.GetYear(NavigatorState.Origin);
                // Leading blanks equal the origin's decade index modulo the column count. Origin
                // 1880 gives index 188, and with 4 columns that is 0 blank cells.
                var index = year / 10;
                NavigatorState.InitialBlankCount = index % centuryView.ColumnCount;
                // This counts the cells across one more row than RowCount, less the leading
                // blanks. For 4 columns, 3 rows and no blanks, that is 16 cells, or 160 years.
                int visibleItemsCount = (centuryView.ColumnCount * (centuryView.RowCount + 1)) - NavigatorState.InitialBlankCount;
                this.AddYears(NavigatorState.Origin, visibleItemsCount * 10, out var diff, true);
                // Years that could not be added beyond the calendar limit become trailing blank
                // cells, at ten years per cell.
                NavigatorState.LastBlankCount = diff / 10;
            }
        }
        #endregion
    }
}
