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
        private CalendarItemsLayout monthView;

        internal ObservableCollection<CalendarItemInfo> Dates { get; set; }
        
        public MonthViewNavigator()
        {
            Dates = new ObservableCollection<CalendarItemInfo>();
        }

        public void Dispose()
        {
            if (Dates != null)
            {
                Dates.Clear();
                Dates = null;
            }

            // Only the reference is dropped. The state object itself is not disposed here.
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

        internal void SetView(CalendarItemsLayout month)
        {
            this.monthView = month;
            this.monthView.SetNavigator(this);
            this.monthView.SetView(CalendarDisplayMode.Month);
        }

        protected internal override void SetDisplayDate(DateTimeOffset? displayDate, CalendarHeaderInfo headerInfo)
        {
            // The display date is passed on only when it is not already among the generated dates.
            // This avoids scrolling when the date is already on screen.
            if (this.Dates != null && displayDate.HasValue && !this.Dates.Any(date => CalendarExtentions.IsEqualTo(date.Date, displayDate.Value)))
            {
                this.NavigatorState?.SetDisplayDate(displayDate.Value, headerInfo);
            }
        }

        protected internal override DateTimeOffset? GetNavigationDate(DateTimeOffset current, VirtualKey key)
        {
            if (this.NavigatorState?.ActiveNavigator == null)
            {
                return null;
            }

            int count = this.GetCellCount(key);
            switch (key)
            {
                case VirtualKey.Left:
                case VirtualKey.Up:
                case VirtualKey.Right:
                case VirtualKey.Down:
                    // If the target cell is a blackout day, the search keeps stepping by single
                    // days in the key's direction until it finds a day that is not blacked out.
                    // The step is one day even for Up and Down.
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
                    // Home moves to day 1 and End moves to the last day of the month. For example,
                    // on the 10th of a 30-day month, Home gives -9 and End gives +20.
                    count = key == VirtualKey.Home ? (1 - day) : (this.NavigatorState.SysCalendar.GetDaysInMonth(year, month) - day);
                    return this.AddDays(current, count, out _, false, false);
            }
            return null;
        }

        protected internal override void CalculateDateAndPosition(ref DateTimeOffset origin, ref int position, int count)
        {
            if (this.NavigatorState?.Origin != null)
            {
                origin = this.AddDays(this.NavigatorState.Origin, count, out _, false, true);
                // The position is zero-based, so day 1 maps to 0.
                position = this.NavigatorState.SysCalendar.GetDayOfMonth(origin.Date) - 1;
            }
        }

        protected internal override void ToggleOutOfScope(ref int segment)
        {
            // The segment changes only when the origin is not the 1st, that is when the grid
            // starts with days from the previous month. It is 1 when the focused origin equals the
            // origin.
            if (this.NavigatorState != null && this.NavigatorState.SysCalendar.GetDayOfMonth(this.NavigatorState.Origin.Date) > 1)
            {
                segment = CalendarExtentions.IsEqualTo(this.NavigatorState.FocusedOrigin, this.NavigatorState.Origin) ? 1 : 0;
            }
        }

        protected internal override string GetHeaderDisplayText()
        {
            if (this.NavigatorState?.Calendar != null)
            {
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
            // With no view assigned, a new layout is returned on every call and none of them is
            // stored.
            return this.monthView != null ? this.monthView : new CalendarItemsLayout();
        }
        protected internal override void ScrollNext(bool down)
        {
            if (this.monthView != null && this.NavigatorState != null)
            {
                var scrollValue = down ? 1 : -1;
                int failedCount;

                // Six or more rows hold a whole month, so the view scrolls by one month.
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
                    // Fewer rows scroll by exactly one screen of cells.
                    this.ScrollToRow(this.AddDays(this.NavigatorState.Origin, (this.monthView.RowCount * this.monthView.ColumnCount) * scrollValue, out failedCount, false, true));
                }
            }
        }

        protected internal override void ScrollToView(DateTimeOffset offset)
        {
            var temp = offset;
            if (this.NavigatorState != null)
            {
                // Moves back to the first day of the month. For example, the 17th gives 16, and
                // adding minus 16 days lands on the 1st.
                var firstOrigin = this.NavigatorState.SysCalendar.GetDayOfMonth(offset.Date) - 1;
                this.NavigatorState.FocusedOrigin = offset = this.AddDays(offset, -firstOrigin, out var _, false, true);

                // The weekday offset of the month's first day from the configured first day of the
                // week. A negative result wraps by the column count, so the origin always falls on
                // or before the 1st.
                var focusedOriginDiff = (int)offset.DayOfWeek - (int)this.NavigatorState.GetFirstDayOfWeek();
                if (focusedOriginDiff < 0 && this.monthView != null)
                {
                    focusedOriginDiff += this.monthView.ColumnCount;
                }

                this.NavigatorState.Origin = this.AddDays(this.NavigatorState.FocusedOrigin, -focusedOriginDiff, out _, false, true);
                // With five or fewer rows a whole month may not fit. UpdateOrigin then moves the
                // origin using the date before it was changed, kept in temp.
                if (this.monthView != null && this.monthView.RowCount <= 5)
                {
                    this.UpdateOrigin(temp, this.monthView.ColumnCount);
                }

                base.ScrollToView(offset);
            }
        }

        protected internal override bool Compare(CalendarItemInfo info, DateTimeOffset? date)
        {
            if (date.HasValue && CalendarExtentions.IsEqualTo(date.Value, info.Date))
            {
                return true;
            }
            return false;
        }

        protected internal override bool IsBeyondMinMaxDate(CalendarItemInfo info)
        {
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
            if (dates != null && dates.Count > 0 && dates.Any(date => CalendarExtentions.IsEqualTo(date, info.Date)))
            {
                return true;
            }
            return false;
        }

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
                    // If the same date is both start and end, the two flags are combined. The
                    // in-range check is skipped for an end date, so an end date is never marked
                    // InRange.
                    rangeSelectionState = rangeSelectionState == RangeSelectionState.None ? RangeSelectionState.End : (RangeSelectionState.Start | RangeSelectionState.End);
                }
                else
                {
                    // The check here excludes the endpoints, so start and end keep their own
                    // states.
                    rangeSelectionState = CalendarExtentions.IsInRange(info.Date, dateTimeOffsetRange, false) ? RangeSelectionState.InRange : rangeSelectionState;
                }
            }
            return rangeSelectionState;
        }

        protected internal override void NavigateToParentView(Control header)
        {
            this.NavigatorState?.NavigateTo(this.NavigatorState.FocusedOrigin, CalendarDisplayMode.Year, header);
        }

        protected override DateTimeOffset AddCell(DateTimeOffset offset, int cellDelta, out int failedCount, bool systemLimit = true)
        {
            offset = this.AddDays(offset, cellDelta, out failedCount, false, systemLimit);
            return offset;
        }

        protected override void FixOriginForMinMaxRange()
        {
            if (this.NavigatorState != null)
            {
                // Both counts reset first, so a view without a layout leaves no stale blanks from
                // an earlier range.
                this.NavigatorState.InitialBlankCount = 0;
                this.NavigatorState.LastBlankCount = 0;
            }

            if (this.monthView != null && this.NavigatorState != null)
            {
                var firstDayOfWeek = this.NavigatorState.GetFirstDayOfWeek();
                if (this.NavigatorState.Origin.DayOfWeek != firstDayOfWeek)
                {
                    // The leading blank count is the distance in weekdays from the first day of
                    // the week to the origin. A negative result wraps by the column count. For
                    // example, origin Monday (1) and first day Saturday (6) give 1 - 6 + 7 = 2
                    // blanks.
                    this.NavigatorState.InitialBlankCount = (int)this.NavigatorState.Origin.DayOfWeek - (int)firstDayOfWeek;
                    if (this.NavigatorState.InitialBlankCount < 0)
                    {
                        this.NavigatorState.InitialBlankCount += this.monthView.ColumnCount;
                    }
                }

                // This adds one row beyond the visible rows, less the leading blanks, so the
                // trailing blank count also covers the row about to scroll in.
                var cellCount = (this.monthView.ColumnCount * (this.monthView.RowCount + 1)) - this.NavigatorState.InitialBlankCount;
                // The result is discarded. Only the out count matters, which is the number of days
                // the add could not reach.
                this.AddDays(this.NavigatorState.Origin, cellCount, out var count, true, true);
                this.NavigatorState.LastBlankCount = count;
            }
        }

        private DateTimeOffset? GetKeyBoardFocusedDate(DateTimeOffset date, VirtualKey key)
        {
            switch (key)
            {
                // Up and Down step by one day, like Right and Left, and recursion continues until
                // a day that is not blacked out is reached. Every consecutive blackout day adds
                // one level of recursion.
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

    internal class YearViewNavigator : NavigatorBase, IDisposable
    {
        private CalendarItemsLayout yearView;

        internal ObservableCollection<CalendarItemInfo> Months { get; set; }
        public YearViewNavigator()
        {
            Months = new ObservableCollection<CalendarItemInfo>();
        }


        public void Dispose()
        {
            if (Months != null)
            {
                Months.Clear();
                Months = null;
            }

            if (this.NavigatorState != null)
            {
                this.NavigatorState = null;
            }

            if (yearView != null)
            {
                yearView.Dispose();
                yearView = null;
            }
            GC.SuppressFinalize(this);
        }

        internal void SetView(CalendarItemsLayout year)
        {
            this.yearView = year;
            this.yearView.SetNavigator(this);
            this.yearView.SetView(CalendarDisplayMode.Year);
        }

        protected internal override void SetDisplayDate(DateTimeOffset? displayDate, CalendarHeaderInfo headerInfo)
        {
            if (this.Months != null && displayDate.HasValue
                && !this.Months.Any(date => CalendarExtentions.IsEqualTo(date.Date, displayDate.Value.Date)))
            {
                this.NavigatorState?.SetDisplayDate(displayDate.Value, headerInfo);
            }
        }

        protected internal override DateTimeOffset? GetNavigationDate(DateTimeOffset current, VirtualKey key)
        {
            int count = this.GetCellCount(key);
            int count1;

            switch (key)
            {
                case VirtualKey.Left:
                case VirtualKey.Up:
                case VirtualKey.Right:
                case VirtualKey.Down:
                    return this.AddMonths(current, count, out count1, false, false);
                case VirtualKey.PageUp:
                case VirtualKey.PageDown:
                    return this.AddYears(current, count, out count1, false, false);
                case VirtualKey.Home:
                case VirtualKey.End:
                    if (this.NavigatorState == null)
                    {
                        return null;
                    }

                    int month = this.NavigatorState.SysCalendar.GetMonth(current.Date);
                    // Home moves to January and End moves to December. For example, from May, Home
                    // gives -4 and End gives +7.
                    count = key == VirtualKey.Home ? (1 - month) : (12 - month);
                    return this.AddMonths(current, count, out _, false, false);
            }
            return null;
        }

        protected internal override void CalculateDateAndPosition(ref DateTimeOffset origin, ref int position, int count)
        {
            if (this.NavigatorState?.Origin != null)
            {
                origin = this.AddMonths(this.NavigatorState.Origin, count, out _, false, true);
                position = this.NavigatorState.SysCalendar.GetMonth(origin.Date) - 1;
            }
        }

        protected internal override void ToggleOutOfScope(ref int segment)
        {
            // Compares the month with the null-propagating result. A null NavigatorState makes the
            // comparison false, so nothing changes.
            if (this.NavigatorState?.SysCalendar.GetMonth(this.NavigatorState.Origin.Date) > 1)
            {
                segment = CalendarExtentions.IsEqualTo(this.NavigatorState.FocusedOrigin, this.NavigatorState.Origin) ? 1 : 0;
            }
        }

        protected internal override string GetHeaderDisplayText()
        {
            if (this.NavigatorState != null)
            {
                return this.NavigatorState.GetLocalizedText(this.NavigatorState.FocusedOrigin, CalendarItemType.Year, null);
            }
            return null;
        }

        protected internal override void UpdateRangeSelection()
        {
            if (this.Months != null)
            {
                foreach (CalendarItemInfo month in this.Months)
                {
                    this.UpdateRangeSelection(month);
                }
            }
        }

        protected internal override void UpdateItemDisplayText()
        {
            if (this.Months != null)
            {
                foreach (CalendarItemInfo month in this.Months)
                {
                    this.UpdateItemDisplayText(month);
                }
            }
        }

        protected internal override CalendarItemsLayout GetView()
        {
            return this.yearView != null ? this.yearView : new CalendarItemsLayout();
        }

        protected internal override void ScrollNext(bool down)
        {
            if (this.yearView != null && this.NavigatorState != null)
            {
                var scrollValue = down ? 1 : -1;
                int failedCount;
                // When one screen holds fewer than twelve months, scrolling moves one screen of
                // cells. Otherwise it moves one whole year.
                if (this.yearView.RowCount * this.yearView.ColumnCount < 12)
                {
                    this.ScrollToRow(this.AddMonths(this.NavigatorState.Origin, this.yearView.RowCount * this.yearView.ColumnCount * scrollValue, out failedCount, false, true));
                }
                else
                {
                    this.ScrollToView(this.AddYears(this.NavigatorState.FocusedOrigin, scrollValue, out failedCount, false, true));
                }
            }
        }

        protected internal override void ScrollToView(DateTimeOffset offset)
        {
            var temp = offset;
            // Moves back to January 1 of the same year through the day of the year.
            var firstOrigin = this.NavigatorState.SysCalendar.GetDayOfYear(offset.Date) - 1;
            this.NavigatorState.FocusedOrigin = this.AddDays(offset, -firstOrigin, out _, false, true);

            // Packs the focused origin into an absolute month index, year * 12 plus month minus
            // one. For example, March 2024 gives 2024 * 12 + 2 = 24290.
            var diff = this.GetYear(this.NavigatorState.FocusedOrigin) * 12 + this.GetMonth(this.NavigatorState.FocusedOrigin) - 1;

            if (this.yearView != null)
            {
                // The remainder against the column count gives the column the focused month falls
                // in. Moving back that many months puts the origin at the start of its row, so
                // rows line up across years. With 4 columns, 24290 % 4 = 2, so the origin moves
                // back two months to January.
                var focusedOriginDiff = diff % this.yearView.ColumnCount;
                this.NavigatorState.Origin = this.AddMonths(this.NavigatorState.FocusedOrigin, -focusedOriginDiff, out _, false, true);
                // Layouts with two or fewer rows cannot show a whole year, so UpdateOrigin adjusts
                // the origin using the date before it was changed.
                if (this.yearView.RowCount <= 2)
                {
                    this.UpdateOrigin(temp, this.yearView.ColumnCount);
                }
            }

            base.ScrollToView(offset);
        }

        protected internal override bool Compare(CalendarItemInfo info, DateTimeOffset? date)
        {
            // In the year view, matching ignores the day and uses only the month and the year.
            if (date != null && date.Value.Month == info.Date.Month && date.Value.Year == info.Date.Year)
            {
                return true;
            }
            return false;
        }

        protected internal override bool IsBeyondMinMaxDate(CalendarItemInfo info)
        {
            var mindate = this.GetMinDate(false);
            var maxdate = this.GetMaxDate(false);

            // The item is in range only when its year and month lie between the min and max year
            // and month. Days are ignored, so a partly allowed month stays enabled.
            if (((info.Date.Year != mindate.Year || info.Date.Month >= mindate.Month) && info.Date.Year >= mindate.Year)
                && ((info.Date.Year != maxdate.Year || info.Date.Month <= maxdate.Month) && info.Date.Year <= maxdate.Year))
            {
                return false;
            }

            return true;
        }

        protected internal override bool Compare(CalendarItemInfo info, DateTimeOffsetCollection dates)
        {
            if (dates != null && dates.Count > 0 && dates.Any(item => item.Date.Month == info.Date.Month && item.Date.Year == info.Date.Year))
            {
                return true;
            }
            return false;
        }

        protected internal override RangeSelectionState GetRangeSelectionState(CalendarItemInfo info)
        {
            var rangeSelectionState = RangeSelectionState.None;
            var dateTimeOffsetRange = this.NavigatorState?.Calendar?.SelectedRange;
            if (dateTimeOffsetRange != null)
            {
                // Range endpoints match on month and year, so any day inside the endpoint month
                // marks it as Start or End.
                if (dateTimeOffsetRange.StartDate.HasValue && info.Date.Month == dateTimeOffsetRange.StartDate.Value.Month && info.Date.Year == dateTimeOffsetRange.StartDate.Value.Year)
                {
                    rangeSelectionState = RangeSelectionState.Start;
                }

                if (dateTimeOffsetRange.EndDate.HasValue && info.Date.Month == dateTimeOffsetRange.EndDate.Value.Month &&
                    info.Date.Year == dateTimeOffsetRange.EndDate.Value.Year)
                {
                    rangeSelectionState = rangeSelectionState == RangeSelectionState.None
                        ? RangeSelectionState.End
                        : (RangeSelectionState.Start | RangeSelectionState.End);
                }
                else
                {
                    rangeSelectionState = CalendarExtentions.IsInRange(info.Date, dateTimeOffsetRange, false)
                        ? RangeSelectionState.InRange
                        : rangeSelectionState;
                }
            }
            return rangeSelectionState;
        }

        protected internal override void NavigateToParentView(Control header)
        {
            this.NavigatorState?.NavigateTo(this.NavigatorState.FocusedOrigin, CalendarDisplayMode.Decade, header);
        }

        protected override DateTimeOffset AddCell(DateTimeOffset offset, int cellDelta, out int failedCount, bool systemLimit = true)
        {
            offset = this.AddMonths(offset, cellDelta, out failedCount, false, systemLimit);
            return offset;
        }

        protected override void FixOriginForMinMaxRange()
        {
            if (this.yearView != null && this.NavigatorState != null)
            {
                this.NavigatorState.InitialBlankCount = 0;
                this.NavigatorState.LastBlankCount = 0;
                // This is the same absolute month index that ScrollToView uses. Keeping the two
                // formulas identical keeps the blank count in step with the row alignment of the
                // origin.
                var diff = this.GetYear(this.NavigatorState.Origin) * 12 + this.GetMonth(this.NavigatorState.Origin) - 1;
                // The blank cells before the first month equal the origin's column. For example,
                // with 4 columns and an index of 24290, two leading cells stay blank.
                this.NavigatorState.InitialBlankCount = diff % this.yearView.ColumnCount;
                // This counts one row beyond the visible rows, minus the leading blanks. The extra
                // row lets the trailing blank count cover the row that scrolls in next.
                var cellCount = (this.yearView.ColumnCount * (this.yearView.RowCount + 1)) - this.NavigatorState.InitialBlankCount;
                // Only the failed count is kept. It is the number of months that could not be
                // added within the min/max range, and it becomes the count of trailing blank
                // cells.
                this.AddMonths(this.NavigatorState.Origin, cellCount, out var count, true, true);
                this.NavigatorState.LastBlankCount = count;
            }
        }
    }

    public class CalendarHeaderInfo : NotificationObject
    {
        private ICommand previous;

        private ICommand next;

        private ICommand parent;

        private DateTimeOffset date = new DateTimeOffset(1601, 1, 1, 6, 0, 0, TimeSpan.Zero);

        private string displayText;

        public CalendarHeaderInfo()
        {
            this.displayText = string.Empty;
        }
        
        public DateTimeOffset Date
        {
            get
            {
                return this.date;
            }

            internal set
            {
                if (value != this.date)
                {
                    this.date = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }

        public ICommand NavigateToParentView
        {
            get
            {
                return this.parent;
            }

            internal set
            {
                if (value != this.parent)
                {
                    this.parent = value;
                    this.RaisePropertyChanged("NavigateToParentView");
                }
            }
        }

        public ICommand ScrollPrevious
        {
            get
            {
                return this.previous;
            }

            internal set
            {
                if (value != this.previous)
                {
                    this.previous = value;
                    this.RaisePropertyChanged("ScrollPrevious");
                }
            }
        }

        public ICommand ScrollNext
        {
            get
            {
                return this.next;
            }

            internal set
            {
                if (value != this.next)
                {
                    this.next = value;
                    this.RaisePropertyChanged("ScrollNext");
                }
            }
        }

        public string DisplayText
        {
            get
            {
                return this.displayText;
            }

            internal set
            {
                if (value != this.displayText)
                {
                    this.displayText = value;
                    this.RaisePropertyChanged("DisplayText");
                }
            }
        }
    }

    public class CalendarItemInfo : NotificationObject
    {
        private DateTimeOffset date = new DateTimeOffset(1601, 1, 1, 6, 0, 0, TimeSpan.Zero);
        private CalendarItemType itemType;
        private CalendarDateInfo dateInfo;
        private string displayText;
        private SelectionHighlightMode selectedHighlightMode;
        private SelectionShape selectionShape;
        private OutOfScopeVisibility outOfScopeVisibility;
        private RangeSelectionState rangeSelectionState;
        private bool isBlackout;

        public CalendarItemInfo()
        {
            this.displayText = string.Empty;
            this.selectedHighlightMode = SelectionHighlightMode.Outline;
            this.selectionShape = SelectionShape.Rectangle;
            this.outOfScopeVisibility = OutOfScopeVisibility.Enabled;
            this.rangeSelectionState = RangeSelectionState.None;
        }

        public DateTimeOffset Date
        {
            get
            {
                return this.date;
            }

            internal set
            {
                // DateChanged runs before PropertyChanged, so the Today flag is already correct
                // when listeners read it.
                if (date != value)
                {
                    date = value;
                    this.DateChanged();
                    this.RaisePropertyChanged("Date");
                }
            }
        }

        public CalendarItemType ItemType
        {
            get
            {
                return this.itemType;
            }

            internal set
            {
                if (value != this.itemType)
                {
                    this.itemType = value;
                    this.RaisePropertyChanged("ItemType");
                }
            }
        }

        public CalendarDateInfo DateInfo
        {
            get
            {
                return this.dateInfo;
            }

            internal set
            {
                if (value != this.dateInfo)
                {
                    this.dateInfo = value;
                    this.RaisePropertyChanged("DateInfo");
                }
            }
        }

        public bool IsBlackout
        {
            get
            {
                return this.isBlackout;
            }

            set
            {
                if (value != this.isBlackout)
                {
                    this.isBlackout = value;
                    this.RaisePropertyChanged("IsBlackout");
                    // Notification comes before the blackout flag is synced into DateInfo.
                    // Listeners on IsBlackout may still see the old DateInfo.
                    this.UpdateBlackout();
                }
            }
        }

        public string DisplayText
        {
            get
            {
                return this.displayText;
            }

            set
            {
                if (value != this.displayText)
                {
                    this.displayText = value;
                    this.RaisePropertyChanged("DisplayText");
                }
            }
        }

        internal SelectionHighlightMode SelectionHighlightMode
        {
            get
            {
                return this.selectedHighlightMode;
            }

            set
            {
                if (value != this.selectedHighlightMode)
                {
                    this.selectedHighlightMode = value;
                    this.RaisePropertyChanged("SelectionHighlightMode");
                }
            }
        }

        internal SelectionShape SelectionShape
        {
            get
            {
                return this.selectionShape;
            }

            set
            {
                if (value != this.selectionShape)
                {
                    this.selectionShape = value;
                    this.RaisePropertyChanged("SelectionShape");
                }
            }
        }

        internal OutOfScopeVisibility OutOfScopeVisibility
        {
            get
            {
                return this.outOfScopeVisibility;
            }

            set
            {
                if (value != this.outOfScopeVisibility)
                {
                    this.outOfScopeVisibility = value;
                    this.RaisePropertyChanged("OutOfScopeVisibility");
                }
            }
        }

        internal RangeSelectionState RangeSelectionState
        {
            get
            {
                return this.rangeSelectionState;
            }

            set
            {
                // Unlike the other setters, this one raises no change notification.
                if (value != this.rangeSelectionState)
                {
                    this.rangeSelectionState = value;
                }
            }
        }

        private void UpdateBlackout()
        {
            if (this.IsBlackout)
            {
                CalendarExtentions.Add(this, CalendarDateInfo.Blackout);
            }
            else
            {
                CalendarExtentions.Remove(this, CalendarDateInfo.Blackout);
            }
        }

        /// <summary>
        /// Sets or clears the Today flag using the local current date, with the item type setting
        /// the comparison's detail. A change of item type after the date is set does not recompute
        /// the flag.
        /// </summary>
        private void DateChanged()
        {
            switch (this.ItemType)
            {
                case CalendarItemType.Day:
                    if (this.Date.Date == DateTime.Now.Date)
                    {
                        this.DateInfo |= CalendarDateInfo.Today;
                    }
                    else
                    {
                        this.DateInfo &= ~CalendarDateInfo.Today;
                    }

                    break;
                case CalendarItemType.Month:
                    if (this.Date.Date.Year == DateTime.Now.Date.Year && this.Date.Date.Month == DateTime.Now.Date.Month)
                    {
                        this.DateInfo |= CalendarDateInfo.Today;
                    }
                    else
                    {
                        this.DateInfo &= ~CalendarDateInfo.Today;
                    }

                    break;
                case CalendarItemType.Year:
                    if (this.Date.Date.Year == DateTime.Now.Date.Year)
                    {
                        this.DateInfo |= CalendarDateInfo.Today;
                    }
                    else
                    {
                        this.DateInfo &= ~CalendarDateInfo.Today;
                    }

                    break;
                case CalendarItemType.Decade:
                    // The decade matches when its year equals the current year rounded down to a
                    // multiple of ten. For example, 2027 gives 2020.
                    if (this.Date.Date.Year == (DateTime.Now.Date.Year / 10) * 10)
                    {
                        this.DateInfo |= CalendarDateInfo.Today;
                    }
                    else
                    {
                        this.DateInfo &= ~CalendarDateInfo.Today;
                    }

                    break;
            }
        }
    }

    public class CalendarItemPreparedEventArgs : EventArgs
    {
        internal CalendarItemPreparedEventArgs(CalendarItem element, CalendarItemInfo info)
        {
            this.Element = element;
            this.ItemInfo = info;
        }
        public CalendarItem Element { get; }

        public CalendarItemInfo ItemInfo { get; }
    }

    public class CalendarYearRangeItemInfo : CalendarItemInfo
    {
        private DateTimeOffset startDate;
        private DateTimeOffset endDate;

        public DateTimeOffset StartDate
        {
            get
            {
                return this.startDate;
            }

            set
            {
                if (value != this.startDate)
                {
                    this.startDate = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }

        public DateTimeOffset EndDate
        {
            get
            {
                return this.endDate;
            }

            set
            {
                if (value != this.endDate)
                {
                    this.endDate = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
    }

    public class SelectedDateChangedEventArgs : EventArgs
    {
        internal SelectedDateChangedEventArgs(DateTimeOffset? oldValue, DateTimeOffset? newValue)
        {
            this.OldDate = oldValue;
            this.NewDate = newValue;
        }
        public DateTimeOffset? NewDate { get; }

        public DateTimeOffset? OldDate { get; }
    }
}
