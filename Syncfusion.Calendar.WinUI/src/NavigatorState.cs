/*
 * Shared state and coordination for a calendar control with four drill-down views (month, year,
 * decade, century), each driven by its own navigator that points back to this object. The
 * constructor creates all four navigators. InitViews attaches their layouts, sizes each item
 * collection from the layout's row and column counts, and then registers property-changed
 * callbacks so later row or column changes resize the collections. UpdateCurrentView picks the
 * ActiveNavigator from the display mode; scrolling, header text, blackout checks, selection sync
 * and text formatting go through it. Item clicks either change the selection for the current
 * selection mode or drill into a finer view.
 */
using Syncfusion.UI.Xaml.Editors;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Windows.Foundation;
using Windows.Globalization;
using Windows.Globalization.DateTimeFormatting;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;

namespace Syncfusion.UI.Xaml.Calendar
{
    internal class NavigatorState : IDisposable
    {
        #region Fields

        /// <summary>
        /// Cache of calendar instances keyed by type name, filled by GetCalendar and shared by
        /// every instance of this class. Dispose on any instance clears it, so entries are rebuilt
        /// on the next lookup.
        /// </summary>
        internal static readonly Dictionary<string, System.Globalization.Calendar> Calendars = new Dictionary<string, System.Globalization.Calendar>();

        /// <summary>
        /// Seven day-of-week items created by the constructor. UpdateWeekItems hands them out as
        /// DataContexts to header cells that have none yet.
        /// </summary>
        List<CalendarItemInfo> weeks;

        /// <summary>
        /// Raised by RaiseViewScrolled only after the week numbers are refreshed. Each raise gets a
        /// new CancelEventArgs.
        /// </summary>
        internal event EventHandler<CancelEventArgs> ViewScrolled;

        MonthViewNavigator monthViewNavigator;

        YearViewNavigator yearViewNavigator;

        DecadeViewNavigator decadeViewNavigator;

        CenturyViewNavigator centuryViewNavigator;

        /// <summary>
        /// Formatters are built lazily by GetDateTimeFormatter and cached here. A null field means
        /// the next GetLocalizedText call for that item type builds a new one. ResetFormatter nulls
        /// them so that new format settings take effect.
        /// </summary>
        DateTimeFormatter dayFormater, weekFormater, monthFormater, yearFormater, customFormater;

        /// <summary>
        /// In single selection, the item that carries the Selected flag, so the next click can
        /// clear it. In range selection, the last clicked item.
        /// </summary>
        CalendarItemInfo currentlySelectedItem;

        /// <summary>
        /// Tokens returned by RegisterPropertyChangedCallback. UnRegisterRowColumnCountChanges
        /// needs them to detach the same callbacks.
        /// </summary>
        long monthViewColumnCountToken, monthViewRowCountToken, yearViewColumnCountToken, yearViewRowCountToken, decadeViewColumnCountToken, decadeViewRowCountToken, centuryViewColumnCountToken, centuryViewRowCountToken;

        /// <summary>
        /// Messages for the exceptions thrown when selection values are set or changed while the
        /// selection mode is None, or when new selected dates fall on blackout days.
        /// </summary>
        string selectedDateNullException = "Selected date should be null when selection is disabled.";
        string selectedDatesEmptyException = "Selected dates should be empty when selection is disabled.";
        string blackoutDateExceptionForSelectedDates = "SelectedDates value is not valid";
        string selectedDatesException = "SelectedDates should not be changed when selection is disabled.";
        string selectedDateException = "SelectedDate should not be changed when selection is disabled.";
        #endregion
        #region Properties

        public double Delta { get; protected internal set; }

        public int InitialBlankCount { get; protected internal set; }

        public int LastBlankCount { get; protected internal set; }

