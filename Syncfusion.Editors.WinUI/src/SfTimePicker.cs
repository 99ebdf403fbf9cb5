/*
 * Provides a WinUI time picker control that keeps a nullable SelectedTime dependency property in
 * step with a text box and with a spinner shown in a drop-down flyout. The text box is used either
 * for free text or for masked field-by-field entry. Requested changes go through SetSelectedTime,
 * which raises the cancellable changing event before writing the property. The property's changed
 * callback then checks blackout times and the min/max range, formats the text box and pushes the
 * current settings into DateTimeHandlerValue. That helper object is the state shared by display,
 * parsing and key handling. Once the template's content presenter loads, the text box is found and
 * its events are hooked; each flyout Opening copies the picker settings into the spinner and
 * subscribes to its changes, and DropDownClosed removes those subscriptions. Typed text is
 * committed on lost focus, Enter or Tab through UpdateDateTimeOnLostFocus, and Dispose detaches
 * handlers and drops the references it holds.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using Syncfusion.Core.WinUI;
using Syncfusion.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Core;
using Windows.Globalization;
using Windows.System;
using Windows.UI.Core;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Control = Microsoft.UI.Xaml.Controls.Control;
using TimePickerAutomationPeer = Syncfusion.UI.Xaml.Automation.Peers.TimePickerAutomationPeer;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represent the SfTimePicker control.
    /// </summary>
    public class SfTimePicker : DateTimePickerBase
    {
        #region Private Fields
        /// <summary>
        /// The previous value.
        /// </summary>
        private DateTimeOffset? previousValue;

        /// <summary>
        /// The language property.
        /// </summary>
        private long languageProperty;

        /// <summary>
        /// The flow direction property.
        /// </summary>
        private long flowDirectionProperty;

        /// <summary>
        /// The allow null value property.
        /// </summary>
        private long allowNullValueProperty;

        /// <summary>
        /// The edit mode property.
        /// </summary>
        private long editModeProperty;

        /// <summary>
        /// The message used when the display format holds no time field.
        /// </summary>
        private string invalidFormatStringExceptionMessage = "SfTimePicker FormatString must contain time format(H/h/m/s/t etc.,";
        #endregion

        #region Fields

        /// <summary>
        /// Using a DependencyProperty as the backing store for SelectedTime.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register("SelectedTime", typeof(object), typeof(SfTimePicker), new PropertyMetadata(null, OnSelectedTimeChanged));

        /// <summary>
        /// Using a DependencyProperty as the backing store for MinTime.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty MinTimeProperty =
            DependencyProperty.Register(
                "MinTime",
                typeof(DateTimeOffset),
                typeof(SfTimePicker),
                new PropertyMetadata(
                    new DateTimeOffset(1921, 1, 1, DateTimeOffset.Now.Hour, DateTimeOffset.Now.Minute, DateTimeOffset.Now.Second, DateTimeOffset.Now.Offset),
                    OnMinMaxTimeChanged));

        /// <summary>
        /// Using a DependencyProperty as the backing store for MaxTime.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty MaxTimeProperty =
            DependencyProperty.Register(
                "MaxTime",
                typeof(DateTimeOffset),
                typeof(SfTimePicker),
                new PropertyMetadata(
                    new DateTimeOffset(2121, 12, 31, DateTimeOffset.Now.Hour, DateTimeOffset.Now.Minute, DateTimeOffset.Now.Second, DateTimeOffset.Now.Offset),
                    OnMinMaxTimeChanged));

        /// <summary>
        /// Using a DependencyProperty as the backing store for DisplayTimeFormat.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty DisplayTimeFormatProperty =
            DependencyProperty.Register(
                "DisplayTimeFormat",
                typeof(string),
                typeof(SfTimePicker),
                new PropertyMetadata("hh:mm tt", OnFormatStringChanged));


        /// <summary>
        /// Using a DependencyProperty as the backing store for VisibleItemsCount.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty VisibleItemsCountProperty =
            DependencyProperty.Register(
                "VisibleItemsCount",
                typeof(int),
                typeof(SfTimePicker),
                new PropertyMetadata(7, OnVisibleItemsCountChanged));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ShowColumnHeaders.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty ShowColumnHeadersProperty =
            DependencyProperty.Register(
                "ShowColumnHeaders",
                typeof(bool),
                typeof(SfTimePicker),
                new PropertyMetadata(true));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ItemHeight.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register(
                "ItemHeight",
                typeof(double),
                typeof(SfTimePicker),
                new PropertyMetadata(40d));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ItemWidth.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register(
                "ItemWidth",
                typeof(double),
                typeof(SfTimePicker),
                new PropertyMetadata(80d));

        /// <summary>
        /// Using a DependencyProperty as the backing store for MinItemWidth.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty MinItemWidthProperty =
            DependencyProperty.Register(
                "MinItemWidth",
                typeof(double),
                typeof(SfTimePicker),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Using a DependencyProperty as the backing store for MaxItemWidth.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty MaxItemWidthProperty =
            DependencyProperty.Register(
                "MaxItemWidth",
                typeof(double),
                typeof(SfTimePicker),
                new PropertyMetadata(double.PositiveInfinity));

        /// <summary>
        /// Using a DependencyProperty as the backing store for DropDownHeaderTemplate.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty DropDownHeaderTemplateProperty =
            DependencyProperty.Register(
                "DropDownHeaderTemplate",
                typeof(DataTemplate),
                typeof(SfTimePicker),
                new PropertyMetadata(null));

        /// <summary>
        /// Using a DependencyProperty as the backing store for DropDownHeader.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty DropDownHeaderProperty =
            DependencyProperty.Register(
                "DropDownHeader",
                typeof(object),
                typeof(SfTimePicker),
                new PropertyMetadata(null));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ShowDropDownHeader.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty ShowDropDownHeaderProperty =
            DependencyProperty.Register(
                "ShowDropDownHeader",
                typeof(bool),
                typeof(SfTimePicker),
                new PropertyMetadata(false));

        /// <summary>
        /// Using a DependencyProperty as the backing store for PlaceholderText.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextProperty =
            DependencyProperty.Register(
                "PlaceholderText",
                typeof(string),
                typeof(SfTimePicker),
                new PropertyMetadata("Select a time", OnPlaceHolderTextChanged));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ItemTemplate.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register(
                "ItemTemplate",
                typeof(DataTemplate),
                typeof(SfTimePicker),
                new PropertyMetadata(null));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ItemContainerStyle.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register(
                "ItemContainerStyle",
                typeof(Style),
                typeof(SfTimePicker),
                new PropertyMetadata(null));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ItemTemplateSelector.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty ItemTemplateSelectorProperty =
            DependencyProperty.Register(
                "ItemTemplateSelector",
                typeof(DataTemplateSelector),
                typeof(SfTimePicker),
                new PropertyMetadata(null));

        /// <summary>
        /// Using a DependencyProperty as the backing store for BlackoutTimesProperty.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty BlackoutTimesProperty =
            DependencyProperty.Register(
                "BlackoutTimes",
                typeof(DateTimeOffsetCollection),
                typeof(SfTimePicker),
                new PropertyMetadata(null, OnBlackoutTimesChanged));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ClockIdentifierProperty.This enables animation, styling,
        /// binding, etc...
        /// </summary>
        public static readonly DependencyProperty ClockIdentifierProperty =
            DependencyProperty.Register(
                "ClockIdentifier",
                typeof(string),
                typeof(SfTimePicker),
                new PropertyMetadata(ClockIdentifiers.TwelveHour, OnClockIdentifierChanged));
        #endregion

        #region Event Declaration

        /// <summary>
        /// Occurs when the value of SelectedTime changed.
        /// </summary>
        /// <remarks>The SelectedTimeChanging event occurs when the value of the SelectedTime changes.</remarks>
        public event EventHandler<TimeChangingEventArgs> SelectedTimeChanging;

        /// <summary>
        /// Occurs after SelectedTime value changed.
        /// </summary>
        /// <remarks>The SelectedTimeChanged event occurs after the value of the SelectedTime changes.</remarks>
        public event EventHandler<SelectedDateTimeChangedEventArgs> SelectedTimeChanged;

        /// <summary>
        /// Occurs before drawing the each time field object.
        /// </summary>
        /// <remarks>The TimeFieldPrepared event occurs before drawing the each time field object.</remarks>
        public event EventHandler<DateTimeFieldPreparedEventArgs> TimeFieldPrepared;

        /// <summary>
        /// Occurs before drawing the each time object.
        /// </summary>
        /// <remarks>The TimeFieldItemPrepared event occurs before drawing every Object.</remarks>
        public event EventHandler<DateTimeFieldItemPreparedEventArgs> TimeFieldItemPrepared;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfTimePicker" /> class.
        /// </summary>
        public SfTimePicker()
        {
            // set DefaultStyle
            DefaultStyleKey = typeof(SfTimePicker);

            // New Flyout
            this.AttachFlyout();

            // The helper is created here, before any template exists, because change callbacks
            // such as OnFormatStringChanged and OnClockIdentiferChanged dereference
            // DateTimeHandlerValue and can run as soon as a property is set. Dispose sets it back
            // to null.
            this.DateTimeHandlerValue = new DateTimeHandler();

            // Callbacks for changing in value
            this.RegisterPropertyChangedCallback(LanguageProperty, OnLanguageChanged);
            this.RegisterPropertyChangedCallback(FlowDirectionProperty, OnFlowDirectionChanged);

            // Loaded is where InitializeValues runs, and it attaches the content presenter handler
            // that finds and wires the text box, so text box wiring waits until the visual tree
            // exists.
            this.Loaded += OnLoaded;

            // Focus changes the visual state, so it is refreshed each time the control receives
            // focus.
            this.GotFocus += OnGotFocus;
        }
        #endregion

        #region TimeProeprties

        /// <remarks> Gets and sets the value of selected time</remarks>
        public DateTimeOffset? SelectedTime
        {
            get
            {
                // The property is registered as object with a null default, so this unboxing cast
                // needs the stored value to be a DateTimeOffset or null.
                return (DateTimeOffset?)this.GetValue(SelectedTimeProperty);
            }

            set
            {
                // Assigning here writes the property directly and skips SelectedTimeChanging;
                // SetSelectedTime is the route that lets changing handlers cancel.
                this.SetValue(SelectedTimeProperty, value);
            }
        }

        /// <remarks> Gets and sets the value of minimum value of the time. </remarks>

        public DateTimeOffset MinTime
        {
            get
            {
                // The default comes from the static registration, so it is the first of January
                // 1921 at the clock time read when the type was first initialised. Range checks
                // compare full date and time, not the time of day alone.
                return (DateTimeOffset)this.GetValue(MinTimeProperty);
            }

            set
            {
                this.SetValue(MinTimeProperty, value);
            }
        }

        /// <remarks> Gets and sets the value of maximum value of the time. </remarks>
        public DateTimeOffset MaxTime
        {
            get
            {
                // The default is the last day of 2121 at the type-initialisation clock time, so
                // together with MinTime the default range spans two centuries and any current time
                // falls inside it.
                return (DateTimeOffset)this.GetValue(MaxTimeProperty);
            }

            set
            {
                this.SetValue(MaxTimeProperty, value);
            }
        }

        /// <remarks> Gets and sets the format in which the time is displayed. </remarks>
        public string DisplayTimeFormat
        {
            get
            {
                // The default is "hh:mm tt". Setting a new format runs OnFormatStringChanged,
                // which can rewrite the value so that it keeps only the time fields.
                return (string)this.GetValue(DisplayTimeFormatProperty);
            }

            set
            {
                this.SetValue(DisplayTimeFormatProperty, value);
            }
        }

        /// <remarks> Gets and sets the Items Count to be in view </remarks>
        public int VisibleItemsCount
        {
            get
            {
                // The default is seven rows. A change resets the spinner's height to NaN only when
                // DropDownHeight is NaN, so the spinner can size itself to the new count.
                return (int)this.GetValue(VisibleItemsCountProperty);
            }

            set
            {
                this.SetValue(VisibleItemsCountProperty, value);
            }
        }

        /// <remarks> Gets and sets whether to show column headers or not. </remarks>
        public bool ShowColumnHeaders
        {
            get
            {
                // This value has no change callback. It is copied into the spinner on each flyout
                // Opening, so a change shows the next time the drop-down opens; the same holds for
                // the item sizes, header, templates and style below.
                return (bool)this.GetValue(ShowColumnHeadersProperty);
            }

            set
            {
                this.SetValue(ShowColumnHeadersProperty, value);
            }
        }

        /// <remarks> Gets and sets the Item Width for the picker item. </remarks>
        public double ItemWidth
        {
            get
            {
                // This value is copied to the spinner's ItemWidth in OnFlyoutOpening.
                return (double)this.GetValue(ItemWidthProperty);
            }

            set
            {
                this.SetValue(ItemWidthProperty, value);
            }
        }

        /// <remarks> Gets and sets the Minimum Width for the picker item. </remarks>
        public double MinItemWidth
        {
            get
            {
                // This is copied to the spinner as a lower bound for item width when the flyout
                // opens.
                return (double)this.GetValue(MinItemWidthProperty);
            }

            set
            {
                this.SetValue(MinItemWidthProperty, value);
            }
        }

        /// <remarks> Gets and sets the Maximum Width for the picker item. </remarks>
        public double MaxItemWidth
        {
            get
            {
                // The default is positive infinity, which leaves item width unbounded above until
                // a value is set.
                return (double)this.GetValue(MaxItemWidthProperty);
            }

            set
            {
                this.SetValue(MaxItemWidthProperty, value);
            }
        }

        /// <remarks> Gets and sets the Item Height for the picker item. </remarks>
        public double ItemHeight
        {
            get
            {
                // The default is 40, and it is copied to the spinner on opening.
                return (double)this.GetValue(ItemHeightProperty);
            }

            set
            {
                this.SetValue(ItemHeightProperty, value);
            }
        }

        /// <remarks> Gets and sets the Header Template for picker drop down. </remarks>
        public DataTemplate DropDownHeaderTemplate
        {
            // The spinner shows this template only when ShowDropDownHeader is true at the time the
            // flyout opens.
            get { return (DataTemplate)GetValue(DropDownHeaderTemplateProperty); }
            set { SetValue(DropDownHeaderTemplateProperty, value); }
        }

        /// <remarks> Gets and sets the Header for picker drop down. </remarks>
        public object DropDownHeader
        {
            get { return GetValue(DropDownHeaderProperty); }
            set { SetValue(DropDownHeaderProperty, value); }
        }

        /// <remarks>Gets and sets whether to show or hide header in the picker drop down. </remarks>
        public bool ShowDropDownHeader
        {
            get { return (bool)GetValue(ShowDropDownHeaderProperty); }
            set { SetValue(ShowDropDownHeaderProperty, value); }
        }

        /// <remarks>Gets and sets the placeholder text in the mask text box. </remarks>
        public string PlaceholderText
        {
            // A change is pushed to the text box by OnPlaceHolderTextChanged once the text box
            // exists; before that, OnContentPresenterLoaded copies it when it finds the text box.
            get { return (string)GetValue(PlaceholderTextProperty); }
            set { SetValue(PlaceholderTextProperty, value); }
        }

        /// <remarks>Gets and sets the picker item template. </remarks>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <remarks>Gets and sets the picker item container style </remarks>
        public Style ItemContainerStyle
        {
            get { return (Style)GetValue(ItemContainerStyleProperty); }
            set { SetValue(ItemContainerStyleProperty, value); }
        }

        /// <remarks>Gets and sets the picker item template selector. </remarks>
        public DataTemplateSelector ItemTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
            set { SetValue(ItemTemplateSelectorProperty, value); }
        }

        /// <remarks>Gets and sets the Blackout Times.</remarks>
        public DateTimeOffsetCollection BlackoutTimes
        {
            // A SelectedTime that equals an entry here is rejected. Setting this property throws,
            // and typed input is ignored. The change callback moves the CollectionChanged
            // subscription so that edits to the collection recheck the value.
            get { return (DateTimeOffsetCollection)GetValue(BlackoutTimesProperty); }
            set { SetValue(BlackoutTimesProperty, value); }
        }

        /// <remarks>Gets and sets the Clock Identifier.</remarks>
        public string ClockIdentifier
        {
            // The default is the twelve-hour clock. A change reruns OnClockIdentiferChanged, which
            // can rewrite DisplayTimeFormat, for example dropping the AM/PM field under a
            // twenty-four-hour clock.
            get { return (string)GetValue(ClockIdentifierProperty); }
            set { SetValue(ClockIdentifierProperty, value); }
        }
        #endregion

        /// <summary>
        /// Sets the selected time value.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        internal void SetSelectedTime(DateTimeOffset? oldValue, DateTimeOffset? newValue)
        {
            // Nullable equality compares values and treats two nulls as equal, so a request that
            // changes nothing returns early and raises no event.
            if (oldValue == newValue)
            {
                return;
            }

            // The changing event is raised only when handlers exist; with none, the new value is
            // written straight away.
            if (this.SelectedTimeChanging != null)
            {
                var changingArgs = new TimeChangingEventArgs { NewTime = newValue, OldTime = oldValue };
                this.SelectedTimeChanging(this, changingArgs);
                // A cancelled change leaves the property at oldValue, but the user's edit may
                // already be in the text box. UpdateValues and UpdateDisplayText push the
                // unchanged SelectedTime back into the helper so that the text shows it again.
                if (changingArgs.Cancel)
                {
                    this.UpdateValues();
                    DateTimeHandlerValue.UpdateDisplayText();
                    return;
                }
            }

            // Writing the property fires OnSelectedTimeChanged, which validates the value and
            // raises SelectedTimeChanged.
            this.SelectedTime = newValue;
        }

        #region Protected Members

        /// <summary>
        /// Invoked when the template gets applied.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            // Initialize property changed callback
            this.InitializeValues();
            // The callbacks are registered first, then the format and the min, max and selected
            // values are checked against the Gregorian calendar before the base class applies the
            // template.
            this.OnClockIdentiferChanged();
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Creates AutomationPeer for TimePicker<see cref="Syncfusion.UI.Xaml.Automation.Peers.TimePickerAutomationPeer"/>
        /// </summary>
        /// <returns>An automation peer for <see cref="Syncfusion.UI.Xaml.Automation.Peers.TimePickerAutomationPeer"/></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Automation clients receive a time-picker-specific peer, which RaiseTimeChangedEvent
            // casts back to in order to report value changes.
            return new TimePickerAutomationPeer(this);
        }

        /// <summary>
        /// Handle Button Click Event
        /// </summary>
        protected override void OnAcceptButtonClicked()
        {
            // The spinner's value is committed only when its current item is not blocked. It goes
            // through SetSelectedTime, so changing handlers can still cancel it.
            DateTimeSpinnerBase datetimeSpinner = this.GetDateTimeSpinner();
            if (datetimeSpinner != null && !datetimeSpinner.IsSelectedItemBlocked())
            {
                this.SetSelectedTime(this.SelectedTime, datetimeSpinner.SelectedDateTime);
            }

            // After accepting, the text box selection depends on the edit mode: None removes the
            // highlight, Normal returns focus through the base helper, and Mask lets the helper
            // reselect its current field.
            if (this.EditMode == DateTimeEditMode.None)
            {
                this.MaskTextBox.SelectionLength = 0;
            }
            else if (this.EditMode == DateTimeEditMode.Normal)
            {
                DateTimePickerBase.UpdateTextBoxFocus(this.MaskTextBox);
            }
            else
            {
                DateTimeHandlerValue.HandleSelection();
            }
        }

        /// <summary>
        /// Attaching pop-up to a Flyout
        /// </summary>
        protected override void AttachFlyout()
        {
            // The override adds nothing, and the base class does the attaching.
            base.AttachFlyout();
        }

        /// <summary>
        /// Update TimePicker UI
        /// </summary>
        protected override void UpdateValues()
        {
            // Nothing is pushed before the template's text box is found; OnContentPresenterLoaded
            // calls this again once it exists.
            if (this.MaskTextBox == null)
            {
                return;
            }

            base.UpdateValues();

            // These assignments are the shared state the helper reads for display, parsing and
            // arrow-key stepping. They are refreshed here whenever the value, format, clock or
            // range changes.
            this.DateTimeHandlerValue.FormatString = this.DisplayTimeFormat;
            this.DateTimeHandlerValue.CurrentDate = this.SelectedTime;
            this.DateTimeHandlerValue.ClockIdentifier = this.ClockIdentifier;
            // The calendar is fixed to Gregorian whatever the control's Language is; Language
            // affects only flow direction.
            this.DateTimeHandlerValue.CalendarIdentifier = CalendarIdentifiers.Gregorian;
            this.DateTimeHandlerValue.MaxDate = this.MaxTime;
            this.DateTimeHandlerValue.MinDate = this.MinTime;
        }

        /// <summary>
        /// Called to release unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Events are unhooked before MaskTextBox is cleared below, because UnHookEvents
                // needs the text box reference to detach its handlers.
                this.UnHookEvents();
                this.UnregisterPropertyChangedCallback(LanguageProperty, this.languageProperty);
                this.UnregisterPropertyChangedCallback(FlowDirectionProperty, this.flowDirectionProperty);
                this.UnregisterPropertyChangedCallback(AllowNullProperty, this.allowNullValueProperty);
                this.UnregisterPropertyChangedCallback(EditModeProperty, this.editModeProperty);
                // The spinner and flyout are fetched before any references are cleared, since
                // GetDateTimeSpinner reaches the spinner through the flyout content.
                var dateTimeSpinner = this.GetDateTimeSpinner();
                var flyout = this.GetFlyout();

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

                if (flyout != null)
                {
                    if (flyout.Content != null)
                    {
                        // Clearing the content releases the spinner, which has just been disposed,
                        // from the flyout.
                        flyout.Content = null;
                    }

                    flyout = null;
                }

                if (this.previousValue != null)
                {
                    this.previousValue = null;
                }

                // Setting the event fields to null drops every external subscriber in one step.
                if (this.SelectedTimeChanged != null)
                {
                    this.SelectedTimeChanged = null;
                }

                if (this.SelectedTimeChanging != null)
                {
                    this.SelectedTimeChanging = null;
                }

                if (this.TimeFieldItemPrepared != null)
                {
                    this.TimeFieldItemPrepared = null;
                }

                if (this.TimeFieldPrepared != null)
                {
                    this.TimeFieldPrepared = null;
                }

                // This detaches the two handlers that the constructor attached.
                this.Loaded -= this.OnLoaded;
                this.GotFocus -= this.OnGotFocus;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Static Methods
        private static void OnSelectedTimeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The callback is static, so the instance is recovered from sender; any other sender
            // type is ignored.
            var timePicker = sender as SfTimePicker;
            if (timePicker != null)
            {
                // A blacked-out value throws ArgumentOutOfRangeException here, after the property
                // has already taken the new value.
                timePicker.IsBlackOutTime((DateTimeOffset?)args.NewValue, true);
                // Clamping can call SetSelectedTime and so re-enter this callback with the clamped
                // value before the outer call continues.
                timePicker.ValidateCurrentTime();
                var oldValue = args.OldValue as DateTimeOffset?;
                var newValue = args.NewValue as DateTimeOffset?;
                // The old value is kept so that UpdatePreviousValue can restore it after a clear
                // or when AllowNull is switched off.
                timePicker.previousValue = oldValue;
                timePicker.FormatValue((DateTimeOffset?)args.NewValue);
                timePicker.UpdateValues();
                // The equality check stops an outer call from reporting a value that clamping
                // replaced. For example, with MaxTime at 17:00, setting 18:00 makes the inner call
                // report 18:00 to 17:00, and the outer call sees 17:00, not 18:00, and stays
                // silent.
                if (timePicker.SelectedTimeChanged != null && timePicker.SelectedTime == newValue)
                {
                    var dateTimeArgs = new SelectedDateTimeChangedEventArgs { NewDateTime = newValue, OldDateTime = oldValue };
                    timePicker.SelectedTimeChanged(sender, dateTimeArgs);
                }

                // The display text is rebuilt only for a value; for null, FormatValue has already
                // emptied the text box.
                if (timePicker.SelectedTime != null)
                {
                    timePicker.DateTimeHandlerValue.UpdateDisplayText();
                }

                // The automation notification is sent on every run of this callback, including an
                // outer run whose value was clamped.
                timePicker.RaiseTimeChangedEvent(newValue);
            }
        }

        private static void OnMinMaxTimeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var timePicker = sender as SfTimePicker;
            if (timePicker != null)
            {
                // The new bound is checked against BlackoutTimes, so a bound that equals a
                // blacked-out time throws.
                timePicker.IsBlackOutTime((DateTimeOffset?)args.NewValue, true);

                // The bounds are compared by their DateTime clock readings, ignoring offsets.
                // Lowering MaxTime below MinTime pulls MinTime down to it: with a minimum of
                // 09:00, setting a maximum of 08:00 makes both 08:00.
                if (args.Property == MaxTimeProperty && timePicker.MaxTime.DateTime < timePicker.MinTime.DateTime)
                {
                    timePicker.MinTime = timePicker.MaxTime;
                }

                if (args.Property == MinTimeProperty && timePicker.MinTime.DateTime > timePicker.MaxTime.DateTime)
                {
                    // Raising MinTime above MaxTime pushes MaxTime up to match. The nested set
                    // re-enters this callback, where neither condition is true any more.
                    timePicker.MaxTime = timePicker.MinTime;
                }

                // The selected value is then clamped into the adjusted range before the helper
                // receives the new bounds.
                timePicker.ValidateCurrentTime();
                timePicker.UpdateValues();
            }
        }

        private static void OnFormatStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var timePicker = obj as SfTimePicker;
            if (timePicker != null)
            {
                // ContainTimeFormat both tests the format and can rewrite DisplayTimeFormat to its
                // time fields. A rewrite re-enters this callback with the reduced format, which
                // passes the test.
                if (!timePicker.ContainTimeFormat())
                {
                    throw new InvalidCastException(timePicker.invalidFormatStringExceptionMessage);
                }

                // The text box is reformatted with the new pattern before the helper's format
                // string is updated and its display rebuilt.
                timePicker.FormatValue(timePicker.SelectedTime);
                timePicker.UpdateValues();
                timePicker.DateTimeHandlerValue.UpdateDisplayText();
            }
        }

        private static void OnVisibleItemsCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var timePicker = obj as SfTimePicker;
            var dateTimeSpinnerBase = timePicker?.GetDateTimeSpinner();
            // The height is reset only when no explicit DropDownHeight is set and the spinner
            // exists, that is, after the flyout has content.
            if (timePicker != null && double.IsNaN(timePicker.DropDownHeight) && dateTimeSpinnerBase != null)
            {
                dateTimeSpinnerBase.Height = double.NaN;
            }
        }

        private static void OnPlaceHolderTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var timePicker = obj as SfTimePicker;
            // Before the template is applied MaskTextBox is null, and the text is copied in later
            // by OnContentPresenterLoaded.
            if (timePicker != null && timePicker.MaskTextBox != null)
            {
                timePicker.MaskTextBox.PlaceholderText = timePicker.PlaceholderText;
            }
        }

        private static void OnBlackoutTimesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var timePicker = sender as SfTimePicker;
            var oldValue = args.OldValue as DateTimeOffsetCollection;
            var newValue = args.NewValue as DateTimeOffsetCollection;

            if (timePicker != null)
            {
                // The handler is removed from the replaced collection so that its later edits no
                // longer recheck this picker.
                if (oldValue != null)
                {
                    oldValue.CollectionChanged -= timePicker.OnBlackOutItemCollectionChanged;
                }

                if (newValue != null)
                {
                    newValue.CollectionChanged += timePicker.OnBlackOutItemCollectionChanged;
                    // The current value is checked only against a non-empty collection; if it is
                    // blacked out, assigning the collection throws.
                    if (newValue.Any())
                    {
                        timePicker.IsBlackOutTime(timePicker.SelectedTime, true);
                    }
                }
            }
        }

        private static void OnClockIdentifierChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var timePicker = sender as SfTimePicker;
            // The callback is static and forwards to the instance method for the sender.
            timePicker?.OnClockIdentiferChanged();
        }
        #endregion

        #region Event Handlers

        private void OnLanguageChanged(DependencyObject sender, DependencyProperty dp)
        {
            // A language change reruns the clock logic, because the flow direction it sets depends
            // on whether the culture for Language reads right to left.
            this.OnClockIdentiferChanged();
        }

        private void OnClockIdentiferChanged()
        {
            // The calendar is always Gregorian here, so its supported range is the only calendar
            // limit applied to the values.
            var calendar = DateTimeHandler.GetCalendar(CalendarIdentifiers.Gregorian);
            // The return value is ignored; the call is made so that the format is rewritten to
            // suit the current clock identifier.
            this.ContainTimeFormat();
            if (calendar != null)
            {
                this.UpdateFlowDirection(calendar);
                // A selected value outside the calendar's supported range is moved to the nearest
                // supported end through SetSelectedTime, so changing handlers can cancel it.
                if (this.SelectedTime.HasValue)
                {
                    if (calendar.MinSupportedDateTime > this.SelectedTime.Value.DateTime)
                    {
                        this.SetSelectedTime(this.SelectedTime, calendar.MinSupportedDateTime);
                    }
                    else if (calendar.MaxSupportedDateTime < this.SelectedTime.Value.DateTime)
                    {
                        this.SetSelectedTime(this.SelectedTime, calendar.MaxSupportedDateTime);
                    }
                }

                // MinTime and MaxTime are compared by their UTC date and raised or lowered to the
                // calendar's supported ends. Each assignment runs OnMinMaxTimeChanged.
                if (calendar.MinSupportedDateTime > this.MinTime.UtcDateTime.Date)
                {
                    this.MinTime = calendar.MinSupportedDateTime;
                }

                if (calendar.MaxSupportedDateTime < this.MaxTime.UtcDateTime.Date)
                {
                    this.MaxTime = calendar.MaxSupportedDateTime;
                }
            }

            // The helper is refreshed and the text rebuilt even when no calendar was returned.
            this.UpdateValues();
            this.DateTimeHandlerValue.UpdateDisplayText();
        }

        private void UpdateFlowDirection(System.Globalization.Calendar calendar)
        {
            var rootBorder = this.GetRootBorder();

            // A locally set FlowDirection wins: the root border is left alone, and
            // OnFlowDirectionChanged copies explicit values instead.
            if (rootBorder == null || this.ReadLocalValue(FlowDirectionProperty) != DependencyProperty.UnsetValue)
            {
                return;
            }

            // Right-to-left is chosen for the listed calendars or for a right-to-left culture.
            // Because the callers shown pass the Gregorian calendar, the culture test for Language
            // is what decides here.
            if (calendar is HebrewCalendar || calendar is HijriCalendar || calendar is UmAlQuraCalendar || calendar is PersianCalendar ||
                CultureInfo.GetCultureInfo(this.Language).TextInfo.IsRightToLeft)
            {
                rootBorder.FlowDirection = FlowDirection.RightToLeft;
            }
            else
            {
                // Otherwise the border follows the control's own flow direction.
                rootBorder.FlowDirection = this.FlowDirection;
            }
        }

        private void OnFlowDirectionChanged(DependencyObject sender, DependencyProperty dp)
        {
            // An explicit change is copied to the root border without the calendar and culture
            // test that UpdateFlowDirection applies.
            var rootBorder = this.GetRootBorder();
            if (rootBorder != null)
            {
                rootBorder.FlowDirection = this.FlowDirection;
            }
        }

        /// <summary>
        /// Returns true when the format has an hour, minute or second field, or an AM/PM field
        /// under the twelve-hour clock. It also rebuilds DisplayTimeFormat from just those fields,
        /// each followed by its separator.
        /// </summary>
        private bool ContainTimeFormat()
        {
            var containTimeFormat = false;
            string formats = null;
            bool isMeridiemExist = false;
            // Tokenising is done by the helper; each token carries a field kind, its pattern and,
            // for separators (field kind Others), the literal content.
            var patternCollection = DateTimeHandler.CreateDateTimePattern(this.DisplayTimeFormat);
            for (int i = 0; i < patternCollection.Count; i++)
            {
                // An AM/PM field is recorded under the twenty-four-hour clock so that the
                // separator in front of it can be trimmed at the end.
                if (this.ClockIdentifier == ClockIdentifiers.TwentyFourHour && patternCollection[i].DateTimeField == DateTimeField.Meridiem)
                {
                    isMeridiemExist = true;
                }

                if (patternCollection[i].DateTimeField == DateTimeField.Hour12 || patternCollection[i].DateTimeField == DateTimeField.Hour24 || patternCollection[i].DateTimeField == DateTimeField.Minute
                    || patternCollection[i].DateTimeField == DateTimeField.Second || (this.ClockIdentifier == ClockIdentifiers.TwelveHour && patternCollection[i].DateTimeField == DateTimeField.Meridiem))
                {
                    containTimeFormat = true;
                    // Percent signs are removed from single-field patterns. The += on a null
                    // string treats null as empty, so the first field starts the result.
                    formats += patternCollection[i].Pattern.Replace("%", string.Empty, StringComparison.Ordinal);

                    // Appends the separator that follows the field
                    for (int j = 0; j < patternCollection.Count; j++)
                    {
                        var patternCollectionItem = patternCollection[j];
                        // The inner loop scans from the start, but j > i together with the break
                        // appends only the first separator after the field.
                        if (j > i && patternCollectionItem.DateTimeField == DateTimeField.Others)
                        {
                            formats += patternCollectionItem.Content;
                            break;
                        }
                    }
                }
            }

            // The collected format is tokenised again so that its last token can be inspected.
            if (formats != null)
            {
                patternCollection = DateTimeHandler.CreateDateTimePattern(formats);
            }

            if (patternCollection.Any())
            {
                var dp = patternCollection[patternCollection.Count - 1];
                // Trace for the twenty-four-hour clock and "hh:mm tt": hh adds "hh:", mm adds "mm
                // ", tt is skipped and flags the AM/PM field. The result "hh:mm " ends in a
                // separator, so it is trimmed to "hh:mm".
                if (isMeridiemExist && dp.DateTimeField == DateTimeField.Others)
                {
                    formats = formats?.Substring(0, formats.Length - dp.Content.Length);
                }
            }

            // The property is rewritten only when some field was collected; a different value
            // re-enters OnFormatStringChanged.
            if (!string.IsNullOrEmpty(formats))
            {
                this.DisplayTimeFormat = formats;
            }

            return containTimeFormat;
        }

        private void OnBlackOutItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any edit to the blackout collection rechecks the current value and throws if it is
            // now blacked out.
            this.IsBlackOutTime(this.SelectedTime, true);
        }

        private void MaskTextBoxOnPointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // The wheel steps a field only in Mask mode while the editable text box has focus.
            if (this.EditMode == DateTimeEditMode.Mask && this.MaskTextBox.FocusState != FocusState.Unfocused && !this.MaskTextBox.IsReadOnly)
            {
                var wheelDetla = e.GetCurrentPoint(this.MaskTextBox).Properties.MouseWheelDelta;
                var virtualKey = VirtualKey.Up;
                // A negative delta steps down; zero or positive steps up.
                if (wheelDetla < 0)
                {
                    virtualKey = VirtualKey.Down;
                }

                // An event already handled by another handler is left alone. Otherwise the
                // helper's result marks whether it consumed the step.
                if (!e.Handled)
                {
                    e.Handled = this.DateTimeHandlerValue.HandleUpDownKey(virtualKey == VirtualKey.Up);
                }
            }
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            this.UpdateVisualState();
        }
        #endregion

        #region Private Methods

        private void HookEvents()
        {
            // Unhooking first keeps repeated calls, such as repeated content presenter Loaded
            // events, from subscribing the same handlers twice.
            this.UnHookEvents();

            this.DropDownClosed += this.OnDropDownClosed;
            this.HookTextBoxEvents();
            if (this.MaskTextBox != null)
            {
                this.MaskTextBox.PreviewKeyDown += this.MaskTextBoxOnPreviewKeyDown;

                this.MaskTextBox.PointerWheelChanged += this.MaskTextBoxOnPointerWheelChanged;

                this.MaskTextBox.LostFocus += this.TextBoxOnLostFocus;

                this.MaskTextBox.ContextMenuOpening += this.MaskTextBoxOnContextMenuOpening;
                // The pointer handlers are added with handledEventsToo set to true, so they still
                // run after the TextBox has marked the pointer events handled.
                this.MaskTextBox.AddHandler(UIElement.PointerPressedEvent, new PointerEventHandler(this.OnMaskTextBoxPointerPressed), true);
                this.MaskTextBox.AddHandler(UIElement.PointerReleasedEvent, new PointerEventHandler(this.MaskTextBoxOnPointerReleased), true);
            }

            var deleteButton = this.GetDeleteButton();

            if (deleteButton != null)
            {
                deleteButton.Click += this.DeleteButtonOnClick;
            }

            var dropDownFlyout = this.GetFlyout();
            if (dropDownFlyout != null)
            {
                // Opening is where the spinner receives its settings and subscriptions each time
                // the drop-down is shown.
                dropDownFlyout.Opening += this.OnFlyoutOpening;
            }
        }

        private void OnContentPresenterLoaded(object sender, RoutedEventArgs e)
        {
            if (this.MaskTextBox == null)
            {
                // The first TextBox in the visual tree is taken as the editing box, and it is
                // looked up only once.
                this.MaskTextBox = this.FindDescendant<TextBox>();
            }

            if (this.MaskTextBox == null)
            {
                return;
            }

            this.MaskTextBox.PlaceholderText = this.PlaceholderText;
            // Only the None edit mode makes the box read-only, which makes pointer release open
            // the drop-down and suppresses the context menu.
            this.MaskTextBox.IsReadOnly = this.EditMode == DateTimeEditMode.None;
            // The value is formatted before the helper state is pushed and events are hooked.
            // Clamping and the visual state follow once handlers are in place.
            this.FormatValue(this.SelectedTime);
            this.UpdateValues();
            this.HookEvents();
            this.ValidateCurrentTime();
            this.UpdateVisualState();
            this.DateTimeHandlerValue.UpdateDisplayText();
        }

        private void OnFlyoutOpening(object sender, object e)
        {
            var flyout = this.GetFlyout();
            // With no flyout content there is no spinner to configure, so nothing is committed or
            // copied.
            if (flyout?.Content == null)
            {
                return;
            }

            // Before pop-up opens Update Values
            this.UpdateDateTimeOnLostFocus();
            var datetimeSpinner = this.GetDateTimeSpinner();
            if (datetimeSpinner != null)
            {
                AutomationProperties.SetName(datetimeSpinner, "timepicker");
                this.FlyoutPresenter = flyout.GetChild();

                if (this.FlyoutPresenter != null)
                {
                    var scrollViewer = this.FlyoutPresenter.FindDescendant<ScrollViewer>();
                    if (scrollViewer != null)
                    {
                        AutomationProperties.SetName(scrollViewer, "timepicker");
                    }

                    AutomationProperties.SetName(this.FlyoutPresenter, "timepicker");
                    // These two presenter handlers are removed again in OnDropDownClosed.
                    this.FlyoutPresenter.Loaded += this.OnFlyoutPresenterLoaded;
                    this.FlyoutPresenter.KeyUp += this.OnFlyoutPresenterKeyUp;
                }

                // The spinner's flow direction is overridden only when the control's FlowDirection
                // was set locally.
                if (this.ReadLocalValue(FlowDirectionProperty) != DependencyProperty.UnsetValue)
                {
                    datetimeSpinner.FlowDirection = this.FlowDirection;
                }

                if (this.TimeFieldItemPrepared != null)
                {
                    // The public event's current delegate is forwarded to the spinner. Handlers
                    // added after this point are not forwarded until the next opening, and
                    // OnDropDownClosed removes the current delegate.
                    datetimeSpinner.DateTimeFieldItemPrepared += this.TimeFieldItemPrepared;
                }

                if (this.TimeFieldPrepared != null)
                {
                    datetimeSpinner.DateTimeFieldPrepared += this.TimeFieldPrepared;
                }

                datetimeSpinner.Language = this.Language;
                datetimeSpinner.CalendarIdentifier = CalendarIdentifiers.Gregorian;
                datetimeSpinner.ClockIdentifier = this.ClockIdentifier;
                datetimeSpinner.ShowColumnHeaders = this.ShowColumnHeaders;
                datetimeSpinner.ItemHeight = this.ItemHeight;
                datetimeSpinner.ItemWidth = this.ItemWidth;
                datetimeSpinner.MinItemWidth = this.MinItemWidth;
                datetimeSpinner.MaxItemWidth = this.MaxItemWidth;
                datetimeSpinner.ShowHeader = this.ShowDropDownHeader;
                datetimeSpinner.Header = this.DropDownHeader;
                datetimeSpinner.HeaderTemplate = this.DropDownHeaderTemplate;
                datetimeSpinner.VisibleItemsCount = this.VisibleItemsCount;
                datetimeSpinner.ItemTemplate = this.ItemTemplate;
                datetimeSpinner.ItemContainerStyle = this.ItemContainerStyle;
                datetimeSpinner.ItemTemplateSelector = this.ItemTemplateSelector;
                datetimeSpinner.BlackoutDates = this.BlackoutTimes;
                datetimeSpinner.MinDateTime = this.MinTime;
                datetimeSpinner.MaxDateTime = this.MaxTime;
                datetimeSpinner.DisplayDateTimeFormat = this.DisplayTimeFormat;
                // With no value selected, the spinner starts at the current time, and this does
                // not change SelectedTime.
                datetimeSpinner.SelectedDateTime = this.SelectedTime.HasValue ? this.SelectedTime : DateTimeOffset.Now;
                // The subscription comes after SelectedDateTime is assigned, so the assignment
                // above does not flow back into SetSelectedTime.
                datetimeSpinner.SelectedDateTimeChanged += this.OnDateTimeSpinnerSelectedDateTimeChanged;
            }
        }

        private void OnFlyoutPresenterLoaded(object sender, RoutedEventArgs e)
        {
            var border = this.GetRootBorder();
            // The presenter's first Border takes the control's effective direction, which
            // UpdateFlowDirection may have forced to right-to-left.
            var flyoutBorder = this.FlyoutPresenter.FindDescendant<Border>();
            if (flyoutBorder != null && border != null)
            {
                flyoutBorder.FlowDirection = border.FlowDirection;
            }

            var dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null)
            {
                // The presenter is sized to the spinner's Width, which may be NaN when the spinner
                // sizes itself.
                this.FlyoutPresenter.Width = dateTimeSpinner.Width;
            }

            VisualStateManager.GoToState(this, "Normal", true);
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            DateTimeSpinnerBase dateTimeSpinner = this.GetDateTimeSpinner();
            if (dateTimeSpinner != null)
            {
                // This removes what OnFlyoutOpening added, so that a spinner reused on the next
                // opening does not hold duplicate subscriptions.
                dateTimeSpinner.SelectedDateTimeChanged -= this.OnDateTimeSpinnerSelectedDateTimeChanged;
                if (this.TimeFieldItemPrepared != null)
                {
                    dateTimeSpinner.DateTimeFieldItemPrepared -= this.TimeFieldItemPrepared;
                }

                if (this.TimeFieldPrepared != null)
                {
                    dateTimeSpinner.DateTimeFieldPrepared -= this.TimeFieldPrepared;
                }
            }

            if (this.FlyoutPresenter != null)
            {
                this.FlyoutPresenter.Loaded -= this.OnFlyoutPresenterLoaded;
                this.FlyoutPresenter.KeyUp -= this.OnFlyoutPresenterKeyUp;
            }

            // The control returns to the Normal state only if focus did not return to the text
            // box.
            if (this.MaskTextBox != null && this.MaskTextBox.FocusState == FocusState.Unfocused)
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
        }

        private void DeleteButtonOnClick(object sender, RoutedEventArgs e)
        {
            // The value is remembered before clearing, so that UpdatePreviousValue can restore it
            // if AllowNull is later switched off or a digit is typed into the empty box.
            this.previousValue = this.SelectedTime;
            // Without AllowNull the value is left unchanged; only the text is affected.
            if (this.AllowNull)
            {
                this.SetValue(SelectedTimeProperty, null);
            }

            if (this.EditMode == DateTimeEditMode.Normal)
            {
                // Normal mode empties the text directly; in Mask mode the text stays as the
                // property callback left it.
                this.MaskTextBox.Text = string.Empty;
            }

            // The helper's display text is copied from the box so that the two agree.
            this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
        }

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
                // A new delegate instance can remove the handler because delegates compare equal
                // by target and method.
                this.MaskTextBox.RemoveHandler(UIElement.PointerPressedEvent, new PointerEventHandler(this.OnMaskTextBoxPointerPressed));
                this.MaskTextBox.RemoveHandler(UIElement.PointerReleasedEvent, new PointerEventHandler(this.MaskTextBoxOnPointerReleased));
                // The clear button is detached only when the text box exists, whereas HookEvents
                // attaches it whether or not it does.
                var deleteButton = this.GetDeleteButton();
                if (deleteButton != null)
                {
                    deleteButton.Click -= this.DeleteButtonOnClick;
                }
            }

            var dropDownFlyout = this.GetFlyout();
            if (dropDownFlyout != null)
            {
                dropDownFlyout.Opening -= this.OnFlyoutOpening;
            }
        }

        /// <summary>
        /// Handles the Loaded event of the SfTimePicker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The licence check runs before callbacks and handlers are set up.
            LicenseHelper.ValidateLicense(this.XamlRoot, true);
            this.InitializeValues();
        }

        /// <summary>
        /// Initialize Property Changed Callback
        /// </summary>
        private void InitializeValues()
        {
            // The returned tokens are stored here so that Dispose can unregister these callbacks.
            // This method runs from both Loaded and OnApplyTemplate.
            this.languageProperty = this.RegisterPropertyChangedCallback(LanguageProperty, this.OnLanguageChanged);
            this.flowDirectionProperty = this.RegisterPropertyChangedCallback(FlowDirectionProperty, this.OnFlowDirectionChanged);
            this.allowNullValueProperty = this.RegisterPropertyChangedCallback(AllowNullProperty, this.OnAllowNullValueChanged);
            this.editModeProperty = this.RegisterPropertyChangedCallback(EditModeProperty, this.OnEditModeChanged);
            ContentPresenter contentPresenter = this.GetContentPresenter();
            if (contentPresenter == null)
            {
                return;
            }

            if (contentPresenter != null)
            {
                // Removing before adding leaves a single subscription however many times this
                // method runs.
                contentPresenter.Loaded -= this.OnContentPresenterLoaded;
                contentPresenter.Loaded += this.OnContentPresenterLoaded;
            }
        }

        /// <summary>
        /// Gets the first content presenter within the TimePicker
        /// </summary>
        /// <returns>first content presenter within the TimePicker</returns>
        private ContentPresenter GetContentPresenter()
        {
            // This returns the first ContentPresenter in the visual tree, whose Loaded event
            // starts the text box wiring.
            return this.FindDescendant<ContentPresenter>();
        }

        /// <summary>
        /// Gets the clear button of the TimePicker
        /// </summary>
        /// <returns>clear button of the TimePicker</returns>
        private Button GetDeleteButton()
        {
            // The clear button is found by its template name; without one, clearing by button is
            // simply not wired.
            return this.FindDescendantByName<Button>("ClearButton");
        }

        /// <summary>
        /// Gets an internal date time spinner control
        /// </summary>
        /// <returns>date time spinner control</returns>
        private DateTimeSpinnerBase GetDateTimeSpinner()
        {
            var flyout = this.GetFlyout();
            // The flyout content is used when it is the spinner itself; otherwise the spinner is
            // searched for inside the content. The method returns null when there is no attached
            // DropDownFlyout.
            var spinnerControl = flyout?.Content as DateTimeSpinnerBase;
            if (spinnerControl == null && flyout?.Content is DependencyObject)
            {
                spinnerControl = flyout.Content.FindDescendant<DateTimeSpinnerBase>();
            }

            return spinnerControl;
        }

        /// <summary>
        /// Gets an internal root border of DateTimePicker control
        /// </summary>
        /// <returns>first root border of DateTimePicker control</returns>
        private Border GetRootBorder()
        {
            // The first Border in the visual tree is treated as the root whose flow direction is
            // managed.
            return this.FindDescendant<Border>();
        }

        /// <summary>
        /// Gets an internal flyout of TimePicker control
        /// </summary>
        /// <returns>flyout of TimePicker control</returns>
        private DropDownFlyout GetFlyout()
        {
            // The cast returns null when the attached flyout is of another type, and every caller
            // checks for that.
            return FlyoutBase.GetAttachedFlyout(this) as DropDownFlyout;
        }

        private void OnAllowNullValueChanged(object d, DependencyProperty e)
        {
            var sftimePicker = d as SfTimePicker;
            if (sftimePicker != null)
            {
                // Turning AllowNull off while the value is null restores the remembered value, or
                // the current time clamped into range.
                if (sftimePicker.SelectedTime == null && !sftimePicker.AllowNull)
                {
                    sftimePicker.UpdatePreviousValue();
                }

                sftimePicker.UpdateValues();
            }
        }

        private void OnEditModeChanged(object d, DependencyProperty e)
        {
            var sftimePicker = d as SfTimePicker;
            if (sftimePicker != null && sftimePicker.MaskTextBox != null)
            {
                // EditMode None makes the box read-only; the other modes allow typing.
                sftimePicker.MaskTextBox.IsReadOnly = sftimePicker.EditMode == DateTimeEditMode.None ? true : false;

                sftimePicker.UpdateValues();
            }
        }

        /// <summary>
        /// Update the DateTimePicker TextBox Control
        /// </summary>
        /// <param name="value">Updated SelectedDate Time Value</param>
        private void FormatValue(DateTimeOffset? value)
        {
            if (this.MaskTextBox == null)
            {
                return;
            }

            object[] validDate = null;
            // ToString on an empty nullable returns an empty string, so parsing happens only when
            // a value is present.
            if (!string.IsNullOrEmpty(value.ToString()))
            {
                // The value's clock reading, with its offset dropped, is turned into text with the
                // UI culture's general format and re-parsed by the helper. The result array holds
                // a success flag and the parsed value.
                validDate = this.DateTimeHandlerValue.IsValidDate(value.Value.DateTime.ToString(CultureInfo.CurrentUICulture.DateTimeFormat));
            }

            if (!value.HasValue)
            {
                // For null, AllowNull decides: an empty box and a null commit, or the current time
                // shown in DisplayTimeFormat and committed.
                if (this.AllowNull)
                {
                    this.MaskTextBox.Text = string.Empty;
                    this.SetSelectedTime(this.SelectedTime, null);
                }
                else
                {
                    this.MaskTextBox.Text = DateTime.Now.ToString(this.DisplayTimeFormat, CultureInfo.CurrentUICulture.DateTimeFormat);
                    this.SetSelectedTime(this.SelectedTime, DateTimeOffset.Now);
                }
            }
            else if (validDate != null && (bool)validDate[0])
            {
                DateTimeOffset date = (DateTimeOffset)validDate[1];
                // A value that failed to parse leaves the text box as it was.
                this.MaskTextBox.Text = date.ToString(this.DisplayTimeFormat, CultureInfo.CurrentUICulture.DateTimeFormat);
            }
        }

        private void TextBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the box commits its text before the visual state changes.
            this.UpdateDateTimeOnLostFocus();
            // While the drop-down presenter is loaded, focus has moved into the drop-down, so the
            // current visual state is kept.
            if (this.FlyoutPresenter != null && this.FlyoutPresenter.IsLoaded)
            {
                return;
            }

            VisualStateManager.GoToState(this, "Normal", true);
        }

        private DateTimeOffset UpdateDateWithinRange(DateTimeOffset parsedDate)
        {
            DateTimeOffset offset;

            // The date part comes from SelectedTime when it lies in range; otherwise the parsed
            // value is clamped to MinTime or MaxTime and its date is used. If SelectedTime is day
            // D at 10:00 and the text parses to 14:30 on another day, the result is day D at
            // 14:30.
            if (this.SelectedTime != null && this.MinTime <= this.SelectedTime.Value && this.MaxTime >= this.SelectedTime.Value)
            {
                offset = this.SelectedTime.Value;
            }
            else if (this.MinTime > parsedDate)
            {
                offset = this.MinTime;
            }
            else if (this.MaxTime < parsedDate)
            {
                offset = this.MaxTime;
            }
            else
            {
                offset = parsedDate;
            }

            // The time of day always comes from the parsed value. The resulting DateTime converts
            // implicitly using the local offset, and the caller replaces that with SelectedTime's
            // offset when a value exists.
            DateTime date = new DateTime(offset.Year, offset.Month, offset.Day, parsedDate.Hour, parsedDate.Minute, parsedDate.Second, parsedDate.Millisecond);
            return date;
        }

        private void UpdateDateTimeOnLostFocus()
        {
            // The helper parses the current text, giving a success flag and value, or null when
            // nothing could be parsed; in that case only the reset steps below run.
            object[] validDate = this.DateTimeHandlerValue.IsValidDate(this.MaskTextBox.Text);
            if (validDate != null)
            {
                var pass = (bool)validDate[0];
                // The Normal-mode commit needs a successful parse of non-empty text.
                if (this.EditMode == DateTimeEditMode.Normal && !string.IsNullOrEmpty(this.MaskTextBox.Text) && pass)
                {
                    var updatedDate = this.UpdateDateWithinRange((DateTimeOffset)validDate[1]);

                    if (this.SelectedTime != null)
                    {
                        updatedDate = new DateTimeOffset(updatedDate.DateTime, this.SelectedTime.Value.Offset);
                    }

                    // A blacked-out time is ignored here without an exception, leaving
                    // SelectedTime unchanged.
                    if (!this.IsBlackOutTime(updatedDate, false))
                    {
                        // With an existing value, an out-of-range entry is discarded by resetting
                        // the helper to SelectedTime. With no value, the entry is clamped to the
                        // nearer bound and committed.
                        if (this.SelectedTime != null && (updatedDate < this.MinTime || updatedDate > this.MaxTime))
                        {
                            this.DateTimeHandlerValue.CurrentDate = this.SelectedTime;
                        }
                        else if (updatedDate < this.MinTime)
                        {
                            this.SetSelectedTime(this.SelectedTime, this.MinTime);
                        }
                        else if (updatedDate > this.MaxTime)
                        {
                            this.SetSelectedTime(this.SelectedTime, this.MaxTime);
                        }
                        else
                        {
                            this.SetSelectedTime(this.SelectedTime, updatedDate);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(this.MaskTextBox.Text) && this.AllowNull)
                {
                    this.SetSelectedTime(this.SelectedTime, null);
                }
                else if (this.EditMode == DateTimeEditMode.Mask)
                {
                    // Mask-mode fields are validated first, so that CurrentDate holds the value
                    // assembled from the typed fields.
                    this.DateTimeHandlerValue.ValidateDateTimeField(0);
                    if (!this.IsBlackOutTime(this.DateTimeHandlerValue.CurrentDate, false))
                    {
                        if (this.SelectedTime != null &&
                            (this.DateTimeHandlerValue.CurrentDate < this.MinTime ||
                            this.DateTimeHandlerValue.CurrentDate > this.MaxTime))
                        {
                            this.DateTimeHandlerValue.CurrentDate = this.SelectedTime;
                        }
                        else
                        {
                            this.SetSelectedTime(this.SelectedTime, this.DateTimeHandlerValue.CurrentDate);
                        }
                    }
                    else
                    {
                        // UpdateValues sets the helper's CurrentDate back to SelectedTime, so a
                        // blacked-out masked entry is discarded.
                        this.UpdateValues();
                    }
                }
            }

            if (this.SelectedTime == null)
            {
                // A null value leaves the box empty, with the helper's display text matching it.
                this.MaskTextBox.Text = string.Empty;
                this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
            }

            this.DateTimeHandlerValue.ValidateDateTimeField(0);
            this.DateTimeHandlerValue.UpdateDisplayText();

            var datetimeSpinner = this.GetDateTimeSpinner();
            if (datetimeSpinner != null)
            {
                // The spinner keeps its own value when SelectedTime is null, but its bounds are
                // refreshed.
                if (this.SelectedTime != null)
                {
                    datetimeSpinner.SelectedDateTime = this.SelectedTime;
                }

                datetimeSpinner.MinDateTime = this.MinTime;
                datetimeSpinner.MaxDateTime = this.MaxTime;
            }
        }

        private bool IsBlackOutTime(DateTimeOffset? selectedDateTime, bool throwError)
        {
            string message = "SelectedTime value is not valid";

            // An entry matches only on equality of the whole DateTimeOffset, which compares
            // instants, so the same time of day on a different date does not match.
            if (selectedDateTime != null && this.BlackoutTimes != null && this.BlackoutTimes.Any())
            {
                if (this.BlackoutTimes.Contains(selectedDateTime.Value))
                {
                    // Property callbacks pass true and throw ArgumentOutOfRangeException; text
                    // commits pass false and just skip the value.
                    if (throwError)
                    {
                        throw new ArgumentOutOfRangeException(message);
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void ValidateCurrentTime()
        {
            // A null value is valid when AllowNull is set, so nothing is done.
            if (this.SelectedTime == null && this.AllowNull)
            {
                return;
            }

            var tempValue = this.SelectedTime;
            var calendar = DateTimeHandler.GetCalendar(CalendarIdentifiers.Gregorian);
            // Without AllowNull a null value is treated as the current time, so that it can be
            // clamped and committed.
            if (this.SelectedTime == null)
            {
                tempValue = DateTimeOffset.Now;
            }

            // The range is checked before the calendar limits, and each SetSelectedTime re-enters
            // OnSelectedTimeChanged, which runs this check again on the clamped value.
            if (tempValue < this.MinTime)
            {
                this.SetSelectedTime(this.SelectedTime, this.MinTime);
            }
            else if (tempValue > this.MaxTime)
            {
                this.SetSelectedTime(this.SelectedTime, this.MaxTime);
            }
            else if (tempValue != null && calendar != null)
            {
                if (tempValue.Value.DateTime < calendar.MinSupportedDateTime)
                {
                    this.SetSelectedTime(this.SelectedTime, calendar.MinSupportedDateTime);
                }
                else if (tempValue.Value.DateTime > calendar.MaxSupportedDateTime)
                {
                    this.SetSelectedTime(this.SelectedTime, calendar.MaxSupportedDateTime);
                }
            }

            // A null value that needed no clamping is replaced by the current time. If clamping
            // did run, SelectedTime is no longer null unless a changing handler cancelled it.
            if (this.SelectedTime == null)
            {
                this.SetSelectedTime(this.SelectedTime, tempValue);
            }
        }

        private void MaskTextBoxOnPreviewKeyDown(object sender, KeyRoutedEventArgs e)
        {
            // In Normal mode, Enter and Tab commit the typed text; other keys edit the text
            // normally.
            if (this.EditMode == DateTimeEditMode.Normal && (e.Key == VirtualKey.Enter || e.Key == VirtualKey.Tab))
            {
                this.UpdateDateTimeOnLostFocus();
            }
            else if (this.EditMode == DateTimeEditMode.Mask && !this.MaskTextBox.IsReadOnly)
            {
                // With the whole text selected and AllowNull set, Back or Delete clears the value
                // and is handled, so the TextBox does not delete the characters itself.
                if (!string.IsNullOrEmpty(this.MaskTextBox.SelectedText) && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length && this.AllowNull && (e.Key == VirtualKey.Back || e.Key == VirtualKey.Delete))
                {
                    this.SetValue(SelectedTimeProperty, null);
                    e.Handled = true;
                    return;
                }

                // The helper maps the virtual key to a character and a validity flag; Convert
                // turns the enum into its numeric code.
                var key = this.DateTimeHandlerValue.GetKeyCode(Convert.ToInt16(e.Key, CultureInfo.CurrentUICulture.DateTimeFormat));
                var keyCode = (char)key[0];
                var isValidKeyCode = (bool)key[1];

                // The pattern tests whether the single character is an ASCII digit. This branch
                // runs when the whole text is selected.
                if (Regex.IsMatch(keyCode.ToString(), "[0-9]{1,}") && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length)
                {
                    // Typing a digit into an empty box first restores the remembered or current
                    // value, so there are fields to type into, and selects the first field.
                    if ((this.SelectedTime == null || !this.AllowNull) && string.IsNullOrEmpty(this.MaskTextBox.Text))
                    {
                        this.UpdatePreviousValue();
                        this.DateTimeHandlerValue.SelectionStart = 0;
                        this.DateTimeHandlerValue.HandleSelection();
                    }

                    this.DateTimeHandlerValue.ValidateDateTimeField(e.Key);
                    this.DateTimeHandlerValue.HandleLeftRightKey(true);
                }

                // When a value is shown, MatchWithMask decides whether a digit is consumed; other
                // keys go to HandlePreviewKeyDown.
                if (!string.IsNullOrEmpty(keyCode.ToString()) && Regex.IsMatch(keyCode.ToString(), "[0-9]{1,}"))
                {
                    if (this.SelectedTime != null && !string.IsNullOrEmpty(this.MaskTextBox.Text))
                    {
                        e.Handled = this.DateTimeHandlerValue.MatchWithMask(keyCode.ToString());
                    }
                }
                else
                {
                    e.Handled = this.DateTimeHandlerValue.HandlePreviewKeyDown(e, keyCode.ToString());

                    // A valid non-digit key over a full selection also validates and moves to the
                    // next field. This does not happen when Ctrl or Shift is down, or for
                    // Alt+Down.
                    if (!string.IsNullOrEmpty(this.MaskTextBox.SelectedText) && this.MaskTextBox.SelectedText.Length == this.MaskTextBox.Text.Length && isValidKeyCode && !DateTimeHandler.GetVirtualKeyStates(VirtualKey.Control).HasFlag(CoreVirtualKeyStates.Down)
                      && !DateTimeHandler.GetVirtualKeyStates(VirtualKey.Shift).HasFlag(CoreVirtualKeyStates.Down) && (!e.KeyStatus.IsMenuKeyDown || !(e.Key == VirtualKey.Down)))
                    {
                        this.DateTimeHandlerValue.ValidateDateTimeField(e.Key);
                        this.DateTimeHandlerValue.HandleLeftRightKey(true);
                    }
                }

                // While the value is null under AllowNull, the box is kept empty and every key
                // except Tab is swallowed, so focus can still leave.
                if (this.SelectedTime == null && this.AllowNull && e.Key != VirtualKey.Tab)
                {
                    this.MaskTextBox.Text = string.Empty;
                    this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
                    e.Handled = true;
                }

                // Ctrl+Tab is handled by the helper's selection logic rather than moving focus.
                if (DateTimeHandler.GetVirtualKeyStates(VirtualKey.Control).HasFlag(CoreVirtualKeyStates.Down) && e.Key == VirtualKey.Tab)
                {
                    this.DateTimeHandlerValue.HandleSelection();
                    e.Handled = true;
                }
            }
        }

        private void UpdatePreviousValue()
        {
            // The remembered value wins. Otherwise the current time is clamped into range; for
            // example, at 08:00 with MinTime at 09:00 the same day, 09:00 is committed.
            if (this.previousValue != null)
            {
                this.SetSelectedTime(this.SelectedTime, this.previousValue);
            }
            else
            {
                DateTimeOffset? newValue = DateTimeOffset.Now;
                if (newValue < this.MinTime)
                {
                    this.SetSelectedTime(this.SelectedTime, this.MinTime);
                }
                else if (newValue > this.MaxTime)
                {
                    this.SetSelectedTime(this.SelectedTime, this.MaxTime);
                }
                else
                {
                    this.SetSelectedTime(this.SelectedTime, newValue);
                }
            }

            // The display text is rebuilt only when AllowNull is off, since with AllowNull the
            // committed value may be null.
            if (!this.AllowNull)
            {
                this.DateTimeHandlerValue.UpdateDisplayText();
            }
        }

        private void RaiseTimeChangedEvent(DateTimeOffset? newValue)
        {
            // The peer is looked up only when some automation client listens for property changes.
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                AutomationPeer peer = FrameworkElementAutomationPeer.FromElement(this);
                if (peer != null)
                {
                    // Only the time-picker peer created by OnCreateAutomationPeer can raise the
                    // event; any other peer is skipped.
                    TimePickerAutomationPeer peerCalendar = peer as TimePickerAutomationPeer;
                    if (peerCalendar != null)
                    {
                        peerCalendar.RaiseTimeChangedEvent(newValue);
                    }
                }
            }
        }

        private void OnMaskTextBoxPointerPressed(object sender, PointerRoutedEventArgs e)
        {
            if (this.EditMode == DateTimeEditMode.Mask)
            {
                if (this.MaskTextBox != null && !string.IsNullOrEmpty(this.MaskTextBox.Text))
                {
                    // Validating the fields can move the caret, so the caret position where the
                    // user clicked is put back.
                    var selectionStart = this.MaskTextBox.SelectionStart;
                    this.DateTimeHandlerValue.ValidateDateTimeField(0);
                    this.MaskTextBox.SelectionStart = selectionStart;
                }
            }
            else if (this.MaskTextBox.IsReadOnly)
            {
                var flyout = this.GetFlyout();
                if (flyout != null && flyout.IsOpen)
                {
                    this.CloseDropDown();
                }
            }
        }

        private void OnDateTimeSpinnerSelectedDateTimeChanged(object sender, SelectedDateTimeChangedEventArgs e)
        {
            var dateTimeSpinner = this.GetDateTimeSpinner();
            // Without submit buttons, each spinner change is committed immediately; with them,
            // committing waits for the accept button or Enter.
            if (dateTimeSpinner != null && !this.ShowSubmitButtons)
            {
                this.SetSelectedTime(this.SelectedTime, dateTimeSpinner.SelectedDateTime);
            }
        }

        private void OnFlyoutPresenterKeyUp(object sender, KeyRoutedEventArgs e)
        {
            var dateTimeSpinner = this.GetDateTimeSpinner();
            // Enter commits the spinner value only when submit buttons are shown and the current
            // item is not blocked.
            if (dateTimeSpinner != null && e.Key == VirtualKey.Enter && this.ShowSubmitButtons && !dateTimeSpinner.IsSelectedItemBlocked())
            {
                this.SetSelectedTime(this.SelectedTime, dateTimeSpinner.SelectedDateTime);
            }
        }

        private void MaskTextBoxOnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The context menu is suppressed for the read-only box and allowed otherwise.
            if (this.MaskTextBox.IsReadOnly)
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        private void MaskTextBoxOnPointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // Releasing the pointer on a read-only box opens the drop-down if it is closed, so in
            // None mode the drop-down is the only way to pick a time.
            if (this.MaskTextBox.IsReadOnly)
            {
                var flyout = this.GetFlyout();
                if (flyout != null && !flyout.IsOpen)
                {
                    this.OpenDropDown();
                }
            }
        }
        #endregion
    }
}
