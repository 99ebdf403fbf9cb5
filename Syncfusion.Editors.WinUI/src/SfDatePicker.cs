/*
 * Date editor control that pairs a masked text box with a drop-down spinner and keeps both in step
 * with the SelectedDate property. Changes from typing, from the spinner and from clamping go
 * through SetSelectedDate. SetSelectedDate raises the cancelable SelectedDateChanging event and
 * then writes the property; the clear button and select-all delete write it directly. The property
 * callback rejects blackout dates, clamps to MinDate, MaxDate and the calendar's range, reformats
 * the text and raises SelectedDateChanged. Typed text is committed on lost focus, Enter or Tab,
 * while the spinner is configured from the picker's properties at each opening. Event wiring
 * starts once the content presenter loads and is undone on close or dispose.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Syncfusion.Core.WinUI;
using Syncfusion.UI.Xaml.Automation.Peers;
using Windows.System;
using Windows.UI.Core;
using DatePickerAutomationPeer = Syncfusion.UI.Xaml.Automation.Peers.DatePickerAutomationPeer;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Relies on DateTimePickerBase members such as MaskTextBox, DateTimeHandlerValue, EditMode,
    /// AllowNull, ShowSubmitButtons and FlyoutPresenter, and extends its UpdateValues, AttachFlyout
    /// and Dispose.
    /// </summary>
    public class SfDatePicker : DateTimePickerBase
    {        
       #region Dependency Property

        /// <summary>
        /// Identifies the <see cref="SelectedDateProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedDateProperty = DependencyProperty.Register(
            nameof(SelectedDate), typeof(object), typeof(SfDatePicker), new PropertyMetadata(null, OnSelectedDateChanged));

        /// <summary>
        /// Identifies the <see cref="MinDateProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinDateProperty = DependencyProperty.Register(
            nameof(MinDate), typeof(DateTimeOffset), typeof(SfDatePicker), new PropertyMetadata(new DateTimeOffset(1921, 1, 1, DateTimeOffset.Now.Hour, DateTimeOffset.Now.Minute, DateTimeOffset.Now.Second, DateTimeOffset.Now.Offset), OnMinMaxDateChanged));

        /// <summary>
        /// Identifies the <see cref="MaxDateProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDateProperty = DependencyProperty.Register(
            nameof(MaxDate), typeof(DateTimeOffset), typeof(SfDatePicker), new PropertyMetadata(new DateTimeOffset(2121, 12, 31, DateTimeOffset.Now.Hour, DateTimeOffset.Now.Minute, DateTimeOffset.Now.Second, DateTimeOffset.Now.Offset), OnMinMaxDateChanged));          

        /// <summary>
        /// Identifies the <see cref="DisplayDateFormatProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayDateFormatProperty = DependencyProperty.Register(
            "DisplayDateFormat", typeof(string), typeof(SfDatePicker), new PropertyMetadata("d", OnFormatStringChanged));

        /// <summary>
        /// Identifies the <see cref="DayFormatProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DayFormatProperty = DependencyProperty.Register(
            "DayFormat", typeof(string), typeof(SfDatePicker), new PropertyMetadata("{}{day.integer}", OnDayFormatStringChanged));

        /// <summary>
        /// Identifies the <see cref="MonthFormatProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthFormatProperty = DependencyProperty.Register(
            "MonthFormat", typeof(string), typeof(SfDatePicker), new PropertyMetadata("{}{month.abbreviated}", OnMonthFormatStringChanged));

        /// <summary>
        /// Identifies the <see cref="YearFormatProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YearFormatProperty = DependencyProperty.Register(
            "YearFormat", typeof(string), typeof(SfDatePicker), new PropertyMetadata("{}{year.full}", OnYearFormatChanged));
        
        /// <summary>
        /// Identifies the <see cref="VisibleItemsCountProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VisibleItemsCountProperty = DependencyProperty.Register(
            nameof(VisibleItemsCount), typeof(int), typeof(SfDatePicker), new PropertyMetadata(7, OnVisibleItemsCountChanged));
       
        /// <summary>
        /// Identifies the <see cref="ShowColumnHeadersProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowColumnHeadersProperty = DependencyProperty.Register(
            nameof(ShowColumnHeaders), typeof(bool), typeof(SfDatePicker), new PropertyMetadata(true));
       
        /// <summary>
        /// Identifies the <see cref="ItemHeightProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
            nameof(ItemHeight), typeof(double), typeof(SfDatePicker), new PropertyMetadata(40.0));

        /// <summary>
        /// Identifies the <see cref="ItemWidthProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(
            nameof(ItemWidth), typeof(double), typeof(SfDatePicker), new PropertyMetadata(80.0));

        /// <summary>
        /// Identifies the <see cref="MinItemWidthProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinItemWidthProperty = DependencyProperty.Register(
            nameof(MinItemWidth), typeof(double), typeof(SfDatePicker), new PropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="MaxItemWidthProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxItemWidthProperty = DependencyProperty.Register(
            nameof(MaxItemWidth), typeof(double), typeof(SfDatePicker), new PropertyMetadata(double.PositiveInfinity));

        /// <summary>
        /// Identifies the <see cref="DropDownHeaderTemplateProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownHeaderTemplateProperty = DependencyProperty.Register(
            nameof(DropDownHeaderTemplate), typeof(DataTemplate), typeof(SfDatePicker), new PropertyMetadata(default(DataTemplate)));

        /// <summary>
        /// Identifies the <see cref="DropDownHeader"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownHeaderProperty = DependencyProperty.Register(
            nameof(DropDownHeader), typeof(object), typeof(SfDatePicker), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ShowDropDownHeader"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowDropDownHeaderProperty = DependencyProperty.Register(
            nameof(ShowDropDownHeader), typeof(bool), typeof(SfDatePicker), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="PlaceholderText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextProperty = DependencyProperty.Register(
            nameof(PlaceholderText), typeof(string), typeof(SfDatePicker), new PropertyMetadata("Select a date", OnPlaceHolderTextChanged));
     
        /// <summary>
        /// Identifies the <see cref="ItemTemplateProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            nameof(ItemTemplate), typeof(DataTemplate), typeof(SfDatePicker), new PropertyMetadata(default(DataTemplate)));

        /// <summary>
        /// Identifies the <see cref="ItemContainerStyleProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleProperty = DependencyProperty.Register(
            nameof(ItemContainerStyle), typeof(Style), typeof(SfDatePicker), new PropertyMetadata(default(Style)));

        /// <summary>
        /// Identifies the <see cref="ItemTemplateSelectorProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateSelectorProperty = DependencyProperty.Register(
          nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(SfDatePicker), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="BlackoutDatesProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BlackoutDatesProperty = DependencyProperty.Register(nameof(BlackoutDates),
            typeof(DateTimeOffsetCollection), typeof(SfDatePicker), new PropertyMetadata(null, OnBlackoutDatesChanged));

        /// <summary>
        /// Identifies the <see cref="CalendarIdentifierProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarIdentifierProperty = DependencyProperty.Register("CalendarIdentifier", typeof(string), typeof(SfDatePicker), new PropertyMetadata("GregorianCalendar", OnCalendarIdentifierChanged));

        #endregion
        
        #region Fields

        /// <summary>
        /// Helps to store previous value
        /// </summary>
        private DateTimeOffset? previousValue;

        /// <summary>
        /// To store value to handle language property.
        /// </summary>
        private long languageProperty;

        /// <summary>
        /// To store value to handle FlowDirection Property.
        /// </summary>
        private long flowDirectionProperty;

        /// <summary>
        /// To store value to handle AllowNull property.
        /// </summary>
        private long allowNullValueProperty;

        /// <summary>
        /// Handles the EditMode Property value.
        /// </summary>
        private long editModeProperty;


        #endregion
        
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SfDatePicker"/> class.
        /// </summary>
        public SfDatePicker()
        {
            // The default style key selects the style registered for SfDatePicker; the content
            // presenter, text box, button named ClearButton and border used later are all searched
            // for inside the template that style applies.
            DefaultStyleKey = typeof(SfDatePicker);
            // The flyout is attached before anything else, so GetFlyout, which reads the attached
            // flyout, has something to return from OnApplyTemplate onward.
            AttachFlyout();
            // The handler holds the parsed date, format, bounds and display text for the mask text
            // box; UpdateValues copies the picker's properties into it.
            DateTimeHandlerValue = new DateTimeHandler();
            // Loaded validates the license and registers property callbacks; GotFocus only
            // refreshes the visual state.
            this.Loaded += OnLoaded;
            this.GotFocus += OnGotFocus;
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the selected date is changing.
        /// </summary>
        public event EventHandler<DateChangingEventArgs>? SelectedDateChanging;

        /// <summary>
        /// Occurs when the selected date is changed.
        /// </summary>
        public event EventHandler<SelectedDateTimeChangedEventArgs>? SelectedDateChanged;


        /// <summary>
        /// Occurs when the datecolumn is prepared.
        /// </summary>
        public event EventHandler<DateTimeFieldPreparedEventArgs>? DateFieldPrepared;

        /// <summary>
        /// Occurs when the date item is to be prepared.
        /// </summary>
        public event EventHandler<DateTimeFieldItemPreparedEventArgs>? DateFieldItemPrepared;
       
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value for selected date object.
        /// </summary>
        public DateTimeOffset? SelectedDate
        {
            // SelectedDateProperty is registered as object with a null default, so the boxed value
            // is unboxed to a nullable, and null means no date is selected.
            get => (DateTimeOffset?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        /// <summary>
        /// Gets or sets a value for minimum date.
        /// </summary>
        public DateTimeOffset MinDate
        {
            // The default of 1921-01-01 takes the time of day and offset of the moment the static
            // field was initialized, so every instance shares that time component; MinMaxValidate
            // compares only the date part.
            get => (DateTimeOffset)GetValue(MinDateProperty);
            set => SetValue(MinDateProperty, value);
        }

        /// <summary>
        /// Gets or sets a value for maximum date.
        /// </summary>
        public DateTimeOffset MaxDate
        {
            // Defaults to 2121-12-31 with the same captured time and offset as MinDate. Setting it
            // below MinDate pulls MinDate down to it in OnMinMaxDateChanged.
            get => (DateTimeOffset)GetValue(MaxDateProperty);
            set => SetValue(MaxDateProperty, value);
        }

        /// <summary>
        /// Gets or sets a value which indicates the format used to display the date in mask textbox.
        /// Use 'dd' to represent day, 'MM' for month and 'yyyy' to represent year.
        /// </summary>
        public string DisplayDateFormat
        {
            // Default is the standard short-date pattern "d"; FormatValue renders the text box
            // with it in the current UI culture, and OnFlyoutOpening passes it to the spinner.
            get => (string)this.GetValue(DisplayDateFormatProperty);
            set => this.SetValue(DisplayDateFormatProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the Day format.
        /// </summary>
        public string DayFormat
        {
            // The default carries the XAML escape prefix "{}"; UpdateDateTimeColumnFormat strips
            // it, so "{}{day.integer}" reaches the day column as "{day.integer}". A change
            // reformats an existing day column straight away.
            get => (string)this.GetValue(DayFormatProperty);
            set => this.SetValue(DayFormatProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the Month format.
        /// </summary>
        public string MonthFormat
        {
            // Stripped of "{}" the same way, so "{}{month.abbreviated}" becomes
            // "{month.abbreviated}" on the month column.
            get => (string)this.GetValue(MonthFormatProperty);
            set => this.SetValue(MonthFormatProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the Year format.
        /// </summary>
        public string YearFormat
        {
            // Applied to the year column after the "{}" prefix is removed; a value without that
            // prefix passes through unchanged.
            get => (string)this.GetValue(YearFormatProperty);
            set => this.SetValue(YearFormatProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the visible items count.
        /// </summary>
        public int VisibleItemsCount
        {
            // Default 7, copied to the spinner when the drop-down opens; a change only returns the
            // spinner to automatic height, and only while DropDownHeight is NaN.
            get => (int)this.GetValue(VisibleItemsCountProperty);
            set => this.SetValue(VisibleItemsCountProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that determines whether the columns are visible or not.
        /// </summary>
        public bool ShowColumnHeaders
        {
            // Copied to the spinner on each drop-down opening; the registration has no change
            // callback, so a change made while the drop-down is open is picked up at the next
            // opening.
            get => (bool)this.GetValue(ShowColumnHeadersProperty);
            set => this.SetValue(ShowColumnHeadersProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the width of the each item.
        /// </summary>
        public double ItemWidth
        {
            // Default 80; like ItemHeight, MinItemWidth and MaxItemWidth it is passed on only in
            // OnFlyoutOpening.
            get => (double)this.GetValue(ItemWidthProperty);
            set => this.SetValue(ItemWidthProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the min width of the item.
        /// </summary>
        public double MinItemWidth
        {
            // Default 0, and MaxItemWidth defaults to positive infinity, so by default the width
            // range is left open.
            get => (double)this.GetValue(MinItemWidthProperty);
            set => this.SetValue(MinItemWidthProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the max width of the item.
        /// </summary>
        public double MaxItemWidth
        {
            get => (double)this.GetValue(MaxItemWidthProperty);
            set => this.SetValue(MaxItemWidthProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the height of the each visible item.
        /// </summary>
        public double ItemHeight
        {
            // Default 40, copied to the spinner at each opening.
            get => (double)this.GetValue(ItemHeightProperty);
            set => this.SetValue(ItemHeightProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the drop down header item template.
        /// </summary>
        public DataTemplate DropDownHeaderTemplate
        {
            get => (DataTemplate)this.GetValue(DropDownHeaderTemplateProperty);
            set => this.SetValue(DropDownHeaderTemplateProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies drop down header.
        /// </summary>
        public object DropDownHeader
        {
            get => this.GetValue(DropDownHeaderProperty);
            set => this.SetValue(DropDownHeaderProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies, whether to show drop down header or not.
        /// </summary>
        public bool ShowDropDownHeader
        {
            // DropDownHeader, DropDownHeaderTemplate and this flag map to the spinner's Header,
            // HeaderTemplate and ShowHeader at opening; the flag defaults to false.
            get => (bool)this.GetValue(ShowDropDownHeaderProperty);
            set => this.SetValue(ShowDropDownHeaderProperty, value);
        }

        /// <summary>
        /// Returns a string value that indicates the text, which is displayed in the secondary textbox.
        /// </summary>
        public string PlaceholderText
        {
            // Default text "Select a date"; it is written to the text box when the content
            // presenter loads and again by OnPlaceHolderTextChanged, which does nothing before the
            // text box is found.
            get => (string)this.GetValue(PlaceholderTextProperty);
            set => this.SetValue(PlaceholderTextProperty, value);
        }

        /// <summary>
        /// Gets or sets the template for spinner item.
        /// </summary>
        public DataTemplate ItemTemplate
        {
            // ItemTemplate, ItemContainerStyle and ItemTemplateSelector are handed to the spinner
            // unchanged at each opening.
            get => (DataTemplate)this.GetValue(ItemTemplateProperty);
            set => this.SetValue(ItemTemplateProperty, value);
        }

        /// <summary>
        /// Gets and sets the ItemContainerStyle property of SfDatePicker.
        /// </summary>
        public Style ItemContainerStyle
        {
            get => (Style)this.GetValue(ItemContainerStyleProperty);
            set => this.SetValue(ItemContainerStyleProperty, value);
        }

        /// <summary>
        /// Gets or sets the item template selector for custom styleselector.
        /// </summary>
        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)this.GetValue(ItemTemplateSelectorProperty);
            set => this.SetValue(ItemTemplateSelectorProperty, value);
        }

        /// <summary>
        ///Sets the blackoutdates to the picker.
        /// </summary>
        public DateTimeOffsetCollection BlackoutDates
        {
            // Registered with a null default. Assigning a non-empty collection, and any later edit
            // to it, throws when SelectedDate falls on one of its days, matched by calendar date
            // as IsBlackOutDate checks.
            get => (DateTimeOffsetCollection)this.GetValue(BlackoutDatesProperty);
            set => this.SetValue(BlackoutDatesProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that specifies the calendar identifier.
        /// </summary>
        public string CalendarIdentifier
        {
            // Default "GregorianCalendar". Any other identifier makes the mask text box read-only,
            // may switch the root border to right-to-left, and clamps SelectedDate, MinDate and
            // MaxDate to that calendar's supported range.
            get => (string)this.GetValue(CalendarIdentifierProperty);
            set => this.SetValue(CalendarIdentifierProperty, value);
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Equal values return at once, so no events fire. Otherwise SelectedDateChanging handlers
        /// may cancel. Writing SelectedDate runs OnSelectedDateChanged synchronously, and that
        /// callback may call back here to clamp the value.
        /// </summary>
        internal void SetSelectedDate(DateTimeOffset? oldValue, DateTimeOffset? newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }
            // With no Changing subscriber the value is written without any chance to cancel.
            if (this.SelectedDateChanging != null)
            {
                var eventArgs = new DateChangingEventArgs { NewDate = newValue, OldDate = oldValue };
                this.SelectedDateChanging(this, eventArgs);
                // On cancel the property is left alone, so UpdateValues pushes the unchanged
                // SelectedDate back into the handler and the display text is rebuilt from it,
                // discarding what the user typed or spun.
                if (eventArgs.Cancel)
                {
                    this.UpdateValues();
                    // To update the old value while cancelling the selected date changing
                    this.DateTimeHandlerValue.UpdateDisplayText();

                    return;
                }
            }

            this.SelectedDate = newValue;
        }

        #endregion
        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:Microsoft.UI.Xaml.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            var flyOut = this.GetFlyout();
           flyOut = FlyoutBase.GetAttachedFlyout(this) as DropDownFlyout;
            this.InitializeValues();
            // Applies the current calendar identifier once the template exists, so the read-only
            // state, flow direction and range clamping can reach the template's text box and
            // border.
            this.OnCalendarIdentiferChanged();
            base.OnApplyTemplate();
        }

        /// <summary>
        /// When overridden in a derived class, returns class-specific <see cref="T:Microsoft.UI.Xaml.Automation.Peers.AutomationPeer" /> subclass to use for the <see cref="T:Syncfusion.UI.Xaml.Editors.SfDatePicker" />
        /// </summary>
        /// <returns>
        /// The class-specific <see cref="T:Microsoft.UI.Xaml.Automation.Peers.AutomationPeer" /> subclass to return.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Supplies the date picker peer that RaiseDateChangedEvent looks up to tell automation
            // clients about value changes.
            return new DatePickerAutomationPeer(this);
        }
        
        /// <summary>
        /// Handles the Accept button click and sets the selected date.
        /// </summary>
        protected override void OnAcceptButtonClicked()
        {
            // With submit buttons shown, spinner changes are committed only here or by Enter in
            // OnFlyoutPresenterKeyUp; an item the spinner reports as blocked is never committed.
            DateTimeSpinnerBase? dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null && !dateTimeSpinner.IsSelectedItemBlocked())
            {
                this.SetSelectedDate(this.SelectedDate, dateTimeSpinner.SelectedDateTime);
            }

            // After committing, the text box is tidied per edit mode: Normal mode returns focus to
            // it through UpdateTextBoxFocus and Mask mode lets the handler reselect the current
            // field.
            if (this.EditMode == DateTimeEditMode.None)
            {
                // To remove the text selection on dropDown opening and closing
                this.MaskTextBox.SelectionLength = 0;
            }
            else if (this.EditMode == DateTimeEditMode.Normal)
            {
                UpdateTextBoxFocus(this.MaskTextBox!);
            }
            else
            {
                this.DateTimeHandlerValue.HandleSelection();
            }
        }

        /// <summary>
        /// Initialize datetime values in datetime spinner
        /// </summary>
        protected override void UpdateValues()
        {
            // Before the template's text box is found there is nothing to sync, and the base
            // update is skipped too.
            if (this.MaskTextBox == null)
            {
                return;
            }

            base.UpdateValues();
            // Copies the picker state into the handler that drives the mask text; the clock
            // identifier is always set to twelve-hour here.
            this.DateTimeHandlerValue.FormatString = this.DisplayDateFormat;
            this.DateTimeHandlerValue.CurrentDate = this.SelectedDate;
            this.DateTimeHandlerValue.CalendarIdentifier = this.CalendarIdentifier;
            this.DateTimeHandlerValue.ClockIdentifier = Windows.Globalization.ClockIdentifiers.TwelveHour;
            this.DateTimeHandlerValue.MaxDate = this.MaxDate;
            this.DateTimeHandlerValue.MinDate = this.MinDate;
        }
        
        /// <summary>
        /// Only forwards to the base; the constructor calls it before the handler is created.
        /// </summary>
        protected override void AttachFlyout()
        {
            base.AttachFlyout();
        }

        /// <summary>
        /// When overridden in a derived class, releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Teardown order: detach the events this class hooked, release the property-changed
            // callback tokens, dispose the spinner, drop references and subscribers, then let the
            // base clean up.
            if (disposing)
            {
                this.UnHookEvents();
                // The tokens released are those stored by the latest InitializeValues call.
                this.UnregisterPropertyChangedCallback(LanguageProperty, this.languageProperty);
                this.UnregisterPropertyChangedCallback(FlowDirectionProperty, this.flowDirectionProperty);
                this.UnregisterPropertyChangedCallback(AllowNullProperty, this.allowNullValueProperty);
                this.UnregisterPropertyChangedCallback(EditModeProperty, this.editModeProperty);
                // The spinner and flyout are read before any references are cleared, because
                // GetDateTimeSpinner reaches the spinner through the flyout's content, which is
                // set to null below.
                var dateTimeSpinner = this.GetDateTimeSpinner();
                var dropDown = GetFlyout();
                if (dateTimeSpinner != null)
                {
                    dateTimeSpinner.Dispose();
                }

                if (this.DateTimeHandlerValue != null)
                {
                    this.DateTimeHandlerValue = null;
                }

                if (this.MaskTextBox != null)
                {
                    this.MaskTextBox = null;
                }

                if (this.FlyoutPresenter != null)
                {
                    this.FlyoutPresenter = null;
                }

                if (dropDown != null)
                {
                    if (dropDown.Content != null)
                    {
                        dropDown.Content = null;
                    }

                    dropDown = null;
                }

                if (this.previousValue != null)
                {
                    this.previousValue = null;
                }

                // Clearing the public events removes every external handler, so none of them runs
                // after disposal.
                if (this.SelectedDateChanged != null)
                {
                    this.SelectedDateChanged = null;
                }

                if (this.SelectedDateChanging != null)
                {
                    this.SelectedDateChanging = null;
                }

                if (this.DateFieldItemPrepared != null)
                {
                    this.DateFieldItemPrepared = null;
                }

                if (this.DateFieldPrepared != null)
                {
                    this.DateFieldPrepared = null;
                }

                this.Loaded -= OnLoaded;
                this.GotFocus -= OnGotFocus;
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Runs after the new value is stored. A blackout date throws ArgumentOutOfRangeException
        /// here. MinMaxValidate may then replace an out-of-range value through SetSelectedDate,
        /// which re-enters this callback.
        /// </summary>
        private static void OnSelectedDateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SfDatePicker datePicker)
            {
                datePicker.IsBlackOutDate((System.DateTimeOffset?)args.NewValue, true);
                // Example: MinDate 2000-01-01 and SelectedDate set to 1990-05-05. MinMaxValidate
                // calls SetSelectedDate with MinDate, and the nested callback raises
                // SelectedDateChanged from 1990-05-05 to 2000-01-01. Back here SelectedDate no
                // longer equals 1990-05-05, so the outer call raises no second event.
                datePicker.MinMaxValidate();

                var oldValue = args.OldValue as DateTimeOffset?;
                var newValue = args.NewValue as DateTimeOffset?;
                // Kept so UpdatePreviousValue can restore the last date if AllowNull is later
                // turned off while the date is null.
                datePicker.previousValue = oldValue;
                // FormatValue writes the text; for null it also chooses between empty text and now
                // depending on AllowNull, and choosing now re-enters through SetSelectedDate.
                datePicker.FormatValue(newValue);
                // UpdateValues pushes the settled SelectedDate into the handler, which after
                // clamping may differ from newValue.
                datePicker.UpdateValues();
                if (datePicker.SelectedDateChanged != null && datePicker.SelectedDate == newValue)
                {
                    SelectedDateTimeChangedEventArgs selectedDateTimeChangedEventArgs = new SelectedDateTimeChangedEventArgs()
                    {
                        NewDateTime = newValue,
                        OldDateTime = oldValue
                    };
                    datePicker.SelectedDateChanged(sender, selectedDateTimeChangedEventArgs);
                }

                // The display text is rebuilt only when a date remains; a null date keeps the text
                // FormatValue left.
                if (datePicker.SelectedDate != null)
                {
                    datePicker.DateTimeHandlerValue!.UpdateDisplayText();
                }

                // Raise automation event when date has changed for narrator
                datePicker.RaiseDateChangedEvent(newValue);
            }
        }

        /// <summary>
        /// Shared by MinDate and MaxDate, and the new bound may not be a blackout date. Each bound
        /// is first pulled into the calendar's supported range, then the pair is kept ordered by
        /// moving the other bound. Writing a bound here re-enters this callback, which by then
        /// finds the pair ordered.
        /// </summary>
        private static void OnMinMaxDateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SfDatePicker datePicker)
            {
                datePicker.IsBlackOutDate((System.DateTimeOffset?)args.NewValue, true);
                Calendar? calendar = DateTimeHandler.GetCalendar(datePicker.CalendarIdentifier);
                if (calendar != null)
                {
                    // Bounds are compared on their UTC calendar date; a calendar whose supported
                    // minimum is later replaces the bound with that minimum converted to a
                    // DateTimeOffset.
                    if (calendar.MinSupportedDateTime > datePicker.MinDate.UtcDateTime.Date)
                    {
                        datePicker.MinDate = ((DateTimeOffset)calendar.MinSupportedDateTime);
                    }

                    if (calendar.MaxSupportedDateTime < datePicker.MaxDate.UtcDateTime.Date)
                    {
                        datePicker.MaxDate = ((DateTimeOffset)calendar.MaxSupportedDateTime);
                    }
                }                

                // Which bound moves depends on which one was just set. Example: MinDate 2020-01-01
                // and MaxDate 2030-12-31; setting MaxDate to 2010-06-01 lowers MinDate to
                // 2010-06-01, while setting MinDate to 2035-01-01 would raise MaxDate to
                // 2035-01-01.
                if (args.Property == MaxDateProperty)
                {
                    if (datePicker.MaxDate.Date < datePicker.MinDate.Date)
                    {
                        datePicker.MinDate = datePicker.MaxDate;
                    }
                }
                else
                {
                    if (datePicker.MinDate.Date > datePicker.MaxDate.Date)
                    {
                        datePicker.MaxDate = datePicker.MinDate;
                    }
                }

                // With the bounds settled, SelectedDate is clamped into them and the handler
                // receives the new range.
                datePicker.MinMaxValidate();
                datePicker.UpdateValues();
            }
        }

        /// <summary>
        /// On a display format change the text is rewritten from SelectedDate, the handler gets the
        /// new format, and then the display text is rebuilt.
        /// </summary>
        private static void OnFormatStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is SfDatePicker datePicker)
            {
                datePicker.FormatValue(datePicker.SelectedDate);
                datePicker.UpdateValues();
                datePicker.DateTimeHandlerValue!.UpdateDisplayText();
            }
        }

        /// <summary>
        /// Day, month and year format changes are pushed only to a spinner that already exists;
        /// otherwise the format is read in UpdateDateTimeColumnFormat whenever the spinner prepares
        /// a column.
        /// </summary>
        private static void OnDayFormatStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is SfDatePicker datePicker)
            {
                datePicker.InvokeDateFieldPreparedEvent(DateTimeField.Day);
            }
        }

        private static void OnMonthFormatStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is SfDatePicker datePicker)
            {
                datePicker.InvokeDateFieldPreparedEvent(DateTimeField.Month);
            }
        }

        private static void OnYearFormatChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is SfDatePicker datePicker)
            {
                datePicker.InvokeDateFieldPreparedEvent(DateTimeField.Year);
            }
        }

        /// <summary>
        /// A NaN height returns the spinner to automatic sizing; when DropDownHeight has an
        /// explicit value the spinner is left untouched.
        /// </summary>
        private static void OnVisibleItemsCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {            
            var timePicker = obj as SfDatePicker;
            var dateTimeSpinner = timePicker?.GetDateTimeSpinner();
            // UpdateLayout() method was not invoked to bring back original rendering of the control when VisibleItemsCount property was changed.
            if (timePicker != null && double.IsNaN(timePicker.DropDownHeight) && dateTimeSpinner != null)
            {
                dateTimeSpinner.Height = double.NaN;
            }
        }


        private static void OnPlaceHolderTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is SfDatePicker datePicker && datePicker.MaskTextBox != null)
            {
                datePicker.MaskTextBox.PlaceholderText = datePicker.PlaceholderText;
            }
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one, so only
        /// the current collection triggers the blackout check.
        /// </summary>
        private static void OnBlackoutDatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // SfDatePicker :: Need to handle BlackoutDates changed event
            /* This is to check whether selectedItem has been chosen in blackout items, invoked when BlackoutDates are changed after SelectedDate had been updated*/
            var datePicker = sender as SfDatePicker;
            DateTimeOffsetCollection oldValue = args.OldValue as DateTimeOffsetCollection;
            DateTimeOffsetCollection newValue = args.NewValue as DateTimeOffsetCollection;
            if (datePicker != null)
            {
                if (oldValue != null)
                {
                    oldValue.CollectionChanged -= datePicker.OnBlackOutItemCollectionChanged;
                }

                if (newValue != null)
                {
                    newValue.CollectionChanged += datePicker.OnBlackOutItemCollectionChanged;
                    // Selected date not greyed out if it is updated with one of the BlackoutDates
                    if (newValue.Any())
                    {
                        datePicker.IsBlackOutDate(datePicker.SelectedDate, true);
                    }
                }
            }
        }

        private static void OnCalendarIdentifierChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SfDatePicker datePicker)
            {
                datePicker.OnCalendarIdentiferChanged();
            }
        }

        /// <summary>
        /// Language feeds the right-to-left decision in UpdateFlowDirection, so a language change
        /// reruns the whole calendar update.
        /// </summary>
        private void OnLanguageChanged(DependencyObject sender, DependencyProperty dp)
        {
            this.OnCalendarIdentiferChanged();
        }

        /// <summary>
        /// An identifier for which no calendar is resolved leaves everything as it is.
        /// </summary>
        private void OnCalendarIdentiferChanged()
        {
            Calendar? calendar = DateTimeHandler.GetCalendar(this.CalendarIdentifier);
            if (calendar == null)
            {
                return;
            }

            // Only the Gregorian identifier keeps the mask editable; with any other calendar the
            // date is picked through the drop-down.
            if (this.MaskTextBox != null)
            {
                if (this.CalendarIdentifier != Windows.Globalization.CalendarIdentifiers.Gregorian)
                {
                    this.MaskTextBox.IsReadOnly = true;
                }
                else
                {
                    this.MaskTextBox.IsReadOnly = false;
                }
            }            

            this.UpdateFlowDirection(calendar);            
            // SelectedDate is clamped before the bounds and through SetSelectedDate, so
            // SelectedDateChanging can veto it; it compares the value's own calendar date, while
            // the bound checks below use the UTC date.
            if (this.SelectedDate.HasValue && calendar.MinSupportedDateTime > this.SelectedDate.Value.Date)
            {
                this.SetSelectedDate(this.SelectedDate, ((DateTimeOffset?)(calendar.MinSupportedDateTime)));
            }

            if (this.SelectedDate.HasValue && calendar.MaxSupportedDateTime < this.SelectedDate.Value.Date)
            {
                this.SetSelectedDate(this.SelectedDate, ((DateTimeOffset?)(calendar.MaxSupportedDateTime)));
            }

            if (calendar.MinSupportedDateTime > this.MinDate.UtcDateTime.Date)
            {
                this.MinDate = ((DateTimeOffset)calendar.MinSupportedDateTime);
            }

            if (calendar.MaxSupportedDateTime < this.MaxDate.UtcDateTime.Date)
            {
                this.MaxDate = ((DateTimeOffset)calendar.MaxSupportedDateTime);
            }            

            // The handler then receives the new identifier and bounds, and the display text is
            // rebuilt from them.
            this.UpdateValues();
            this.DateTimeHandlerValue!.UpdateDisplayText();
        }

        /// <summary>
        /// Direction is left alone when the template's border is not found yet or FlowDirection has
        /// a local value, which then always wins.
        /// </summary>
        private void UpdateFlowDirection(Calendar calendar)
        {
            var rootBorder = this.GetRootBorder();
            if (rootBorder == null || this.ReadLocalValue(FlowDirectionProperty) != DependencyProperty.UnsetValue)
            {
                return;
            }
            // Hebrew, Hijri, UmAlQura and Persian calendars, or a Language whose culture is
            // right-to-left, force right-to-left; otherwise the border follows the control's own
            // FlowDirection.
            if (calendar is System.Globalization.HebrewCalendar || calendar is System.Globalization.HijriCalendar || calendar is System.Globalization.UmAlQuraCalendar || calendar is System.Globalization.PersianCalendar || CultureInfo.GetCultureInfo(this.Language).TextInfo.IsRightToLeft)
            {
                rootBorder.FlowDirection = FlowDirection.RightToLeft;
            }
            else
            {
                rootBorder.FlowDirection = this.FlowDirection;
            }
        }

        /// <summary>
        /// A direct FlowDirection change overrides whatever UpdateFlowDirection chose from the
        /// calendar.
        /// </summary>
        private void OnFlowDirectionChanged(DependencyObject sender, DependencyProperty dp)
        {
            var rootBorder = this.GetRootBorder();
            if (rootBorder != null)
            {
                rootBorder.FlowDirection = this.FlowDirection;
            }
        }

        /// <summary>
        /// Any add, remove or reset re-checks SelectedDate and throws when it now falls on a
        /// blackout day.
        /// </summary>
        private void OnBlackOutItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.IsBlackOutDate(this.SelectedDate, true);
        }

        #region PointerEventHandlers
        /// <summary>
        /// Wheel input steps the current field only in Mask edit mode, with the text box focused
        /// and editable.
        /// </summary>
        private void MaskTextBoxOnPointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            if (!(EditMode == DateTimeEditMode.Mask && this.MaskTextBox.FocusState != FocusState.Unfocused) || this.MaskTextBox.IsReadOnly)
            {
                return;
            }

            var mouseDelta = e.GetCurrentPoint(this.MaskTextBox).Properties.MouseWheelDelta;
            // A positive delta steps up and a negative one down; a zero delta counts as up.
            var virtualKey = VirtualKey.Up;

            // pointer wheel down
            if (mouseDelta < 0)
            {
                virtualKey = VirtualKey.Down;
            }

            // If an earlier handler already marked the event handled, no step is taken; otherwise
            // the handler's return value decides whether the event is handled.
            if (!e.Handled)
            {
                e.Handled = this.DateTimeHandlerValue!.HandleUpDownKey(virtualKey == VirtualKey.Up ? true : false);
            }
        }
        #endregion
        /// <summary>
        /// The peer lookup is skipped when no automation client listens for property changes.
        /// </summary>
        private void RaiseDateChangedEvent(DateTimeOffset? newValue)
        {
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                var AP = FrameworkElementAutomationPeer.FromElement(this);
                if (AP != null)
                {
                    // Only the date picker peer created by OnCreateAutomationPeer receives
                    // RaiseDateChangedEvent; any other peer type is ignored.
                    var cboAP = AP as DatePickerAutomationPeer;
                    cboAP?.RaiseDateChangedEvent(newValue);
                }
            }
        }
        
        /// <summary>
        /// Unhooks first, so running this on every content presenter load never stacks duplicate
        /// handlers.
        /// </summary>
        private void HookEvents()
        {
            var flyout = this.GetFlyout();
            this.UnHookEvents();
            this.DropDownClosed += this.OnDropDownClosed;
            this.HookTextBoxEvents();
            if (this.MaskTextBox != null)
            {
                this.MaskTextBox.PreviewKeyDown += this.MaskTextBoxOnPreviewKeyDown;
                this.MaskTextBox.PointerWheelChanged += this.MaskTextBoxOnPointerWheelChanged;
                this.MaskTextBox.LostFocus += this.TextBoxOnLostFocus;
                this.MaskTextBox.ContextMenuOpening += this.MaskTextBoxOnContextMenuOpening;
                // Added with handledEventsToo set, so these handlers still run when the TextBox
                // itself marks pointer presses and releases as handled.
                this.MaskTextBox.AddHandler(UIElement.PointerPressedEvent, new PointerEventHandler(this.MaskTextBoxOnPointerPressed), true);
                this.MaskTextBox.AddHandler(UIElement.PointerReleasedEvent, new PointerEventHandler(this.MaskTextBoxOnPointerReleased), true);
            }

            // The clear button is subscribed whenever it is found, whether or not the text box
            // exists.
            var deleteButton = this.GetDeleteButton();
            if (deleteButton != null)
            {
                deleteButton.Click += this.DeleteButtonOnClick;
            }

            if (flyout != null)
            {
                // Opening reconfigures the spinner each time the drop-down appears.
                flyout.Opening += this.OnFlyoutOpening;
            }            
        }

        /// <summary>
        /// Runs once the template content is live: finds the first TextBox descendant, seeds its
        /// placeholder and read-only state, renders the current value, wires events, and then syncs
        /// the handler, clamps and redraws.
        /// </summary>
        private void OnContentPresenterLoaded(object sender, RoutedEventArgs e)
        {
            if (this.MaskTextBox == null)
            {
                this.MaskTextBox = Syncfusion.UI.Xaml.Core.VisualTree.FindDescendant<TextBox>(this);
            }

            if (this.MaskTextBox == null)
            {
                return;
            }

            this.MaskTextBox.PlaceholderText = this.PlaceholderText;
            // Read-only when edit mode is None or the calendar is not Gregorian, matching the
            // rules in OnEditModeChanged and OnCalendarIdentiferChanged.
            this.MaskTextBox.IsReadOnly = (this.EditMode == DateTimeEditMode.None || this.CalendarIdentifier != Windows.Globalization.CalendarIdentifiers.Gregorian ? true : false);
            // FormatValue runs before HookEvents and UpdateValues; with a null date and AllowNull
            // off it sets SelectedDate to now, so the later steps see that date.
            this.FormatValue(this.SelectedDate);
            this.HookEvents();
            this.UpdateValues();
            this.MinMaxValidate();
            this.UpdateVisualState();
            this.DateTimeHandlerValue!.UpdateDisplayText();
        }

        /// <summary>
        /// Nothing is configured while the flyout has no content.
        /// </summary>
        private void OnFlyoutOpening(object sender, object e)
        {
            var flyout = GetFlyout();
            if (flyout?.Content == null)
            {
                return;
            }

            // Commits any typed text first, so the spinner opens on the value the text box
            // currently shows.
            this.UpdateDateTimeOnLostFocus();
            var dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null)
            {
                // The spinner, its scroll viewer and the presenter all get the automation name
                // "datepicker".
                AutomationProperties.SetName(dateTimeSpinner, "datepicker");
                this.FlyoutPresenter = flyout.GetChild();
                if (this.FlyoutPresenter != null)
                {
                    var scrollVierwer = Syncfusion.UI.Xaml.Core.VisualTree.FindDescendant<ScrollViewer>(this.FlyoutPresenter);
                    if (scrollVierwer != null)
                    {
                        AutomationProperties.SetName(scrollVierwer, "datepicker");
                    }

                    AutomationProperties.SetName(this.FlyoutPresenter, "datepicker");
                    // Presenter handlers are added at each opening and removed in
                    // OnDropDownClosed, which keeps one subscription per open.
                    this.FlyoutPresenter.Loaded += this.OnFlyoutPresenterLoaded;
                    this.FlyoutPresenter.KeyUp += this.OnFlyoutPresenterKeyUp;
                }

                // The spinner takes FlowDirection from the picker only when it is set locally;
                // otherwise OnFlyoutPresenterLoaded mirrors the root border's direction onto the
                // drop-down.
                if (this.ReadLocalValue(FlowDirectionProperty) != DependencyProperty.UnsetValue)
                {
                    dateTimeSpinner.FlowDirection = this.FlowDirection;
                }

                // User handlers are attached to the spinner's own event while the drop-down is
                // open and removed on close.
                if (this.DateFieldItemPrepared != null)
                {
                    dateTimeSpinner.DateTimeFieldItemPrepared += this.DateFieldItemPrepared;
                }

                dateTimeSpinner.DateTimeFieldPrepared += this.OnDateTimeSpinnerDateTimeFieldPrepared;
                dateTimeSpinner.Language = this.Language;
                dateTimeSpinner.CalendarIdentifier = this.CalendarIdentifier;
                dateTimeSpinner.ClockIdentifier = Windows.Globalization.ClockIdentifiers.TwelveHour;
                dateTimeSpinner.MinMaxDateValidationMode = MinMaxDateValidationMode.Date;
                dateTimeSpinner.ShowColumnHeaders = this.ShowColumnHeaders;
                dateTimeSpinner.ItemHeight = this.ItemHeight;
                dateTimeSpinner.ItemWidth = this.ItemWidth;
                dateTimeSpinner.MinItemWidth = this.MinItemWidth;
                dateTimeSpinner.MaxItemWidth = this.MaxItemWidth;
                dateTimeSpinner.ShowHeader = this.ShowDropDownHeader;
                dateTimeSpinner.Header = this.DropDownHeader;
                dateTimeSpinner.HeaderTemplate = this.DropDownHeaderTemplate;
                dateTimeSpinner.MinDateTime = this.MinDate;
                dateTimeSpinner.MaxDateTime = this.MaxDate;
                dateTimeSpinner.VisibleItemsCount = this.VisibleItemsCount;
                dateTimeSpinner.DisplayDateTimeFormat = this.DisplayDateFormat;
                dateTimeSpinner.ItemTemplate = this.ItemTemplate;
                dateTimeSpinner.ItemContainerStyle = this.ItemContainerStyle;
                dateTimeSpinner.ItemTemplateSelector = this.ItemTemplateSelector;
                dateTimeSpinner.BlackoutDates = this.BlackoutDates;
                // A null SelectedDate opens the spinner on now without changing SelectedDate.
                if (this.SelectedDate != null)
                {
                    dateTimeSpinner.SelectedDateTime = this.SelectedDate;
                }
                else
                {
                    dateTimeSpinner.SelectedDateTime = DateTimeOffset.Now;
                }

                // Subscribed last, after SelectedDateTime is assigned, so that initial assignment
                // does not reach SetSelectedDate.
                dateTimeSpinner.SelectedDateTimeChanged += this.OnDateTimeSpinnerSelectedDateTimeChanged;
            }
        }

        private void OnDateTimeSpinnerDateTimeFieldPrepared(object sender, DateTimeFieldPreparedEventArgs e)
        {
            ////Get Date time spinner instance
            DateTimeSpinnerBase? dateTimeSpinner = sender as DateTimeSpinnerBase;
            if (dateTimeSpinner != null)
            {
                this.UpdateDateTimeColumnFormat(dateTimeSpinner, e.Column, e.ColumnIndex);
            }
        }

        /// <summary>
        /// Sets the column format from DayFormat, MonthFormat or YearFormat with "{}" removed, then
        /// raises DateFieldPrepared with the spinner as sender, then SetFormater applies the
        /// column. Changes a handler makes to the column are therefore applied. Columns of other
        /// fields keep their format but still raise the event.
        /// </summary>
        private void UpdateDateTimeColumnFormat(DateTimeSpinnerBase dateTimeSpinner, DateTimeSpinnerColumn column, int columnIndex)
        {
            if (column.Field == DateTimeField.Day)
            {
                column.Format = this.DayFormat.Replace("{}", string.Empty, StringComparison.Ordinal);
            }
            else if (column.Field == DateTimeField.Month)
            {
                column.Format = this.MonthFormat.Replace("{}", string.Empty, StringComparison.Ordinal);
            }
            else if (column.Field == DateTimeField.Year)
            {
                column.Format = this.YearFormat.Replace("{}", string.Empty, StringComparison.Ordinal);
            }

            if (this.DateFieldPrepared != null)
            {
                var dateTimeSpinnerPrepared = new DateTimeFieldPreparedEventArgs { Column = column, ColumnIndex = columnIndex };

                this.DateFieldPrepared(dateTimeSpinner, dateTimeSpinnerPrepared);
            }

            dateTimeSpinner.SetFormater(column);
        }

        /// <summary>
        /// Walks every spinner column and refreshes those of the given field, passing each column's
        /// position as its index.
        /// </summary>
        private void InvokeDateFieldPreparedEvent(DateTimeField dateField)
        {
            var spinner = this.GetDateTimeSpinner();
            if (spinner != null)
            {
                foreach (SpinnerColumn column in spinner.Columns)
                {
                    if (column is DateTimeSpinnerColumn dateTimeColumn && dateTimeColumn.Field == dateField)
                    {
                        this.UpdateDateTimeColumnFormat(spinner, dateTimeColumn, spinner.Columns.IndexOf(column));
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the drop-down presenter loads. The drop-down's first Border takes the picker
        /// border's direction. The presenter is sized to the spinner's Width, which may be NaN for
        /// automatic sizing.
        /// </summary>
        private void OnFlyoutPresenterLoaded(object sender, RoutedEventArgs e)
        {
            var rootBorder = this.GetRootBorder();
            var dropDownRootBorder = Syncfusion.UI.Xaml.Core.VisualTree.FindDescendant<Border>(this.FlyoutPresenter);
            if (dropDownRootBorder != null && rootBorder != null)
            {
                dropDownRootBorder.FlowDirection = rootBorder.FlowDirection;
            }

            var dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null)
            {
                this.FlyoutPresenter.Width = dateTimeSpinner.Width;
            }

            // Returns the picker to the Normal visual state while the drop-down is shown.
            VisualStateManager.GoToState(this, "Normal", true);
        }

        /// <summary>
        /// Undoes the per-opening subscriptions of OnFlyoutOpening, so spinner and presenter events
        /// no longer reach the picker after closing.
        /// </summary>
        private void OnDropDownClosed(object sender, EventArgs e)
        {
            var dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null)
            {
                dateTimeSpinner.SelectedDateTimeChanged -= this.OnDateTimeSpinnerSelectedDateTimeChanged;
                if (this.DateFieldItemPrepared != null)
                {
                    dateTimeSpinner.DateTimeFieldItemPrepared -= this.DateFieldItemPrepared;
                }

                dateTimeSpinner.DateTimeFieldPrepared -= this.OnDateTimeSpinnerDateTimeFieldPrepared;
            }

            if (this.FlyoutPresenter != null)
            {
                this.FlyoutPresenter.KeyUp -= this.OnFlyoutPresenterKeyUp;
                this.FlyoutPresenter.Loaded -= this.OnFlyoutPresenterLoaded;
            }

            // Goes to the Normal state only when the text box is unfocused; a focused box keeps
            // its current state.
            if (this.MaskTextBox != null && this.MaskTextBox.FocusState == FocusState.Unfocused)
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // License validation runs before the callbacks are registered; InitializeValues is
            // also called from OnApplyTemplate.
            LicenseHelper.ValidateLicense(this.XamlRoot, true);
            this.InitializeValues();
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            this.UpdateVisualState();
        }

        /// <summary>
        /// Stores the callback tokens for Dispose. Without a content presenter it returns after
        /// registering them. The presenter's Loaded handler is removed before it is added, so
        /// repeated calls leave a single subscription.
        /// </summary>
        private void InitializeValues()
        {
            this.languageProperty = this.RegisterPropertyChangedCallback(LanguageProperty, this.OnLanguageChanged);
            this.flowDirectionProperty = this.RegisterPropertyChangedCallback(FlowDirectionProperty, this.OnFlowDirectionChanged);
            this.allowNullValueProperty = this.RegisterPropertyChangedCallback(AllowNullProperty, this.OnAllowNullValueChanged);
            this.editModeProperty = this.RegisterPropertyChangedCallback(EditModeProperty, this.OnEditModeChanged);
            var presenter = this.GetContentPresenter();
            if (presenter == null)
            {
                return;
            }

            if (presenter != null)
            {
                presenter.Loaded -= this.OnContentPresenterLoaded;
                presenter.Loaded += this.OnContentPresenterLoaded;
            }
        }

        private ContentPresenter? GetContentPresenter()
        {
            // First ContentPresenter descendant; its Loaded event triggers the template setup in
            // OnContentPresenterLoaded.
            return Syncfusion.UI.Xaml.Core.VisualTree.FindDescendant<ContentPresenter>(this);
        }

        /// <summary>
        /// The flyout's content is either the spinner itself or an element that contains one;
        /// anything else yields null.
        /// </summary>
        private DateTimeSpinnerBase? GetDateTimeSpinner()
        {
            var dropDown = this.GetFlyout();
            var timeSpinner = dropDown?.Content as DateTimeSpinnerBase;
            if (timeSpinner == null && dropDown?.Content is DependencyObject)
            {
                timeSpinner = Syncfusion.UI.Xaml.Core.VisualTree.FindDescendant<DateTimeSpinnerBase>(dropDown.Content);
            }

            return timeSpinner;
        }

        private Button? GetDeleteButton()
        {
            // Looked up by the name ClearButton among the template's descendants.
            return Syncfusion.UI.Xaml.Core.VisualTree.FindDescendantByName<Button>(this, "ClearButton");
        }

        private Border? GetRootBorder()
        {
            // First Border descendant, used as the root whose flow direction is set and mirrored.
            return Syncfusion.UI.Xaml.Core.VisualTree.FindDescendant<Border>(this);
        }

        /// <summary>
        /// Turning AllowNull off while the date is null restores the previous date or, when there
        /// is none, now clamped to the bounds.
        /// </summary>
        private void OnAllowNullValueChanged(DependencyObject d, DependencyProperty e)
        {
            if (d is SfDatePicker datePicker)
            {
                if (!datePicker.SelectedDate.HasValue && !datePicker.AllowNull)
                {
                    datePicker.UpdatePreviousValue();
                }

                datePicker.UpdateValues();
            }
        }

        /// <summary>
        /// The drop-down is the attached flyout; anything that is not a DropDownFlyout yields null.
        /// </summary>
        private DropDownFlyout? GetFlyout()
        {
            return FlyoutBase.GetAttachedFlyout(this) as DropDownFlyout;
        }

        /// <summary>
        /// Edit mode None makes the text box read-only and every other mode editable; the handler
        /// is then resynced.
        /// </summary>
        private void OnEditModeChanged(DependencyObject d, DependencyProperty e)
        {
            if (d is SfDatePicker datePicker && datePicker.MaskTextBox != null)
            {
                if (datePicker.EditMode == DateTimeEditMode.None)
                {
                    datePicker.MaskTextBox.IsReadOnly = true;
                }
                else
                {
                    datePicker.MaskTextBox.IsReadOnly = false;
                }

                datePicker.UpdateValues();
            }
        }

        /// <summary>
        /// Records the current date so UpdatePreviousValue can bring it back. The value is cleared
        /// with SetValue directly, so SelectedDateChanging cannot cancel it, and only when
        /// AllowNull is on.
        /// </summary>
        private void DeleteButtonOnClick(object sender, RoutedEventArgs e)
        {
            this.previousValue = this.SelectedDate;
            if (this.AllowNull)
            {
                this.SetValue(SelectedDateProperty, null);
            }
            // UWP -SfDatePicker : Need to maintain selection changed if user changed the selected date and cleared it without focusing out
            // Unable to press spaces in datepicker when the EditMode property is Normal
            if (this.EditMode == DateTimeEditMode.Normal)
            {
                // Normal mode also empties the text; in either case the handler's DisplayText is
                // set to whatever the box then shows.
                this.MaskTextBox!.Text = string.Empty;
            }

            this.DateTimeHandlerValue!.DisplayText = this.MaskTextBox!.Text;
        }

        /// <summary>
        /// Mirrors HookEvents. The pointer handlers are removed with fresh delegates, which match
        /// the added ones because delegate equality compares target and method.
        /// </summary>
        private void UnHookEvents()
        {
            this.DropDownClosed -= this.OnDropDownClosed;
            this.UnHookTextBoxEvents();            
            if (this.MaskTextBox != null)
            {
                this.MaskTextBox.PreviewKeyDown -= this.MaskTextBoxOnPreviewKeyDown;
                this.MaskTextBox.PointerWheelChanged -= this.MaskTextBoxOnPointerWheelChanged;
                this.MaskTextBox.LostFocus -= this.TextBoxOnLostFocus;
                this.MaskTextBox.ContextMenuOpening -= this.MaskTextBoxOnContextMenuOpening;
                this.MaskTextBox.RemoveHandler(UIElement.PointerPressedEvent, new PointerEventHandler(this.MaskTextBoxOnPointerPressed));
                this.MaskTextBox.RemoveHandler(UIElement.PointerReleasedEvent, new PointerEventHandler(this.MaskTextBoxOnPointerReleased));
                var deleteButton = this.GetDeleteButton();
                if (deleteButton != null)
                {
                    deleteButton.Click -= this.DeleteButtonOnClick;
                }
            }

            var dropDown = this.GetFlyout();
            if (dropDown != null)
            {
                dropDown.Opening -= this.OnFlyoutOpening;    
            }            
        }

        /// <summary>
        /// Clamps SelectedDate by calendar date only: first to MinDate, then MaxDate, then the
        /// calendar's supported range. Example: with MinDate 2024-03-10 14:00, a SelectedDate of
        /// 2024-03-10 09:00 shares the date and stays put, while 2024-03-09 is replaced by MinDate,
        /// time of day included.
        /// </summary>
        private void MinMaxValidate()
        {   
            if (this.SelectedDate != null)
            {
                DateTimeOffset selectedDateTime = this.SelectedDate.Value;
                Calendar? calendar = DateTimeHandler.GetCalendar(this.CalendarIdentifier);
                if (selectedDateTime.Date < this.MinDate.Date)
                {
                    this.SetSelectedDate(this.SelectedDate, this.MinDate);
                }
                else if (selectedDateTime.Date > this.MaxDate.Date)
                {
                    this.SetSelectedDate(this.SelectedDate, this.MaxDate);
                }
                else if (calendar!= null)
                {
                    if (selectedDateTime.Date < calendar.MinSupportedDateTime)
                    {
                        this.SetSelectedDate(this.SelectedDate, ((DateTimeOffset?)(calendar.MinSupportedDateTime)));
                    }
                    else if (selectedDateTime.Date > calendar.MaxSupportedDateTime)
                    {
                        this.SetSelectedDate(this.SelectedDate, ((DateTimeOffset?)(calendar.MaxSupportedDateTime)));
                    }
                }
            }
        }

        /// <summary>
        /// Renders a date into the text box; without a text box it does nothing.
        /// </summary>
        private void FormatValue(DateTimeOffset? value)
        {
            if (this.MaskTextBox == null)
            {
                return;
            }

            object[]? touple = null;
            // Any non-null value is written as a general-format string in the current UI culture
            // and parsed back by the handler. The handler returns a validity flag and the parsed
            // date.
            if (!string.IsNullOrEmpty(value?.ToString()))
            {
                touple = this.DateTimeHandlerValue!.IsValidDate(value!.Value.DateTime.ToString(CultureInfo.CurrentUICulture.DateTimeFormat));
            }

            // Null either empties the text under AllowNull or substitutes now; both go through
            // SetSelectedDate, so SelectedDateChanging can cancel the substitution.
            if (value == null)
            {
                if (this.AllowNull)
                {
                    this.MaskTextBox.Text = string.Empty;
                    this.SetSelectedDate(this.SelectedDate, null);
                }
                else
                {
                    this.MaskTextBox.Text = DateTime.Now.ToString(this.DisplayDateFormat, CultureInfo.CurrentUICulture.DateTimeFormat);
                    this.SetSelectedDate(this.SelectedDate, DateTimeOffset.Now);
                }
            }
            else
            {
                // A value the handler cannot parse leaves the text as it was.
                if (touple != null && (bool)touple[0])
                {
                    var currentDate = (DateTimeOffset)touple[1];
                    this.MaskTextBox.Text = currentDate.ToString(this.DisplayDateFormat, CultureInfo.CurrentUICulture.DateTimeFormat);
                }
            }
        }

        /// <summary>
        /// Committing on focus loss keeps SelectedDate in step even when the user never presses
        /// Enter.
        /// </summary>
        private void TextBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            this.UpdateDateTimeOnLostFocus();
            ////Flyout will get closed on pressing tab key. So VisualState value should be changed here.
            if (this.FlyoutPresenter != null && this.FlyoutPresenter.IsLoaded)
            {
            }
            else
                VisualStateManager.GoToState(this, "Normal", true);
        }

        /// <summary>
        /// Commits the text box content. Normal mode parses free text, empty text under AllowNull
        /// clears the date, and Mask mode validates the current field and uses the handler's date.
        /// Blackout dates are ignored here instead of throwing. Afterwards the text, the handler
        /// and any spinner are synchronized with SelectedDate.
        /// </summary>
        private void UpdateDateTimeOnLostFocus()
        {
            var touple = (this.DateTimeHandlerValue!.IsValidDate(this.MaskTextBox!.Text));
            if (touple != null)
            {
                var isValidDate = (bool)touple[0];
                
                if (((this.EditMode == DateTimeEditMode.Normal) && !string.IsNullOrEmpty(this.MaskTextBox.Text)) && isValidDate)
                {
                    var date = (DateTimeOffset)touple[1];
                    if (!this.IsBlackOutDate(date, false))
                    {
                        // Out-of-range input has two outcomes: with a date already selected the
                        // handler reverts to it, and with no date the value is clamped to the
                        // nearer bound. Comparisons use the full instant, so a date earlier in the
                        // day than MinDate's time counts as below it.
                        if (this.SelectedDate != null && (date < this.MinDate || date > this.MaxDate))
                        {
                            this.DateTimeHandlerValue.CurrentDate = this.SelectedDate;
                        }
                        else if (date < this.MinDate)
                        {
                            this.SetSelectedDate(this.SelectedDate, this.MinDate);
                        }
                        else if (date > this.MaxDate)
                        {
                            this.SetSelectedDate(this.SelectedDate, this.MaxDate);
                        }
                        else
                        {
                            this.SetSelectedDate(this.SelectedDate, date);
                        }
                    }
                }
                else if (this.MaskTextBox.Text == string.Empty && this.AllowNull == true)
                {
                    this.SetSelectedDate(this.SelectedDate, null);
                }
                else
                {
                    // Invalid Normal-mode text falls through without a change; only Mask mode
                    // validates and commits the handler's date.
                    if (this.EditMode == DateTimeEditMode.Mask)
                    {
                        this.DateTimeHandlerValue.ValidateDateTimeField(VirtualKey.None);

                        if (!this.IsBlackOutDate(this.DateTimeHandlerValue.CurrentDate, false))
                        {
                            if (this.SelectedDate != null && (this.DateTimeHandlerValue.CurrentDate < this.MinDate || this.DateTimeHandlerValue.CurrentDate > this.MaxDate))
                            {
                                this.DateTimeHandlerValue.CurrentDate = this.SelectedDate;
                            }
                            else
                            {
                                this.SetSelectedDate(this.SelectedDate, this.DateTimeHandlerValue.CurrentDate);
                            }
                        }
                        else
                        { 
                            // A blackout date in Mask mode is discarded by pushing SelectedDate
                            // back into the handler.
                            this.UpdateValues();
                        }
                    }
                }
            }

            // Whatever happened above, a null result leaves an empty box.
            if (this.SelectedDate == null)
            {
                this.MaskTextBox.Text = string.Empty;
                this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
            }

            this.DateTimeHandlerValue.ValidateDateTimeField(VirtualKey.None);
            this.DateTimeHandlerValue.UpdateDisplayText();

            // An existing spinner is moved to the committed date and the current bounds; a null
            // date leaves its selection unchanged.
            DateTimeSpinnerBase? dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null)
            {
                if (this.SelectedDate != null)
                {
                    dateTimeSpinner.SelectedDateTime = this.SelectedDate;
                }

                dateTimeSpinner.MinDateTime = this.MinDate;
                dateTimeSpinner.MaxDateTime = this.MaxDate;
            }
        }

        /// <summary>
        /// Returns whether the value falls on a blackout day; null values and null or empty
        /// collections never do. With throwError set, a match throws ArgumentOutOfRangeException
        /// instead of returning.
        /// </summary>
        private bool IsBlackOutDate(DateTimeOffset? selectedDateTime, bool throwError)
        {
            string message = "SelectedDate value is not valid";
            if (selectedDateTime != null && this.BlackoutDates != null)
            {
                if (this.BlackoutDates.Any())
                {
                    // Membership tests on the UTC calendar date and on the exact value, using the
                    // collection's own equality, come first.
                    if (this.BlackoutDates.Contains(selectedDateTime.Value.UtcDateTime.Date) || this.BlackoutDates.Contains(selectedDateTime.Value))
                    {
                        if (throwError)
                        {
                            throw new ArgumentOutOfRangeException(message);
                        }

                        return true;
                    }
                    else
                    {
                        // SfDatePicker :: Need to check selectedDate.Date instead of selectedDateTime
                        foreach (DateTimeOffset blackoutItem in this.BlackoutDates)
                        {
                            // The fallback compares calendar dates in each value's own offset.
                            // Example: a selected 2024-05-01 01:00 +05:00 has UTC date 2024-04-30
                            // but local date 2024-05-01, so a blackout item dated 2024-05-01
                            // matches here.
                            if (blackoutItem.Date == selectedDateTime.Value.Date)
                            {
                                if (throwError)
                                {
                                    throw new ArgumentOutOfRangeException(message);
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Normal mode only commits on Enter or Tab and lets the box take other keys. Mask mode,
        /// when editable, routes every key through the handler.
        /// </summary>
        private void MaskTextBoxOnPreviewKeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (this.EditMode == DateTimeEditMode.Normal)
            {
                if (e.Key == VirtualKey.Enter || e.Key == VirtualKey.Tab)
                {
                    this.UpdateDateTimeOnLostFocus();
                }
            }
            else if (this.EditMode == DateTimeEditMode.Mask && !this.MaskTextBox!.IsReadOnly)
            {
                // SfDatePicker :: When we select the whole text In the textbox and clear it by delete and BackSpace key, we need to clear the date
                if (!string.IsNullOrEmpty(this.MaskTextBox.SelectedText) && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length && this.AllowNull
                        && (e.Key == VirtualKey.Back || e.Key == VirtualKey.Delete))
                {
                    // Select-all followed by Back or Delete clears the date with SetValue,
                    // bypassing SelectedDateChanging, and swallows the key.
                    this.SetValue(SelectedDateProperty, null);
                    e.Handled = true;
                }
                else
                {
                    // The handler reduces the key to a character and a flag stored as isDownKeys.
                    var keyCode = this.DateTimeHandlerValue!.GetKeyCode(Convert.ToInt16(e.Key, CultureInfo.CurrentUICulture.DateTimeFormat));
                    char key = (char)keyCode[0];
                    bool isDownKeys = (bool)keyCode[1];

                    // Do update the datetime when we select full text in mask textbox (SelectedText.Length) and press digit key.
                    if (Regex.IsMatch(key.ToString(), @"[0-9]{1,}") && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length)
                    {
                        // Time is not assigned even though the AllowNull property is enabled and the SelectedTime value is null
                        if ((!this.SelectedDate.HasValue || !this.AllowNull) && string.IsNullOrEmpty(this.MaskTextBox.Text))
                        {
                            // With an empty box, a digit first restores a date so there is a field
                            // to type into, and places the selection on the first field.
                            this.UpdatePreviousValue();
                            this.DateTimeHandlerValue.SelectionStart = 0;
                            this.DateTimeHandlerValue.HandleSelection();
                        }

                        // When the format has exactly one field and it is Year, Month or Day, the
                        // selection stays put; otherwise the field is validated against the key
                        // and the selection moves on.
                        if (!(this.DateTimeHandlerValue.DateTimeProperties?.Count == 1 && (this.DateTimeHandlerValue.DateTimeProperties[0].DateTimeField == DateTimeField.Year || this.DateTimeHandlerValue.DateTimeProperties[0].DateTimeField == DateTimeField.Month || this.DateTimeHandlerValue.DateTimeProperties[0].DateTimeField == DateTimeField.Day)))
                        {
                            this.DateTimeHandlerValue.ValidateDateTimeField(e.Key);
                            this.DateTimeHandlerValue.HandleLeftRightKey(true);
                        }
                    }

                    //// Update the SelectedText property while editing the masked textbox.
                    if (!string.IsNullOrEmpty(key.ToString()) && Regex.IsMatch(key.ToString(), @"[0-9]{1,}"))
                    {
                        // Digits edit the current field through MatchWithMask, and only when a
                        // date and text both exist.
                        if (this.SelectedDate != null && !string.IsNullOrEmpty(this.MaskTextBox.Text))
                        {
                            e.Handled = this.DateTimeHandlerValue.MatchWithMask(key.ToString());
                        }
                    }
                    else
                    {
                        e.Handled = this.DateTimeHandlerValue.HandlePreviewKeyDown(e, key.ToString());

                        // Increment and decrement properties modifying in preview key down direclty. So Validation is made here to skip all other keys.
                        //// In the datepicker - we select the whole text In the textbox and press Left or Right key then Property should be changed accordingly to key pressed.
                        if (!string.IsNullOrEmpty(this.MaskTextBox.SelectedText) && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length && isDownKeys && (!DateTimeHandler.GetVirtualKeyStates(VirtualKey.Control).HasFlag(CoreVirtualKeyStates.Down)) && (!DateTimeHandler.GetVirtualKeyStates(VirtualKey.Shift).HasFlag(CoreVirtualKeyStates.Down)) && (!e.KeyStatus.IsMenuKeyDown || e.Key != VirtualKey.Down))
                        {
                            //// Check for partial text
                            this.DateTimeHandlerValue.ValidateDateTimeField(e.Key);
                            // With the whole text selected, a key flagged by isDownKeys while Ctrl
                            // and Shift are up, and not as Alt+Down, validates the field and moves
                            // the selection.
                            this.DateTimeHandlerValue.HandleLeftRightKey(true);
                        }
                    }

                    //// If AllowNull == true value can be set to null when user delete the text.
                    if (this.SelectedDate == null && this.AllowNull && e.Key != VirtualKey.Tab)
                    {
                        // While the date is null under AllowNull, every key except Tab is
                        // swallowed and the box is kept empty.
                        this.MaskTextBox.Text = string.Empty;
                        this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
                        e.Handled = true;
                    }

                    if (DateTimeHandler.GetVirtualKeyStates(VirtualKey.Control).HasFlag(CoreVirtualKeyStates.Down) && e.Key == VirtualKey.Tab)
                    {
                        // Ctrl+Tab reselects within the mask instead of moving focus.
                        this.DateTimeHandlerValue.HandleSelection();
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Restores previousValue when there is one. Otherwise it uses now, clamped: before MinDate
        /// gives MinDate and after MaxDate gives MaxDate, comparing full instants including time.
        /// </summary>
        private void UpdatePreviousValue()
        {
            if (this.previousValue != null)
            {
                this.SetSelectedDate(this.SelectedDate, this.previousValue);
            }
            else
            {
                var now = DateTimeOffset.Now;
                if (now < this.MinDate)
                {
                    this.SetSelectedDate(this.SelectedDate, this.MinDate);
                }
                else if (now > this.MaxDate)
                {
                    this.SetSelectedDate(this.SelectedDate, this.MaxDate);
                }
                else
                {
                    this.SetSelectedDate(this.SelectedDate, now);
                }
            }

            // The display text is rebuilt here only when AllowNull is off.
            if (!this.AllowNull)
            {
                this.DateTimeHandlerValue!.UpdateDisplayText();
            }
        }

        /// <summary>
        /// A read-only box shows no context menu; an editable one keeps the default menu.
        /// </summary>
        private void MaskTextBoxOnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            //// Use Context menu to copy text from mask textbox to clipboard.
            if (this.MaskTextBox!.IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            e.Handled = false;
        }

        /// <summary>
        /// Releasing on a read-only box opens the drop-down when it is closed, so a read-only
        /// picker still opens on a tap or click.
        /// </summary>
        private void MaskTextBoxOnPointerReleased(object sender, PointerRoutedEventArgs e)
        {
            if (this.MaskTextBox!.IsReadOnly)
            {
                var dropDown = this.GetFlyout();
                if (dropDown != null && !dropDown.IsOpen)
                {
                    this.OpenDropDown();
                }
            }
        }

        /// <summary>
        /// Outside Mask mode, pressing a read-only box closes an open drop-down. In Mask mode with
        /// text present, the caret position is saved and restored around validating the current
        /// field.
        /// </summary>
        private void MaskTextBoxOnPointerPressed(object sender, PointerRoutedEventArgs e)
        {
            if (this.EditMode != DateTimeEditMode.Mask)
            {
                if (this.MaskTextBox!.IsReadOnly)
                {
                    var flyout = this.GetFlyout();
                    if (flyout != null && flyout.IsOpen)
                    {
                        this.CloseDropDown();
                    }
                }
            }
            else
            {
                if (this.MaskTextBox != null && !string.IsNullOrEmpty(this.MaskTextBox.Text))
                {
                    var position = this.MaskTextBox.SelectionStart;
                    this.DateTimeHandlerValue!.ValidateDateTimeField(VirtualKey.None);
                    this.MaskTextBox.SelectionStart = position;
                }
            }
        }

        /// <summary>
        /// Without submit buttons, every spinner change commits at once through SetSelectedDate.
        /// </summary>
        private void OnDateTimeSpinnerSelectedDateTimeChanged(object sender, SelectedDateTimeChangedEventArgs e)
        {
            DateTimeSpinnerBase? dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null && !this.ShowSubmitButtons)
            {
                this.SetSelectedDate(this.SelectedDate, dateTimeSpinner.SelectedDateTime);
            }
        }

        /// <summary>
        /// With submit buttons, Enter acts like the accept button and commits unless the spinner's
        /// item is blocked.
        /// </summary>
        private void OnFlyoutPresenterKeyUp(object sender, KeyRoutedEventArgs e)
        {
            DateTimeSpinnerBase? dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null && e.Key == VirtualKey.Enter && this.ShowSubmitButtons && !dateTimeSpinner.IsSelectedItemBlocked())
            {
                this.SetSelectedDate(this.SelectedDate, dateTimeSpinner.SelectedDateTime);
            }
        }
    }
}
