namespace Syncfusion.UI.Xaml.Calendar
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Syncfusion.Core.WinUI;
    using Syncfusion.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Core;
    using Syncfusion.UI.Xaml.Editors;
    using Windows.Globalization;
    using Windows.System;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Controls.Primitives;
    using Microsoft.UI.Xaml.Input;
    using Windows.UI.Core;

    /// <summary>
    /// SfCalendarDatePicker control that allow users to select and edit a date value
    /// </summary>
    public class SfCalendarDatePicker : DateTimePickerBase
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="DropDownWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownWidthProperty =
            DependencyProperty.Register(
            nameof(DropDownWidth),
            typeof(double),
            typeof(SfCalendarDatePicker),
            new PropertyMetadata(double.NaN));

        /// <summary>
        /// Identifies the <see cref="SelectedDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedDateProperty =
            DependencyProperty.Register(
                nameof(SelectedDate),
                typeof(object),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(default(object), OnSelectedDateChanged));

        /// <summary>
        /// Identifies the <see cref="MinDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinDateProperty =
            DependencyProperty.Register(
                nameof(MinDate),
                typeof(DateTimeOffset),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(new DateTimeOffset(year: 1921, month: 1, day: 1, hour: DateTimeOffset.Now.Hour, minute: DateTimeOffset.Now.Minute, second: DateTimeOffset.Now.Second, DateTimeOffset.Now.Offset), OnMinMaxDateChanged));

        /// <summary>
        /// Identifies the <see cref="MaxDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDateProperty =
            DependencyProperty.Register(
                nameof(MaxDate),
                typeof(DateTimeOffset),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(
                    new DateTimeOffset(year: 2121, month: 12, day: 31, hour: DateTimeOffset.Now.Hour, minute: DateTimeOffset.Now.Minute, second: DateTimeOffset.Now.Second, DateTimeOffset.Now.Offset), OnMinMaxDateChanged));

        /// <summary>
        /// Identifies the <see cref="DisplayDateFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayDateFormatProperty =
            DependencyProperty.Register(
                nameof(DisplayDateFormat),
                typeof(string),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata("d", OnFormatStringChanged));

        /// <summary>
        /// Identifies the <see cref="PlaceholderText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextProperty =
            DependencyProperty.Register(
                nameof(PlaceholderText),
                typeof(string),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata("Select a date", OnPlaceHolderTextChanged));

        /// <summary>
        /// Identifies the <see cref="DisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty =
            DependencyProperty.Register(
                nameof(DisplayMode),
                typeof(CalendarDisplayMode),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(defaultValue: CalendarDisplayMode.Month));

        /// <summary>
        /// Get or sets the value of the <see cref="CalendarIdentifier"/> dependency
        /// </summary>
        public static readonly DependencyProperty CalendarIdentifierProperty =
            DependencyProperty.Register(
                nameof(CalendarIdentifier),
                typeof(string),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata("GregorianCalendar", OnCalendarIdentifierChanged));

        /// <summary>
        /// Identifies the <see cref="FirstDayOfWeek"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FirstDayOfWeekProperty =
            DependencyProperty.Register(
                "FirstDayOfWeek",
                typeof(FirstDayOfWeek),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(FirstDayOfWeek.Auto));

        /// <summary>
        /// Identifies the <see cref="MaxDisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDisplayModeProperty =
            DependencyProperty.Register(
                nameof(MaxDisplayMode),
                typeof(CalendarDisplayMode),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(defaultValue: CalendarDisplayMode.Century, OnMinMaxDisplayModeChanged));

        /// <summary>
        /// Identifies the <see cref="MinDisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinDisplayModeProperty =
            DependencyProperty.Register(
                nameof(MinDisplayMode),
                typeof(CalendarDisplayMode),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(defaultValue: CalendarDisplayMode.Month, OnMinMaxDisplayModeChanged));

        /// <summary>
        /// Identifies the <see cref="NumberOfWeeksInView"/> dependency
        /// </summary>
        public static readonly DependencyProperty NumberOfWeeksInViewProperty =
            DependencyProperty.Register(
                nameof(NumberOfWeeksInView),
                typeof(int),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(6));

        /// <summary>
        /// Identifies the <see cref="MonthHeaderFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthHeaderFormatProperty =
            DependencyProperty.Register(
                nameof(MonthHeaderFormat),
                typeof(string),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata("month year"));

        /// <summary>
        /// Identifies the <see cref="MonthFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthFormatProperty =
            DependencyProperty.Register(
                nameof(MonthFormat),
                typeof(string),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata("{month.abbreviated}"));

        /// <summary>
        /// Identifies the <see cref="DayFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DayFormatProperty =
            DependencyProperty.Register(
                nameof(DayFormat),
                typeof(string),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata("{day.integer}"));

        /// <summary>
        /// Identifies the <see cref="OutOfScopeVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OutOfScopeVisibilityProperty =
            DependencyProperty.Register(
                nameof(OutOfScopeVisibility),
                typeof(OutOfScopeVisibility),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(defaultValue: OutOfScopeVisibility.Enabled));

        /// <summary>
        /// Identifies the <see cref="SelectionHighlightMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionHighlightModeProperty =
            DependencyProperty.Register(
                nameof(SelectionHighlightMode),
                typeof(SelectionHighlightMode),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(defaultValue: SelectionHighlightMode.Outline));

        /// <summary>
        /// Identifies the <see cref="SelectionShape"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionShapeProperty =
            DependencyProperty.Register(
                nameof(SelectionShape),
                typeof(SelectionShape),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(defaultValue: SelectionShape.Circle));

        /// <summary>
        /// Identifies the <see cref="DayOfWeekFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DayOfWeekFormatProperty =
            DependencyProperty.Register(
                nameof(DayOfWeekFormat),
                typeof(string),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata("{dayofweek.abbreviated(2)}"));

        /// <summary>
        /// Identifies the <see cref="BlackoutDates"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BlackoutDatesProperty =
            DependencyProperty.Register(
                nameof(BlackoutDates),
                typeof(DateTimeOffsetCollection),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(default(object), OnBlackoutDatesChanged));

        /// <summary>
        /// Identifies the <see cref="ShowWeekNumbers"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowWeekNumbersProperty =
            DependencyProperty.Register(
                nameof(ShowWeekNumbers),
                typeof(bool),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(defaultValue: false));

        /// <summary>
        /// Identifies the <see cref="WeekNumberRule"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekNumberRuleProperty =
            DependencyProperty.Register(
                nameof(WeekNumberRule),
                typeof(System.Globalization.CalendarWeekRule),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata(defaultValue: CalendarWeekRule.FirstDay));

        /// <summary>
        /// Identifies the <see cref="WeekNumberFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekNumberFormatProperty =
            DependencyProperty.Register(
                nameof(WeekNumberFormat),
                typeof(string),
                typeof(SfCalendarDatePicker),
                new PropertyMetadata("#"));

        #endregion

        #region Fields and Properties

        private Syncfusion.UI.Xaml.Editors.DropDownFlyout? flyout;

        private SfCalendar? calendar;

        private DateTimeOffset? previousValue;

        private Border rootBorder;

        private long allowNullValueToken;

        private long editModeToken;

        private string blackoutDateExceptionMessage = "SelectedDate value is not valid";

        private string minDisplayModeException = "MinDisplayMode should not be greater than MaxDisplayMode.";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfCalendarDatePicker"/> class.
        /// </summary>
        public SfCalendarDatePicker()
        {
            this.DefaultStyleKey = typeof(SfCalendarDatePicker);

            // The flyout is created here, before the template applies, so OnApplyTemplate can read
            // it back as the attached flyout.
            this.AttachFlyout();
            this.DateTimeHandlerValue = new DateTimeHandler();

            // Language and flow direction are not overridable callbacks on Control, so they are
            // observed through RegisterPropertyChangedCallback.
            this.RegisterPropertyChangedCallback(FrameworkElement.LanguageProperty, this.OnLanguageChanged);
            this.RegisterPropertyChangedCallback(FrameworkElement.FlowDirectionProperty, this.OnFlowDirectionChanged);
            this.Loaded += this.OnLoaded;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised before the selected date is changed
        /// </summary>
        public event EventHandler<DateChangingEventArgs>? SelectedDateChanging;

        /// <summary>
        /// Raised when the selected date is changed
        /// </summary>
        public event EventHandler<SelectedDateChangedEventArgs>? SelectedDateChanged;

        /// <summary>
        /// Raised when the calendar item is prepared for view
        /// </summary>
        public event EventHandler<CalendarItemPreparedEventArgs> CalendarItemPrepared;

        #endregion

        #region Properties

        #region UI Properties

        /// <summary>
        /// Gets or sets the value of the drop down width
        /// </summary>
        /// <value>
        /// The width of the drop down.
        /// </value>
        public double DropDownWidth
        {
            get
            {
                return (double)this.GetValue(DropDownWidthProperty);
            }

            set
            {
                this.SetValue(DropDownWidthProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the selected date from the calendar.
        /// </summary>
        /// <value>
        /// The selected date.
        /// </value>
        public DateTimeOffset? SelectedDate
        {
            get
            {
                return (DateTimeOffset?)this.GetValue(SelectedDateProperty);
            }

            set
            {
                this.SetValue(SelectedDateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the Min date from the calendar.
        /// </summary>
        /// <value>
        /// The minimum date.
        /// </value>
        public DateTimeOffset MinDate
        {
            get
            {
                return (DateTimeOffset)this.GetValue(MinDateProperty);
            }

            set
            {
                this.SetValue(MinDateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the Max date from the calendar
        /// </summary>
        /// <value>
        /// The maximum date.
        /// </value>
        public DateTimeOffset MaxDate
        {
            get
            {
                return (DateTimeOffset)this.GetValue(MaxDateProperty);
            }

            set
            {
                this.SetValue(MaxDateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the display date format
        /// </summary>
        /// <value>
        /// The display date format.
        /// </value>
        public string DisplayDateFormat
        {
            get
            {
                return (string)this.GetValue(DisplayDateFormatProperty);
            }

            set
            {
                this.SetValue(DisplayDateFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the placeholder text
        /// </summary>
        /// <value>
        /// The text that appears when the <see cref="SfCalendarDatePicker"/> doesn't have any selected date.Default value is 'Select a date'
        /// </value>
        public string PlaceholderText
        {
            get
            {
                return (string)this.GetValue(PlaceholderTextProperty);
            }

            set
            {
                this.SetValue(PlaceholderTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the display mode of Calendar.
        /// </summary>
        public CalendarDisplayMode DisplayMode
        {
            get
            {
                return (CalendarDisplayMode)this.GetValue(DisplayModeProperty);
            }

            set
            {
                this.SetValue(DisplayModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of calendar or calendars that you want to use to calculate with.
        /// </summary>
        public string CalendarIdentifier
        {
            get
            {
                return (string)this.GetValue(CalendarIdentifierProperty);
            }

            set
            {
                this.SetValue(CalendarIdentifierProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the first day of week for the calendar
        /// </summary>
        public FirstDayOfWeek FirstDayOfWeek
        {
            get
            {
                return (FirstDayOfWeek)this.GetValue(FirstDayOfWeekProperty);
            }

            set
            {
                this.SetValue(FirstDayOfWeekProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the day of week format of the calendar.
        /// </summary>
        public string DayOfWeekFormat
        {
            get
            {
                return (string)this.GetValue(DayOfWeekFormatProperty);
            }

            set
            {
                this.SetValue(DayOfWeekFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum display mode of the calendar
        /// </summary>
        public CalendarDisplayMode MinDisplayMode
        {
            get
            {
                return (CalendarDisplayMode)this.GetValue(MinDisplayModeProperty);
            }

            set
            {
                this.SetValue(MinDisplayModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum display mode of the calendar
        /// </summary>
        public CalendarDisplayMode MaxDisplayMode
        {
            get
            {
                return (CalendarDisplayMode)this.GetValue(MaxDisplayModeProperty);
            }

            set
            {
                this.SetValue(MaxDisplayModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the day format of the calendar.
        /// </summary>
        public string DayFormat
        {
            get
            {
                return (string)this.GetValue(DayFormatProperty);
            }

            set
            {
                this.SetValue(DayFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the month format of the calendar.
        /// </summary>
        public string MonthFormat
        {
            get
            {
                return (string)this.GetValue(MonthFormatProperty);
            }

            set
            {
                this.SetValue(MonthFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the header format of the calendar.
        /// </summary>
        public string MonthHeaderFormat
        {
            get
            {
                return (string)this.GetValue(MonthHeaderFormatProperty);
            }

            set
            {
                this.SetValue(MonthHeaderFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the Out of scope values of the calendar.
        /// </summary>
        public OutOfScopeVisibility OutOfScopeVisibility
        {
            get
            {
                return (OutOfScopeVisibility)this.GetValue(OutOfScopeVisibilityProperty);
            }

            set
            {
                this.SetValue(OutOfScopeVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the highlight mode for the selected item of the calendar.
        /// </summary>
        public SelectionHighlightMode SelectionHighlightMode
        {
            get
            {
                return (SelectionHighlightMode)this.GetValue(SelectionHighlightModeProperty);
            }

            set
            {
                this.SetValue(SelectionHighlightModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the highlight mode for the selected item of the calendar.
        /// </summary>
        public SelectionShape SelectionShape
        {
            get
            {
                return (SelectionShape)this.GetValue(SelectionShapeProperty);
            }

            set
            {
                this.SetValue(SelectionShapeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the NumberOfWeeksInView property.
        /// </summary>
        public int NumberOfWeeksInView
        {
            get
            {
                return (int)this.GetValue(NumberOfWeeksInViewProperty);
            }

            set
            {
                this.SetValue(NumberOfWeeksInViewProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the disabled dates of the calendar.
        /// </summary>
        public DateTimeOffsetCollection BlackoutDates
        {
            get
            {
                return (DateTimeOffsetCollection)this.GetValue(BlackoutDatesProperty);
            }

            set
            {
                this.SetValue(BlackoutDatesProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value inidicates whether show the week numbers or not.
        /// </summary>
        public bool ShowWeekNumbers
        {
            get
            {
                return (bool)this.GetValue(ShowWeekNumbersProperty);
            }

            set
            {
                this.SetValue(ShowWeekNumbersProperty, value);
            }
        }

        /// <summary>
        /// Gets the value describing how the calendar determines what is a week when numbering.
        /// </summary>
        public CalendarWeekRule WeekNumberRule
        {
            get
            {
                return (CalendarWeekRule)this.GetValue(WeekNumberRuleProperty);
            }

            set
            {
                this.SetValue(WeekNumberRuleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the week number format.
        /// </summary>
        public string WeekNumberFormat
        {
            get
            {
                return (string)this.GetValue(WeekNumberFormatProperty);
            }

            set
            {
                this.SetValue(WeekNumberFormatProperty, value);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Sets the value of the selected date for selcted date changing event.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        internal void SetSelectedDate(DateTimeOffset? oldValue, DateTimeOffset? newValue)
        {
            // Equal values end here, so no Changing event fires and no property write happens.
            // This also stops the re-entrant calls made from the property callbacks.
            if (oldValue == newValue)
            {
                return;
            }

            if (this.SelectedDateChanging != null)
            {
                var args = new DateChangingEventArgs
                {
                    NewDate = newValue,
                    OldDate = oldValue
                };
                this.SelectedDateChanging(this, args);
                // When a handler cancels, the text box and handler are rebuilt from the unchanged
                // SelectedDate, which discards the pending text.
                if (args.Cancel)
                {
                    this.UpdateValues();
                    this.DateTimeHandlerValue.UpdateDisplayText();
                    return;
                }
            }

            // A null value is written only when AllowNull is true. Otherwise the request is
            // dropped silently, after Changing has already been raised.
            if (!(newValue == null && !this.AllowNull))
            {
                this.SelectedDate = newValue;
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:Microsoft.UI.Xaml.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            // The attached flyout is read back as a DropDownFlyout. If another kind of flyout was
            // attached, flyout stays null and no opening handler is hooked.
            this.flyout = FlyoutBase.GetAttachedFlyout(this) as DropDownFlyout;

            this.rootBorder = this.GetTemplateChild("BorderElement") as Border;

            this.InitializeValues();
            // The calendar rules are applied once the root border exists, because
            // UpdateFlowDirection needs it.
            this.OnCalendarIdentiferChanged();

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Called when accept button clicked
        /// </summary>
        protected override void OnAcceptButtonClicked()
        {
            if (this.calendar != null)
            {
                this.SetSelectedDate(this.SelectedDate, this.calendar.SelectedDate);
            }

            // None places the caret without a selection, Normal focuses the box, and Mask
            // reselects the current field.
            if (this.EditMode == DateTimeEditMode.None)
            {
                this.MaskTextBox.SelectionLength = 0;
            }
            else if (this.EditMode == DateTimeEditMode.Normal)
            {
                UpdateTextBoxFocus(this.MaskTextBox);
            }
            else
            {
                this.DateTimeHandlerValue.HandleSelection();
            }
        }

        /// <summary>
        /// Returns class-specific <see cref="T:Microsoft.UI.Xaml.Automation.Peers.CalendarDatePickerAutomationPeer" /> implementations for the Silverlight automation infrastructure
        /// </summary>
        /// <returns>
        /// The class-specific <see cref="T:Microsoft.UI.Xaml.Automation.Peers.CalendarDatePickerAutomationPeer" /> subclass to return.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new Syncfusion.UI.Xaml.Automation.Peers.CalendarDatePickerAutomationPeer(this);
        }

        /// <summary>
        /// Updates mask textbox values based on changes made through properties and keys.
        /// </summary>
        protected override void UpdateValues()
        {
            if (this.MaskTextBox == null)
            {
                return;
            }

            base.UpdateValues();
            this.DateTimeHandlerValue.FormatString = this.DisplayDateFormat;
            this.DateTimeHandlerValue.CalendarIdentifier = this.CalendarIdentifier;
            // The clock is fixed at twelve-hour here, whatever the language.
            this.DateTimeHandlerValue.ClockIdentifier = ClockIdentifiers.TwelveHour;
            this.DateTimeHandlerValue.CurrentDate = this.SelectedDate;
            this.DateTimeHandlerValue.MaxDate = this.MaxDate;
            this.DateTimeHandlerValue.MinDate = this.MinDate;
        }

        /// <summary>
        /// Called when user needs to show attach flyout
        /// </summary>
        protected override void AttachFlyout()
        {
            var flyout = new DropDownFlyout();
            flyout.Content = new SfCalendar
            {
                BorderThickness = new Thickness(0)
            };
            FlyoutBase.SetAttachedFlyout(this, flyout);
        }

        /// <summary>
        /// Releases un-managed and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// Boolean value that decides whether to release un-managed and 
        /// managed resources or not.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.UnHookEvents();
                // The calendar is disposed either through the cached reference or, if the
                // drop-down never opened, through the flyout content.
                if (this.calendar != null)
                {
                    this.calendar.Dispose();
                    this.calendar = null;
                }
                else
                {
                    if (this.flyout is not null && this.flyout.Content is SfCalendar)
                    {
                        SfCalendar? calendar = this.flyout.Content as SfCalendar;
                        calendar?.Dispose();
                    }
                }

                if (this.FlyoutPresenter != null)
                {
                    this.FlyoutPresenter = null;
                }

                if (this.rootBorder != null)
                {
                    this.rootBorder = null;
                }

                if (this.flyout is not null)
                {
                    if (this.flyout.Content != null)
                    {
                        this.flyout.Content = null;
                    }

                    this.flyout = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Callbacks

        #region Dependency Property Callbacks

        /// <summary>
        /// Called when the calendar Identifier is changed.
        /// </summary>
        /// <param name="sender">The dependency object sender.</param>
        /// <param name="args">The event args.</param>
        private static void OnCalendarIdentifierChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfCalendarDatePicker? datePicker = sender as SfCalendarDatePicker;
            datePicker?.OnCalendarIdentiferChanged();
        }

        /// <summary>
        /// Called when the Selected date is changed in calendar.
        /// </summary>
        /// <param name="sender">The dependency object sender.</param>
        /// <param name="args">The event args.</param>
        private static void OnSelectedDateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var datepicker = sender as SfCalendarDatePicker;
            if (datepicker != null)
            {
                // The old and new values are read from args, not from the property, because the
                // nested SetSelectedDate calls below can change SelectedDate again during this
                // callback.
                var oldDateTime = args.OldValue as DateTimeOffset?;
                var newValue = args.NewValue as DateTimeOffset?;
                datepicker.previousValue = oldDateTime;
                // A blackout value throws ArgumentOutOfRangeException here, after the property
                // already holds it.
                datepicker.IsBlackOutDate(newValue, true);
                // Clamping may call SetSelectedDate again and re-enter this callback with the
                // clamped value. The outer call then goes on with its own, older newValue.
                datepicker.ValidateMinMax();
                datepicker.FormatValue(newValue);
                datepicker.UpdateValues();
                // The Changed event fires only when the property still equals newValue. An outer
                // call whose value was replaced by a nested clamp therefore does not report the
                // discarded value; the nested call reports the clamped one.
                if (datepicker.SelectedDateChanged != null && newValue != null && datepicker.SelectedDate.HasValue &&
                    CalendarExtentions.IsEqualTo(datepicker.SelectedDate.Value, newValue.Value))
                {
                    var e = new SelectedDateChangedEventArgs(oldDateTime, newValue);
                    datepicker.SelectedDateChanged(sender, e);
                }

                if (datepicker.SelectedDate.HasValue)
                {
                    datepicker.DateTimeHandlerValue.UpdateDisplayText();
                }

                // Accessibility listeners are notified even for null and clamped values, unlike
                // SelectedDateChanged.
                datepicker.RaiseSelectedDateChangedEvent(newValue);
                if (datepicker.calendar != null)
                {
                    datepicker.calendar.SelectedDate = newValue;
                }
            }
        }

        /// <summary>
        /// Called when the min or max date is changed.
        /// </summary>
        /// <param name="sender">The dependency object sender.</param>
        /// <param name="args">The event args.</param>
        private static void OnMinMaxDateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
                var datepicker = sender as SfCalendarDatePicker;
            if (datepicker != null)
            {
                // The new min or max is checked against the blackout list and throws if it is one
                // of those dates.
                datepicker.IsBlackOutDate((DateTimeOffset?)args.NewValue, true);
                // Only the property that just changed wins. With MinDate 10 Mar, setting MaxDate
                // to 1 Mar also moves MinDate to 1 Mar.
                if (args.Property == MaxDateProperty && datepicker.MaxDate.Date < datepicker.MinDate.Date)
                {
                    datepicker.MinDate = datepicker.MaxDate;
                }

                if (args.Property == MinDateProperty && datepicker.MinDate.Date > datepicker.MaxDate.Date)
                {
                    datepicker.MaxDate = datepicker.MinDate;
                }

                // After the range moves, a selected date that is now outside it is clamped into
                // the new bounds.
                datepicker.ValidateMinMax();
                datepicker.UpdateValues();
            }
        }

        /// <summary>
        /// Called when Format option is changed
        /// </summary>
        /// <param name="obj">A <see cref="DependencyObject" />.</param>
        /// <param name="args">Contains information about the global enabled state  component.</param>
        private static void OnFormatStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var datepicker = obj as SfCalendarDatePicker;
            if (datepicker != null)
            {
                datepicker.FormatValue(datepicker.SelectedDate);
                datepicker.UpdateValues();
                datepicker.DateTimeHandlerValue.UpdateDisplayText();
            }
        }

        /// <summary>
        /// Called when placeholder is changed
        /// </summary>
        /// <param name="obj">A <see cref="DependencyObject" />.</param>
        /// <param name="args">Contains information about the NullText  component.</param>
        private static void OnPlaceHolderTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var datepicker = obj as SfCalendarDatePicker;
            if (datepicker != null && datepicker.MaskTextBox != null)
            {
                datepicker.MaskTextBox.PlaceholderText = datepicker.PlaceholderText;
            }
        }

        /// <summary>
        /// Occurs when Blackout dates are changed
        /// </summary>
        /// <param name="sender">A <see cref="DependencyObject" />.</param>
        /// <param name="args">Contains information about the DateTimeOffsetCollection  component.</param>
        private static void OnBlackoutDatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var picker = sender as SfCalendarDatePicker;
            var oldValues = args.OldValue as DateTimeOffsetCollection;
            var newValues = args.NewValue as DateTimeOffsetCollection;

            if (picker != null)
            {
                if (oldValues != null)
                {
                    // The handler is detached from the replaced collection, so that its later
                    // edits no longer validate this picker.
                    oldValues.CollectionChanged -= picker.OnBlackOutItemCollectionChanged;
                }

                if (picker.calendar != null)
                {
                    picker.calendar.BlackoutDates = newValues;
                }

                if (newValues != null)
                {
                    newValues.CollectionChanged += picker.OnBlackOutItemCollectionChanged;
                    // An empty collection cannot contain the selection, so the scan is skipped.
                    // Items added later are checked through OnBlackOutItemCollectionChanged.
                    if (newValues.Any())
                    {
                        picker.IsBlackOutDate(picker.SelectedDate, true);
                    }
                }
            }
        }
        
        /// <summary>
        /// Called when DisplayMode is changed(Min/Max).
        /// </summary>
        /// <param name="d">A <see cref="DependencyObject" />.</param>
        /// <param name="e">Contains information about the Allownull  component.</param>
        private static void OnMinMaxDisplayModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = d as SfCalendarDatePicker;
            picker?.ValidateDisplayMode();
        }

        #endregion

        #region Other Callbacks

        /// <summary>
        /// Called when Language is changed
        /// </summary>
        /// <param name="sender">A <see cref="DependencyObject" />.</param>
        /// <param name="dp">Contains information about the Language  component.</param>
        private void OnLanguageChanged(DependencyObject sender, DependencyProperty dp)
        {
            this.OnCalendarIdentiferChanged();
        }

        /// <summary>
        /// Called whenever the calendar or language changes. It updates editability, flow direction
        /// and value bounds for the resolved calendar, and returns early when the identifier does
        /// not resolve.
        /// </summary>
        private void OnCalendarIdentiferChanged()
        {
            var calendar = DateTimeHandler.GetCalendar(this.CalendarIdentifier);
            if (calendar == null)
            {
                return;
            }

            if (this.MaskTextBox != null)
            {
                // Typing is allowed only for the Gregorian calendar. Any other identifier makes
                // the box read-only, and the drop-down is then the only way to edit.
                var isReadOnly = this.CalendarIdentifier == CalendarIdentifiers.Gregorian;
                this.MaskTextBox.IsReadOnly = !isReadOnly;
            }

            this.UpdateFlowDirection(calendar);
            // The selected date and the range are pulled inside the span the chosen calendar can
            // represent. Otherwise formatting in that calendar could go out of range.
            if (this.SelectedDate.HasValue &&
                CalendarExtentions.IsGreaterThan(CalendarExtentions.GetMinSupportedDateTime(calendar), this.SelectedDate.Value.Date))
            {
                this.SetSelectedDate(this.SelectedDate, CalendarExtentions.GetMinSupportedDateTime(calendar));
            }

            if (this.SelectedDate.HasValue &&
                CalendarExtentions.IsLesserThan(CalendarExtentions.GetMaxSupportedDateTime(calendar), this.SelectedDate.Value.Date))
            {
                this.SetSelectedDate(this.SelectedDate, CalendarExtentions.GetMaxSupportedDateTime(calendar));
            }

            if (CalendarExtentions.IsGreaterThan(CalendarExtentions.GetMinSupportedDateTime(calendar), this.MinDate.Date))
            {
                this.MinDate = CalendarExtentions.GetMinSupportedDateTime(calendar);
            }

            if (CalendarExtentions.IsLesserThan(CalendarExtentions.GetMaxSupportedDateTime(calendar), this.MaxDate.Date))
            {
                this.MaxDate = CalendarExtentions.GetMaxSupportedDateTime(calendar);
            }

            this.UpdateValues();
            this.DateTimeHandlerValue.UpdateDisplayText();
        }

        /// <summary>
        /// Updates the flow direction of the root border based on the calendar.
        /// </summary>
        /// <param name="calendar">Gets or sets type of calendar.</param>
        private void UpdateFlowDirection(System.Globalization.Calendar calendar)
        {
            // When FlowDirection is set locally, that value wins, so the calendar-based
            // right-to-left rule is skipped.
            if (this.rootBorder == null || this.ReadLocalValue(FlowDirectionProperty) != DependencyProperty.UnsetValue)
            {
                return;
            }

            // Hebrew, Hijri, Um Al Qura and Persian calendars always lay out right to left. Any
            // other calendar is right to left only when the Language culture is right-to-left.
            bool isRightToLeft =
                (calendar as HebrewCalendar) != null || (calendar as HijriCalendar) != null || (calendar as UmAlQuraCalendar) != null || (calendar as PersianCalendar) != null || CultureInfo.GetCultureInfo(this.Language).TextInfo.IsRightToLeft;
            //// text will be right to left for corresponding calendar's and treated its right to left language
            //// for GregorianCalendar,sets localized language flow direction.If both returns false, it sets the same flow direction of datepicker.
            this.rootBorder.FlowDirection = isRightToLeft ? FlowDirection.RightToLeft : this.FlowDirection;
        }

        /// <summary>
        /// Called when Flow direction is changed
        /// </summary>
        /// <param name="sender">A <see cref="DependencyObject" />.</param>
        /// <param name="dp">Contains information about the Flow direction  component.</param>
        private void OnFlowDirectionChanged(DependencyObject sender, DependencyProperty dp)
        {
            if (this.rootBorder != null)
            {
                this.rootBorder.FlowDirection = this.FlowDirection;
            }
        }

        /// <summary>
        /// Called when allow null is changed
        /// </summary>
        /// <param name="d">A <see cref="DependencyObject" />.</param>
        /// <param name="e">Contains information about the Allownull  component.</param>
        private void OnAllowNullValueChanged(object d, DependencyProperty e)
        {
                var dateTimePicker = d as SfCalendarDatePicker;
            if (dateTimePicker != null)
            {
                // Turning AllowNull off while the value is null restores the previous value, or
                // the clamped current time.
                if (dateTimePicker.SelectedDate == null && !dateTimePicker.AllowNull)
                {
                    dateTimePicker.UpdatePreviousValue();
                }

                dateTimePicker.UpdateValues();
            }
        }

        /// <summary>
        /// Called when Editmode is changed
        /// </summary>
        /// <param name="d">A <see cref="DependencyObject" />.</param>
        /// <param name="e">Contains information about the Allownull  component.</param>
        private void OnEditModeChanged(object d, DependencyProperty e)
        {
            var dateTimePicker = d as SfCalendarDatePicker;
            if (dateTimePicker != null && dateTimePicker.MaskTextBox != null)
            {
                // EditMode None makes the box read-only.
                var readonly1 = dateTimePicker.EditMode != DateTimeEditMode.None;
                dateTimePicker.MaskTextBox.IsReadOnly = !readonly1;

                dateTimePicker.UpdateValues();
            }
        }

        /// <summary>
        /// Called when a collection is changed
        /// </summary>
        /// <param name="sender">A <see cref="object" />.</param>
        /// <param name="e">Contains information about the NotifyCollectionChangedEventArgs  component.</param>
        private void OnBlackOutItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A blackout list edit that now covers the current selection throws.
            this.IsBlackOutDate(this.SelectedDate, true);
        }

        /// <summary>
        /// Called when the mouse wheel is moved.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void MaskTextBoxOnPointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // The wheel edits only while Mask mode has focus and the box is writable.
            // Otherwise the event is left for scrolling.
            if (!(this.EditMode == DateTimeEditMode.Mask && this.MaskTextBox.FocusState != FocusState.Unfocused)
                || this.MaskTextBox.IsReadOnly)
            {
                return;
            }

            var delta = e.GetCurrentPoint(this.MaskTextBox).Properties.MouseWheelDelta;
            // A negative delta, meaning the wheel turned toward the user, acts like the Down key.
            VirtualKey key = delta < 0 ? VirtualKey.Down : VirtualKey.Up;
            if (!e.Handled)
            {
                e.Handled = this.DateTimeHandlerValue.HandleUpDownKey(key == VirtualKey.Up);
            }
        }

        /// <summary>
        /// Hooks up all the events.
        /// </summary>
        private void HookEvents()
        {
            // Unhooking first makes this idempotent, because it runs on each content presenter
            // Loaded.
            this.UnHookEvents();
            this.DropDownClosed += this.OnDropDownClosed;
            this.HookTextBoxEvents();
            if (this.MaskTextBox != null)
            {
                this.MaskTextBox.PreviewKeyDown += this.MaskTextBoxOnPreviewKeyDown;
                this.MaskTextBox.PointerWheelChanged += this.MaskTextBoxOnPointerWheelChanged;
                this.MaskTextBox.LostFocus += this.TextBoxOnLostFocus;
                // handledEventsToo is true because the TextBox marks pointer presses as handled
                // itself.
                this.MaskTextBox.AddHandler(UIElement.PointerPressedEvent, new PointerEventHandler(this.MaskTextBoxOnPointerPressed), true);
            }

            var clearButton = VisualTree.FindDescendantByName(this, "ClearButton") as Button;
            if (clearButton != null)
            {
                clearButton.Click += this.ClearButtonOnClick;
            }

            if (this.flyout != null)
            {
                this.flyout.Opening += this.OnFlyoutOpening;
            }
        }

        /// <summary>
        /// Called when the flyout get opened.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void OnFlyoutOpening(object sender, object e)
        {
            if (this.flyout?.Content == null)
            {
                return;
            }

            // Text still being edited is committed before the calendar reads SelectedDate. Without
            // this step, the calendar would open on the old date.
            this.UpdateDateOnLostFocus();
            this.calendar = this.flyout.Content as SfCalendar;
            // Templated content may wrap the calendar, so the visual tree is searched when Content
            // is not itself an SfCalendar.
            if (this.calendar == null && this.flyout.Content is DependencyObject)
            {
                this.calendar = VisualTree.FindDescendant<SfCalendar>(this.flyout.Content);
            }

            if (this.calendar != null)
            {
                this.FlyoutPresenter = this.flyout.GetChild();
                if (this.FlyoutPresenter != null)
                {
                    // Handlers are removed before being added, because this runs on every opening
                    // and the presenter can be the same instance each time.
                    this.FlyoutPresenter.Loaded -= this.OnFlyoutPresenterLoaded;
                    this.FlyoutPresenter.KeyUp -= this.OnFlyoutPresenterKeyUp;

                    this.FlyoutPresenter.Loaded += this.OnFlyoutPresenterLoaded;
                    this.FlyoutPresenter.KeyUp += this.OnFlyoutPresenterKeyUp;
                }

                // Only an explicitly set FlowDirection is forwarded. Otherwise the calendar keeps
                // the direction it inherits or derives itself.
                if (this.ReadLocalValue(FlowDirectionProperty) != DependencyProperty.UnsetValue)
                {
                    this.calendar.FlowDirection = this.FlowDirection;
                }

                if (this.CalendarItemPrepared != null)
                {
                    // Removing before adding keeps each opening from stacking another subscription
                    // of the same delegate.
                    this.calendar.ItemPrepared -= this.CalendarItemPrepared;
                    this.calendar.ItemPrepared += this.CalendarItemPrepared;
                }

                this.UpdateCalendarProperties();
                this.calendar.SelectedDateChanged -= this.OnCalendarSelectedDateChanged;
                this.calendar.SelectedDateChanged += this.OnCalendarSelectedDateChanged;
                // ViewScrolled is added without a prior removal. OnDropDownClosed is the only
                // place that removes it, so it has to run for each opening.
                this.calendar.ViewScrolled += this.OnCalendarViewChanged;
            }
        }

        /// <summary>
        /// Updates the calendar properties.
        /// </summary>
        private void UpdateCalendarProperties()
        {
            if (this.calendar != null)
            {
                this.calendar.Language = this.Language;
                this.calendar.CalendarIdentifier = this.CalendarIdentifier;
                // A new range lying after the calendar's current MaxDate takes MaxDate first, so
                // MinDate is never set above MaxDate.
                if (this.MinDate.IsGreaterThan(this.calendar.MaxDate))
                {
                    this.calendar.MaxDate = this.MaxDate;
                }

                this.calendar.MinDate = this.MinDate;
                this.calendar.MaxDate = this.MaxDate;
                this.calendar.DisplayMode = this.DisplayMode;
                this.calendar.FirstDayOfWeek = this.FirstDayOfWeek;
                this.calendar.DayOfWeekFormat = this.DayOfWeekFormat;

                // The order of the two assignments matters, because the calendar may reject a Min
                // above its current Max while each value is being set. When the calendar's current
                // Min is already above the new Max, Min is lowered first; otherwise Max is raised
                // first.
                if (this.calendar.MinDisplayMode > this.MaxDisplayMode)
                {
                    this.calendar.MinDisplayMode = this.MinDisplayMode;
                    this.calendar.MaxDisplayMode = this.MaxDisplayMode;
                }
                else
                {
                    this.calendar.MaxDisplayMode = this.MaxDisplayMode;
                    this.calendar.MinDisplayMode = this.MinDisplayMode;
                }

                this.calendar.NumberOfWeeksInView = this.NumberOfWeeksInView;
                this.calendar.DayFormat = this.DayFormat;
                this.calendar.MonthHeaderFormat = this.MonthHeaderFormat;
                this.calendar.MonthFormat = this.MonthFormat;
                this.calendar.OutOfScopeVisibility = this.OutOfScopeVisibility;
                this.calendar.SelectionShape = this.SelectionShape;
                this.calendar.SelectionHighlightMode = this.SelectionHighlightMode;
                this.calendar.BlackoutDates = this.BlackoutDates;
                this.calendar.ShowWeekNumbers = this.ShowWeekNumbers;
                this.calendar.WeekNumberFormat = this.WeekNumberFormat;
                this.calendar.WeekNumberRule = this.WeekNumberRule;

                // A null SelectedDate is not pushed, so the calendar keeps whatever display date
                // it had.
                if (this.SelectedDate.HasValue)
                {
                    this.calendar.SelectedDate = this.SelectedDate;
                    this.calendar.SetDisplayDate((DateTimeOffset)this.calendar.SelectedDate);
                }
            }
        }

        /// <summary>
        /// Validates display mode.
        /// </summary>
        private void ValidateDisplayMode()
        {
            // An inverted min/max display mode range throws. Otherwise DisplayMode is clamped into
            // it.
            if (this.MinDisplayMode > this.MaxDisplayMode)
            {
                throw new InvalidOperationException(this.minDisplayModeException);
            }

            if (this.DisplayMode < this.MinDisplayMode)
            {
                this.DisplayMode = this.MinDisplayMode;
            }

            if (this.DisplayMode > this.MaxDisplayMode)
            {
                this.DisplayMode = this.MaxDisplayMode;
            }
        }

        /// <summary>
        /// Called when falout presenter loaded to arrange the child items.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void OnFlyoutPresenterLoaded(object sender, RoutedEventArgs e)
        {
            var grid = VisualTree.FindDescendantByName(this.FlyoutPresenter, "AcceptDismissHostGrid") as Grid;
            if (grid != null && this.rootBorder != null)
            {
                grid.FlowDirection = this.rootBorder.FlowDirection;
            }

            if (this.calendar != null)
            {
                // NaN means no explicit DropDownWidth, so the calendar keeps its own width and the
                // presenter is matched to it.
                var width = double.IsNaN(this.DropDownWidth) ? this.calendar.Width : this.DropDownWidth;

                this.FlyoutPresenter.Width = this.calendar.Width = width;
                if (!double.IsNaN(this.DropDownHeight))
                {
                    // 41 is taken off for the drop-down button row, so that the calendar plus that
                    // row fill DropDownHeight.
                    double height = this.ShowDropDownButton ?  this.DropDownHeight - 41 : this.DropDownHeight;
                    this.calendar.Height = height;
                }
            }

            // The control returns to the Normal state once the drop-down is shown.
            VisualStateManager.GoToState(this, "Normal", true);
        }
        
        /// <summary>
        /// Called when drop down closed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (this.calendar != null)
            {
                this.calendar.SelectedDateChanged -= this.OnCalendarSelectedDateChanged;
                this.calendar.ViewScrolled -= this.OnCalendarViewChanged;
                if (this.CalendarItemPrepared != null)
                {
                    this.calendar.ItemPrepared -= this.CalendarItemPrepared;
                }
            }

            if (this.FlyoutPresenter != null)
            {
                this.FlyoutPresenter.KeyUp -= this.OnFlyoutPresenterKeyUp;
                this.FlyoutPresenter.Loaded -= this.OnFlyoutPresenterLoaded;
            }

            // Normal is restored only if focus did not go back to the text box.
            if (this.MaskTextBox != null && this.MaskTextBox.FocusState == FocusState.Unfocused)
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
        }

        /// <summary>
        /// Called when the page is loaded in calendar datepicker.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            LicenseHelper.ValidateLicense(this.XamlRoot, true);
            this.InitializeValues();
        }

        /// <summary>
        /// Called when inidal values are about to load
        /// </summary>
        private void InitializeValues()
        {
            // This runs from both OnApplyTemplate and Loaded, and each call registers another
            // callback and overwrites the token.
            this.allowNullValueToken = this.RegisterPropertyChangedCallback(AllowNullProperty, this.OnAllowNullValueChanged);
            this.editModeToken = this.RegisterPropertyChangedCallback(EditModeProperty, this.OnEditModeChanged);
            var contentPresenter = VisualTree.FindDescendant<ContentPresenter>(this);
            if (contentPresenter != null)
            {
                // Removing before adding avoids duplicate handlers across the repeated
                // InitializeValues calls.
                contentPresenter.Loaded -= this.OnContentPresenterLoaded;
                contentPresenter.Loaded += this.OnContentPresenterLoaded;
            }
        }

        /// <summary>
        /// Called when the content presenter is loaded for calendar datepicker.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void OnContentPresenterLoaded(object sender, RoutedEventArgs e)
        {
            this.MaskTextBox = this.MaskTextBox ?? VisualTree.FindDescendant<TextBox>(this);
            if (this.MaskTextBox != null)
            {
                this.MaskTextBox.PlaceholderText = this.PlaceholderText;
                var isReadOnly = this.CalendarIdentifier == CalendarIdentifiers.Gregorian;
                // The box is writable only when EditMode is not None and the calendar is
                // Gregorian.
                var readonly1 = this.EditMode != DateTimeEditMode.None && isReadOnly;
                this.MaskTextBox.IsReadOnly = !readonly1;
                this.FormatValue(this.SelectedDate);
                this.HookEvents();
                this.UpdateValues();
                this.ValidateMinMax();
                this.UpdateVisualState();
                this.DateTimeHandlerValue.UpdateDisplayText();
            }
        }

        /// <summary>
        /// Called when clear button clicked
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void ClearButtonOnClick(object sender, RoutedEventArgs e)
        {
            // The value is remembered before clearing, so the next typed digit can restore it
            // through UpdatePreviousValue.
            this.previousValue = this.SelectedDate;
            if (this.AllowNull)
            {
                this.SetValue(SelectedDateProperty, null);
            }

            if (this.EditMode == DateTimeEditMode.Normal)
            {
                // Only Normal mode empties the text directly. In other modes the text keeps whatever
                // the property change produced.
                this.MaskTextBox.Text = string.Empty;
            }

            this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
        }

        /// <summary>
        /// Unhooks the events.
        /// </summary>
        private void UnHookEvents()
        {
            this.DropDownClosed -= this.OnDropDownClosed;
            var contentPresenter = VisualTree.FindDescendant<ContentPresenter>(this);
            if (contentPresenter != null)
            {
                contentPresenter.Loaded -= this.OnContentPresenterLoaded;
            }

            this.UnHookTextBoxEvents();
            if (this.MaskTextBox != null)
            {
                this.MaskTextBox.PreviewKeyDown -= this.MaskTextBoxOnPreviewKeyDown;
                this.MaskTextBox.PointerWheelChanged -= this.MaskTextBoxOnPointerWheelChanged;
                this.MaskTextBox.LostFocus -= this.TextBoxOnLostFocus;
                this.MaskTextBox.RemoveHandler(UIElement.PointerPressedEvent, new PointerEventHandler(this.MaskTextBoxOnPointerPressed));
            }

            var clearButton = VisualTree.FindDescendantByName(this, "ClearButton") as Button;
            if (clearButton != null)
            {
                clearButton.Click -= this.ClearButtonOnClick;
            }

            if (this.flyout != null)
            {
                this.flyout.Opening -= this.OnFlyoutOpening;
            }
        }

        /// <summary>
        /// Validates the Min and Max dates.
        /// </summary>
        private void ValidateMinMax()
        {
            if (this.SelectedDate.HasValue)
            {
                var date = this.SelectedDate.Value;
                var calendar = DateTimeHandler.GetCalendar(this.CalendarIdentifier);
                if (CalendarExtentions.IsLesserThan(date, this.MinDate))
                {
                    this.SetSelectedDate(this.SelectedDate, this.MinDate);
                }
                else if (CalendarExtentions.IsGreaterThan(date, this.MaxDate))
                {
                    this.SetSelectedDate(this.SelectedDate, this.MaxDate);
                }
                else if (calendar != null)
                {
                    if (CalendarExtentions.IsLesserThan(date, CalendarExtentions.GetMinSupportedDateTime(calendar)))
                    {
                        this.SetSelectedDate(
                            this.SelectedDate,
                            CalendarExtentions.GetMinSupportedDateTime(calendar));
                    }
                    else if (CalendarExtentions.IsGreaterThan(date, CalendarExtentions.GetMaxSupportedDateTime(calendar)))
                    {
                        this.SetSelectedDate(
                            this.SelectedDate,
                            CalendarExtentions.GetMaxSupportedDateTime(calendar));
                    }
                }
            }
        }

        /// <summary>
        /// Formats the value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void FormatValue(DateTimeOffset? value)
        {
            if (this.MaskTextBox == null)
            {
                return;
            }

            object[]? isValidDate = null;
            // The text is updated only when the handler can parse the value in the current UI
            // culture. An unparsable value leaves the text as it is.
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                isValidDate = this.DateTimeHandlerValue.IsValidDate(
                    value.Value.ToString(CultureInfo.CurrentUICulture.DateTimeFormat));
            }

            if (value == null)
            {
                if (this.AllowNull)
                {
                    this.MaskTextBox.Text = string.Empty;
                    this.SetSelectedDate(this.SelectedDate, null);
                }
                else
                {
                    // With AllowNull false, a null value is replaced by now, both in the text and
                    // in SelectedDate.
                    this.MaskTextBox.Text = DateTime.Now.ToString(this.DisplayDateFormat, CultureInfo.CurrentUICulture.DateTimeFormat);
                    this.SetSelectedDate(this.SelectedDate, DateTimeOffset.Now);
                }
            }
            else if (isValidDate != null && (bool)isValidDate[0])
            {
                var result = (DateTimeOffset)isValidDate[1];
                this.MaskTextBox.Text = result.ToString(
                    this.DisplayDateFormat,
                    CultureInfo.CurrentUICulture.DateTimeFormat);
            }
        }

        /// <summary>
        /// Called when textbox is lost focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void TextBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            this.UpdateDateOnLostFocus();

            // The Normal state is skipped while the drop-down is open, since focus moved into it.
            if (this.FlyoutPresenter == null || !this.FlyoutPresenter.IsLoaded)
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
        }

        /// <summary>
        /// Updates the date on lostfocus.
        /// </summary>
        private void UpdateDateOnLostFocus()
        {
            // Both the flag and the parsed date come from IsValidDate on the current text; a null
            // result counts as not valid, so the later branches decide instead of the date path.
            var isValidDate = this.DateTimeHandlerValue.IsValidDate(this.MaskTextBox.Text)?.FirstOrDefault() ?? false;
            var isValid = (bool)isValidDate;
            DateTimeOffset? newSelectedValue;
            if (this.EditMode == DateTimeEditMode.Normal && !string.IsNullOrEmpty(this.MaskTextBox.Text)
                && isValid)
            {
                // Parsing runs a second time to fetch the date at index 1. DateTimeOffset.MinValue
                // is only a fallback, because this branch is reached only after the flag at index
                // 0 was true.
                var dateObj = this.DateTimeHandlerValue.IsValidDate(this.MaskTextBox.Text)?.ElementAtOrDefault(1) ?? DateTimeOffset.MinValue;
                DateTimeOffset date = (DateTimeOffset)dateObj;
                // A blackout date typed by the user is silently ignored here (throwError false),
                // so the previous SelectedDate stays. Setting SelectedDate directly to a blackout
                // date throws instead.
                if (!this.IsBlackOutDate(date, false))
                {
                    // Typed dates outside the range are clamped to MinDate or MaxDate rather than
                    // rejected. For example, with MinDate 1 Jan 2000, typing 5 May 1990 selects 1
                    // Jan 2000.
                    if (CalendarExtentions.IsLesserThan(date, this.MinDate))
                    {
                        this.SetSelectedDate(this.SelectedDate, this.MinDate);
                    }
                    else if (CalendarExtentions.IsGreaterThan(date, this.MaxDate))
                    {
                        this.SetSelectedDate(this.SelectedDate, this.MaxDate);
                    }
                    else
                    {
                        this.SetSelectedDate(this.SelectedDate, date);
                    }
                }
            }
            else if (string.IsNullOrEmpty(this.MaskTextBox.Text) && this.AllowNull)
            {
                this.SetSelectedDate(this.SelectedDate, null);
            }
            else if (this.EditMode == DateTimeEditMode.Mask)
            {
                // In Mask mode the handler first reconciles the partly edited fields into
                // CurrentDate, and that result is what gets committed.
                this.DateTimeHandlerValue.ValidateDateTimeField(VirtualKey.None);
                if (!this.IsBlackOutDate(this.DateTimeHandlerValue.CurrentDate, false))
                {
                    this.SetSelectedDate(this.SelectedDate, this.DateTimeHandlerValue.CurrentDate);
                }
                else
                {
                    // For a blackout date, the handler is reset from SelectedDate, which throws
                    // away the rejected edit.
                    this.UpdateValues();
                }
            }

            newSelectedValue = this.SelectedDate;
            // SelectedDate can still be null here, for example after clearing with AllowNull true.
            // The box is then emptied so the stale text is not shown.
            if (newSelectedValue == null)
            {
                this.MaskTextBox.Text = string.Empty;
                this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
            }

            this.DateTimeHandlerValue.ValidateDateTimeField(VirtualKey.None);
            this.DateTimeHandlerValue.UpdateDisplayText();
            // The drop-down calendar is pushed the committed value and range, so that opening it
            // right after typing shows the same date.
            if (this.calendar != null)
            {
                this.calendar.SelectedDate = this.SelectedDate;
                // A new range lying after the calendar's current MaxDate takes MaxDate first, so
                // MinDate is never set above MaxDate.
                if (this.MinDate.IsGreaterThan(this.calendar.MaxDate))
                {
                    this.calendar.MaxDate = this.MaxDate;
                }

                this.calendar.MinDate = this.MinDate;
                this.calendar.MaxDate = this.MaxDate;
            }
        }

        /// <summary>
        /// Determines whether this instance is black out date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="throwError">if set to <c>true</c> [throw error].</param>
        /// <returns>
        /// <c>true</c> if this instance is black out date; otherwise, <c>false</c>.
        /// </returns>
        private bool IsBlackOutDate(DateTimeOffset? date, bool throwError)
        {
            // Blackout dates match through CalendarExtentions.IsEqualTo rather than plain
            // equality. A null date or a null list never counts as blacked out.
            if (date != null && this.BlackoutDates != null)
            {
                foreach (var blackOutDate in this.BlackoutDates)
                {
                    if (CalendarExtentions.IsEqualTo(blackOutDate, date.Value))
                    {
                        if (throwError)
                        {
                            // The throwing form is used when a value is set through properties.
                            // The non-throwing form lets typed input be ignored instead.
                            throw new ArgumentOutOfRangeException(this.blackoutDateExceptionMessage);
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Called when key is pressed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void MaskTextBoxOnPreviewKeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (this.EditMode == DateTimeEditMode.Normal && (e.Key == VirtualKey.Enter || e.Key == VirtualKey.Tab))
            {
                this.UpdateDateOnLostFocus();
            }
            else if (this.EditMode == DateTimeEditMode.Mask && !this.MaskTextBox.IsReadOnly)
            {
                // In Mask mode, deleting the whole selected text clears the value when null is
                // allowed, and the key is consumed.
                if (!string.IsNullOrEmpty(this.MaskTextBox.SelectedText) && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length
                    && this.AllowNull && (e.Key == VirtualKey.Back || e.Key == VirtualKey.Delete))
                {
                    this.SetValue(SelectedDateProperty, null);
                    e.Handled = true;
                }
                else
                {
                    // GetKeyCode returns the typed character at index 0 and a ctrl flag at index
                    // 1.
                    var keyValue  = this.DateTimeHandlerValue.GetKeyCode(Convert.ToInt16(e.Key, CultureInfo.CurrentUICulture.DateTimeFormat));
                    var intKeyValue = (char)keyValue[0];
                    var ctrlPressed = (bool)keyValue[1];

                    // A digit typed over a full selection starts fresh field editing. An empty box
                    // first gets a seed date from UpdatePreviousValue.
                    if (Regex.IsMatch(intKeyValue.ToString(), "[0-9]{1,}")
                        && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length)
                    {
                        if ((this.SelectedDate == null || !this.AllowNull) && string.IsNullOrEmpty(this.MaskTextBox.Text))
                        {
                            this.UpdatePreviousValue();
                            this.DateTimeHandlerValue.SelectionStart = 0;
                            this.DateTimeHandlerValue.HandleSelection();
                        }

                        this.DateTimeHandlerValue.ValidateDateTimeField(e.Key);

                        this.DateTimeHandlerValue.HandleLeftRightKey(true);
                    }

                    if (!string.IsNullOrEmpty(intKeyValue.ToString()) && Regex.IsMatch(intKeyValue.ToString(), "[0-9]{1,}"))
                    {
                        if (this.SelectedDate != null && !string.IsNullOrEmpty(this.MaskTextBox.Text))
                        {
                            e.Handled = this.DateTimeHandlerValue.MatchWithMask(intKeyValue.ToString());    
                        }
                    }
                    else
                    {
                        e.Handled = this.DateTimeHandlerValue.HandlePreviewKeyDown(e, intKeyValue.ToString());
                        if ((!string.IsNullOrEmpty(this.MaskTextBox.SelectedText) && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length)
                            && ctrlPressed && !DateTimeHandler.GetVirtualKeyStates(VirtualKey.Control).HasFlag(CoreVirtualKeyStates.Down)
                            && !DateTimeHandler.GetVirtualKeyStates(VirtualKey.Shift).HasFlag(CoreVirtualKeyStates.Down)
                            && !(e.KeyStatus.IsMenuKeyDown && e.Key == VirtualKey.Down))
                        {
                            this.DateTimeHandlerValue.ValidateDateTimeField(e.Key);
                            this.DateTimeHandlerValue.HandleLeftRightKey(true);
                        }
                    }

                    // While the value is null and null is allowed, keys other than Tab are
                    // swallowed and the box is kept empty.
                    if (this.SelectedDate == null && this.AllowNull && !(e.Key == VirtualKey.Tab))
                    {
                        this.MaskTextBox.Text = string.Empty;
                        this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
                        e.Handled = true;
                    }

                    // Ctrl+Tab moves the field selection inside the box instead of moving focus.
                    if (DateTimeHandler.GetVirtualKeyStates(VirtualKey.Control).HasFlag(CoreVirtualKeyStates.Down) && e.Key == VirtualKey.Tab)
                    {
                        this.DateTimeHandlerValue.HandleSelection();
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the previous value.
        /// </summary>
        private void UpdatePreviousValue()
        {
            if (this.previousValue != null)
            {
                // A remembered earlier value is restored first. Without one, the current time is
                // used, clamped to MinDate and MaxDate.
                this.SetSelectedDate(this.SelectedDate, this.previousValue);
            }
            else
            {
                var date = DateTimeOffset.Now;
                if (CalendarExtentions.IsLesserThan(date, this.MinDate))
                {
                    this.SetSelectedDate(this.SelectedDate, this.MinDate);
                }
                else if (CalendarExtentions.IsGreaterThan(date, this.MaxDate))
                {
                    this.SetSelectedDate(this.SelectedDate, this.MaxDate);
                }
                else
                {
                    this.SetSelectedDate(this.SelectedDate, date);
                }
            }

            if (!this.AllowNull)
            {
                this.DateTimeHandlerValue.UpdateDisplayText();
            }
        }

        /// <summary>
        /// Called when pointer is pressed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void MaskTextBoxOnPointerPressed(object sender, PointerRoutedEventArgs e)
        {
            if (this.EditMode != DateTimeEditMode.Mask || this.MaskTextBox.IsReadOnly)
            {
                return;
            }

            if (this.MaskTextBox != null && !string.IsNullOrEmpty(this.MaskTextBox.Text))
            {
                // The caret position is saved, because field validation rewrites the text and
                // would otherwise move the caret away from where the user clicked.
                var start = this.MaskTextBox.SelectionStart;
                this.DateTimeHandlerValue.ValidateDateTimeField(VirtualKey.None);
                this.MaskTextBox.SelectionStart = start;
            }
        }


        /// <summary>
        /// Raises whenever the selected date being changed in calendar
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void OnCalendarSelectedDateChanged(object sender, SelectedDateChangedEventArgs e)
        {
            // Without submit buttons, a pick in the calendar commits at once and closes the
            // drop-down. With them, the accept button or Enter commits.
            if (this.calendar != null && !this.ShowSubmitButtons)
            {
                this.SetSelectedDate(this.SelectedDate, this.calendar.SelectedDate);
                this.CloseDropDown();
            }
        }
        
        /// <summary>
        /// Raises whenever the calendar view is changed or scrolled
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void OnCalendarViewChanged(object sender, CancelEventArgs e)
        {
            // The picker's DisplayMode follows navigation inside the calendar, so that it reopens
            // at the same level.
            if (this.calendar != null && (this.DisplayMode != this.calendar.DisplayMode))
            {
                this.DisplayMode = this.calendar.DisplayMode;
            }
        }

        /// <summary>
        /// Called when flyooutpresenter is key up
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Provides information about the event.</param>
        private void OnFlyoutPresenterKeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Enter inside the drop-down commits like the accept button does, but only when submit
            // buttons are shown.
            if (this.calendar != null && e.Key == VirtualKey.Enter && this.ShowSubmitButtons)
            {
                this.SetSelectedDate(this.SelectedDate, this.calendar.SelectedDate);
            }
        }

        /// <summary>
        /// Raises the peer to raise an SelectedDateChanged event for Creator category.
        /// </summary>
        /// <param name="newValue">New value of SelectedDate.</param>
        private void RaiseSelectedDateChangedEvent(DateTimeOffset? newValue)
        {
            // The peer is looked up only when some accessibility client listens for property
            // changes.
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                var peer = FrameworkElementAutomationPeer.FromElement(this);
                if (peer != null && peer is CalendarAutomationPeer)
                {
                    (peer as CalendarAutomationPeer).RaiseSelectedDateChangedEvent(newValue);
                }
            }
        }
        #endregion

        #endregion
    }
}
