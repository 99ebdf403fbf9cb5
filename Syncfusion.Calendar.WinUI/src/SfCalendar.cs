/*
 * Implements a calendar control that shows dates in four drill-down views (month, year, decade,
 * century) and supports single, multiple or range selection within a MinDate–MaxDate window. The
 * control owns one NavigatorState, which holds the shared focus, origin, formatter and view state.
 * Property-changed callbacks, input overrides and header commands mostly translate changes into
 * calls on that state or on its active navigator. OnApplyTemplate binds the four template
 * ItemsRepeaters to the navigators' item collections and hands their layouts to the state.
 * HookEvents and UnHookEvents attach and detach handlers as the control is templated, loaded and
 * unloaded, and Dispose tears everything down.
 */
using Syncfusion.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Editors;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Syncfusion.UI.Xaml.Core;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Windows.Foundation;
using Windows.System;
using Syncfusion.Core.WinUI;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Represents the <see cref="SfCalendar"/> class, which allows user to select single or multiple, range of dates from a month view calendar.
    /// The SfCalendar supports navigation between month, year, decade and century view of the calendar, with following restrictions,
    /// min dates and max dates restrictions, blackout dates, etc.
    /// </summary>
    /// <example>
    /// This example shows how to represents the <see cref="SfCalendar"/> class in XAML.
    /// <code lang="XAML">
    ///     <![CDATA[
    ///         <Window x:Class="GettingStarted.MainWindow"
    ///         xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation"
    ///         xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
    ///         xmlns:syncfusion="using:Syncfusion.UI.Xaml.Calendar">
    ///         <Grid> 
    ///         <syncfusion:SfCalendar/>
    ///         </Grid> 
    ///         </Window>
    ///     ]]>
    /// </code>
    /// <code lang="C#">
    ///     <![CDATA[
    ///         SfCalendar calendar = new SfCalendar();    
    ///     ]]>
    /// </code>
    /// </example>
    public class SfCalendar : Control, IDisposable
    {
        #region Fields

        /// <summary>
        /// Shared state for all four views. It is created in the constructor, so it exists before
        /// any template is applied, and it is set to null only by Dispose. Nearly every member
        /// guards against it being null after disposal.
        /// </summary>
        private NavigatorState navigatorState;
        /// <summary>
        /// Template part "WeekDayNames". It holds the day-of-week header items, is rebuilt through
        /// UpdateWeekItems, and supplies the row height recorded in OnWeekDaySizeChanged.
        /// </summary>
        private Grid weekDayNamesGrid;
        /// <summary>
        /// Template part "OutterGrid". Its size changes re-clip it, it receives the culture or
        /// FlowDirection flow direction, and ScrollNavigation reads its FlowDirection to choose the
        /// animation direction.
        /// </summary>
        private Grid outterGrid;
        /// <summary>
        /// Template part "MonthOutterGrid", clipped to its own size like outterGrid.
        /// </summary>
        private Grid monthOutterGrid;
        /// <summary>
        /// Template part "CalendarHeader". Item clicks and parent-view navigation are ignored while
        /// it is null.
        /// </summary>
        private CalendarHeader header;
        /// <summary>
        /// Token from RegisterPropertyChangedCallback for LanguageProperty. UnHookEvents needs it
        /// to unregister.
        /// </summary>
        private long languageToken;
        /// <summary>
        /// Token from RegisterPropertyChangedCallback for FlowDirectionProperty. UnHookEvents needs
        /// it to unregister.
        /// </summary>
        private long flowDirectionToken;
        /// <summary>
        /// Repeater for the month view, bound to the month navigator's Dates.
        /// </summary>
        private ItemsRepeater monthViewRepeater;
        /// <summary>
        /// Repeater for the year view, bound to the year navigator's Months.
        /// </summary>
        private ItemsRepeater yearViewRepeater;
        /// <summary>
        /// Repeater for the decade view, bound to the decade navigator's Years.
        /// </summary>
        private ItemsRepeater decadeViewRepeater;
        /// <summary>
        /// Repeater for the century view, bound to the century navigator's Decades.
        /// </summary>
        private ItemsRepeater centuryViewRepeater;
        /// <summary>
        /// Set from the disposing argument of Dispose(bool). OnItemViewRepeaterElementClearing
        /// disposes cleared elements only once this is true.
        /// </summary>
        private bool isDisposed;
        /// <summary>
        /// Message for the InvalidOperationException thrown by ValidateDisplayMode.
        /// </summary>
        private string minDisplayModeException = "MinDisplayMode should not be greater than MaxDisplayMode.";
        /// <summary>
        /// Message for the InvalidOperationException thrown by ValidateMinMaxDate.
        /// </summary>
        private string minDateException = "MinDate should be less than or equal to MaxDate.";
        #endregion

        #region Dependency properties

        /// <summary>
        /// Identifies the <see cref="MinDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinDateProperty = DependencyProperty.Register(
            "MinDate", typeof(DateTimeOffset), typeof(SfCalendar),
            new PropertyMetadata(new DateTimeOffset(1920, 1, 1, 0, 0, 0, new TimeSpan(0L)), OnMinDateChanged));

        /// <summary>
        /// Identifies the <see cref="MaxDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDateProperty = DependencyProperty.Register(
            "MaxDate", typeof(DateTimeOffset), typeof(SfCalendar),
            new PropertyMetadata(new DateTimeOffset(2120, 12, 31, 23, 59, 59, new TimeSpan(0L)), OnMaxDateChanged));

        /// <summary>
        /// Identifies the <see cref="CalendarIdentifier"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarIdentifierProperty = DependencyProperty.Register(
            "CalendarIdentifier", typeof(string), typeof(SfCalendar),
            new PropertyMetadata("GregorianCalendar", OnCalendarIdentifierChanged));

        /// <summary>
        /// Identifies the <see cref="DisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register(
            "DisplayMode", typeof(CalendarDisplayMode), typeof(SfCalendar),
            new PropertyMetadata(CalendarDisplayMode.Month, OnDisplayModeChanged));

        /// <summary>
        /// Identifies the <see cref="MaxDisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDisplayModeProperty = DependencyProperty.Register(
            "MaxDisplayMode", typeof(CalendarDisplayMode), typeof(SfCalendar),
            new PropertyMetadata(CalendarDisplayMode.Century, OnMinMaxDisplayModeChanged));

        /// <summary>
        /// Identifies the <see cref="MinDisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinDisplayModeProperty = DependencyProperty.Register(
            "MinDisplayMode", typeof(CalendarDisplayMode), typeof(SfCalendar),
            new PropertyMetadata(CalendarDisplayMode.Month, OnMinMaxDisplayModeChanged));

        /// <summary>
        /// Identifies the <see cref="FirstDayOfWeek"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FirstDayOfWeekProperty = DependencyProperty.Register(
            "FirstDayOfWeek", typeof(FirstDayOfWeek), typeof(SfCalendar),
            new PropertyMetadata(FirstDayOfWeek.Auto, OnFirstDayOfWeekChanged));

        /// <summary>
        /// Identifies the <see cref="NumberOfWeeksInView"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NumberOfWeeksInViewProperty = DependencyProperty.Register(
            "NumberOfWeeksInView", typeof(int), typeof(SfCalendar),
            new PropertyMetadata(6, OnNumberOfWeeksInViewChanged));

        /// <summary>
        /// Identifies the <see cref="MonthHeaderFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthHeaderFormatProperty = DependencyProperty.Register(
            "MonthHeaderFormat", typeof(string), typeof(SfCalendar),
            new PropertyMetadata("month year", OnMonthHeaderFormatChanged));

        /// <summary>
        /// Identifies the <see cref="DayOfWeekFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DayOfWeekFormatProperty = DependencyProperty.Register(
            "DayOfWeekFormat", typeof(string), typeof(SfCalendar),
            new PropertyMetadata("{dayofweek.abbreviated(2)}", OnDayOfWeekFormatChanged));

        /// <summary>
        /// Identifies the <see cref="MonthFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthFormatProperty = DependencyProperty.Register(
            "MonthFormat", typeof(string), typeof(SfCalendar),
            new PropertyMetadata("{month.abbreviated}", OnMonthFormatChanged));

        /// <summary>
        /// Identifies the <see cref="DayFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DayFormatProperty = DependencyProperty.Register(
            "DayFormat", typeof(string), typeof(SfCalendar),
            new PropertyMetadata("{day.integer}", OnDateFormatChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedDateProperty = DependencyProperty.Register(
            "SelectedDate", typeof(object), typeof(SfCalendar),
            new PropertyMetadata(null, OnSelectedDateChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedRange"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedRangeProperty = DependencyProperty.Register(
            "SelectedRange", typeof(DateTimeOffsetRange), typeof(SfCalendar),
            new PropertyMetadata(null, OnSelectedRangeChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedDates"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedDatesProperty = DependencyProperty.Register(
            "SelectedDates", typeof(DateTimeOffsetCollection), typeof(SfCalendar),
            new PropertyMetadata(null, OnSelectedDatesChanged));

        /// <summary>
        /// Identifies the <see cref="SelectionMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            "SelectionMode", typeof(CalendarSelectionMode), typeof(SfCalendar),
            new PropertyMetadata(CalendarSelectionMode.Single, OnSelectionModeChanged));

        /// <summary>
        /// Identifies the <see cref="HeaderInfo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderInfoProperty = DependencyProperty.Register(
            "HeaderInfo", typeof(CalendarHeaderInfo), typeof(SfCalendar),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="OutOfScopeVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OutOfScopeVisibilityProperty = DependencyProperty.Register(
            "OutOfScopeVisibility", typeof(OutOfScopeVisibility), typeof(SfCalendar),
            new PropertyMetadata(OutOfScopeVisibility.Enabled, OnOutOfScopeVisibilityChanged));

        /// <summary>
        /// Identifies the <see cref="SelectionHighlightMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionHighlightModeProperty = DependencyProperty.Register(
            "SelectionHighlightMode", typeof(SelectionHighlightMode), typeof(SfCalendar),
            new PropertyMetadata(SelectionHighlightMode.Outline, OnSelectionHighlightModeChanged));

        /// <summary>
        /// Identifies the <see cref="SelectionShape"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionShapeProperty = DependencyProperty.Register(
            "SelectionShape", typeof(SelectionShape), typeof(SfCalendar),
            new PropertyMetadata(SelectionShape.Circle, OnSelectionShapeChanged));

        /// <summary>
        /// Identifies the <see cref="BlackoutDates"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BlackoutDatesProperty = DependencyProperty.Register(
            "BlackoutDates", typeof(DateTimeOffsetCollection), typeof(SfCalendar),
            new PropertyMetadata(null, OnBlackoutDatesChanged));

        /// <summary>
        /// Identifies the <see cref="NavigationDirection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NavigationDirectionProperty = DependencyProperty.Register(
            "NavigationDirection", typeof(Orientation), typeof(SfCalendar),
            new PropertyMetadata(Orientation.Vertical, OnNavigationDirectionChanged));

        /// <summary>
        /// Identifies the <see cref="ShowWeekNumbers"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowWeekNumbersProperty = DependencyProperty.Register(
            "ShowWeekNumbers", typeof(bool), typeof(SfCalendar),
            new PropertyMetadata(false, OnShowWeekNumbersChanged));

        /// <summary>
        /// Identifies the <see cref="WeekNumberRule"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekNumberRuleProperty = DependencyProperty.Register(
            "WeekNumberRule", typeof(CalendarWeekRule), typeof(SfCalendar),
            new PropertyMetadata(CalendarWeekRule.FirstDay, OnWeekNumberPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="WeekNumberFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekNumberFormatProperty = DependencyProperty.Register(
            "WeekNumberFormat", typeof(string), typeof(SfCalendar),
            new PropertyMetadata("#", OnWeekNumberPropertyChanged));

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the <see cref="SfCalendar.SelectedDate"/> property value changed.
        /// </summary>
        public event EventHandler<SelectedDateChangedEventArgs> SelectedDateChanged;

        /// <summary>
        /// Occurs when the <see cref="SfCalendar.SelectedDates"/> property value changed.
        /// </summary>
        public event EventHandler<SelectedDatesChangedEventArgs> SelectedDatesChanged;

        /// <summary>
        /// Occurs when the <see cref="SfCalendar.SelectedRange"/> property value changed.
        /// </summary>
        public event EventHandler<SelectedDateRangeChangedEventArgs> SelectedDateRangeChanged;

        /// <summary>
        /// Occurs when calendar item is prepared. You can customize the calendar item by handling this event.
        /// </summary>
        public event EventHandler<CalendarItemPreparedEventArgs> ItemPrepared;

        #endregion

        #region Internal events

        /// <summary>
        /// Occurs when navigator Wheel/drag navigation occurs.
        /// </summary>
        internal event EventHandler<CancelEventArgs> ViewScrolled;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the number of weeks shown in the month view.
        /// </summary>
        public int NumberOfWeeksInView
        {
            // Changing this value runs OnNumberOfWeeksInViewChanged, which hands both the old and
            // new counts to the navigator state.
            get { return (int)this.GetValue(NumberOfWeeksInViewProperty); }
            set { this.SetValue(NumberOfWeeksInViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the first day of the week.
        /// </summary>
        public FirstDayOfWeek FirstDayOfWeek
        {
            // A new value rebuilds the week-day header and rescrolls to the focused origin, so
            // rows line up with the new first day.
            get { return (FirstDayOfWeek)this.GetValue(FirstDayOfWeekProperty); }
            set { this.SetValue(FirstDayOfWeekProperty, value); }
        }

        /// <summary>
        /// Gets or sets the current display mode of the calendar.
        /// </summary>
        public CalendarDisplayMode DisplayMode
        {
            // Assignments pass through OnDisplayModeChanged, which clamps the value into the
            // MinDisplayMode–MaxDisplayMode range and may write it again.
            get { return (CalendarDisplayMode)this.GetValue(DisplayModeProperty); }
            set { this.SetValue(DisplayModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the lowest display mode the calendar can navigate to.
        /// </summary>
        public CalendarDisplayMode MinDisplayMode
        {
            // Raising this above the current DisplayMode lifts DisplayMode to it. A value above
            // MaxDisplayMode makes ValidateDisplayMode throw.
            get { return (CalendarDisplayMode)this.GetValue(MinDisplayModeProperty); }
            set { this.SetValue(MinDisplayModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the highest display mode the calendar can navigate to.
        /// </summary>
        public CalendarDisplayMode MaxDisplayMode
        {
            // Lowering this below the current DisplayMode pulls DisplayMode down to it. The
            // parent-view command is disabled while DisplayMode equals it.
            get { return (CalendarDisplayMode)this.GetValue(MaxDisplayModeProperty); }
            set { this.SetValue(MaxDisplayModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the calendar system used by the calendar.
        /// </summary>
        public string CalendarIdentifier
        {
            // Changing it swaps the system calendar, resets all formatters, and may narrow MinDate
            // and MaxDate to the range that calendar supports.
            get { return (string)this.GetValue(CalendarIdentifierProperty); }
            set { this.SetValue(CalendarIdentifierProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum date that can be displayed and selected.
        /// </summary>
        public DateTimeOffset MinDate
        {
            // Default is 1 January 1920 at offset zero. Setting a value later than MaxDate throws
            // InvalidOperationException from the change callback.
            get { return (DateTimeOffset)this.GetValue(MinDateProperty); }
            set { this.SetValue(MinDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum date that can be displayed and selected.
        /// </summary>
        public DateTimeOffset MaxDate
        {
            // Default is 31 December 2120, 23:59:59, at offset zero. Setting a value earlier than
            // MinDate throws InvalidOperationException from the change callback.
            get { return (DateTimeOffset)this.GetValue(MaxDateProperty); }
            set { this.SetValue(MaxDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format of the day items.
        /// </summary>
        public string DayFormat
        {
            // Changing it resets only the day formatter and refreshes the active navigator's item
            // text.
            get { return (string)this.GetValue(DayFormatProperty); }
            set { this.SetValue(DayFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format of the month items.
        /// </summary>
        public string MonthFormat
        {
            // Changing it resets the month formatter and refreshes the year navigator, even when
            // another view is active.
            get { return (string)this.GetValue(MonthFormatProperty); }
            set { this.SetValue(MonthFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format of the week day names.
        /// </summary>
        public string DayOfWeekFormat
        {
            // Changing it resets the week formatter and rebuilds the day-of-week header items.
            get { return (string)this.GetValue(DayOfWeekFormatProperty); }
            set { this.SetValue(DayOfWeekFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format of the month header text.
        /// </summary>
        public string MonthHeaderFormat
        {
            // Changing it resets the header formatter with no item type, then recomputes the
            // header text.
            get { return (string)this.GetValue(MonthHeaderFormatProperty); }
            set { this.SetValue(MonthHeaderFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected date.
        /// </summary>
        public DateTimeOffset? SelectedDate
        {
            // The property is registered as object with a null default, so the getter unboxes it
            // to a nullable DateTimeOffset; null means no date is selected.
            get { return (DateTimeOffset?)this.GetValue(SelectedDateProperty); }
            set { this.SetValue(SelectedDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected date range.
        /// </summary>
        public DateTimeOffsetRange SelectedRange
        {
            // A range whose StartDate is null has its EndDate forced to null in
            // OnSelectedRangeChanged.
            get { return (DateTimeOffsetRange)this.GetValue(SelectedRangeProperty); }
            set { this.SetValue(SelectedRangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the collection of selected dates.
        /// </summary>
        public DateTimeOffsetCollection SelectedDates
        {
            // The constructor assigns an empty collection, so this is non-null until Dispose.
            // Replacing it moves the CollectionChanged subscription to the new collection.
            get { return (DateTimeOffsetCollection)this.GetValue(SelectedDatesProperty); }
            set { this.SetValue(SelectedDatesProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selection mode of the calendar.
        /// </summary>
        public CalendarSelectionMode SelectionMode
        {
            // Switching modes clears every selection property the new mode does not use; see
            // OnSelectionModeChanged.
            get { return (CalendarSelectionMode)this.GetValue(SelectionModeProperty); }
            set { this.SetValue(SelectionModeProperty, value); }
        }

        /// <summary>
        /// Gets the header information of the calendar.
        /// </summary>
        public CalendarHeaderInfo HeaderInfo
        {
            // The setter is private. The constructor creates the instance, and HookEvents attaches
            // the three header commands to it.
            get { return (CalendarHeaderInfo)this.GetValue(HeaderInfoProperty); }
            private set { this.SetValue(HeaderInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets how the out of scope dates are shown.
        /// </summary>
        public OutOfScopeVisibility OutOfScopeVisibility
        {
            // Forwarded to the navigator state on change and again on every template application.
            get { return (OutOfScopeVisibility)this.GetValue(OutOfScopeVisibilityProperty); }
            set { this.SetValue(OutOfScopeVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets how the selected dates are highlighted.
        /// </summary>
        public SelectionHighlightMode SelectionHighlightMode
        {
            // Forwarded to the navigator state on change and again on every template application.
            get { return (SelectionHighlightMode)this.GetValue(SelectionHighlightModeProperty); }
            set { this.SetValue(SelectionHighlightModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the shape of the selection highlight.
        /// </summary>
        public SelectionShape SelectionShape
        {
            // Forwarded to the navigator state on change and again on every template application.
            get { return (SelectionShape)this.GetValue(SelectionShapeProperty); }
            set { this.SetValue(SelectionShapeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the direction in which the calendar views are navigated.
        /// </summary>
        public Orientation NavigationDirection
        {
            // Vertical lets wheel and touch scroll continuously. Horizontal turns touch swipes
            // into whole-page moves and disables wheel scrolling.
            get { return (Orientation)this.GetValue(NavigationDirectionProperty); }
            set { this.SetValue(NavigationDirectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the collection of dates that cannot be selected.
        /// </summary>
        public DateTimeOffsetCollection BlackoutDates
        {
            // Replacing the collection hands both the old and new instances to the navigator
            // state. HookEvents also routes the collection's item changes to it.
            get { return (DateTimeOffsetCollection)this.GetValue(BlackoutDatesProperty); }
            set { this.SetValue(BlackoutDatesProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the week numbers are shown.
        /// </summary>
        public bool ShowWeekNumbers
        {
            // Toggling it rebuilds the week-number collection and the week-day header, which gains
            // or loses its week-number column.
            get { return (bool)this.GetValue(ShowWeekNumbersProperty); }
            set { this.SetValue(ShowWeekNumbersProperty, value); }
        }

        /// <summary>
        /// Gets or sets the rule used to calculate the week numbers.
        /// </summary>
        public CalendarWeekRule WeekNumberRule
        {
            // Read by the navigator state when it recomputes week numbers; any change triggers
            // UpdateWeekNumbers.
            get { return (CalendarWeekRule)this.GetValue(WeekNumberRuleProperty); }
            set { this.SetValue(WeekNumberRuleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format of the week numbers.
        /// </summary>
        public string WeekNumberFormat
        {
            // Shares its change callback with WeekNumberRule, so either change recomputes the week
            // numbers.
            get { return (string)this.GetValue(WeekNumberFormatProperty); }
            set { this.SetValue(WeekNumberFormatProperty, value); }
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Scrolls the calendar to the specified date, irrespective of the current view mode.
        /// </summary>
        /// <param name="scrollTo">The date.</param>
        /// <example>
        /// This example shows how to scroll the calendar to specified date.
        /// <code lang="XAML">
        ///     <![CDATA[
        ///         <Window x:Class="GettingStarted.MainWindow"
        ///           xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation"
        ///           xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
        ///           xmlns:syncfusion="using:Syncfusion.UI.Xaml.Calendar">
        ///          <Grid> 
        ///           <syncfusion:SfCalendar x:Name="calendar1"/>
        ///          </Grid> 
        ///          </Window>
        ///     ]]>
        /// </code>
        /// <code lang="C#">
        /// <![CDATA[
        ///         SfCalendar calendar = new SfCalendar();
        ///         calendar.SetDisplayDate(new DateTimeOffset(2012, 12, 24,0,0,0,new TimeSpan(0)));
        /// ]]>
        /// </code>
        /// </example>
        public void SetDisplayDate(DateTimeOffset scrollTo)
        {
            // Does nothing once Dispose has cleared the navigator state. Otherwise the state
            // scrolls and updates the header through HeaderInfo.
            navigatorState?.SetDisplayDate(scrollTo, HeaderInfo);
        }

        /// <summary>
        /// Releases the resources used by the calendar.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed teardown, then suppresses finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Returns false when there is no active navigator, for example after disposal, so callers
        /// treat the date as selectable.
        /// </summary>
        internal bool IsBlackOutDate(DateTimeOffset? selectedDate)
        {
            return this.GetActiveNavigator() != null ? this.GetActiveNavigator().IsBlackOutDate(selectedDate) : false;
        }

        /// <summary>
        /// The active navigator follows DisplayMode through UpdateCurrentView. It is null once the
        /// navigator state is gone.
        /// </summary>
        internal NavigatorBase GetActiveNavigator()
        {
            return this.navigatorState?.ActiveNavigator;
        }

        /// <summary>
        /// Requires the template header, because the navigator state uses it to drill into a child
        /// view or to select.
        /// </summary>
        internal void OnCalendarItemClicked(CalendarItem container)
        {
            if (this.header != null)
            {
                this.navigatorState?.OnCalendarItemClicked(container, this.header);
            }
        }

        /// <summary>
        /// Called as each item is realized. Items without a CalendarItemInfo data context are
        /// skipped entirely.
        /// </summary>
        internal void RaiseItemPreparedEvent(CalendarItem container)
        {
            CalendarItemInfo itemInfo = container.DataContext as CalendarItemInfo;
            if (itemInfo == null)
            {
                return;
            }

            // Handlers run before this method applies the blackout and disabled flags below. Those
            // flags are only ever set here, never cleared.
            if (this.ItemPrepared != null)
            {
                CalendarItemPreparedEventArgs args = new CalendarItemPreparedEventArgs(container, itemInfo);
                this.ItemPrepared.Invoke(this, args);
            }

            if (this.GetActiveNavigator()?.IsBlackout(itemInfo) ?? false)
            {
                itemInfo.IsBlackout = true;
            }

            if (this.GetActiveNavigator()?.IsBeyondMinMaxDate(itemInfo) ?? false)
            {
                // Items outside MinDate–MaxDate receive the Disabled flag through the
                // CalendarExtentions helper.
                CalendarExtentions.Add(itemInfo, CalendarDateInfo.Disabled);
            }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Releases the resources used by the calendar.
        /// </summary>
        /// <param name="disposing">Whether the managed resources are released.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Recorded before any teardown, so element-clearing callbacks that run during disposal
            // already see the flag.
            this.isDisposed = disposing;
            if (!disposing)
            {
                return;
            }

            // Event handlers and header commands are detached first, before the objects they point
            // at are cleared below.
            this.UnHookEvents();
            this.Loaded -= this.OnLoaded;
            this.Unloaded -= this.OnUnloaded;
            // Empties and drops the selected range before the rest of the state is released.
            this.ClearSelectedRange();
            if (this.HeaderInfo != null)
            {
                this.HeaderInfo = null;
            }

            if (this.weekDayNamesGrid != null)
            {
                // Each child of the week-day grid is cast to CalendarItem and disposed.
                foreach (CalendarItem item in this.weekDayNamesGrid.Children)
                {
                    item.Dispose();
                }

                this.weekDayNamesGrid.Children.Clear();
                this.weekDayNamesGrid = null;
            }

            if (this.header != null)
            {
                this.header.Dispose();
                this.header = null;
            }

            if (this.SelectedDates != null)
            {
                // The collection is emptied before the property is set to null.
                this.SelectedDates.Clear();
                this.SelectedDates = null;
            }

            if (this.navigatorState != null)
            {
                // After this, every navigatorState?. call in the class becomes a no-op.
                this.navigatorState.Dispose();
                this.navigatorState = null;
            }

            if (this.BlackoutDates != null)
            {
                this.BlackoutDates.Clear();
                this.BlackoutDates = null;
            }

            if (this.monthViewRepeater != null)
            {
                // For each repeater, the clearing handler is removed before its data context and
                // items source are dropped.
                this.monthViewRepeater.ElementClearing -= this.OnItemViewRepeaterElementClearing;
                this.monthViewRepeater.DataContext = null;
                this.monthViewRepeater.ItemsSource = null;
                this.monthViewRepeater = null;
            }

            if (this.yearViewRepeater != null)
            {
                this.yearViewRepeater.ElementClearing -= this.OnItemViewRepeaterElementClearing;
                this.yearViewRepeater.DataContext = null;
                this.yearViewRepeater.ItemsSource = null;
                this.yearViewRepeater = null;
            }

            if (this.decadeViewRepeater != null)
            {
                this.decadeViewRepeater.ElementClearing -= this.OnItemViewRepeaterElementClearing;
                this.decadeViewRepeater.DataContext = null;
                this.decadeViewRepeater.ItemsSource = null;
                this.decadeViewRepeater = null;
            }

            if (this.centuryViewRepeater != null)
            {
                this.centuryViewRepeater.ElementClearing -= this.OnItemViewRepeaterElementClearing;
                this.centuryViewRepeater.DataContext = null;
                this.centuryViewRepeater.ItemsSource = null;
                this.centuryViewRepeater = null;
            }

            if (this.monthOutterGrid != null)
            {
                this.monthOutterGrid.Children.Clear();
                this.monthOutterGrid = null;
            }

            if (this.outterGrid != null)
            {
                this.outterGrid.Children.Clear();
                this.outterGrid = null;
            }

            // Dropping the template and data context releases the visual tree parts and their
            // bindings.
            this.Template = null;
            this.DataContext = null;
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc/>
        protected override void OnPointerWheelChanged(PointerRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            base.OnPointerWheelChanged(e);
            if (this.NavigationDirection == Orientation.Vertical)
            {
                // 120 is the wheel delta of one standard notch. Dividing it by the item height
                // gives units per pixel, so one notch scrolls by exactly one item height. With
                // ItemHeight 40, wheelDelta is 3, and MouseWheelDelta 120 gives delta 40 (or -40
                // for -120).
                double wheelDelta = 120d;
                double? itemHeight = this.GetActiveNavigator()?.GetView().ItemHeight;
                wheelDelta = (wheelDelta / itemHeight).GetValueOrDefault();
                double delta = e.GetCurrentPoint(this).Properties.MouseWheelDelta / wheelDelta;
                this.navigatorState?.ScrollDelta(delta, this.HeaderInfo);
                // After each scroll step, the header buttons are re-evaluated, since scrolling may
                // reach MinDate or MaxDate.
                this.navigatorState?.UpdateHeaderButtonsVisibility();
            }

            // The wheel is marked handled in both orientations, so it never reaches an enclosing
            // ScrollViewer.
            e.Handled = true;
        }

        /// <inheritdoc/>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CalendarAutomationPeer(this);
        }

        /// <inheritdoc/>
        protected override void OnManipulationDelta(ManipulationDeltaRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            base.OnManipulationDelta(e);
            // Mouse drags are ignored here and left to pointer and wheel handling. Touch and pen
            // translations drive scrolling.
            if (this.navigatorState == null || e.PointerDeviceType == PointerDeviceType.Mouse)
            {
                return;
            }

            if (this.NavigationDirection == Orientation.Vertical)
            {
                // Vertical mode scrolls continuously by the frame's vertical translation.
                this.navigatorState.ScrollDelta(e.Delta.Translation.Y, this.HeaderInfo);
            }
            else if (e.Cumulative.Translation.X > 50d)
            {
                if (this.navigatorState.PreviousScrollButtonEnabled)
                {
                    this.ScrollPrevious(null);
                    // Completing the manipulation ends the gesture, so one swipe moves exactly one
                    // page. It only happens when the corresponding scroll button is enabled.
                    e.Complete();
                }
            }
            else if (e.Cumulative.Translation.X < -50d)
            {
                if (this.navigatorState.NextScrollButtonEnabled)
                {
                    this.ScrollNext(null);
                    e.Complete();
                }
            }

            this.navigatorState.UpdateHeaderButtonsVisibility();
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            CalendarItemsLayout monthLayout = null;
            CalendarItemsLayout yearLayout = null;
            CalendarItemsLayout decadeLayout = null;
            CalendarItemsLayout centuryLayout = null;

            // Each of the four view repeaters is wired the same way. The calendar becomes its
            // DataContext, its layout is captured for the navigator state, its ItemsSource is
            // bound to that navigator's collection, and element clearing is routed to
            // OnItemViewRepeaterElementClearing.
            ItemsRepeater repeater = this.GetTemplateChild("MonthView") as ItemsRepeater;
            if (repeater != null)
            {
                repeater.DataContext = this;
                monthLayout = repeater.Layout as CalendarItemsLayout;
                repeater.ItemsSource = this.navigatorState?.MonthNavigator?.Dates;
                this.monthViewRepeater = repeater;
                this.monthViewRepeater.ElementClearing += this.OnItemViewRepeaterElementClearing;
            }

            repeater = this.GetTemplateChild("YearView") as ItemsRepeater;
            if (repeater != null)
            {
                repeater.DataContext = this;
                yearLayout = repeater.Layout as CalendarItemsLayout;
                repeater.ItemsSource = this.navigatorState?.YearNavigator?.Months;
                this.yearViewRepeater = repeater;
                this.yearViewRepeater.ElementClearing += this.OnItemViewRepeaterElementClearing;
            }

            repeater = this.GetTemplateChild("DecadeView") as ItemsRepeater;
            if (repeater != null)
            {
                repeater.DataContext = this;
                decadeLayout = repeater.Layout as CalendarItemsLayout;
                repeater.ItemsSource = this.navigatorState?.DecadeNavigator?.Years;
                this.decadeViewRepeater = repeater;
                this.decadeViewRepeater.ElementClearing += this.OnItemViewRepeaterElementClearing;
            }

            repeater = this.GetTemplateChild("CenturyView") as ItemsRepeater;
            if (repeater != null)
            {
                repeater.DataContext = this;
                centuryLayout = repeater.Layout as CalendarItemsLayout;
                repeater.ItemsSource = this.navigatorState?.CenturyNavigator?.Decades;
                this.centuryViewRepeater = repeater;
                this.centuryViewRepeater.ElementClearing += this.OnItemViewRepeaterElementClearing;
            }

            if (this.navigatorState != null)
            {
                // The views must be initialized with their layouts before the week count is
                // applied, the active view is chosen and the focused date is scrolled into view.
                this.navigatorState.InitViews(monthLayout, yearLayout, decadeLayout, centuryLayout);
                this.GetActiveNavigator()?.GetView().SetNumberOfWeeksInView();
                this.navigatorState.UpdateCurrentView(this.DisplayMode);
                this.navigatorState.ScrollToDate();
            }

            if (this.weekDayNamesGrid != null)
            {
                // Handlers are detached from the previous template's part before the field is
                // reassigned, so a re-templated control does not keep listening to old parts.
                this.weekDayNamesGrid.SizeChanged -= this.OnWeekDaySizeChanged;
            }

            this.weekDayNamesGrid = this.GetTemplateChild("WeekDayNames") as Grid;
            if (this.weekDayNamesGrid != null)
            {
                this.weekDayNamesGrid.SizeChanged += this.OnWeekDaySizeChanged;
            }

            if (this.outterGrid != null)
            {
                this.outterGrid.SizeChanged -= this.OnOuterGridSizeChanged;
            }

            this.outterGrid = this.GetTemplateChild("OutterGrid") as Grid;
            if (this.outterGrid != null)
            {
                this.outterGrid.SizeChanged += this.OnOuterGridSizeChanged;
            }

            if (this.monthOutterGrid != null)
            {
                this.monthOutterGrid.SizeChanged -= this.OnOuterGridSizeChanged;
            }

            this.monthOutterGrid = this.GetTemplateChild("MonthOutterGrid") as Grid;
            if (this.monthOutterGrid != null)
            {
                this.monthOutterGrid.SizeChanged += this.OnOuterGridSizeChanged;
            }

            this.header = this.GetTemplateChild("CalendarHeader") as CalendarHeader;
            if (this.weekDayNamesGrid != null)
            {
                // Week items need the week-day grid part. Week numbers and the three visual
                // options are then pushed again, because the new parts start with defaults.
                this.navigatorState?.UpdateWeekItems(this.weekDayNamesGrid);
            }

            this.navigatorState?.UpdateWeekNumbers();
            if (this.navigatorState != null)
            {
                this.navigatorState.OnOutOfScopeVisibilityChanged(this.OutOfScopeVisibility);
                this.navigatorState.OnSelectionHighlightModeChanged(this.SelectionHighlightMode);
                this.navigatorState.OnSelectionShapeChanged(this.SelectionShape);
            }

            // Unhooking first keeps HookEvents from adding the same handlers a second time when
            // the template is reapplied.
            this.UnHookEvents();
            this.HookEvents();
            // Called directly with null arguments to apply the current language's formatting and
            // flow direction to the fresh parts.
            this.OnLanguageChanged(null, null);
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(Size availableSize)
        {
            // An explicit Width or Height is used as the constraint. Otherwise the size is
            // infinite, so content is measured at its desired size regardless of the space the
            // parent offers.
            availableSize.Width = double.IsNaN(this.Width) ? double.PositiveInfinity : this.Width;
            availableSize.Height = double.IsNaN(this.Height) ? double.PositiveInfinity : this.Height;
            // Header text is recalculated on every measure pass, before the children are measured.
            this.navigatorState?.UpdateHeaderText(this.HeaderInfo);
            return base.MeasureOverride(availableSize);
        }

        /// <inheritdoc/>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // The first branch handles keys that arrive at a focused calendar item. For a decade
            // or century range item, its StartDate is used as the reference date.
            CalendarItem calendarItem = e.OriginalSource as CalendarItem;
            if (calendarItem != null)
            {
                CalendarItemInfo itemInfo = calendarItem.DataContext as CalendarItemInfo;
                DateTimeOffset? date = itemInfo?.Date;
                if (itemInfo is CalendarYearRangeItemInfo rangeItemInfo)
                {
                    date = rangeItemInfo.StartDate;
                }

                // Ctrl+Up restores the last known keyboard focus date, then runs the header's
                // parent-view command, as the header button would.
                if (CalendarExtentions.IsKeyPressed(VirtualKey.Control) && e.Key == VirtualKey.Up)
                {
                    e.Handled = true;
                    if (this.navigatorState != null)
                    {
                        this.navigatorState.KeyboardFocusedDate = this.navigatorState.OldKeyboardFocusedDate;
                    }

                    this.HeaderInfo?.NavigateToParentView.Execute(null);
                }
                else if ((CalendarExtentions.IsKeyPressed(VirtualKey.Control) && e.Key == VirtualKey.Down) || e.Key == VirtualKey.Enter || e.Key == VirtualKey.Space)
                {
                    bool isMinDisplayMode = this.DisplayMode == this.MinDisplayMode;
                    if (this.navigatorState != null)
                    {
                        this.navigatorState.KeyboardFocusedDate = this.navigatorState.OldKeyboardFocusedDate;
                    }

                    this.OnCalendarItemClicked(calendarItem);
                    bool isRangeSelection = this.SelectionMode == CalendarSelectionMode.Range;
                    // At MinDisplayMode the key is left unhandled so it keeps routing. In Range
                    // mode, that only happens once the click has produced a complete range; until
                    // then it is handled.
                    e.Handled = isRangeSelection ? !isMinDisplayMode || !CalendarExtentions.HasRange(this.SelectedRange) : !isMinDisplayMode;
                }
                else
                {
                    // Any other key is passed to the active navigator, which maps it to a target
                    // date. When it returns a date, focus moves there and the key is consumed.
                    date = this.GetActiveNavigator()?.GetNavigationDate(date.Value, e.Key);
                    if (date.HasValue)
                    {
                        e.Handled = true;
                        this.navigatorState?.UpdateKeyboardFocusedDate(date, this.HeaderInfo);
                    }
                }
            }
            else if (e.Key == VirtualKey.Up || e.Key == VirtualKey.Down || e.Key == VirtualKey.Left || e.Key == VirtualKey.Right)
            {
                e.Handled = true;
                this.navigatorState?.UpdateKeyboardFocusedDate(this.navigatorState.FocusedOrigin, this.HeaderInfo);
            }
            else if (!CalendarExtentions.IsKeyPressed(VirtualKey.Shift) && !CalendarExtentions.IsKeyPressed(VirtualKey.Control) && e.Key == VirtualKey.Tab
                && e.OriginalSource is Button button && button.Name == "ScrollNext")
            {
                e.Handled = true;
                DateTimeOffset? focusDate = this.navigatorState?.OldKeyboardFocusedDate ?? this.navigatorState?.FocusedOrigin;
                this.navigatorState?.UpdateKeyboardFocusedDate(focusDate, this.HeaderInfo);
            }

            // Remembers the latest keyboard focus date, so later focus restores can return to it.
            if (this.navigatorState != null && this.navigatorState.KeyboardFocusedDate.HasValue)
            {
                this.navigatorState.OldKeyboardFocusedDate = this.navigatorState.KeyboardFocusedDate;
            }

            base.OnKeyDown(e);
        }

        /// <inheritdoc/>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            bool isShiftPressed = CalendarExtentions.IsKeyPressed(VirtualKey.Shift);
            bool isTabPressed = CalendarExtentions.IsKeyPressed(VirtualKey.Tab);
            // Shift+Tab arriving on an item from outside moves focus to the last focused date or
            // the origin, rather than to the item that happened to receive focus.
            if (e.OriginalSource is CalendarItem && isShiftPressed && isTabPressed)
            {
                DateTimeOffset? focusDate = this.navigatorState?.OldKeyboardFocusedDate ?? this.navigatorState?.FocusedOrigin;
                this.navigatorState?.UpdateKeyboardFocusedDate(focusDate, this.HeaderInfo);
            }
        }
        #endregion

        #region Private Static methods

        /// <summary>
        /// Both the old and new collections go to the navigator state, so the blackout rendering
        /// follows the replacement.
        /// </summary>
        private static void OnBlackoutDatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var calendar = sender as SfCalendar;
            DateTimeOffsetCollection old = args.OldValue as DateTimeOffsetCollection;
            DateTimeOffsetCollection blackoutDates = args.NewValue as DateTimeOffsetCollection;
            if (calendar == null) return;
            calendar.navigatorState?.OnBlackoutDatesChanged(old, blackoutDates);
        }

        private static void OnNavigationDirectionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var calendar = sender as SfCalendar;
            calendar?.OnNavigationDirectionChanged();
        }

        private static void OnCalendarIdentifierChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            calendar?.OnCalendarIdentifierChanged();
        }

        private static void OnSelectionHighlightModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            if (calendar == null) return;
            calendar.navigatorState?.OnSelectionHighlightModeChanged(calendar.SelectionHighlightMode);
        }

        private static void OnSelectionShapeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            if (calendar == null) return;
            calendar.navigatorState?.OnSelectionShapeChanged(calendar.SelectionShape);
        }

        /// <summary>
        /// Order matters here. Validation may clamp DisplayMode and switch the visual state, then
        /// the active navigator is swapped and scrolled to the shared focused origin, and finally
        /// the header and item texts are rebuilt for the new view.
        /// </summary>
        private static void OnDisplayModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            if (calendar == null) { return; }

            calendar.OnDisplayModeChanged();
            calendar.navigatorState?.UpdateCurrentView(calendar.DisplayMode);
            calendar.GetActiveNavigator()?.ScrollToView(calendar.navigatorState?.FocusedOrigin ?? default(DateTimeOffset));
            calendar.navigatorState?.UpdateHeaderText(calendar.HeaderInfo);
            calendar.GetActiveNavigator()?.UpdateItemDisplayText();
        }

        private static void OnNumberOfWeeksInViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            if (calendar == null)
            {
                return;
            }
            else
            {
                // The navigator state receives both the new and old week counts. The active view
                // then refreshes its items and a new measure is requested.
                calendar.navigatorState?.SetNumberOfWeeksInView((int)e.NewValue, (int)e.OldValue);
            }
            calendar?.GetActiveNavigator()?.UpdateInfo();
            calendar?.InvalidateMeasure();
        }

        private static void OnMinMaxDisplayModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            // Setting either bound throws if MinDisplayMode ends up above MaxDisplayMode, and
            // otherwise clamps DisplayMode into the range.
            calendar?.ValidateDisplayMode();
        }

        private static void OnSelectedRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            if (calendar == null)
            {
                return;
            }

            DateTimeOffsetRange oldRange = e.OldValue as DateTimeOffsetRange;
            DateTimeOffsetRange newRange = e.NewValue as DateTimeOffsetRange;
            // The public event is raised first, with the old and new range objects, before the
            // range is normalized.
            if (calendar.SelectedDateRangeChanged != null)
            {
                SelectedDateRangeChangedEventArgs selectedValueChanagedArgs =
                    new SelectedDateRangeChangedEventArgs(oldRange, newRange);
                calendar.SelectedDateRangeChanged(calendar, selectedValueChanagedArgs);
            }

            // A range with a null StartDate has its EndDate cleared too, and navigator processing
            // stops, so an end date never exists without a start.
            if (calendar.SelectedRange != null && calendar.SelectedRange.StartDate == null)
            {
                calendar.SelectedRange.EndDate = null;
                return;
            }

            // Selected blackout dates are validated first, then the range highlight is redrawn.
            calendar?.GetActiveNavigator()?.ValidateBlackOutDate();
            calendar?.GetActiveNavigator()?.UpdateRangeSelection();
        }

        private static void OnSelectedDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            DateTimeOffset? oldDate = e.OldValue as DateTimeOffset?;
            DateTimeOffset? newDate = e.NewValue as DateTimeOffset?;
            if (calendar == null) { return; }
            // The navigator state updates its view first, then the public event fires, then
            // automation listeners are notified.
            calendar.navigatorState?.OnSelectedDateChanged(newDate, calendar.HeaderInfo);
            if (calendar?.SelectedDateChanged != null)
            {
                SelectedDateChangedEventArgs selectedValueChanagedArgs = new SelectedDateChangedEventArgs(oldDate, newDate);
                calendar.SelectedDateChanged(calendar, selectedValueChanagedArgs);
            }
            calendar?.RaiseSelectedDateChangedEvent(newDate);
        }

        private static void OnSelectedDatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            if (calendar == null)
            {
                return;
            }

            // The CollectionChanged subscription moves from the old collection to the new one, so
            // edits to a replaced collection are no longer seen.
            if (e.OldValue is DateTimeOffsetCollection oldValues)
            {
                oldValues.CollectionChanged -= calendar.OnSelectedDatesCollectionChanged;
            }

            if (e.NewValue is DateTimeOffsetCollection newValues)
            {
                newValues.CollectionChanged += calendar.OnSelectedDatesCollectionChanged;
            }

            calendar.navigatorState?.OnSelectedDatesChanged();
        }

        private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            // Each mode clears the selection properties it does not use. None clears all three,
            // Single keeps SelectedDate, Multiple keeps SelectedDates and Range keeps
            // SelectedRange. Setting SelectedDate to null here raises SelectedDateChanged when a
            // date had been selected.
            switch (calendar?.SelectionMode)
            {
                case CalendarSelectionMode.None:
                    calendar.SelectedDate = null;
                    calendar.SelectedDates?.Clear();
                    calendar.ClearSelectedRange();
                    break;
                case CalendarSelectionMode.Single:
                    calendar.SelectedDates?.Clear();
                    calendar.ClearSelectedRange();
                    break;
                case CalendarSelectionMode.Multiple:
                    calendar.SelectedDate = null;
                    calendar.ClearSelectedRange();
                    break;
                case CalendarSelectionMode.Range:
                    calendar.SelectedDate = null;
                    calendar.SelectedDates?.Clear();
                    break;
            }
        }

        private static void OnOutOfScopeVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            if (calendar == null)
            {
                return;
            }

            calendar.navigatorState?.OnOutOfScopeVisibilityChanged(calendar.OutOfScopeVisibility);
        }

        private static void OnMinDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            calendar?.OnMinMaxDateChanged();
        }

        private static void OnMaxDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = d as SfCalendar;
            calendar?.OnMinMaxDateChanged();
        }

        private static void OnFirstDayOfWeekChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            if (calendar == null)
            {
                return;
            }

            // The week-day names are reordered for the new first day. The view is then rescrolled
            // to the focused origin, so the month grid starts its rows on that day.
            if (calendar.weekDayNamesGrid != null)
            {
                calendar.navigatorState?.UpdateWeekItems(calendar.weekDayNamesGrid);
            }

            calendar.SetDisplayDate(calendar.navigatorState?.FocusedOrigin ?? default(DateTimeOffset));

            calendar.GetActiveNavigator()?.UpdateInfo();

            calendar?.InvalidateMeasure();
        }

        private static void OnMonthHeaderFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            // Passing no item type with false resets only the header formatter here. The header
            // text is then rebuilt from it.
            if (calendar == null) { } else calendar.navigatorState?.ResetFormatter(default(CalendarItemType?), false);
            if (calendar == null) { } else calendar.navigatorState?.UpdateHeaderText(calendar.HeaderInfo);
            calendar?.InvalidateMeasure();
        }

        private static void OnDayOfWeekFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            // Only the week formatter is reset, then the day-of-week header items are rebuilt with
            // it.
            if (calendar == null) { } else calendar.navigatorState?.ResetFormatter(CalendarItemType.Week, false);
            if (calendar?.weekDayNamesGrid != null)
            {
                if (calendar == null) { } else calendar.navigatorState?.UpdateWeekItems(calendar.weekDayNamesGrid);
            }

            calendar?.GetActiveNavigator()?.UpdateInfo();
            calendar?.InvalidateMeasure();
        }

        private static void OnMonthFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            if (calendar == null) { } else calendar.navigatorState?.ResetFormatter(CalendarItemType.Month, false);
            // The year navigator is refreshed directly, because month items only appear in the
            // year view.
            if (calendar == null) { } else calendar.navigatorState?.YearNavigator?.UpdateItemDisplayText();
            if (calendar == null) { } else calendar.navigatorState?.YearNavigator?.UpdateInfo();
            calendar?.InvalidateMeasure();
        }

        private static void OnDateFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            // Only the day formatter is reset. The active navigator then rewrites its item texts
            // and refreshes its info.
            if (calendar == null) { } else calendar.navigatorState?.ResetFormatter(CalendarItemType.Day, false);
            calendar?.GetActiveNavigator()?.UpdateItemDisplayText();
            calendar?.GetActiveNavigator()?.UpdateInfo();
            calendar?.InvalidateMeasure();
        }

        private static void OnShowWeekNumbersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            // The week-number collection is rebuilt first, because the week-day header built next
            // depends on whether week numbers are shown.
            if (calendar == null) { } else calendar.navigatorState?.UpdateWeekNumbersCollection();
            if (calendar?.weekDayNamesGrid != null)
            {
                if (calendar == null) { } else calendar.navigatorState?.UpdateWeekItems(calendar.weekDayNamesGrid);
            }
        }

        private static void OnWeekNumberPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfCalendar calendar = d as SfCalendar;
            if (calendar == null)
            {
                return;
            }

            // Both WeekNumberRule and WeekNumberFormat lead here, and each recomputes all week
            // numbers.
            calendar.navigatorState?.UpdateWeekNumbers();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SfCalendar"/> class.
        /// </summary>
        public SfCalendar()
        {
            // The navigator state must exist before OnCalendarIdentifierChanged, which sets its
            // system calendar and validates the date bounds against it.
            this.InitializeNavigators();
            this.OnCalendarIdentifierChanged();
            this.DefaultStyleKey = typeof(SfCalendar);
            // Assigning the collection runs OnSelectedDatesChanged, which subscribes to its
            // CollectionChanged.
            this.SelectedDates = new DateTimeOffsetCollection();
            // Translation on both axes, with inertia, feeds OnManipulationDelta for vertical
            // scrolling and horizontal swipes.
            this.ManipulationMode = ManipulationModes.TranslateY | ManipulationModes.TranslateInertia | ManipulationModes.TranslateX;
            // The header info starts at the current date. Its commands are attached later by
            // HookEvents.
            HeaderInfo = new CalendarHeaderInfo() { Date = DateTimeOffset.Now };
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Initialize Navigators
        /// </summary>
        private void InitializeNavigators()
        {
            // The state starts with the current bounds, which are the defaults at construction
            // time, and with the view for the current DisplayMode.
            this.navigatorState = new NavigatorState(this)
            {
                MaxDate = this.MaxDate,
                MinDate = this.MinDate
            };

            this.navigatorState.UpdateCurrentView(this.DisplayMode);
        }

        private void OnMinMaxDateChanged()
        {
            // Validation throws if MinDate is after MaxDate. Otherwise the view is rescrolled to
            // the focused origin, header buttons and item info are refreshed, and a new measure is
            // requested.
            this.ValidateMinMaxDate(this.MinDate, this.MaxDate);
            this.GetActiveNavigator()?.ScrollToView(this.navigatorState?.FocusedOrigin ?? default(DateTimeOffset));
            this.navigatorState?.UpdateHeaderButtonsVisibility();
            this.GetActiveNavigator()?.UpdateInfo();
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Clears the Selected range value.
        /// </summary>
        private void ClearSelectedRange()
        {
            if (this.SelectedRange != null)
            {
                // The start and end are cleared on the existing object before the property is set
                // to null.
                this.SelectedRange.StartDate = null;
                this.SelectedRange.EndDate = null;
                this.SelectedRange = null;
            }
        }

        private void UpdateCalendarFlowDirection()
        {
            // Culture-driven flow direction is applied only when FlowDirection has no local value,
            // so an explicitly set FlowDirection wins.
            if (outterGrid != null && ReadLocalValue(FlowDirectionProperty) == DependencyProperty.UnsetValue)
            {
                this.navigatorState?.UpdateCalendarFlowDirection(outterGrid);
            }
        }

        private void ValidateDisplayMode()
        {
            // An inverted display-mode range throws. Otherwise DisplayMode is clamped into it,
            // using the enum's declared order.
            if (this.MinDisplayMode > this.MaxDisplayMode)
            {
                throw new InvalidOperationException(this.minDisplayModeException);
            }

            if (this.DisplayMode < this.MinDisplayMode)
            {
                // Setting DisplayMode runs OnDisplayModeChanged again with the clamped value,
                // which switches the view.
                this.DisplayMode = this.MinDisplayMode;
            }

            if (this.DisplayMode > this.MaxDisplayMode)
            {
                this.DisplayMode = this.MaxDisplayMode;
            }

            if (this.navigatorState != null)
            {
                this.navigatorState.UpdateHeaderButtonsVisibility();
            }
        }

        /// <summary>
        /// Validates the new min and max date.
        /// </summary>
        /// <param name="minDate">The minimum date.</param>
        /// <param name="maxDate">The maximum date.</param>
        private void ValidateMinMaxDate(DateTimeOffset minDate, DateTimeOffset maxDate)
        {
            // Equal bounds are allowed; only MinDate after MaxDate throws.
            if (minDate.IsGreaterThan( maxDate) || maxDate.IsLesserThan(minDate))
            {
                throw new InvalidOperationException(this.minDateException);
            }
            if (this.navigatorState != null)
            {
                // The navigator state receives the new bounds before any rescroll.
                this.navigatorState.MinDate = minDate;
                this.navigatorState.MaxDate = maxDate;
                // If the current origin now lies before the new minimum, the view scrolls to the
                // minimum; if it lies after the new maximum, it scrolls to the maximum. The
                // properties are then written back. Each write re-enters through its change
                // callback, which validates against the other property's current value. Writing a
                // value the property already holds raises no callback, so the re-entry ends.
                if (minDate.IsGreaterThan( this.navigatorState.Origin))
                { 
                    GetActiveNavigator()?.ScrollToView(minDate);
                    MinDate = minDate;
                    MaxDate = maxDate;
                }
                else if (maxDate.IsLesserThan(this.navigatorState.Origin))
                {
                    GetActiveNavigator()?.ScrollToView(maxDate);
                    MaxDate = maxDate;
                    MinDate = minDate;
                }
                else
                {
                    MinDate = minDate;
                    MaxDate = maxDate;
                }
            }
        }

        /// <summary>
        /// Handles Occur when any item or items removed or replaced in the selected dates collection.
        /// </summary>
        /// <param name="sender">Source for this event.</param>
        /// <param name="e">Notify changed event args.</param>
        private void OnSelectedDatesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            List<DateTimeOffset> oldCollection = null;
            List<DateTimeOffset> newCollection = null;
            if (e.OldItems != null)
            {
                // OfType keeps only DateTimeOffset items. A Reset notification carries neither
                // OldItems nor NewItems, so both lists stay null.
                oldCollection = e.OldItems.OfType<DateTimeOffset>().ToList();
            }

            if (e.NewItems != null)
            {
                newCollection = e.NewItems.OfType<DateTimeOffset>().ToList();
            }

            // The navigator receives only the added dates. On a pure removal it receives null.
            this.navigatorState?.OnSelectedDatesCollectionChanged(newCollection);

            // SelectedDatesChanged is raised for every change that carries items (Add, Remove,
            // Replace); the side a change does not carry is passed empty.
            if (this.SelectedDatesChanged != null && (newCollection != null || oldCollection != null))
            {
                SelectedDatesChangedEventArgs selectedValueChanagedArgs =
                new SelectedDatesChangedEventArgs(newCollection ?? new List<DateTimeOffset>(), oldCollection ?? new List<DateTimeOffset>());
                this.SelectedDatesChanged.Invoke(this, selectedValueChanagedArgs);
            }

            // Automation listeners are notified only when dates were added.
            if (newCollection != null)
            {
                this.RaiseSelectedDatesChangedEvent(newCollection);
            }
        }

        private void OnItemViewRepeaterElementClearing(ItemsRepeater sender, ItemsRepeaterElementClearingEventArgs args)
        {
            // Cleared elements are left alone while the calendar is live, and disposed only once
            // Dispose has set isDisposed.
            if (!isDisposed)
            {
                return;
            }
            CalendarItem element = (CalendarItem)args.Element;
            if (element != null)
            {
                element.Dispose();
            }
        }
        #endregion

        #region Command
        private void NavigateToParentView(object obj)
        {
            if (this.header == null)
            {
                return;
            }
           
            this.GetActiveNavigator()?.NavigateToParentView(this.header);
        }

        /// <summary>
        /// Animates a page change. The active view's grid is found by the part name formed from
        /// DisplayMode plus "Grid", for example "MonthGrid". It is rendered into a bitmap shown in
        /// an overlay image, and that snapshot is animated out while the real view scrolls
        /// underneath.
        /// </summary>
        private async void ScrollNavigation(Orientation direction, bool next = true)
        {
            Image navigationImage = this.GetTemplateChild("NavigationImage") as Image;
            Grid activeNavigator = this.GetTemplateChild(this.DisplayMode.ToString() + "Grid") as Grid;
            var grid = activeNavigator?.Parent as FrameworkElement;
            if (grid != null)
            {
                // The grid's parent is clipped to its current size, so the sliding snapshot does
                // not draw outside the calendar.
                grid.Clip = new RectangleGeometry() { Rect = new Rect(0, 0, grid.ActualWidth, grid.ActualHeight) };
            }

            // The month view uses "MonthNavigationImage" and every other view uses
            // "YearNavigationImage"; the part is looked up again when the first lookup gives a
            // different image.
            string navigationImageName = this.DisplayMode == CalendarDisplayMode.Month ? "MonthNavigationImage" : "YearNavigationImage";
            if (navigationImage == null || navigationImage.Name != navigationImageName)
            {
                navigationImage = this.GetTemplateChild(navigationImageName) as Image;
            }

            RenderTargetBitmap renderer = new RenderTargetBitmap();
            IAsyncAction renderAction = renderer.RenderAsync(activeNavigator);
            await renderAction;
            // Without the grid, the image or the outer grid, the animation is skipped, but the
            // scroll below still happens.
            if (activeNavigator != null && navigationImage != null && outterGrid != null && renderAction.AsTask().IsCompleted)
            {
                navigationImage.Source = renderer;
                navigationImage.Height = activeNavigator.DesiredSize.Height;
                navigationImage.Width = activeNavigator.DesiredSize.Width;
                navigationImage.Visibility = Visibility.Visible;
                NavigatorState.AnimateNavigation(next, direction, activeNavigator, navigationImage, outterGrid.FlowDirection);
            }

            // The navigator scrolls only after the snapshot has been taken, so the image shows the
            // old page. The header text and buttons are refreshed afterwards.
            this.GetActiveNavigator()?.ScrollNext(next);
            this.navigatorState?.UpdateHeaderText(this.HeaderInfo);
            this.navigatorState?.UpdateHeaderButtonsVisibility();
        }

        private void ScrollNext(object obj)
        {
            // Vertical mode always moves forward. Horizontal mode moves forward unless the outer
            // grid flows right to left. A missing outer grid counts as left to right.
            bool next = this.NavigationDirection == Orientation.Vertical
              || (this.NavigationDirection == Orientation.Horizontal && outterGrid?.FlowDirection != FlowDirection.RightToLeft) ? true : false;
            this.ScrollNavigation(this.NavigationDirection, next);
        }

        private void ScrollPrevious(object obj)
        {
            // Previous moves backward, except in horizontal right-to-left layout, where it moves
            // forward, mirroring ScrollNext.
            bool next = this.NavigationDirection == Orientation.Horizontal
              && outterGrid?.FlowDirection == FlowDirection.RightToLeft;
            this.ScrollNavigation(this.NavigationDirection, next);
        }

        private bool CanExecutePrevious(object obj)
        {
            // Enabled only while the navigator state exists and reports the previous button as
            // enabled.
            return this.navigatorState != null && navigatorState.PreviousScrollButtonEnabled;
        }

        private bool CanExecuteNext(object obj)
        {
            // Mirrors the state's next-button flag.
            return this.navigatorState.NextScrollButtonEnabled;
        }

        private bool CanExecuteParentView(object obj)
        {
            // Parent navigation is disabled at MaxDisplayMode, since there is no higher view.
            return this.MaxDisplayMode != this.DisplayMode;
        }

        private void OnDisplayModeChanged()
        {
            // Validation comes before the visual state change, so the state name reflects the
            // clamped DisplayMode, for example "Month".
            this.ValidateDisplayMode();
            VisualStateManager.GoToState(this, this.DisplayMode.ToString(), true);
        }

        private void OnLanguageChanged(DependencyObject sender = null, DependencyProperty dp = null)
        {
            // A language change resets every formatter, then re-runs the culture refresh for flow
            // direction, week names, item texts and the header.
            this.navigatorState?.ResetFormatter(null, true);
            this.OnCultureChanged();
        }

        private void OnFlowDirectionChanged(DependencyObject sender, DependencyProperty dp)
        {
            if (this.outterGrid != null)
            {
                // The control's FlowDirection is copied to the outer grid, which ScrollNavigation
                // reads when choosing the animation direction.
                this.outterGrid.FlowDirection = this.FlowDirection;
            }
        }

        private void OnNavigationDirectionChanged()
        {
            if (this.header != null)
            {
                // Puts the header into the visual state named after the orientation, "Vertical" or
                // "Horizontal".
                VisualStateManager.GoToState(this.header, this.NavigationDirection.ToString(), false);
            }
        }

        private void OnCalendarIdentifierChanged()
        {
            // The bounds start as the current property values and may be narrowed to the chosen
            // system calendar's supported range. For example, if the calendar's earliest supported
            // date is later than MinDate's date, that supported date becomes the new minimum.
            DateTimeOffset minDate = this.MinDate;
            DateTimeOffset maxDate = this.MaxDate;
            if (this.navigatorState != null)
            {
                this.navigatorState.ResetFormatter(null, true);
                this.navigatorState.SysCalendar = NavigatorState.GetCalendar(this.CalendarIdentifier);
                if (this.navigatorState?.SysCalendar?.GetMinSupportedDateTime().IsGreaterThan(minDate.Date) == true)
                {
                    minDate = (DateTimeOffset)this.navigatorState.SysCalendar.GetMinSupportedDateTime();
                }

                if (this.navigatorState?.SysCalendar?.GetMaxSupportedDateTime().IsLesserThan(maxDate.Date) == true)
                {
                    maxDate = (DateTimeOffset)this.navigatorState.SysCalendar.GetMaxSupportedDateTime();
                }
            }

            // The possibly narrowed bounds are validated and written back through
            // ValidateMinMaxDate. Texts are then refreshed and week numbers recomputed for the new
            // calendar.
            this.ValidateMinMaxDate(minDate, maxDate);
            this.OnCultureChanged();
            this.navigatorState?.UpdateWeekNumbers();
        }

        private void OnCultureChanged()
        {
            // Flow direction, week-day names, item texts and the header all depend on the culture,
            // followed by a new measure.
            this.UpdateCalendarFlowDirection();
            if (this.weekDayNamesGrid != null)
            {
                this.navigatorState?.UpdateWeekItems(this.weekDayNamesGrid);
            }

            this.GetActiveNavigator()?.UpdateItemDisplayText();
            this.navigatorState?.UpdateHeaderText(this.HeaderInfo);
            this.InvalidateMeasure();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // On every load, the license check runs, handlers are re-attached after Unloaded
            // removed them, and the visual states, header buttons and flow direction are
            // reapplied.
            LicenseHelper.ValidateLicense(this.XamlRoot, false);
            this.UnHookEvents();
            this.HookEvents();
            this.OnNavigationDirectionChanged();
            this.OnDisplayModeChanged();
            this.navigatorState?.UpdateHeaderButtonsVisibility();

            this.UpdateCalendarFlowDirection();

            if (monthOutterGrid != null)
            {
                // Both outer grids are clipped to their current size, since their SizeChanged
                // handlers only clip on later changes.
                NavigatorState.ClipCalendarGrid(monthOutterGrid, monthOutterGrid.ActualWidth, monthOutterGrid.ActualHeight);
            }

            if (outterGrid != null)
            {
                NavigatorState.ClipCalendarGrid(outterGrid, outterGrid.ActualWidth, outterGrid.ActualHeight);
            }
        }

        private void OnNavigationViewScrolled(object sender, CancelEventArgs e)
        {
            if (this.ViewScrolled != null)
            {
                CancelEventArgs args = new CancelEventArgs();
                // The navigator's scroll notification is re-raised as this control's ViewScrolled,
                // with the navigator state as sender and a new CancelEventArgs.
                this.ViewScrolled(this.navigatorState, args);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.UnHookEvents();
        }

        private void HookEvents()
        {
            // The returned tokens are stored, because UnregisterPropertyChangedCallback needs
            // them.
            this.languageToken = this.RegisterPropertyChangedCallback(LanguageProperty, this.OnLanguageChanged);
            this.flowDirectionToken = this.RegisterPropertyChangedCallback(FlowDirectionProperty, this.OnFlowDirectionChanged);
            if (this.SelectedDates != null)
            {
                this.SelectedDates.CollectionChanged += this.OnSelectedDatesCollectionChanged;
            }

            if (this.navigatorState != null)
            {
                this.navigatorState.ViewScrolled += this.OnNavigationViewScrolled;
            }

            if (this.BlackoutDates != null && this.navigatorState != null)
            {
                // Item changes in the blackout collection go straight to the navigator state.
                this.BlackoutDates.CollectionChanged += this.navigatorState.OnBlackOutItemCollectionChanged;
            }

            if (weekDayNamesGrid != null)
            {
                weekDayNamesGrid.SizeChanged += OnWeekDaySizeChanged;
            }

            if (this.outterGrid != null)
            {
                this.outterGrid.SizeChanged += this.OnOuterGridSizeChanged;
            }

            if (this.monthOutterGrid != null)
            {
                this.monthOutterGrid.SizeChanged += this.OnOuterGridSizeChanged;
            }

            if (this.HeaderInfo != null)
            {
                // The header's three commands exist only while the control is hooked. Their
                // can-execute checks read the display mode and the navigator's button flags.
                this.HeaderInfo.NavigateToParentView = new DelegateCommand(this.NavigateToParentView, this.CanExecuteParentView);
                this.HeaderInfo.ScrollPrevious = new DelegateCommand(this.ScrollPrevious, this.CanExecutePrevious);
                this.HeaderInfo.ScrollNext = new DelegateCommand(this.ScrollNext, this.CanExecuteNext);
            }
        }

        private void UnHookEvents()
        {
            // Mirrors HookEvents handler for handler, so an UnHook followed by a Hook leaves
            // exactly one subscription of each.
            this.UnregisterPropertyChangedCallback(LanguageProperty, this.languageToken);
            this.UnregisterPropertyChangedCallback(FlowDirectionProperty, this.flowDirectionToken);
            if (this.SelectedDates != null)
            {
                this.SelectedDates.CollectionChanged -= this.OnSelectedDatesCollectionChanged;
            }

            if (this.BlackoutDates != null && this.navigatorState != null)
            {
                this.BlackoutDates.CollectionChanged -= this.navigatorState.OnBlackOutItemCollectionChanged;
            }

            if (weekDayNamesGrid != null)
            {
                weekDayNamesGrid.SizeChanged -= OnWeekDaySizeChanged;
            }

            if (this.outterGrid != null)
            {
                this.outterGrid.SizeChanged -= this.OnOuterGridSizeChanged;
            }

            if (this.monthOutterGrid != null)
            {
                this.monthOutterGrid.SizeChanged -= this.OnOuterGridSizeChanged;
            }

            if (this.navigatorState != null)
            {
                this.navigatorState.ViewScrolled -= this.OnNavigationViewScrolled;
            }

            if (this.HeaderInfo != null)
            {
                // Clearing the commands leaves the header buttons inert while the control is
                // unloaded.
                this.HeaderInfo.NavigateToParentView = null;
                this.HeaderInfo.ScrollPrevious = null;
                this.HeaderInfo.ScrollNext = null;
            }
        }

        private void OnOuterGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Clips whichever outer grid changed size to its new bounds.
            NavigatorState.ClipCalendarGrid(sender as Grid, e.NewSize.Width, e.NewSize.Height);
        }

        /// <summary>
        /// Occurs after the calendar weekday grid size is changed.
        /// </summary>
        /// <param name="sender">Source for this event.</param>
        /// <param name="e">Size changed event args.</param>
        private void OnWeekDaySizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A zero height, such as from a collapsed grid, is ignored, so the last real row
            // height is kept.
            if (this.navigatorState != null && e.NewSize.Height != 0)
            {
                this.navigatorState.WeekNamesRowHeight = e.NewSize.Height;
            }
        }

        /// <summary>
        /// Raise selected date changed event
        /// </summary>
        /// <param name="newValue">The new date.</param>
        private void RaiseSelectedDateChangedEvent(DateTimeOffset? newValue)
        {
            // The automation peer is looked up only when a PropertyChanged listener exists. It is
            // used only if it is a CalendarAutomationPeer.
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                var peer = FrameworkElementAutomationPeer.FromElement(this);
                if (peer != null)
                {
                    CalendarAutomationPeer automationPeer = peer as CalendarAutomationPeer;
                    if (automationPeer != null)
                    {
                        automationPeer.RaiseSelectedDateChangedEvent(newValue);
                    }
                }
            }
        }

        private void RaiseSelectedDatesChangedEvent(List<DateTimeOffset> newValue)
        {
            // Same pattern as RaiseSelectedDateChangedEvent, passing the list of dates just added.
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                var peer = FrameworkElementAutomationPeer.FromElement(this);
                if (peer != null)
                {
                    CalendarAutomationPeer automationPeer = peer as CalendarAutomationPeer;
                    if (automationPeer != null)
                    {
                        automationPeer.RaiseSelectedDatesChangedEvent(newValue);
                    }
                }
            }
        }
        #endregion
    }
}
