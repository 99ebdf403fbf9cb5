/*
 * Flyout content that wraps an SfCalendar template part and keeps its SelectedRange in step with
 * the calendar's in both directions. Setting SelectedRange pushes it into the calendar when the
 * days differ and raises SelectedDateRangeChanged; a range picked in the calendar returns through
 * OnCalendarSelectedRangeChanged. Hook attaches the calendar handlers from OnApplyTemplate and
 * OnLoaded, and Unloaded removes them. While only a start is picked, the day-count limits decide
 * which days are disabled. Visual states show whether the OK button is enabled and on which side
 * the presets sit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel.Preview.InkWorkspace;
using Windows.Foundation;
using Windows.UI.WebUI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Syncfusion.UI.Xaml.Editors;
using Syncfusion.UI.Xaml.Calendar;
using Syncfusion.UI.Xaml.Core;
using Microsoft.UI.Xaml.Input;
using Windows.UI.Popups;
using System.Linq.Expressions;
using Windows.UI.Core;


namespace Syncfusion.UI.Xaml.Calendar
{
    public class DateRangeFlyoutPresenter :
        DropDownFlyoutPresenter,
        IDisposable
    {

        public DateRangeFlyoutPresenter()
        {
            DefaultStyleKey = typeof(DateRangeFlyoutPresenter);
            // Calendar handlers are attached on Loaded and detached on Unloaded, so they are wired
            // only while the presenter is in the visual tree.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #region Dependency Property

        /// <summary>
        /// Identifies <see cref="SelectedRange"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedRangeProperty =
            DependencyProperty.Register(
                nameof(SelectedRange),
                typeof(DateTimeOffsetRange),
                typeof(DateRangeFlyoutPresenter),
                new PropertyMetadata(null, OnSelectedRangeChanged));

        /// <summary>
        /// Identifies <see cref="MinDatesCountInRange"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinDatesCountInRangeProperty =
            DependencyProperty.Register(
                nameof(MinDatesCountInRange),
                typeof(ulong),
                typeof(DateRangeFlyoutPresenter),
                new PropertyMetadata(0ul));

        /// <summary>
        /// Identifies <see cref="MaxDatesCountInRange"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDatesCountInRangeProperty =
            DependencyProperty.Register(
                nameof(MaxDatesCountInRange),
                typeof(object),
                typeof(DateRangeFlyoutPresenter),
                new PropertyMetadata(null));


        /// <summary>
        /// Identifies <see cref="PresetPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PresetPositionProperty =
            DependencyProperty.Register(
                nameof(PresetPosition),
                typeof(PresetPosition),
                typeof(DateRangeFlyoutPresenter),
                new PropertyMetadata(PresetPosition.End));

        /// <summary>
        /// Identifies <see cref="MinDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinDateProperty =
            DependencyProperty.Register(
                "MinDate",
                typeof(DateTimeOffset),
                typeof(DateRangeFlyoutPresenter),
                new PropertyMetadata(new DateTimeOffset(1920, 1, 1, 0, 0, 0, new TimeSpan())));

        /// <summary>
        /// Identifies <see cref="MaxDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDateProperty =
            DependencyProperty.Register(
                "MaxDate",
                typeof(DateTimeOffset),
                typeof(DateRangeFlyoutPresenter),
                new PropertyMetadata(new DateTimeOffset(2120, 12, 31, 23, 59, 59, new TimeSpan())));

        #endregion Dependency Property

        #region Properties

        /// <summary>
        /// Gets or sets the selected date range.
        /// </summary>
        public DateTimeOffsetRange SelectedRange
        {
            get { return (DateTimeOffsetRange)GetValue(SelectedRangeProperty); }
            set { SetValue(SelectedRangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum number of dates that must be selected in the <see cref="SfCalendar.RangeStart"/> and the <see cref="SfCalendar.RangeEnd"/>.
        /// </summary>
        public ulong MinDatesCountInRange
        {
            // Zero means no minimum; the limit code checks for a nonzero value before applying it.
            get { return (ulong)GetValue(MinDatesCountInRangeProperty); }
            set { SetValue(MinDatesCountInRangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum number of dates that can be selected in the <see cref="SfCalendar.RangeStart"/> and the <see cref="SfCalendar.RangeEnd"/>.
        /// </summary>
        public ulong? MaxDatesCountInRange
        {
            // The property is registered as object with a null default so the nullable value can
            // be stored; null means no maximum, while 0 combined with a zero minimum makes a
            // single click select one day.
            get { return (ulong?)GetValue(MaxDatesCountInRangeProperty); }
            set { SetValue(MaxDatesCountInRangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the MinDate of the  <see cref="SfCalendar" />
        /// </summary>
        public DateTimeOffset MinDate
        {
            // MinDate and MaxDate are used by OnLoaded to keep the first displayed date between
            // them, compared by day.
            get { return (DateTimeOffset)GetValue(MinDateProperty); }
            set { SetValue(MinDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the MaxDate of the  <see cref="SfCalendar" />
        /// </summary>
        public DateTimeOffset MaxDate
        {
            get { return (DateTimeOffset)GetValue(MaxDateProperty); }
            set { SetValue(MaxDateProperty, value); }
        }

        /// <summary>
        /// Picks the EndAlignment or StartAlignment visual state in OnLoaded; the default is End.
        /// </summary>
        public PresetPosition PresetPosition
        {
            get { return (PresetPosition)GetValue(PresetPositionProperty); }
            set { SetValue(PresetPositionProperty, value); }
        }

        #endregion Properties

        #region Internal Properties

        /// <summary>
        /// Set from the "PresetView" template part; null when the template lacks it.
        /// </summary>
        internal ContentPresenter PresetsContentPresenter { get; set; }

        /// <summary>
        /// Set from the "Calendar" template part. Most calendar-dependent steps check it for null
        /// first.
        /// </summary>
        internal SfCalendar LeftCalendar { get; set; }
        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when a calendar item gets prepared.
        /// </summary>
        public event EventHandler<CalendarItemPreparedEventArgs>? ItemPrepared;

        /// <summary>
        /// Event raised when Selected date range get changed
        /// </summary>
        public event EventHandler<SelectedDateRangeChangedEventArgs>? SelectedDateRangeChanged;

        #endregion Public Events

        #region Framework Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Protected Methods
        protected override void OnApplyTemplate()
        {
            // Template parts are looked up again on each template application before the handlers
            // are rewired.
            LeftCalendar = GetTemplateChild("Calendar") as SfCalendar;
            PresetsContentPresenter = GetTemplateChild("PresetView") as ContentPresenter;
            if (LeftCalendar != null && SelectedRange != null)
            {
                // The presenter's range is copied in only when the calendar has none or a
                // different one by day. A null presenter range leaves the calendar as it is.
                if (LeftCalendar.SelectedRange == null || !SelectedRange.IsEqual(LeftCalendar.SelectedRange))
                {
                    LeftCalendar.SelectedRange = SelectedRange;
                }
            }

            // Hook first removes handlers from the current calendar, so calling it here and again
            // in OnLoaded does not attach them twice.
            Hook();
            base.OnApplyTemplate();
        }

        /// <summary>
        /// With disposing true, disposes the calendar and drops both template part references.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (LeftCalendar != null)
                {
                    LeftCalendar.Dispose();
                    LeftCalendar = null;
                }
                if (PresetsContentPresenter != null)
                {
                    PresetsContentPresenter = null;
                }
            }
        }
        #endregion

        #region Private Helper Methods
        private static void OnSelectedRangeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var flyout = (DateRangeFlyoutPresenter)sender;
            var oldValue = args.OldValue as DateTimeOffsetRange;
            var newValue = args.NewValue as DateTimeOffsetRange;

            if (newValue != null)
            {
                // A new range reaches the calendar unless it already holds the same days.
                if (flyout?.LeftCalendar != null)
                {
                    // IsEqual compares by day, so a range that differs only in time of day is not
                    // pushed again.
                    if (!newValue.IsEqual(flyout.LeftCalendar.SelectedRange))
                    {
                        flyout.LeftCalendar.SelectedRange = newValue;
                    }
                }
            }
            else
            {
                // Clearing is passed on only when the calendar still holds a range.
                if (flyout?.LeftCalendar?.SelectedRange != null)
                {
                    flyout.LeftCalendar.SelectedRange = null;
                }
            }
            if (flyout != null
                && flyout.SelectedDateRangeChanged != null)
            {
                // The event is raised too when the range is first set from null or cleared to null.
                if (oldValue != null || newValue != null)
                {
                    SelectedDateRangeChangedEventArgs eventargs = new(oldValue, newValue);
                    flyout.SelectedDateRangeChanged.Invoke(flyout, eventargs);
                }
            }
            // OK is enabled only when both ends are set; a range with only a start shows the
            // disabled state.
            if (flyout?.SelectedRange != null)
            {
                VisualStateManager.GoToState(flyout, flyout.SelectedRange.HasRange()
                    ? "OKButtonEnabled"
                    : "OKButtonDisabled", false);
            }
        }

        /// <summary>
        /// Always unhooks first so that handlers are never doubled on the same calendar.
        /// </summary>
        private void Hook()
        {
            UnHook();
            if (LeftCalendar != null)
            {
                LeftCalendar.SelectedDateRangeChanged += OnCalendarSelectedRangeChanged;
                LeftCalendar.ItemPrepared += OnCalendarItemPrepared;
            }
        }

        private void UnHook()
        {
            if (LeftCalendar != null)
            {
                LeftCalendar.SelectedDateRangeChanged -= OnCalendarSelectedRangeChanged;
                LeftCalendar.ItemPrepared -= OnCalendarItemPrepared;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            UnHook();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Hook();
            // Shows the month of the selected start, then moves the display back inside MinDate to
            // MaxDate if the focused date lies outside them. For example, a focused date after
            // MaxDate moves the display to MaxDate.
            if (SelectedRange != null
                && SelectedRange.StartDate != null)
            {
                LeftCalendar?.SetDisplayDate(SelectedRange.StartDate.Value);
            }
            if (LeftCalendar != null)
            {
                if (LeftCalendar.GetActiveNavigator()?.NavigatorState != null)
                {
                    var fd = LeftCalendar.GetActiveNavigator().NavigatorState.FocusedOrigin;
                    if (fd.IsGreaterThan(MaxDate))
                    {
                        LeftCalendar.SetDisplayDate(MaxDate);
                    }
                    if (fd.IsLesserThan(MinDate))
                    {
                        LeftCalendar.SetDisplayDate(MinDate);
                    }
                }
            }
            {
                if (SelectedRange != null)
                {
                    VisualStateManager.GoToState(this, SelectedRange.HasRange()
                        ? "OKButtonEnabled"
                        : "OKButtonDisabled", false);
                }
            }
            // Any value other than End selects the start alignment.
            VisualStateManager.GoToState(this, this.PresetPosition == PresetPosition.End ? "EndAlignment" : "StartAlignment", false);
        }

        /// <summary>
        /// Subscribers see each item first. When any subscriber exists and marks the item as
        /// blackout, the min/max and count checks are skipped.
        /// </summary>
        private void OnCalendarItemPrepared(object sender, CalendarItemPreparedEventArgs e)
        {
            if (ItemPrepared != null)
            {
                ItemPrepared.Invoke(this, e);
                if (e.ItemInfo.IsBlackout)
                {
                    return;
                }
            }

            // Days outside the navigator's min/max bounds are disabled before any count limit is
            // considered.
            if (LeftCalendar?.GetActiveNavigator() != null && LeftCalendar.GetActiveNavigator().IsBeyondMinMaxDate(e.ItemInfo))
            {
                e.ItemInfo.Add(CalendarDateInfo.Disabled);
            }
            else if (SelectedRange != null
                && SelectedRange.StartDate != null
                && SelectedRange.EndDate == null
                && (MaxDatesCountInRange != null || MinDatesCountInRange != 0))
            {
                // CanSelect returns true for days that break the count limits, so true here means
                // the day is disabled.
                if (CanSelect(e.ItemInfo.Date.Date))
                {
                    e.ItemInfo.Add(CalendarDateInfo.Disabled);
                }
            }
        }
        private void OnCalendarSelectedRangeChanged(object sender, SelectedDateRangeChangedEventArgs e)
        {
            // With both limits at zero, picking a start immediately completes a one-day range
            // whose end equals its start.
            if (MaxDatesCountInRange != null && MaxDatesCountInRange == 0 && MinDatesCountInRange == 0)
            {
                if (e.RangeStartNewValue != null && e.RangeEndNewValue == null)
                {
                    SelectedRange = new DateTimeOffsetRange(e.RangeStartNewValue, e.RangeStartNewValue);
                    return;
                }

            }
            if (e.RangeStartNewValue == null && e.RangeEndNewValue == null)
            {
                SelectedRange = null;
            }
            else
            {
                // Assigning SelectedRange runs OnSelectedRangeChanged, which pushes the value back
                // to the calendar only if its days differ, so no loop forms.
                SelectedRange = new DateTimeOffsetRange(e.RangeStartNewValue, e.RangeEndNewValue);
                if (LeftCalendar != null && (MaxDatesCountInRange != null || MinDatesCountInRange != 0))
                {
                    ValidateDayCount(LeftCalendar);
                }
            }
        }

        /// <summary>
        /// Walks the realized CalendarItem elements. Blackout dates are marked and stop taking
        /// hits. Other days are disabled only while a start is set without an end; otherwise they
        /// are re-enabled.
        /// </summary>
        private void ValidateDayCount(SfCalendar calendar)
        {
            var items = VisualTree.FindDescendants<CalendarItem>(calendar).ToList();
            foreach (CalendarItem item in items)
            {
                if (item.DataContext is CalendarItemInfo itemInfo)
                {
                    var date = itemInfo.Date.Date;
                    if (calendar.BlackoutDates != null && calendar.BlackoutDates.Contains(date))
                    {
                        itemInfo.IsBlackout = true;
                        item.IsHitTestVisible = false;
                    }
                    else
                    {
                        // Once an end is chosen or there is no start, canSelect is false and every
                        // non-blackout day is enabled again.
                        var canSelect = SelectedRange is { StartDate: not null } && SelectedRange.EndDate == null ? CanSelect(date) : false;
                        if (canSelect)
                        {
                            itemInfo.Add(CalendarDateInfo.Disabled);
                            item.IsEnabled = false;
                        }
                        else
                        {
                            itemInfo.Remove(CalendarDateInfo.Disabled);
                            item.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the date breaks a limit relative to the chosen start. With the start
        /// on day 10 and a maximum of 3, days after 13 or before 7 give true. With a minimum of 3,
        /// days 8 through 12 give true, the start day included. With no maximum and a zero minimum,
        /// the result is false.
        /// </summary>
        private bool CanSelect(DateTime date)
        {
            if (SelectedRange is { StartDate: not null })
            {
                DateTime selectStart = SelectedRange.StartDate.Value.Date;

                if (MaxDatesCountInRange != null)
                {
                    // AddDays throws when the shifted date falls outside DateTime's range, so an
                    // extremely large maximum throws here.
                    if (date > selectStart.AddDays(MaxDatesCountInRange.Value) || date < selectStart.AddDays(-Convert.ToInt64(MaxDatesCountInRange.Value)))
                    {
                        return true;
                    }
                }

                if (MinDatesCountInRange != 0ul)
                {
                    // The minimum check returns its own result, so it decides every date that the
                    // maximum check did not already reject.
                    return date < selectStart.AddDays(MinDatesCountInRange) && date > selectStart.AddDays(-Convert.ToInt64(MinDatesCountInRange));
                }
            }
            return false;
        }
        #endregion

    }
}
