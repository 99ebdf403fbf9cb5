/*
 * Lays out calendar cells in a grid of RowCount rows and ColumnCount columns, with one extra
 * column for week numbers when the month view shows them. Before layout runs, the owner must call
 * SetNavigator and SetView, because every size and blank count is read from the navigator's shared
 * NavigatorState. MeasureOverride sizes the cells, applies selection shape and pending focus, and,
 * in month view, stores the total size in NavigatorState.MinSize. The year, decade and century
 * views reuse that stored size, so every view occupies the same area. ArrangeOverride then places
 * each child at a row and column worked out from its running position.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Linq;
using Windows.Foundation;
namespace Syncfusion.UI.Xaml.Calendar
{
    public class CalendarItemsLayout : NonVirtualizingLayout
    {
        /// <summary>
        /// Supplies the shared NavigatorState; while it is null, MeasureOverride returns a zero
        /// size.
        /// </summary>
        NavigatorBase navigator;

        /// <summary>
        /// The display mode this layout serves; ArrangeOverride only places children while it
        /// matches the calendar's current DisplayMode.
        /// </summary>
        CalendarDisplayMode view;

        /// <summary>
        /// Size last returned from MeasureOverride.
        /// </summary>
        Size desiredSize;

        /// <summary>
        /// Final size from the last full arrange, returned unchanged when this view is not the one
        /// on display.
        /// </summary>
        Size actualSize;

        /// <summary>
        /// Row count seen by the previous measure, used to keep month rows the same height when
        /// RowCount changes.
        /// </summary>
        int rowcount;

        /// <summary>
        /// Returns or sets the number of rows
        /// </summary>
        public int RowCount
        {
            get
            {
                return (int)GetValue(RowCountProperty);
            }
            set
            {
                SetValue(RowCountProperty, value);
            }
        }

        /// <summary>
        /// Returns or sets the number of columns
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return (int)GetValue(ColumnCountProperty);
            }
            set
            {
                SetValue(ColumnCountProperty, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarItemsLayout"/> class.
        /// </summary>
        public CalendarItemsLayout()
        {
            // Starts from the RowCount default of 6, so the first month measure compares equal
            // rows.
            this.rowcount = this.RowCount;
        }

        internal double ItemWidth { get; private set; }

        internal double ItemHeight { get; private set; }
        internal bool IsNumberOfWeeksInViewChanged { get; set; }

        internal void SetNavigator(NavigatorBase nav)
        {
            this.navigator = nav;
        }

        internal void InvalidateLayout()
        {
            this.InvalidateMeasure();
        }

        internal void SetView(CalendarDisplayMode view)
        {
            this.view = view;
        }

        /// <summary>
        /// Applies the calendar's NumberOfWeeksInView as the month view's row count and sets the
        /// other three views from it. For example, 3 weeks gives 2 rows in the other views, 2 weeks
        /// gives 2, and 0 or anything above 4 gives 4. Nothing changes unless the calendar and all
        /// four navigators are present.
        /// </summary>
        internal void SetNumberOfWeeksInView()
        {
            if (this.navigator?.NavigatorState?.Calendar != null
                && this.navigator.NavigatorState.YearNavigator != null
                && this.navigator.NavigatorState.MonthNavigator != null
                && this.navigator.NavigatorState.DecadeNavigator != null
                && this.navigator.NavigatorState.CenturyNavigator != null)
            {
                int value = this.navigator.NavigatorState.Calendar.NumberOfWeeksInView;
                this.navigator.NavigatorState.MonthNavigator.GetView().RowCount = value;

                if (value > 2 && value <= 4)
                {
                    this.navigator.NavigatorState.YearNavigator.GetView().RowCount = value - 1;
                    this.navigator.NavigatorState.DecadeNavigator.GetView().RowCount = value - 1;
                    this.navigator.NavigatorState.CenturyNavigator.GetView().RowCount = value - 1;
                }

                else if (value > 0 && value <= 2)
                {
                    this.navigator.NavigatorState.YearNavigator.GetView().RowCount = value;
                    this.navigator.NavigatorState.DecadeNavigator.GetView().RowCount = value;
                    this.navigator.NavigatorState.CenturyNavigator.GetView().RowCount = value;
                }
                else
                {
                    this.navigator.NavigatorState.YearNavigator.GetView().RowCount = 4;
                    this.navigator.NavigatorState.DecadeNavigator.GetView().RowCount = 4;
                    this.navigator.NavigatorState.CenturyNavigator.GetView().RowCount = 4;
                }
            }
        }

        /// <summary>
        /// After this runs, MeasureOverride returns a zero size and ArrangeOverride returns the
        /// last actualSize.
        /// </summary>
        internal void Dispose()
        {
            if (this.navigator != null)
            {
                this.navigator.NavigatorState = null;
                this.navigator = null;
            }
        }

        // An important detail to note above is that the edge of the ItemHost visual tree inside of ItemsRepeater 
        // has no resistance with respect to infinity, meaning that if we give it infinite width and height, 
        // it will return infinite width and height as well, as opposed to zero, which is what we want 
        // our ItemsRepeater to do when given infinite constraints. This actually makes sense from 
        // an architectural standpoint, as ItemsRepeater is a component that is constrained by its data 
        // and the elements it creates; if the ItemsSource is emptied or the ItemTemplate has collapsed items, 
        // the size will change. However, we have already decided as a design principle that when we receive 
        // a layout measure with infinite constraints, we will not do any form of constraint morphing, we will instead expect 
        // this case to be handled by the UI developer in their own layout or set fixed height/widths. Given that, 
        // the edge of the visual tree for ItemsRepeater now needs to be the sticking point for clearing infinite constraints, 
        // but it’s unable to do that. And so, rather than throwing or returning infinity, 
        // in this exceptional case, we are going to “make it work” by try to detect the special case of 
        // infinities on our own and default to 0.

		protected override Size MeasureOverride(NonVirtualizingLayoutContext context, Size availableSize)
        {
            // Nothing can be sized without the layout context, the navigator and its shared state.
            if (context == null || navigator == null || navigator.NavigatorState == null)
            {
                return new Size(0, 0);
            }

            // Week numbers add a leading column only in month view.
            bool wNoView = this.navigator.NavigatorState.Calendar != null && this.navigator.NavigatorState.Calendar.ShowWeekNumbers && view == CalendarDisplayMode.Month;
            int rc = this.RowCount, cc = wNoView ? this.ColumnCount + 1 : this.ColumnCount, i, finalBlankCount, itemsCount;
            availableSize.Width = double.IsInfinity(availableSize.Width) ? 0.0 : availableSize.Width;
            availableSize.Height = double.IsInfinity(availableSize.Height) ? 0.0 : availableSize.Height;

            // A zero MinSize means month view has not been measured yet, so cells split the
            // available space evenly.
            if (navigator?.NavigatorState?.MinSize == new Size(0, 0))
            {
                this.ItemHeight = availableSize.Height / rc;
                this.ItemWidth = availableSize.Width / cc;
            }
            else
            {
                if (view != CalendarDisplayMode.Month)
                {
                    // Non-month views fill the month grid's size plus the week-names row height,
                    // which they have no row of their own for.
                    this.ItemHeight = (this.navigator.NavigatorState.MinSize.Height + this.navigator.NavigatorState.WeekNamesRowHeight) / rc;
                    this.ItemWidth = this.navigator.NavigatorState.MinSize.Width / cc;
                }
                else
                {
                    // Keeps month rows the same height when RowCount changes. Example:
                    // MinSize.Height is 200 from 4 rows of 50; with RowCount now 6, (200 + 50 * 2)
                    // / 6 gives 50 again.
                    if (rowcount < rc)
                        this.ItemHeight = (this.navigator.NavigatorState.MinSize.Height + this.ItemHeight * (rc - rowcount)) / rc;
                    else if (rowcount > rc)
                        this.ItemHeight = (this.navigator.NavigatorState.MinSize.Height - this.ItemHeight * (rowcount - rc)) / rc;
                    else
                        this.ItemHeight = this.navigator.NavigatorState.MinSize.Height / rc;

                    this.ItemWidth = this.navigator.NavigatorState.MinSize.Width / cc;
                }
            }

            // Cells before InitialBlankCount hold no date and are skipped, yet children are still
            // read from index 0.
            i = this.navigator.NavigatorState.InitialBlankCount;

            finalBlankCount = this.navigator.NavigatorState.LastBlankCount;
            // With week numbers, every full blank row of ColumnCount cells also drops its
            // week-number cell. Example: 7 blanks with 7 columns gives 8.
            finalBlankCount = wNoView ? finalBlankCount + finalBlankCount / this.ColumnCount : finalBlankCount;

            // One row more than RowCount is counted. Example: 7 columns, 6 rows and 3 final blanks
            // give 49 - 3 = 46.
            itemsCount = (cc * (rc + 1)) - finalBlankCount;

            // Stored so the next measure can see whether RowCount changed.
            this.rowcount = rc;

            int childindex = 0;

            while (i < itemsCount)
            {
                ContentControl item = context.Children[childindex++] as ContentControl;

                // When the size is still unknown, for example after an infinite constraint became
                // 0, the first item is measured without limit and its natural size becomes the
                // cell size.
                if (item != null && navigator.NavigatorState.MinSize == new Size(0, 0) && ItemWidth == 0 && ItemHeight == 0)
                {
                    item.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    this.ItemWidth = item.DesiredSize.Width;
                    this.ItemHeight = item.DesiredSize.Height;
                }
                else item?.Measure(new Size(this.ItemWidth, this.ItemHeight));

                if (item as CalendarItem is CalendarItem calendarItem)
                {
                    // The selection shape and range highlight are applied each time the layout is
                    // measured.
                    calendarItem.UpdateShape(navigator?.NavigatorState?.Calendar?.SelectionShape);

                    if (navigator?.NavigatorState?.Calendar?.SelectionMode == CalendarSelectionMode.Range)
                    {
                        calendarItem.UpdateRangeSelection(navigator.NavigatorState.Calendar.SelectionHighlightMode);
                    }
                }

                // Focus is only moved within the view on display, and never onto a week-number
                // cell.
                if (item?.DataContext as CalendarItemInfo is CalendarItemInfo data && view == navigator?.NavigatorState?.Calendar?.DisplayMode && data.ItemType != CalendarItemType.WeekNumber)
                {
                    if (data != null && navigator.NavigatorState.KeyboardFocusedDate != null && navigator.Compare(data, navigator.NavigatorState.KeyboardFocusedDate))
                    {
                        // The pending date is cleared only if focus succeeds, so a failed attempt
                        // is retried on the next measure.
                        if (item != null && item.Focus(FocusState.Keyboard))
                            navigator.NavigatorState.KeyboardFocusedDate = null;
                    }
                    else if (navigator.NavigatorState.ProgrammaticFocusedDate != null && data.Date.Date == navigator.NavigatorState.ProgrammaticFocusedDate.Value.Date)
                    {
                        if (item != null && item.Focus(FocusState.Programmatic))
                            navigator.NavigatorState.ProgrammaticFocusedDate = null;
                    }
                }

                i++;
            }

            //to avoid scrollviewer liststretch

            this.desiredSize = new Size(this.ItemWidth * cc, this.ItemHeight * rc);

            // Only month view records MinSize; the other views return the month size plus the
            // week-names row height.
            if (this.view == CalendarDisplayMode.Month)
                this.navigator.NavigatorState.MinSize = new Size(this.desiredSize.Width, this.desiredSize.Height);
            else this.desiredSize = new Size(this.navigator.NavigatorState.MinSize.Width, this.navigator.NavigatorState.MinSize.Height + this.navigator.NavigatorState.WeekNamesRowHeight);

            return this.desiredSize;

        }

		/// <summary>
		/// Places each child in its grid cell, with Delta as a vertical offset, and returns the
		/// final size plus one in each direction.
		/// </summary>
		protected override Size ArrangeOverride(NonVirtualizingLayoutContext context, Size finalSize)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Only the view on display is arranged; hidden views keep their previous size.
            if (view != navigator?.NavigatorState?.Calendar?.DisplayMode)
                return this.actualSize;
            bool wNoView = this.navigator.NavigatorState.Calendar.ShowWeekNumbers && view == CalendarDisplayMode.Month;

            int rc = this.RowCount, cc = wNoView ? this.ColumnCount + 1 : this.ColumnCount, i, finalBlankCount, itemsCount, childIndex, weekNumberIndex;
            int initBlankCount = this.navigator.NavigatorState.InitialBlankCount;
            // With week numbers, arranging starts at position 0 so the first row's week number
            // cell is placed.
            initBlankCount = wNoView ? 0 : initBlankCount;

            finalBlankCount = this.navigator.NavigatorState.LastBlankCount;
            finalBlankCount = wNoView ? finalBlankCount + finalBlankCount / this.ColumnCount : finalBlankCount;
            itemsCount = (cc * (rc + 1)) - finalBlankCount;
            // With week numbers, day children start after the first RowCount + 1 children, which
            // are taken as week-number cells.
            childIndex = wNoView ? rc + 1 : 0;
            weekNumberIndex = 0;
            var items = navigator?.NavigatorState?.MonthNavigator?.Dates;
            var weekNumbers = items?.Where(x => x.ItemType == CalendarItemType.WeekNumber)?.ToList();

            // With out-of-scope dates hidden, only week numbers of the current month are shown.
            // That month is read from the middle date, which always falls within it.
            if (items != null && navigator?.NavigatorState.Calendar.OutOfScopeVisibility == OutOfScopeVisibility.Hidden && !IsNumberOfWeeksInViewChanged)
            {
                var currentMonth = items[items.Count / 2].Date.Month;
                weekNumbers = weekNumbers?.Where(x => x.Date.Month == currentMonth)?.ToList();
            }
            if (this.navigator != null)
            {
                while (initBlankCount < itemsCount)
                {
                    var child = context.Children[childIndex++];
                    if (wNoView)
                    {
                        // At the start of each row, the next week-number child is used instead,
                        // and childIndex is stepped back so no day child is skipped.
                        if (initBlankCount % cc == 0)
                        {
                            child = context.Children[weekNumberIndex++];

                            // Week-number cells past the available week numbers are collapsed.
                            if (weekNumberIndex <= weekNumbers?.Count)
                            {
                                child.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                child.Visibility = Visibility.Collapsed;
                            }
                            childIndex--;
                        }

                        // After the first row's week number, the position jumps past the leading
                        // blanks. Example: 3 initial blanks move the first date from column 1 to
                        // column 4.
                        if (initBlankCount == 1)
                        {
                            initBlankCount = initBlankCount + navigator.NavigatorState.InitialBlankCount;
                        }
                    }
                    double itemWidth = finalSize.Width / cc;
                    double itemHeight = finalSize.Height / rc;

                    // Example: position 10 with 8 columns gives column 2 and row 1.
                    double x = (initBlankCount % cc) * itemWidth;
                    double y = ((initBlankCount / cc) * itemHeight) + this.navigator.NavigatorState.Delta;

                    child.Arrange(new Windows.Foundation.Rect(x, y, itemWidth, itemHeight));
                    initBlankCount++;
                }
            }

            this.actualSize = new Windows.Foundation.Size(finalSize.Width, finalSize.Height);

            return new Windows.Foundation.Size(this.actualSize.Width+1, this.actualSize.Height+1);
        }

        /// <summary>
        /// Defaults to 6 rows.
        /// </summary>
        public static readonly DependencyProperty RowCountProperty =
            DependencyProperty.Register(nameof(RowCount), typeof(int), typeof(CalendarItemsLayout), new PropertyMetadata(6));

        /// <summary>
        /// Defaults to 7 columns, one per weekday.
        /// </summary>
        public static readonly DependencyProperty ColumnCountProperty =
            DependencyProperty.Register(nameof(ColumnCount), typeof(int), typeof(CalendarItemsLayout), new PropertyMetadata(7));
    }
}
