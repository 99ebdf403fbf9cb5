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
}