        /// <summary>
        /// First date shown by the active view. UpdateWeekNumbers counts week rows from it, and
        /// ScrollDelta scrolls relative to it.
        /// </summary>
        public DateTimeOffset Origin { get; protected internal set; } = new DateTimeOffset(1601, 1, 1, 6, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// The date the header reflects. UpdateHeaderText copies it into the header info, and
        /// UpdateWeekNumbers uses it exactly for the week row that contains it.
        /// </summary>
        public DateTimeOffset FocusedOrigin { get; protected internal set; } = new DateTimeOffset(1601, 1, 1, 6, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// Set only by UpdateKeyboardFocusedDate, and only when the date given is not null.
        /// </summary>
        public DateTimeOffset? KeyboardFocusedDate { get; protected internal set; }

        public DateTimeOffset? OldKeyboardFocusedDate { get; protected internal set; }

        public DateTimeOffset? ProgrammaticFocusedDate { get; protected internal set; }
		
		/// <summary>
		/// MinDate and MaxDate are consulted by ScrollToDate only when nothing is selected, to keep
		/// the initial view inside the allowed span.
		/// </summary>
		public DateTimeOffset? MinDate { get; set; }
		
		public DateTimeOffset? MaxDate { get; set; }

        /// <summary>
        /// Starts as the current UI culture's calendar. It supplies week-of-year numbers, the
        /// supported date range for formatting, the day, month and year parts for the last-date
        /// helpers, and one of the right-to-left triggers.
        /// </summary>
        public System.Globalization.Calendar SysCalendar { get; set; }

        public Size MinSize { get; set; }

        public double WeekNamesRowHeight { get; set; }

        internal SfCalendar Calendar { get; set; }

        internal bool PreviousScrollButtonEnabled { get; set; }

        internal bool NextScrollButtonEnabled { get; set; }

        /// <summary>
        /// Stays null until UpdateCurrentView runs, and Dispose sets it back to null. Most methods
        /// below use null-conditional calls on it and do nothing while it is null.
        /// </summary>
        internal NavigatorBase ActiveNavigator { get; set; }

        /// <summary>
        /// The four navigator properties are plain wrappers over their fields. Dispose sets them to
        /// null, which is why callers guard them with null-conditional access.
        /// </summary>
        internal MonthViewNavigator MonthNavigator
        {
            get
            {
                return monthViewNavigator;
            }

            set
            {
                monthViewNavigator = value;
            }
        }

        internal YearViewNavigator YearNavigator
        {
            get
            {
                return yearViewNavigator;
            }

            set
            {
                yearViewNavigator = value;
            }
        }

        internal DecadeViewNavigator DecadeNavigator
        {
            get
            {
                return decadeViewNavigator;
            }

            set
            {
                decadeViewNavigator = value;
            }
        }

        internal CenturyViewNavigator CenturyNavigator
        {
            get
            {
                return centuryViewNavigator;
            }

            set
            {
                centuryViewNavigator = value;
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Each navigator gets this instance as its NavigatorState before any view exists.
        /// InitViews must run later to give the navigators layouts.
        /// </summary>
        public NavigatorState(SfCalendar calendar)
        {
            this.SysCalendar = CultureInfo.CurrentUICulture.Calendar;
            this.Calendar = calendar;
            this.monthViewNavigator = new MonthViewNavigator() { NavigatorState = this };
            this.yearViewNavigator = new YearViewNavigator() { NavigatorState = this };
            this.decadeViewNavigator = new DecadeViewNavigator() { NavigatorState = this };
            this.centuryViewNavigator = new CenturyViewNavigator() { NavigatorState = this };
            this.weeks = new List<CalendarItemInfo>();
            // One week item per day of the week. UpdateWeekItems assigns their dates later.
            for (var i = 0; i < 7; i++)
            {
                var weekItem = new CalendarItemInfo();
                weekItem.ItemType = CalendarItemType.Week;
                this.weeks.Add(weekItem);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Releases navigators, caches and references in a set order.
        /// </summary>
        public void Dispose()
        {
            // Must come before the navigators are cleared, because it reaches each layout through
            // its navigator's GetView. Once the navigators are null, the callbacks can no longer
            // be detached.
            this.UnRegisterRowColumnCountChanges();
            if (this.YearNavigator != null)
            {
                this.YearNavigator.Dispose();
                this.YearNavigator = null;
            }

            if (this.MonthNavigator != null)
            {
                this.MonthNavigator.Dispose();
                this.MonthNavigator = null;
            }

            if (this.CenturyNavigator != null)
            {
                this.CenturyNavigator.Dispose();
                this.CenturyNavigator = null;
            }

            if (this.DecadeNavigator != null)
            {
                this.DecadeNavigator.Dispose();
                this.DecadeNavigator = null;
            }

            if (this.weeks != null)
            {
                weeks.Clear();
                weeks = null;
            }

            // The active navigator is one of the four already disposed above, but it is still
            // referenced here. Its back reference to this instance is cut before the reference is
            // dropped.
            if (this.ActiveNavigator != null)
            {
                this.ActiveNavigator.NavigatorState = null;
                this.ActiveNavigator = null;
            }

            // Clears the static cache shared with every other instance, not just this one.
            if (Calendars != null)
            {
                Calendars.Clear();
            }

            if (this.Calendar != null)
            {
                this.Calendar = null;
            }

            if (this.currentlySelectedItem != null)
            {
                this.currentlySelectedItem = null;
            }

            this.dayFormater = null;
            this.weekFormater = null;
            this.monthFormater = null;
            this.yearFormater = null;
            this.customFormater = null;
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Internal methods

        /// <summary>
        /// Resolves a calendar identifier to a System.Globalization calendar by reflection and
        /// caches it. For example, "GregorianCalendar" becomes
        /// System.Globalization.GregorianCalendar. When no such type exists, or the type is not a
        /// Calendar, the method returns null and caches nothing, so later calls repeat the lookup.
        /// A null identifier makes the dictionary lookup throw ArgumentNullException.
        /// </summary>
        internal static System.Globalization.Calendar GetCalendar(string identifier)
        {
            // The framework type is named ThaiBuddhistCalendar, so "ThaiCalendar" would not
            // resolve through Type.GetType.
            if (identifier == "ThaiCalendar")
            {
                identifier = "ThaiBuddhistCalendar";
            }

            System.Globalization.Calendar sysCalendar;
            if (!Calendars.TryGetValue(identifier, out sysCalendar))
            {
                Type type = Type.GetType("System.Globalization." + identifier);
                if (type != null && Activator.CreateInstance(type) is System.Globalization.Calendar)
                {
                    // A second instance is created here. The one created in the type check above
                    // is discarded.
                    sysCalendar = (System.Globalization.Calendar)Activator.CreateInstance(type);
                    Calendars.Add(identifier, sysCalendar);
                }
            }

            return sysCalendar;
        }        
        /// <summary>
        /// Slides the grid in from one edge while the image slides out over the same distance, then
        /// hides the image. For a horizontal layout 300 wide with direction true, the grid moves
        /// from X 300 to 0 and the image from 0 to -300. With direction false, the grid moves from
        /// -300 to 0 and the image from 0 to 300. Both animations use an exponential ease with
        /// exponent 10, and no Duration is set, so the default applies.
        /// </summary>
        internal static void AnimateNavigation(bool direction, Orientation orientation, Grid grid, Image image, FlowDirection flowDirection)
        {            
            // Each call replaces the RenderTransform of both elements with a new
            // TranslateTransform, so offsets left by an earlier run are discarded.
            TranslateTransform translation = new TranslateTransform();
            grid.RenderTransform = translation;

            TranslateTransform imageTranslation = new TranslateTransform();
            image.RenderTransform = imageTranslation;

            double from, to;

            if (direction)
            {
                to = orientation == Orientation.Horizontal ? grid.ActualWidth : grid.ActualHeight;
                from = 0;
            }
            else
            {
                to = -(orientation == Orientation.Horizontal ? grid.ActualWidth : grid.ActualHeight);
                from = 0;
            }            

            // The start offsets are set on the transforms directly, so both elements already sit
            // at their first-frame positions before the storyboard begins.
            if (orientation == Orientation.Horizontal)
            {
                imageTranslation.X = from;
                translation.X = to;
            }
            else
            {
                imageTranslation.Y = from;
                translation.Y=to;
            }

            DoubleAnimation animationImage = new DoubleAnimation()
            {
                To = orientation == Orientation.Horizontal && flowDirection == FlowDirection.RightToLeft ? to : -to,
                From = from,
                EasingFunction = new ExponentialEase() { Exponent = 10 },                
            };

            DoubleAnimation animationGrid = new DoubleAnimation()
            {
                To = from,
                From = to,
                EasingFunction = new ExponentialEase() { Exponent = 10 },
            };

            ObjectAnimationUsingKeyFrames visibilityAnimation = new ObjectAnimationUsingKeyFrames()
            {
                BeginTime = TimeSpan.FromMilliseconds(500),
                KeyFrames =
                {
                    new DiscreteObjectKeyFrame
                    {
                        Value="Collapsed"
                    }                    
                }                
            };

            Storyboard.SetTarget(animationGrid, grid);
            Storyboard.SetTarget(animationImage, image);
            Storyboard.SetTarget(visibilityAnimation, image);
            // The property paths only resolve because RenderTransform was just set to a
            // TranslateTransform on both elements.
            var path = orientation == Orientation.Horizontal ? "X" : "Y";
            Storyboard.SetTargetProperty(animationGrid, "(UIElement.RenderTransform).(TranslateTransform." + path + ")");
            Storyboard.SetTargetProperty(animationImage, "(UIElement.RenderTransform).(TranslateTransform." + path + ")");
            Storyboard.SetTargetProperty(visibilityAnimation, "Visibility");

            var storyBoard = new Storyboard()
            {
                BeginTime = TimeSpan.FromMilliseconds(0),
                Children =
                {
                    animationGrid,
                    animationImage,
                    visibilityAnimation
                }
            };
            storyBoard.Begin();            
        }

        /// <summary>
        /// Clips the grid to a rectangle anchored at its top-left corner. Content moved outside
        /// that rectangle, such as during AnimateNavigation, is not drawn.
        /// </summary>
        internal static void ClipCalendarGrid(Grid grid, double width, double height)
        {
            RectangleGeometry rect = new RectangleGeometry();
            rect.Rect = new Rect(0, 0, width, height);
            grid.Clip = rect;
        }

        /// <summary>
        /// Switches ActiveNavigator to the navigator for the given display mode and invalidates its
        /// layout. Any value not listed leaves the previous navigator active.
        /// </summary>
        internal void UpdateCurrentView(CalendarDisplayMode view)
        {
            switch (view)
            {
                case CalendarDisplayMode.Month:
                    this.ActiveNavigator = this.MonthNavigator;
                    break;
                case CalendarDisplayMode.Year:
                    this.ActiveNavigator = this.YearNavigator;
                    break;
                case CalendarDisplayMode.Decade:
                    this.ActiveNavigator = this.DecadeNavigator;
                    break;
                case CalendarDisplayMode.Century:
                    this.ActiveNavigator = this.CenturyNavigator;
                    break;
            }

            if (this.ActiveNavigator?.GetView() != null)
            {
                this.ActiveNavigator.GetView().InvalidateLayout();
            }
        }

        /// <summary>
        /// Week numbers are refreshed first so that handlers observe the new week rows. The given
        /// NavigatorState is passed as the event sender, not this instance.
        /// </summary>
        internal void RaiseViewScrolled(NavigatorState offset)
        {
            this.UpdateWeekNumbers();
            if (this.ViewScrolled != null)
            {
                CancelEventArgs args = new CancelEventArgs();
                this.ViewScrolled(offset, args);
            }
        }

        /// <summary>
        /// Views must be set before the sizing calls, because OnColumnRowCountChanged identifies
        /// the collection to resize by comparing the sender with each navigator's GetView. Those
        /// calls do nothing unless all four item collections and Calendar already exist.
        /// </summary>
        internal void InitViews(CalendarItemsLayout month, CalendarItemsLayout year, CalendarItemsLayout decade, CalendarItemsLayout century)
        {
            this.MonthNavigator?.SetView(month);
            this.YearNavigator?.SetView(year);
            this.DecadeNavigator?.SetView(decade);
            this.CenturyNavigator?.SetView(century);

            // update date collection.
            this.OnColumnRowCountChanged(month, null);
            this.OnColumnRowCountChanged(year, null);
            this.OnColumnRowCountChanged(decade, null);
            this.OnColumnRowCountChanged(century, null);
            // Registration comes after the initial sizing, so only later row and column changes go
            // through the callbacks.
            this.RegisterRowColumnCountChanges();
        }

        /// <summary>
        /// Clamps the target date to the active navigator's minimum and maximum, scrolls there and
        /// refreshes the header. For example, a target before the minimum scrolls to the minimum.
        /// Without an active navigator, nothing happens.
        /// </summary>
        internal void SetDisplayDate(DateTimeOffset scrollTo, CalendarHeaderInfo headerInfo)
        {
            if (this.ActiveNavigator != null)
            {
                var minDate = this.ActiveNavigator.GetMinDate(true);
                var maxDate = this.ActiveNavigator.GetMaxDate(true);
                if (scrollTo.IsLesserThan(minDate)) 
                {
                    scrollTo = minDate;
                }
                if (scrollTo.IsGreaterThan(maxDate)) 
                {
                    scrollTo = maxDate;
                }

                this.ActiveNavigator.ScrollToView(scrollTo);
                this.UpdateHeaderText(headerInfo);
            }
        }

        /// <summary>
        /// Updates the header only when the active navigator yields header text. It then copies
        /// FocusedOrigin into the header date and lets the navigator refresh its item info.
        /// </summary>
        internal void UpdateHeaderText(CalendarHeaderInfo headerInfo)
        {
            if (headerInfo != null && this.ActiveNavigator != null && this.ActiveNavigator.GetHeaderDisplayText() != null)
            {
                headerInfo.Date = this.FocusedOrigin;
                headerInfo.DisplayText = this.ActiveNavigator.GetHeaderDisplayText();
                this.ActiveNavigator?.UpdateInfo();
            }
        }

        /// <summary>
        /// Moves the active view by delta rows measured from Origin, then refreshes the header to
        /// match.
        /// </summary>
        internal void ScrollDelta(double delta, CalendarHeaderInfo headerInfo)
        {
            this.ActiveNavigator?.ScrollToRow(this.Origin, delta);
            this.UpdateHeaderText(headerInfo);
        }

        /// <summary>
        /// Chooses the start date in priority order: the selected date in single mode, then the
        /// first selected date in multiple mode, then MinDate if it lies after now, then MaxDate if
        /// it lies before now, and otherwise the current time. For example, with no selection and a
        /// MinDate one month ahead, the view opens on MinDate. Range mode always falls through to
        /// the min, max or now cases.
        /// </summary>
        internal void ScrollToDate()
        {
            if (this.Calendar?.SelectionMode == CalendarSelectionMode.Single && this.Calendar.SelectedDate.HasValue)
            {
                this.ActiveNavigator?.ScrollToView(this.Calendar.SelectedDate.Value);
            }
            else if (this.Calendar?.SelectionMode == CalendarSelectionMode.Multiple && this.Calendar.SelectedDates != null && this.Calendar.SelectedDates.Any())
            {
                this.ActiveNavigator?.ScrollToView(this.Calendar.SelectedDates[0]);
            }
            else if (this.MinDate.HasValue && (this.MinDate.Value.IsGreaterThan(DateTimeOffset.Now)))
            {
                this.ActiveNavigator?.ScrollToView(this.MinDate.Value);
            }
            else if (this.MaxDate.HasValue && (this.MaxDate.Value.IsLesserThan(DateTimeOffset.Now)))
            {
                this.ActiveNavigator?.ScrollToView(this.MaxDate.Value);
            }
            else
            {
                this.ActiveNavigator?.ScrollToView(DateTimeOffset.Now);
            }
        }

        /// <summary>
        /// Applies a new week count to the month layout and derives a row count for the year,
        /// decade and century layouts. Setting RowCount fires the registered callbacks, which
        /// resize the item collections.
        /// </summary>
        internal void SetNumberOfWeeksInView(int rowcount, int oldValue)
        {
            if (this.YearNavigator != null && this.DecadeNavigator != null && this.CenturyNavigator != null)
            {
                // The week-number items are adjusted before the display-mode check, so they track
                // the new count even when the month view is not shown.
                this.UpdateWeekNumbersCollection(rowcount, oldValue);
                // Also returns when ActiveNavigator is null, because the null-conditional chain
                // then differs from Month. This guarantees the unguarded ActiveNavigator calls at
                // the end.
                if (this.MonthNavigator?.GetView() == null || this.ActiveNavigator?.NavigatorState?.Calendar?.DisplayMode != CalendarDisplayMode.Month)
                {
                    return;
                }

                this.MonthNavigator.GetView().RowCount = rowcount;
                // Counts 3 and 4 give one row fewer, counts 1 and 2 are kept, and any other count
                // (0, negative, or 5 and above) gives 4. For example, 6 weeks gives 4 rows, 4
                // weeks gives 3, and 2 weeks gives 2.
                if (rowcount > 2 && rowcount <= 4)
                {
                    this.YearNavigator.GetView().RowCount = rowcount - 1;
                    this.DecadeNavigator.GetView().RowCount = rowcount - 1;
                    this.CenturyNavigator.GetView().RowCount = rowcount - 1;
                }
                else if (rowcount > 0 && rowcount <= 2)
                {
                    this.YearNavigator.GetView().RowCount = rowcount;
                    this.DecadeNavigator.GetView().RowCount = rowcount;
                    this.CenturyNavigator.GetView().RowCount = rowcount;
                }
                else
                {
                    this.YearNavigator.GetView().RowCount = 4;
                    this.DecadeNavigator.GetView().RowCount = 4;
                    this.CenturyNavigator.GetView().RowCount = 4;
                }

                this.ActiveNavigator.GetView().IsNumberOfWeeksInViewChanged = true;
                this.ActiveNavigator.GetView().InvalidateLayout();
            }
        }

        /// <summary>
        /// Maps the control's first-day setting onto System.DayOfWeek. A null Calendar, or a value
        /// outside the seven days, falls back to the current culture's first day of week
        /// (CurrentCulture, not CurrentUICulture).
        /// </summary>
        internal System.DayOfWeek GetFirstDayOfWeek()
        {
            switch (this.Calendar?.FirstDayOfWeek)
            {
                case FirstDayOfWeek.Sunday:
                    return System.DayOfWeek.Sunday;
                case FirstDayOfWeek.Monday:
                    return System.DayOfWeek.Monday;
                case FirstDayOfWeek.Tuesday:
                    return System.DayOfWeek.Tuesday;
                case FirstDayOfWeek.Wednesday:
                    return System.DayOfWeek.Wednesday;
                case FirstDayOfWeek.Thursday:
                    return System.DayOfWeek.Thursday;
                case FirstDayOfWeek.Friday:
                    return System.DayOfWeek.Friday;
                case FirstDayOfWeek.Saturday:
                    return System.DayOfWeek.Saturday;
                default:
                    return CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            }
        }

        /// <summary>
        /// Fills the day-name header row. The first child is the corner cell above the week-number
        /// column, and each later child gets a week item dated on consecutive days from a date that
        /// falls on the first day of the week. Every child must be a CalendarItem or the cast
        /// throws, and the weeks list allows at most seven day cells after the corner.
        /// </summary>
        internal void UpdateWeekItems(Grid grid)
        {
            var date = DateTimeOffset.Now.AddDays(10);
            // The offset moves the date back or forward onto the first day of the week. For a
            // Wednesday (3) with Monday (1) first, 2 days are subtracted. For a Wednesday with
            // Saturday (6) first, the offset is -3, so 3 days are added.
            var weekday = (int)date.DayOfWeek - (int)this.GetFirstDayOfWeek();
            date = date.AddDays(-weekday);
            if (this.Calendar != null && this.weeks != null && grid != null)
            {
                var blankItem = 0;
                var week = 0;
                foreach (CalendarItem item in grid.Children)
                {
                    // Only the first child takes this branch, and it is shown only when week
                    // numbers are on.
                    if (blankItem == 0)
                    {
                        item.Visibility = this.Calendar.ShowWeekNumbers ? Visibility.Visible : Visibility.Collapsed;
                        blankItem += 1;
                    }
                    else
                    {
                        // A DataContext the cell already has is kept and re-dated. Only cells
                        // without one take an item from the weeks list.
                        var weekItem = item.DataContext as CalendarItemInfo;
                        if (weekItem == null)
                        {
                            weekItem = this.weeks[week];
                            item.DataContext = weekItem;
                        }

                        weekItem.Date = date.AddDays(week);
                        week += 1;
                        this.ActiveNavigator?.UpdateItemDisplayText(weekItem);
                    }
                }
            }
        }

        /// <summary>
        /// Re-dates the week-number items, which occupy the first NumberOfWeeksInView + 1 entries
        /// of the month collection. UpdateWeekNumbersCollection inserts them at the front, which
        /// keeps them there. Row i gets Origin plus 7i days, except the row holding FocusedOrigin,
        /// which gets FocusedOrigin itself. For example, with Origin on Jan 1 and FocusedOrigin on
        /// Jan 15, the counter is 2, so the rows get Jan 1, Jan 8, Jan 15 and Jan 22.
        /// </summary>
        internal void UpdateWeekNumbers()
        {
            if (this.Calendar != null && this.MonthNavigator != null && this.MonthNavigator.Dates != null && this.ActiveNavigator != null && this.Calendar.ShowWeekNumbers)
            {
                //// update week numbers model as per weeks displayed.
                int rowCount = this.Calendar.NumberOfWeeksInView + 1;
                int counter = (this.FocusedOrigin - this.Origin).Days / 7;
                for (int i = 0; i < rowCount; i++)
                {
                    var weekModel = this.MonthNavigator.Dates[i];
                    int leap;
                    weekModel.Date = i == counter ? this.FocusedOrigin : this.ActiveNavigator.AddDays(this.Origin, i * 7, out leap, false, true);
                    this.ActiveNavigator.UpdateItemDisplayText(weekModel);
                }
            }
        }

        /// <summary>
        /// Adds or removes the block of week-number items when week numbers are switched on or off.
        /// It inserts or removes NumberOfWeeksInView + 1 entries at the front, so each call must
        /// match a real toggle for the block to stay that size. A null Dates collection makes every
        /// step a no-op.
        /// </summary>
        internal void UpdateWeekNumbersCollection()
        {
            if (this.Calendar != null)
            {
                var weeksCount = this.Calendar.NumberOfWeeksInView + 1;                
                if (this.Calendar.ShowWeekNumbers)
                {
                    while (weeksCount != 0)
                    {
                        var weekItem = new CalendarItemInfo();
                        weekItem.ItemType = CalendarItemType.WeekNumber;
                        this.MonthNavigator?.Dates?.Insert(0, weekItem);
                        weeksCount--;
                    }
                }
                else
                {
                    while (weeksCount != 0)
                    {
                        this.MonthNavigator?.Dates?.RemoveAt(0);                        
                        weeksCount--;
                    }
                }

                this.UpdateWeekNumbers();
            }
        }

        /// <summary>
        /// Resizes the item collection of whichever layout raised the change. The property argument
        /// is not read, so one handler serves both row and column changes. Nothing happens unless
        /// Calendar and all four item collections exist.
        /// </summary>
        internal void OnColumnRowCountChanged(DependencyObject sender, DependencyProperty dp)
        {
            if (this.MonthNavigator?.Dates != null && this.YearNavigator?.Months != null && this.DecadeNavigator?.Years != null && this.CenturyNavigator?.Decades != null && this.Calendar != null)
            {
                if (sender == this.MonthNavigator.GetView())
                {
                    // For the month view, week numbers widen the grid by one column. See
                    // UpdateCalendarItems for the resulting item count.
                    UpdateCalendarItems(this.MonthNavigator.Dates, CalendarItemType.Day, this.MonthNavigator.GetView().RowCount, this.MonthNavigator.GetView().ColumnCount, this.Calendar.ShowWeekNumbers);
                }
                else if (sender == this.YearNavigator.GetView())
                {
                    UpdateCalendarItems(this.YearNavigator.Months, CalendarItemType.Month, this.YearNavigator.GetView().RowCount, this.YearNavigator.GetView().ColumnCount);
                }
                else if (sender == this.DecadeNavigator.GetView())
                {
                    UpdateCalendarItems(this.DecadeNavigator.Years, CalendarItemType.Year, this.DecadeNavigator.GetView().RowCount, this.DecadeNavigator.GetView().ColumnCount);
                }
                else if (sender == this.CenturyNavigator.GetView())
                {
                    UpdateCalendarItems(this.CenturyNavigator.Decades, CalendarItemType.Decade, this.CenturyNavigator.GetView().RowCount, this.CenturyNavigator.GetView().ColumnCount);
                }
            }
        }

        /// <summary>
        /// Pushes the out-of-scope visibility to every item in all four views. It is all or
        /// nothing: if any collection is missing, no item is updated.
        /// </summary>
        internal void OnOutOfScopeVisibilityChanged(OutOfScopeVisibility outOfScopeVisibility)
        {
            if (this.MonthNavigator?.Dates != null && this.YearNavigator?.Months != null && this.DecadeNavigator?.Years != null && this.CenturyNavigator?.Decades != null)
            {
                foreach (var item in this.MonthNavigator.Dates)
                {
                    item.OutOfScopeVisibility = outOfScopeVisibility;
                }

                foreach (var item in this.YearNavigator.Months)
                {
                    item.OutOfScopeVisibility = outOfScopeVisibility;
                }

                foreach (var item in this.DecadeNavigator.Years)
                {
                    item.OutOfScopeVisibility = outOfScopeVisibility;
                }

                foreach (var item in this.CenturyNavigator.Decades)
                {
                    item.OutOfScopeVisibility = outOfScopeVisibility;
                }
            }
        }

        /// <summary>
        /// Pushes the highlight mode to items in each view independently, skipping only the
        /// collections that are missing.
        /// </summary>
        internal void OnSelectionHighlightModeChanged(SelectionHighlightMode selectionHighlightMode)
        {
            if (this.MonthNavigator?.Dates != null)
            {
                foreach (var item in this.MonthNavigator.Dates)
                {
                    item.SelectionHighlightMode = selectionHighlightMode;
                }
            }

            if (this.YearNavigator?.Months != null)
            {
                foreach (var item in this.YearNavigator.Months)
                {
                    item.SelectionHighlightMode = selectionHighlightMode;
                }
            }

            if (this.DecadeNavigator?.Years != null)
            {
                foreach (var item in this.DecadeNavigator.Years)
                {
                    item.SelectionHighlightMode = selectionHighlightMode;
                }
            }

            if (this.CenturyNavigator?.Decades != null)
            {
                foreach (var item in this.CenturyNavigator.Decades)
                {
                    item.SelectionHighlightMode = selectionHighlightMode;
                }
            }
        }

        /// <summary>
        /// Pushes the selection shape to every item, handling each view's collection independently
        /// in the same way as the highlight mode.
        /// </summary>
        internal void OnSelectionShapeChanged(SelectionShape selectionShape)
        {
            if (this.MonthNavigator?.Dates != null)
            {
                foreach (var item in this.MonthNavigator.Dates)
                {
                    item.SelectionShape = selectionShape;
                }
            }

            if (this.YearNavigator?.Months != null)
            {
                foreach (var item in this.YearNavigator.Months)
                {
                    item.SelectionShape = selectionShape;
                }
            }

            if (this.DecadeNavigator?.Years != null)
            {
                foreach (var item in this.DecadeNavigator.Years)
                {
                    item.SelectionShape = selectionShape;
                }
            }

            if (this.CenturyNavigator?.Decades != null)
            {
                foreach (var item in this.CenturyNavigator.Decades)
                {
                    item.SelectionShape = selectionShape;
                }
            }
        }

        /// <summary>
        /// Forces right-to-left layout for the Hebrew, Hijri, UmAlQura and Persian system
        /// calendars, or when the control's language is written right to left. Otherwise the
        /// control's own FlowDirection is used. Calendar.Language must be a name that
        /// CultureInfo.GetCultureInfo accepts, or that call throws.
        /// </summary>
        internal void UpdateCalendarFlowDirection(Grid grid)
        {
            if (grid != null && this.Calendar != null)
            {
                var isRTL = ((this.SysCalendar is HebrewCalendar) || (this.SysCalendar is HijriCalendar) || (this.SysCalendar is UmAlQuraCalendar) || (this.SysCalendar is PersianCalendar)) || CultureInfo.GetCultureInfo(this.Calendar.Language).TextInfo.IsRightToLeft;

                grid.FlowDirection = isRTL ? FlowDirection.RightToLeft : this.Calendar.FlowDirection;
            }
        }

        /// <summary>
        /// A null date is ignored rather than clearing the keyboard focus. A non-null date becomes
        /// the focused date, the view scrolls to it and the header follows.
        /// </summary>
        internal void UpdateKeyboardFocusedDate(DateTimeOffset? date, CalendarHeaderInfo headerInfo)
        {
            if (date.HasValue)
            {
                this.KeyboardFocusedDate = date.Value;
                this.ActiveNavigator?.ScrollToView(date.Value);
                this.UpdateHeaderText(headerInfo);
            }
        }

        /// <summary>
        /// Moves the collection-changed handler from the old blackout collection to the new one,
        /// validates only when the new one has entries, and always refreshes the flags.
        /// UpdateBlackOutDates reads Calendar.BlackoutDates, not the argument, so the property must
        /// already hold the new collection.
        /// </summary>
        internal void OnBlackoutDatesChanged(DateTimeOffsetCollection oldCollection, DateTimeOffsetCollection newCollection)
        {
            if (oldCollection != null)
            {
                oldCollection.CollectionChanged -= this.OnBlackOutItemCollectionChanged;
            }

            if (newCollection != null)
            {
                newCollection.CollectionChanged += this.OnBlackOutItemCollectionChanged;
                if (newCollection.Any())
                {
                    this.ActiveNavigator?.ValidateBlackOutDate();
                }
            }

            this.UpdateBlackOutDates();
        }

        /// <summary>
        /// Validation runs on every change, but the IsBlackout flags are refreshed only in month
        /// mode, because only the month collection is flagged.
        /// </summary>
        internal void OnBlackOutItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.ActiveNavigator?.ValidateBlackOutDate();
            if (this.Calendar?.DisplayMode == CalendarDisplayMode.Month)
            {
                this.UpdateBlackOutDates();
            }
        }

        /// <summary>
        /// Selects the clicked item when it is a day, or when its level equals the minimum display
        /// mode, such as a year item with a minimum of Decade. Otherwise it drills into the next
        /// finer view at the item's date: decade to Decade, year to Year, month to Month. A null
        /// model, or week and week-number items above the minimum level, do nothing.
        /// </summary>
        internal void OnCalendarItemClicked(CalendarItem container, Control header)
        {
            var model = container.DataContext as CalendarItemInfo;
            if ((model?.ItemType == CalendarItemType.Decade && this.Calendar?.MinDisplayMode == CalendarDisplayMode.Century) ||
                            (model?.ItemType == CalendarItemType.Year && this.Calendar?.MinDisplayMode == CalendarDisplayMode.Decade) ||
                            (model?.ItemType == CalendarItemType.Month && this.Calendar?.MinDisplayMode == CalendarDisplayMode.Year) ||
                            model?.ItemType == CalendarItemType.Day)
            {
                this.CalendarItemClicked(model);
            }
            else
            {
                switch (model?.ItemType)
                {
                    case CalendarItemType.Decade:
                        this.NavigateTo(model.Date, CalendarDisplayMode.Decade, header);
                        break;
                    case CalendarItemType.Year:
                        this.NavigateTo(model.Date, CalendarDisplayMode.Year, header);
                        break;
                    case CalendarItemType.Month:
                        this.NavigateTo(model.Date, CalendarDisplayMode.Month, header);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the display mode first, so the scroll goes to whichever navigator is active after
        /// that assignment. It then refreshes the header text, replays the header animation and
        /// re-queries the header commands.
        /// </summary>
        internal void NavigateTo(DateTimeOffset? scrollTo, CalendarDisplayMode? view, Control header)
        {
            if (this.Calendar != null)
            {
                if (view.HasValue)
                {
                    this.Calendar.DisplayMode = view.Value;
                }

                if (scrollTo.HasValue)
                {
                    this.ActiveNavigator?.ScrollToView(scrollTo.Value);
                }

                this.UpdateHeaderText(this.Calendar.HeaderInfo);
                AnimateHeaderDate(header);
                this.UpdateHeaderButtonsVisibility();
            }
        }

        /// <summary>
        /// Calls CanExecute with null on the parent-view, next and previous commands. The return
        /// values are not used here.
        /// </summary>
        internal void UpdateHeaderButtonsVisibility()
        {
			var header = this.Calendar?.HeaderInfo;
			if (header != null)
			{
				header.NavigateToParentView?.CanExecute(null);
				header.ScrollNext?.CanExecute(null);
				header.ScrollPrevious?.CanExecute(null);
			}
        }

        /// <summary>
        /// Reacts to edits of the selected-dates collection. In single mode, the first entry
        /// becomes SelectedDate. In None mode, any entry throws. In the other modes, newly added
        /// dates that the navigator reports as blackout throw ArgumentOutOfRangeException. An
        /// emptied collection clears SelectedDate, or refreshes the view when SelectedDate is
        /// already null.
        /// </summary>
        internal void OnSelectedDatesCollectionChanged(List<DateTimeOffset> newItems)
        {
            if (this.ActiveNavigator != null && this.Calendar != null)
            {
                var selectedDates = this.Calendar.SelectedDates;
                var selectedDate = this.Calendar.SelectedDate;
                var selectionMode = this.Calendar.SelectionMode;
                if (selectedDates != null && selectedDates.Count > 0)
                {
                    if (selectionMode == CalendarSelectionMode.Single)
                    {
                        this.Calendar.SelectedDate = selectedDates[0];
                    }
                    else if (selectionMode == CalendarSelectionMode.None)
                    {
                        throw new InvalidOperationException(this.selectedDatesException);
                    }
                    else if (newItems != null)
                    {
                        if (this.ActiveNavigator.IsBlackOutDate(newItems))
                        {
                            throw new ArgumentOutOfRangeException(this.blackoutDateExceptionForSelectedDates);
                        }
                    }
                }
                else if (selectedDate.HasValue)
                {
                    this.Calendar.SelectedDate = null;
                }
                else
                {
                    this.ActiveNavigator.UpdateInfo();
                }

                // Multiple mode with entries refreshes the view after validation, so newly added
                // dates show as selected.
                if (selectedDates != null && selectedDates.Count > 0 && selectionMode == CalendarSelectionMode.Multiple)
                {
                    this.ActiveNavigator.UpdateInfo();
                }
            }
        }

        /// <summary>
        /// Reacts to the whole selected-dates collection being replaced. It follows the same mode
        /// rules as the edit handler, but validates every entry against blackout dates instead of
        /// only new ones, and refreshes in multiple mode even when the collection is empty.
        /// </summary>
        internal void OnSelectedDatesChanged()
        {
            if (this.ActiveNavigator != null && this.Calendar != null)
            {
                var selectedDates = this.Calendar.SelectedDates;
                var selectionMode = this.Calendar.SelectionMode;
                if (selectedDates != null && selectedDates.Count > 0)
                {
                    if (selectionMode == CalendarSelectionMode.Single)
                    {
                        this.Calendar.SelectedDate = selectedDates[0];
                    }
                    else if (selectionMode == CalendarSelectionMode.None)
                    {
                        throw new InvalidOperationException(this.selectedDatesException);
                    }
                    else
                    {
                        this.ActiveNavigator.ValidateBlackOutDate();
                    }
                }

                if (selectionMode == CalendarSelectionMode.Multiple)
                {
                    this.ActiveNavigator.UpdateInfo();
                }
            }
        }

        /// <summary>
        /// Keeps SelectedDate and SelectedDates consistent after SelectedDate changes. In multiple
        /// mode, the date is appended to the collection, which is created if missing, unless an
        /// equal date is already present. In None mode, a non-null value throws. In the remaining
        /// modes, the first collection entry is replaced with the new value and blackout validation
        /// runs.
        /// </summary>
        internal void OnSelectedDateChanged(DateTimeOffset? newValue, CalendarHeaderInfo headerInfo)
        {
            if (this.ActiveNavigator != null && this.Calendar != null)
            {
                var selectedDates = this.Calendar.SelectedDates;
                var selectedDate = this.Calendar.SelectedDate;
                var selectionMode = this.Calendar.SelectionMode;
                if (selectedDate.HasValue)
                {
                    if (selectionMode == CalendarSelectionMode.Multiple)
                    {
                        if (selectedDates == null)
                        {
                            this.Calendar.SelectedDates = selectedDates = new DateTimeOffsetCollection();
                        }

                        if (!selectedDates.Any(date => date.IsEqualTo(selectedDate.Value)))
                        {
                            selectedDates.Add(selectedDate.Value);
                        }
                    }
                    else if (selectionMode == CalendarSelectionMode.None)
                    {
                        throw new InvalidOperationException(this.selectedDateException);
                    }
                    else
                    {
                        // The entry is replaced only when its calendar day differs, so a
                        // collection that already holds the same day is left untouched and raises
                        // no further change.
                        if (selectedDates != null && selectedDates.Count > 0 && selectedDates[0].Date != selectedDate.Value.Date)
                        {
                            selectedDates[0] = selectedDate.Value;
                        }

                        this.ActiveNavigator.ValidateBlackOutDate();
                    }
                }

                // Only single mode refreshes the view here and moves the display to the new date,
                // through the navigator's own SetDisplayDate.
                if (selectionMode == CalendarSelectionMode.Single)
                {
                    this.ActiveNavigator.UpdateInfo();
                    if (newValue.HasValue && headerInfo != null)
                    {
                        this.ActiveNavigator.SetDisplayDate(newValue, headerInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Returns display text for a date by item type, using cached formatters. Year and Decade
        /// share the year formatter, so a decade item shows the full year of its date. Week numbers
        /// come from SysCalendar's week-of-year with the control's rule and first day. Dates
        /// outside SysCalendar's supported range, and FormatException, yield "X". An unmatched
        /// type, or a null Calendar for a formatted type, yields an empty string.
        /// </summary>
        internal string GetLocalizedText(DateTimeOffset date, CalendarItemType? type, string custom = null)
        {
            DateTimeFormatter formatter = null;
            var str = string.Empty;
            switch (type)
            {
                case CalendarItemType.Day:
                    formatter = this.dayFormater ?? this.GetDateTimeFormatter(type);
                    break;
                case CalendarItemType.Week:
                    formatter = this.weekFormater ?? this.GetDateTimeFormatter(type);
                    break;
                case CalendarItemType.WeekNumber:
                    // Computed on every call and never cached. Returns an empty string without a
                    // Calendar.
                    return this.Calendar != null ? this.SysCalendar.GetWeekOfYear(date.Date, this.Calendar.WeekNumberRule, this.GetFirstDayOfWeek()).ToString(this.Calendar.WeekNumberFormat, CultureInfo.CurrentCulture) : string.Empty;
                case CalendarItemType.Month:
                    formatter = this.monthFormater ?? this.GetDateTimeFormatter(type);
                    break;
                case CalendarItemType.Year:
                case CalendarItemType.Decade:
                    formatter = this.yearFormater ?? this.GetDateTimeFormatter(type);
                    break;
                case null:
                    // Once built, the custom formatter is reused, and later custom patterns are
                    // ignored until ResetFormatter is called with a null type.
                    formatter = this.customFormater ?? this.GetDateTimeFormatter(type: null, custom: custom);
                    break;
            }

            try
            {
                // The range check uses the DateTime part of the date, while the formatter receives
                // the full DateTimeOffset.
                if (date.Date.IsLesserThan(CalendarExtentions.GetMinSupportedDateTime(this.SysCalendar)) || date.Date.IsGreaterThan(CalendarExtentions.GetMaxSupportedDateTime(this.SysCalendar)))
                {
                    str = "X";
                }
                else if (formatter != null)
                {
                    str = formatter.Format(date);
                }
            }
            catch (FormatException)
            {
                str = "X";
            }

            return str;
        }

        /// <summary>
        /// Clears cached formatters so that the next GetLocalizedText rebuilds them with current
        /// settings. A null type clears only the custom formatter. Year, Decade and WeekNumber have
        /// no case, so the year formatter is cleared only when resetAllFormatter is true.
        /// </summary>
        internal void ResetFormatter(CalendarItemType? type = null, bool resetAllFormatter = false)
        {
            if (resetAllFormatter)
            {
                this.dayFormater = null;
                this.weekFormater = null;
                this.monthFormater = null;
                this.yearFormater = null;
                this.customFormater = null;
            }
            else
            {
                switch (type)
                {
                    case CalendarItemType.Day:
                        this.dayFormater = null;
                        break;
                    case CalendarItemType.Week:
                        this.weekFormater = null;
                        break;
                    case CalendarItemType.Month:
                        this.monthFormater = null;
                        break;
                    case null:
                        this.customFormater = null;
                        break;
                }
            }
        }

        #endregion
        #region Private static methods

        /// <summary>
        /// Jumps to Normal without transitions, then enters ValueChanging with transitions, so the
        /// ValueChanging animation replays even if the header was already in that state.
        /// </summary>
        static void AnimateHeaderDate(Control header)
        {
            if (header != null)
            {
                VisualStateManager.GoToState(header, "Normal", false);
                VisualStateManager.GoToState(header, "ValueChanging", true);
            }
        }

        /// <summary>
        /// Trims from the end, or appends items of the given type, until the collection holds
        /// (rowCount + 1) * columnCount entries, with one extra column when week numbers are on.
        /// For example, 6 rows by 7 columns with week numbers gives (6 + 1) * (7 + 1) = 56 items.
        /// New items go at the end, leaving the week-number block at the front in place. The counts
        /// must not make the product negative.
        /// </summary>
        static void UpdateCalendarItems(ObservableCollection<CalendarItemInfo> dates, CalendarItemType type, int rowCount, int columnCount, bool showWeekNumbers = false)
        {
            columnCount += showWeekNumbers ? 1 : 0;
            var count = (rowCount + 1) * columnCount;
            if (dates.Count > count)
            {
                while (dates.Count != count)
                {
                    dates.RemoveAt(dates.Count - 1);
                }
            }
            else if (dates.Count < count)
            {
                while (dates.Count != count)
                {
                    dates.Add(new CalendarItemInfo() { ItemType = type });
                }
            }
        }

        /// <summary>
        /// Same resizing for the year-range collections of the decade and century views, without a
        /// week-number column. For example, 3 rows by 4 columns gives 16 items.
        /// </summary>
        static void UpdateCalendarItems(ObservableCollection<CalendarYearRangeItemInfo> dates, CalendarItemType type, int rowCount, int columnCount)
        {
            var count = (rowCount + 1) * columnCount;

            if (dates.Count > count)
            {
                while (dates.Count != count)
                {
                    dates.RemoveAt(dates.Count - 1);
                }
            }
            else if (dates.Count < count)
            {
                while (dates.Count != count)
                {
                    dates.Add(new CalendarYearRangeItemInfo() { ItemType = type });
                }
            }
        }

        /// <summary>
        /// For each view that exists, registers one callback for ColumnCount and one for RowCount,
        /// both routed to OnColumnRowCountChanged, and keeps the tokens so the callbacks can be
        /// removed later.
        /// </summary>
        void RegisterRowColumnCountChanges()
        {
            var items = this.MonthNavigator?.GetView();
            if (items != null)
            {
                this.monthViewColumnCountToken = items.RegisterPropertyChangedCallback(CalendarItemsLayout.ColumnCountProperty, this.OnColumnRowCountChanged);
                this.monthViewRowCountToken = items.RegisterPropertyChangedCallback(CalendarItemsLayout.RowCountProperty, this.OnColumnRowCountChanged);
            }

            items = this.YearNavigator?.GetView();
            if (items != null)
            {
                this.yearViewColumnCountToken = items.RegisterPropertyChangedCallback(CalendarItemsLayout.ColumnCountProperty, this.OnColumnRowCountChanged);
                this.yearViewRowCountToken = items.RegisterPropertyChangedCallback(CalendarItemsLayout.RowCountProperty, this.OnColumnRowCountChanged);
            }

            items = this.DecadeNavigator?.GetView();
            if (items != null)
            {
                this.decadeViewColumnCountToken = items.RegisterPropertyChangedCallback(CalendarItemsLayout.ColumnCountProperty, this.OnColumnRowCountChanged);
                this.decadeViewRowCountToken = items.RegisterPropertyChangedCallback(CalendarItemsLayout.RowCountProperty, this.OnColumnRowCountChanged);
            }

            items = this.CenturyNavigator?.GetView();
            if (items != null)
            {
                this.centuryViewColumnCountToken = items.RegisterPropertyChangedCallback(CalendarItemsLayout.ColumnCountProperty, this.OnColumnRowCountChanged);
                this.centuryViewRowCountToken = items.RegisterPropertyChangedCallback(CalendarItemsLayout.RowCountProperty, this.OnColumnRowCountChanged);
            }
        }

        /// <summary>
        /// Detaches the callbacks with the stored tokens. A view that did not exist at registration
        /// time is skipped, because its tokens were never set.
        /// </summary>
        void UnRegisterRowColumnCountChanges()
        {
            var items = this.MonthNavigator?.GetView();
            if (items != null)
            {
                items.UnregisterPropertyChangedCallback(CalendarItemsLayout.ColumnCountProperty, this.monthViewColumnCountToken);
                items.UnregisterPropertyChangedCallback(CalendarItemsLayout.RowCountProperty, this.monthViewRowCountToken);
            }

            items = this.YearNavigator?.GetView();
            if (items != null)
            {
                items.UnregisterPropertyChangedCallback(CalendarItemsLayout.ColumnCountProperty, this.yearViewColumnCountToken);
                items.UnregisterPropertyChangedCallback(CalendarItemsLayout.RowCountProperty, this.yearViewRowCountToken);
            }

            items = this.DecadeNavigator?.GetView();
            if (items != null)
            {
                items.UnregisterPropertyChangedCallback(CalendarItemsLayout.ColumnCountProperty, this.decadeViewColumnCountToken);
                items.UnregisterPropertyChangedCallback(CalendarItemsLayout.RowCountProperty, this.decadeViewRowCountToken);
            }

            items = this.CenturyNavigator?.GetView();
            if (items != null)
            {
                items.UnregisterPropertyChangedCallback(CalendarItemsLayout.ColumnCountProperty, this.centuryViewColumnCountToken);
                items.UnregisterPropertyChangedCallback(CalendarItemsLayout.RowCountProperty, this.centuryViewRowCountToken);
            }
        }

        /// <summary>
        /// Dispatches a selecting click by the current selection mode to the matching overload. The
        /// range and multiple overloads rely on this null check for Calendar.
        /// </summary>
        void CalendarItemClicked(CalendarItemInfo model)
        {
            if (this.Calendar != null)
            {
                var selecionMode = this.Calendar.SelectionMode;
                switch (selecionMode)
                {
                    case CalendarSelectionMode.None:
                        this.CalendarItemClicked();
                        break;
                    case CalendarSelectionMode.Single:
                        this.CalendarItemClicked(model, this.Calendar.SelectedDate);
                        break;
                    case CalendarSelectionMode.Multiple:
                        this.CalendarItemClicked(model, this.Calendar.SelectedDates);
                        break;
                    case CalendarSelectionMode.Range:
                        this.CalendarItemClicked(model, this.Calendar.SelectedRange);
                        break;
                }
            }
        }

        /// <summary>
        /// In None mode, a click never selects. It throws if a selected date or any selected dates
        /// are present.
        /// </summary>
        void CalendarItemClicked()
        {
            if (this.Calendar?.SelectedDate != null)
            {
                throw new InvalidOperationException(this.selectedDateNullException);
            }

            if (this.Calendar?.SelectedDates?.Count > 0)
            {
                throw new InvalidOperationException(this.selectedDatesEmptyException);
            }
        }

        /// <summary>
        /// Single selection toggle. When no item is tracked yet, the month items are searched for
        /// one matching the current selection, and the last match wins. The tracked item loses its
        /// Selected flag. Clicking the already selected date clears the selection. Any other click
        /// marks the clicked item and makes its date the new SelectedDate.
        /// </summary>
        void CalendarItemClicked(CalendarItemInfo model, DateTimeOffset? selectedDate)
        {
            if (this.MonthNavigator?.Dates != null && this.currentlySelectedItem == null && selectedDate != null)
            {
                foreach (var item in this.MonthNavigator.Dates)
                {
                    if (item.Date.IsEqualTo(selectedDate.Value))
                    {
                        this.currentlySelectedItem = item;
                    }
                }
            }

            if (this.currentlySelectedItem != null)
            {
                if (this.currentlySelectedItem.DateInfo.Contains(CalendarDateInfo.Selected))
                {
                    this.currentlySelectedItem.DateInfo = this.currentlySelectedItem.DateInfo.Remove(CalendarDateInfo.Selected);
                }
            }

            if (model != null && selectedDate != null && model.Date.IsEqualTo(selectedDate.Value))
            {
                selectedDate = null;
                this.currentlySelectedItem = null;
                model.DateInfo = model.DateInfo.Remove(CalendarDateInfo.Selected);
            }
            else if (model != null)
            {
                model.DateInfo = model.DateInfo.Add(CalendarDateInfo.Selected);
                selectedDate = model.Date;
                this.currentlySelectedItem = model;
            }

            if (this.Calendar != null)
            {
                this.Calendar.SelectedDate = selectedDate;
            }
        }

        /// <summary>
        /// Range selection by two clicks. A click inside the current range clears it. With no
        /// range, or a completed one, the click starts a new range at the item's date. Otherwise
        /// the click sets the second end.
        /// </summary>
        void CalendarItemClicked(CalendarItemInfo model, DateTimeOffsetRange selectedRange)
        {
            if (selectedRange != null && model.Date.IsInRange(selectedRange, true))
            {
                this.Calendar.SelectedRange = null;
            }
            else
            {
                if (selectedRange == null || selectedRange.HasRange())
                {
                    selectedRange = new DateTimeOffsetRange(model.Date, null);
                }
                else
                {
                    if (model.DateInfo.Contains(CalendarDateInfo.Selected))
                    {
                        model.DateInfo = model.DateInfo.Remove(CalendarDateInfo.Selected);
                    }

                    // A click on or after the start ends the range at the last date of the clicked
                    // unit, and writes that date back into the model. For example, in Year view a
                    // June click gives an end of June 30. A click before the start swaps the
                    // roles, so the range runs from the clicked date to the end of the start's
                    // unit. In Month view the end date is used unchanged.
                    if (model.Date.IsGreaterThanOrEqualTo(selectedRange.StartDate.Value))
                    {
                        model.Date = this.GetLastDateOfCurrentView(model.Date);
                        selectedRange = new DateTimeOffsetRange(selectedRange.StartDate, model.Date);
                    }
                    else
                    {
                        var lastDate = this.GetLastDateOfCurrentView(selectedRange.StartDate.Value);
                        selectedRange = new DateTimeOffsetRange(model.Date, lastDate);
                    }
                }

                this.currentlySelectedItem = model;
                this.Calendar.SelectedRange = selectedRange;
            }
        }

        /// <summary>
        /// Multiple selection toggle driven by the item's Selected flag. Selecting appends the
        /// item's date to the collection, and deselecting goes through RemoveSelectedDates so that
        /// coarser views remove every date the item covers.
        /// </summary>
        void CalendarItemClicked(CalendarItemInfo model, DateTimeOffsetCollection selectedDates)
        {
            if (model.DateInfo.Contains(CalendarDateInfo.Selected))
            {
                model.DateInfo = model.DateInfo.Remove(CalendarDateInfo.Selected);
                this.RemoveSelectedDates(model);
            }
            else
            {
                model.DateInfo = model.DateInfo.Add(CalendarDateInfo.Selected);
                selectedDates?.Add(model.Date);
            }
        }

        /// <summary>
        /// Builds a Windows formatter with the control's pattern for the item type, its language,
        /// the current geographic region's two-letter code, its calendar identifier and a 12-hour
        /// clock. The formatter is stored in the matching cache field and also returned. It returns
        /// null without a Calendar, or for WeekNumber items.
        /// </summary>
        DateTimeFormatter GetDateTimeFormatter(CalendarItemType? type, string custom = null)
        {
            if (this.Calendar != null)
            {
                var geographicRegion = new GeographicRegion();

                switch (type)
                {
                    case CalendarItemType.Day:
                        return this.dayFormater = new DateTimeFormatter(this.Calendar.DayFormat, new string[] { this.Calendar.Language }, geographicRegion.CodeTwoLetter, this.Calendar.CalendarIdentifier, ClockIdentifiers.TwelveHour);
                    case CalendarItemType.Week:
                        return this.weekFormater = new DateTimeFormatter(this.Calendar.DayOfWeekFormat, new string[] { this.Calendar.Language }, geographicRegion.CodeTwoLetter, this.Calendar.CalendarIdentifier, ClockIdentifiers.TwelveHour);
                    case CalendarItemType.Month:
                        return this.monthFormater = new DateTimeFormatter(this.Calendar.MonthFormat, new string[] { this.Calendar.Language }, geographicRegion.CodeTwoLetter, this.Calendar.CalendarIdentifier, ClockIdentifiers.TwelveHour);
                    case CalendarItemType.Year:
                    case CalendarItemType.Decade:
                        return this.yearFormater = new DateTimeFormatter("{year.full}", new string[] { this.Calendar.Language }, geographicRegion.CodeTwoLetter, this.Calendar.CalendarIdentifier, ClockIdentifiers.TwelveHour);
                    case null:
                        return this.customFormater = new DateTimeFormatter(custom, new string[] { this.Calendar.Language }, geographicRegion.CodeTwoLetter, this.Calendar.CalendarIdentifier, ClockIdentifiers.TwelveHour);
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps the week-number block in step with a change in week count by inserting or removing
        /// the difference at the front. For example, going from 4 to 6 inserts 2 items, and going
        /// from 6 to 4 removes 2. Nothing changes while week numbers are hidden, which matches the
        /// block being absent then.
        /// </summary>
        void UpdateWeekNumbersCollection(int newValue, int oldValue)
        {
            if (this.Calendar != null && this.Calendar.ShowWeekNumbers)
            {
                int weeksCount = newValue - oldValue;
                if (weeksCount > 0)
                {
                    while (weeksCount != 0)
                    {
                        var weekItem = new CalendarItemInfo();
                        weekItem.ItemType = CalendarItemType.WeekNumber;
                        this.MonthNavigator?.Dates?.Insert(0, weekItem);
                        weeksCount--;
                    }
                }
                else if (weeksCount < 0)
                {
                    while (weeksCount != 0)
                    {
                        this.MonthNavigator?.Dates?.RemoveAt(0);
                        weeksCount++;
                    }
                }

                this.UpdateWeekNumbers();
            }
        }

        /// <summary>
        /// In month view, removes the clicked date itself. In coarser views, removes every selected
        /// date that the navigator's Compare matches to the item, so one click can remove several
        /// dates.
        /// </summary>
        void RemoveSelectedDates(CalendarItemInfo model)
        {
            var selectedDates = this.Calendar?.SelectedDates;
            if (this.Calendar?.DisplayMode == CalendarDisplayMode.Month)
            {
                selectedDates?.Remove(model.Date);
            }
            else
            {
                for (int i = 0; i < selectedDates?.Count; i++)
                {
                    var item = selectedDates[i];
                    if (this.ActiveNavigator != null && this.ActiveNavigator.Compare(model, item))
                    {
                        selectedDates.Remove(item);
                        // Removing shifts later entries down one place, so the index steps back to
                        // check the entry that moved into this slot.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last date of the unit an item stands for in the current view: month in Year,
        /// year in Decade, decade in Century. In Month view, or without a Calendar, the date is
        /// returned unchanged.
        /// </summary>
        DateTimeOffset GetLastDateOfCurrentView(DateTimeOffset date)
        {
            switch (this.Calendar?.DisplayMode)
            {
                case CalendarDisplayMode.Year:
                    date = this.GetLastDateOfMonth(date);
                    break;
                case CalendarDisplayMode.Decade:
                    date = this.GetLastDateOfYear(date);
                    break;
                case CalendarDisplayMode.Century:
                    date = this.GetLastDateOfDecade(date);
                    break;
            }

            return date;
        }

        /// <summary>
        /// Adds the days remaining in the month, measured by SysCalendar, through the navigator's
        /// AddDays. For example, Feb 10 in a Gregorian leap year has 29 - 10 = 19 days left and
        /// gives Feb 29. Without an active navigator, the date is returned unchanged.
        /// </summary>
        DateTimeOffset GetLastDateOfMonth(DateTimeOffset date)
        {
            if (this.ActiveNavigator != null)
            {
                var day = this.SysCalendar.GetDayOfMonth(date.Date);
                var month = this.SysCalendar.GetMonth(date.Date);
                var year = this.SysCalendar.GetYear(date.Date);
                day = this.SysCalendar.GetDaysInMonth(year, month) - day;

                int addDay;
                date = this.ActiveNavigator.AddDays(date, day, out addDay, false, true);
            }

            return date;
        }

        /// <summary>
        /// Moves to month 12 of the same year by adding 12 minus the current month, then to that
        /// month's last day. For example, May 10 plus 7 months is Dec 10, which gives Dec 31.
        /// </summary>
        DateTimeOffset GetLastDateOfYear(DateTimeOffset date)
        {
            if (this.ActiveNavigator != null)
            {
                var month = this.SysCalendar.GetMonth(date.Date);
                month = 12 - month;
                int addMonth;
                date = this.ActiveNavigator.AddMonths(date, month, out addMonth, false, true);
                date = this.GetLastDateOfMonth(date);
            }

            return date;
        }

        /// <summary>
        /// A decade runs from a year ending in 0 to one ending in 9, in SysCalendar's year
        /// numbering. For example, 2023 gives a maxYear of 2029; adding 6 years and then going to
        /// the end of that year gives Dec 31, 2029.
        /// </summary>
        DateTimeOffset GetLastDateOfDecade(DateTimeOffset date)
        {
            if (this.ActiveNavigator != null)
            {
                var year = this.SysCalendar.GetYear(date.Date);
                var maxYear = ((year / 10) * 10) + 9;
                year = maxYear - year;
                int addYear;
                date = this.ActiveNavigator.AddYears(date, year, out addYear, false, true);
                date = this.GetLastDateOfYear(date);
            }

            return date;
        }

        /// <summary>
        /// Sets IsBlackout on every month item, including week-number items, to whether any
        /// blackout date matches its date. A null blackout collection clears every flag.
        /// </summary>
        void UpdateBlackOutDates()
        {
            var items = this.MonthNavigator?.Dates;
            var blackOutItems = this.Calendar?.BlackoutDates;
            if (items != null)
            {
                foreach (var info in items)
                {
                    bool containsBlackOutDay = blackOutItems != null && blackOutItems.Any(date => date.IsEqualTo(info.Date));
                    info.IsBlackout = containsBlackOutDay;
                }
            }
        }

        #endregion
    }
}
