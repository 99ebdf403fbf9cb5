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
    /// Represents class that contains methods used to perform navigation in decade view.
    /// </summary>
    internal class DecadeViewNavigator 
        : NavigatorBase, IDisposable
    {
        #region Fields
        /// <summary>
        /// Represents variable that stores the decade view layout.
        /// </summary>
        CalendarItemsLayout decadeView;
        #endregion
        
        #region Properties
        /// <summary>
        /// Gets the collection of <see cref="CalendarItemInfo"/>
        /// </summary>
        internal ObservableCollection<CalendarItemInfo> Years { get; set; }
        #endregion
        
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DecadeViewNavigator"/> class.
        /// </summary>
        public DecadeViewNavigator()
        {
            // Years holds one entry per year cell. It is created here so the null checks elsewhere
            // fail only after Dispose.
            Years = new ObservableCollection<CalendarItemInfo>();
        }
        #endregion
        
        #region IDieoisable Members

        /// <summary>
        /// Disposes the current instance of the <see cref="DecadeViewNavigator"/> class.
        /// </summary>
        public void Dispose()
        {
            // Dispose clears and drops the cells, the shared state and the layout. Each step is
            // guarded, so a second call does nothing.
            if (Years != null)
            {
                Years.Clear();
                Years = null;
            }

            if (NavigatorState != null)
            {
                NavigatorState = null;
            }

            if (decadeView != null)
            {
                decadeView.Dispose();
                decadeView = null;
            }
            GC.SuppressFinalize(this);
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Binds the layout in both directions and switches it to decade mode. The layout must not
        /// be null.
        /// </summary>
        internal void SetView(CalendarItemsLayout decade)
        {
            decadeView = decade;
            decadeView.SetNavigator(this);
            decadeView.SetView(CalendarDisplayMode.Decade);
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
            // The state is told about a display date only when no year cell already has that date.
            if (Years != null && displayDate != null
                && !Years.Any(date => date.Date.IsEqualTo((DateTimeOffset)displayDate!.Value.Date)))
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
                    // Each cell is one year, so a step of N cells moves N years.
                    return this.AddYears(current, cellcount, out diff, false, false);
                case VirtualKey.PageUp:
                case VirtualKey.PageDown:
                    // A page moves by whole decades. For example, one page from 1987 gives 1997.
                    return this.AddYears(current, cellcount * 10, out diff, false, false);
                case VirtualKey.Home:
                case VirtualKey.End:
                    // Home goes to the first year of the decade and End to its last. For 1987,
                    // Home adds -7 (giving 1980) and End adds 2 (giving 1989).
                    position = NavigatorState!.SysCalendar.GetYear(current!.Date);
                    previousEnd = (position / 10) * 10;
                    position = key == VirtualKey.Home ? previousEnd - position : previousEnd + 9 - position;
                    return AddYears(current, position, out diff, false, false);
            }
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
            // The origin moves by count years. Position is the digit within the decade: origin
            // 1987 with count 3 gives 1990 and position 0.
            origin = this.AddYears(NavigatorState!.Origin, count, out int diff);
            position = NavigatorState.SysCalendar.GetYear(origin.Date) % 10;
        }

        /// <summary>
        /// Toggles the month out of scope.
        /// </summary>
        /// <param name="segment">The segment</param>
        protected internal override void ToggleOutOfScope(ref int segment)
        {
            //inorder to avoid the wrong updation of last century for initial last segment
            if (NavigatorState != null && NavigatorState!.SysCalendar.GetYear(NavigatorState.Origin.Date) % 10 != 0)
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
                // The header spans from the focused origin to the last year of its decade. For
                // 1980, the difference is 9, so the header reads "1980 - 1989".
                int year = NavigatorState!.SysCalendar.GetYear(NavigatorState.FocusedOrigin.Date);
                int initalDiff = ((year / 10) * 10 + 9);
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
            if (Years != null)
            {
                foreach (var year in this.Years)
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
            if (Years != null)
            {
                foreach (var year in Years)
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
            return decadeView != null ? decadeView : new CalendarItemsLayout();
        }

        /// <summary>
        /// Scrolls to next or previous.
        /// </summary>
        /// <param name="down">if set to <c>true</c> [down].</param>
        protected internal override void ScrollNext(bool down)
        {
            if (decadeView != null && NavigatorState != null)
            {
                int direction = down ? 1 : -1;
                // A grid of at least ten cells shows a whole decade, so scrolling jumps by 10
                // years. A smaller grid scrolls the origin by one grid of cells.
                if (decadeView.RowCount * decadeView.ColumnCount >= 10)
                {
                    this.ScrollToView(AddYears(NavigatorState.FocusedOrigin, 10 * direction, out int diff));
                }
                else
                {
                    this.ScrollToRow(AddYears(NavigatorState.Origin, decadeView.RowCount * decadeView.ColumnCount * direction, out int diff));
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
            int year = this.GetYear(offset) / 10 * 10;
            year = this.GetYear(offset) - year;
            if (NavigatorState != null)
            {
                NavigatorState.FocusedOrigin = this.AddYears(offset, -year, out int _);
                int index;
                // The row alignment here uses year - 1. For focused 1980 with 4 columns, 1979 % 4
                // = 3, so Origin becomes 1977.
                index = this.GetYear(NavigatorState.FocusedOrigin) - 1;

                if (decadeView != null)
                {
                    int modValue = index % decadeView.ColumnCount;
                    NavigatorState.Origin = this.AddYears(NavigatorState.FocusedOrigin, -modValue, out int _);
                    // Grids of two rows or fewer also go through UpdateOrigin with the column
                    // count.
                    if (decadeView.RowCount <= 2)
                    {
                        this.UpdateOrigin(date, decadeView.ColumnCount);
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
            // Matching compares years only, so any date within the same year matches the cell.
            if (date != null && date.Value.Year == info.Date.Year)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the year is lesser than mindate or greater than MaxDate.
        /// </summary>
        /// <param name="info">The year.</param>
        /// <returns>Returns true or false</returns>
        protected internal override bool IsBeyondMinMaxDate(CalendarItemInfo info)
        {
            DateTimeOffset minDate = this.GetMinDate(false);
            DateTimeOffset maxDate = this.GetMaxDate(false);
            // The bounds check uses whole years. A year that contains the min or max date stays
            // enabled.
            if (info.Date.Year < minDate.Year || info.Date.Year > maxDate.Year)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the date.
        /// </summary>
        /// <param name="info">cellinfo</param>
        /// <param name="dates">The dates.</param>
        /// <returns>Returns True or False</returns>
        protected internal override bool Compare(CalendarItemInfo info, DateTimeOffsetCollection dates)
        {
            // A null or empty collection never matches.
            if (dates != null && dates.Count > 0 && dates.Any(item => item.Date.Year == info.Date.Year))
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
            RangeSelectionState state = RangeSelectionState.None;

            var range = this.NavigatorState?.Calendar?.SelectedRange;
            if (range != null)
            {
                // Start and end are compared by year, so a single year can be both and becomes
                // StartAndEnd.
                if (range.StartDate != null && info.Date.Year == range.StartDate.GetValueOrDefault().Year)
                {
                    state = RangeSelectionState.Start;
                }

                if (range.EndDate != null && info.Date.Year == range.EndDate.GetValueOrDefault().Year)
                {
                    state = state == RangeSelectionState.None ? RangeSelectionState.End : RangeSelectionState.StartAndEnd;
                }
                else
                {
                    // InRange is tested only when the end year is not this cell's year.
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
            // The decade view opens the century view at the focused decade.
            NavigatorState?.NavigateTo(NavigatorState.FocusedOrigin, CalendarDisplayMode.Century, header);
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
            // One cell equals one year. With systemLimit, failedCount reports the years that could
            // not be added.
            offset = this.AddYears(offset, cellDelta, out  failedCount, false, systemLimit);
            return offset;
        }

        /// <summary>
        /// Fix the Origin For MinMax Range
        /// </summary>
        protected override void FixOriginForMinMaxRange()
        {
            if (decadeView != null && NavigatorState != null)
            {
                // Both blank counts are reset first, so a calculation that is skipped leaves no
                // stale values.
                NavigatorState.InitialBlankCount = 0;
                NavigatorState.LastBlankCount = 0;
                var year = this.GetYear(NavigatorState.Origin);
                // Leading blanks are (year - 1) modulo the column count, which matches the
                // alignment used in ScrollToView.
                var index = year - 1;
                NavigatorState.InitialBlankCount = index % decadeView.ColumnCount;
                // This counts the cells across RowCount + 1 rows, less the leading blanks, at one
                // year per cell.
                int visibleItemsCount = (decadeView.ColumnCount * (decadeView.RowCount + 1)) - NavigatorState.InitialBlankCount;
                this.AddYears(NavigatorState.Origin, visibleItemsCount, out int diff, true);
                // Years that could not be added beyond the calendar limit become trailing blank
                // cells.
                NavigatorState.LastBlankCount = diff;
            }
        }
        #endregion
    }
}
