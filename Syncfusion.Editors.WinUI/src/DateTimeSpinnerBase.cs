/*
 * Provides a spinner control that lets the user pick a date and time through a row of columns, one
 * for each field parsed from DisplayDateTimeFormat, such as day, day name, month, year, hour,
 * minute, second or AM/PM. GenerateSpinnerColumn builds the columns and their string item lists
 * from the current calendar and culture. ItemPrepared then checks each realized item against the
 * min/max range, the calendar's supported range and the blackout dates, and reformats its text
 * with a per-field DateTimeFormatter. Scrolling a column builds a pending value in
 * modifiedDateTimeOnSelection, which becomes SelectedDateTime only when it is in range, not
 * blacked out and no selected item is blocked. Assigning SelectedDateTime clamps the value, moves
 * every column's selected index to match, revalidates the visible items and raises the change
 * notifications. The calendar, culture and formatter fields are shared state that is rebuilt
 * whenever the calendar identifier, language or format changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Syncfusion.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Core;
using Windows.Globalization;
using Windows.Globalization.DateTimeFormatting;
using Calendar = System.Globalization.Calendar;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the day/date time spinner. It contains three spinner columns day, month and year to select its corresponding values.
    /// </summary>
    public class DateTimeSpinnerBase : SpinnerView
    {
        #region dependency properties

        /// <summary>
        /// Identifies the <seealso cref="MinDateTime"/> for <see cref="DateTimeSpinnerBase"/>.
        /// </summary>
        public static readonly DependencyProperty MinDateTimeProperty =
            DependencyProperty.Register(
                "MinDateTime",
                typeof(DateTimeOffset),
                typeof(DateTimeSpinnerBase),
                new PropertyMetadata(new DateTimeOffset(1921, 1, 1, DateTimeOffset.Now.Hour, DateTimeOffset.Now.Minute, DateTimeOffset.Now.Second, DateTimeOffset.Now.Offset), OnMinMaxDateChanged));

        /// <summary>
        /// Identifies the <seealso cref="MaxDateTime"/> for <see cref="DateTimeSpinnerBase"/>.
        /// </summary>
        public static readonly DependencyProperty MaxDateTimeProperty =
            DependencyProperty.Register(
                "MaxDateTime",
                typeof(DateTimeOffset),
                typeof(DateTimeSpinnerBase),
                new PropertyMetadata(new DateTimeOffset(2121, 12, 31, DateTimeOffset.Now.Hour, DateTimeOffset.Now.Minute, DateTimeOffset.Now.Second, DateTimeOffset.Now.Offset), OnMinMaxDateChanged));

        /// <summary>
        /// Identifies the <seealso cref="SelectedDateTime"/> for <see cref="DateTimeSpinnerBase"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTimeProperty =
            DependencyProperty.Register(
                "SelectedDateTime",
                typeof(object),
                typeof(DateTimeSpinnerBase),
                new PropertyMetadata(DateTimeOffset.Now, OnSelectedDateTimeChanged));
        /// <summary>
        /// Identifies the <seealso cref="DisplayDateTimeFormat"/> for <see cref="DateTimeSpinnerBase"/>.
        /// </summary>
        public static readonly DependencyProperty DisplayDateTimeFormatProperty =
            DependencyProperty.Register(
                "DisplayDateTimeFormat",
                typeof(string),
                typeof(DateTimeSpinnerBase),
                new PropertyMetadata("{}{month.abbreviated}{day.integer}{year.full}", OnFormatStringChanged));

        /// <summary>
        /// Identifies the <seealso cref="BlackoutDates"/> for <see cref="DateTimeSpinnerBase"/>.
        /// </summary>
        public static readonly DependencyProperty BlackoutDatesProperty =
            DependencyProperty.Register(
                "BlackoutDates",
                typeof(DateTimeOffsetCollection),
                typeof(DateTimeSpinnerBase),
                new PropertyMetadata(null, OnBlackoutDatesChanged));

        /// <summary>
        /// Identifies the <see cref="ItemTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register(
            nameof(ItemTemplate),
            typeof(DataTemplate),
            typeof(DateTimeSpinnerBase),
            new PropertyMetadata(null, OnItemTemplateSelectorChanged));

        /// <summary>
        /// Identifies the <see cref="ItemContainerStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register(
            nameof(ItemContainerStyle),
            typeof(Style),
            typeof(DateTimeSpinnerBase),
            new PropertyMetadata(null, OnItemContainerStyleChanged));

        /// <summary>
        /// Identifies the <see cref="ItemTemplateSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateSelectorProperty =
            DependencyProperty.Register(
            nameof(ItemTemplateSelector),
            typeof(DataTemplateSelector),
            typeof(DateTimeSpinnerBase),
            new PropertyMetadata(null, OnItemTemplateSelectorChanged));

        /// <summary>
        /// Identifies the <see cref="CalendarIdentifierProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarIdentifierProperty =
            DependencyProperty.Register(
            nameof(CalendarIdentifier),
             typeof(string),
             typeof(DateTimeSpinnerBase),
             new PropertyMetadata("GregorianCalendar", OnCalendarIdentifierChanged));

        /// <summary>
        /// Identifies the <see cref="MinMaxDateValidationModeProperty"/> dependency property.
        /// </summary>
        internal static readonly DependencyProperty MinMaxDateValidationModeProperty =
            DependencyProperty.Register(
            nameof(MinMaxDateValidationMode),
             typeof(MinMaxDateValidationMode),
             typeof(DateTimeSpinnerBase),
             new PropertyMetadata(MinMaxDateValidationMode.DateTime));

        /// <summary>
        /// Identifies the <see cref="ClockIdentifierProperty"/> dependency property.
        /// </summary>
        internal static readonly DependencyProperty ClockIdentifierProperty =
            DependencyProperty.Register(
            nameof(ClockIdentifier),
            typeof(string),
            typeof(DateTimeSpinnerBase),
            new PropertyMetadata("12HourClock", OnCalendarIdentifierChanged));
        #endregion

        #region private fields

        /// <summary>
        /// Pending value built from the columns' current selection but not yet committed to
        /// SelectedDateTime. GetDateTime and GetSpinnerItemDateTimeOffset seed it from
        /// SelectedDateTime when it is null, the selected-date callback resets it to the committed
        /// value, and Unloaded clears it. UpdateSpinnerItemVisibility does nothing while it is
        /// null.
        /// </summary>
        private DateTimeOffset? modifiedDateTimeOnSelection;
        /// <summary>
        /// OK button of the hosting panel, found by name in OnApplyTemplate and null when the
        /// spinner is not hosted in a grid named ContentPanel. Its IsEnabled follows whether the
        /// pending value could be committed, and it is re-enabled on unload.
        /// </summary>
        private Button okButton;
        /// <summary>
        /// System.Globalization calendar resolved from CalendarIdentifier. It supplies month
        /// lengths, year bounds and the conversions between the chosen calendar's fields and a
        /// Gregorian DateTime. It is refreshed in the constructor, on Loaded, in
        /// GenerateSpinnerColumn and when the calendar identifier changes.
        /// </summary>
        private Calendar calendar;
        /// <summary>
        /// Culture resolved from Language and CalendarIdentifier, used for day names, month names
        /// and the AM/PM designators in item lists and when matching the selected value.
        /// </summary>
        private CultureInfo cultureInfo;
        /// <summary>
        /// One formatter per numeric field kind, rebuilt by UpdateFormatter after the columns are
        /// generated. A field with no column keeps a null formatter, and
        /// ConvertDisplayTextBasedOnCulture reads the formatter for the column being prepared.
        /// </summary>
        private DateTimeFormatter dayFormater;
        private DateTimeFormatter monthFormater;
        private DateTimeFormatter yearFormater;
        private DateTimeFormatter hourFormater;
        private DateTimeFormatter minuteFormater;
        private DateTimeFormatter secondFormater;
        /// <summary>
        /// Template part named ColumnsGridBorder whose FlowDirection is set from the calendar, the
        /// language or the control's own FlowDirection. It stays null when the template lacks the
        /// part.
        /// </summary>
        private Border columnsGridBorder;
        /// <summary>
        /// Tokens returned by RegisterPropertyChangedCallback in the Loaded handler, passed back to
        /// UnregisterPropertyChangedCallback on Unloaded and in Dispose.
        /// </summary>
        private long languageProperty;
        private long flowDirectionProperty;
        /// <summary>
        /// Fields whose ItemsSource a DateTimeFieldPrepared handler replaced with its own list. For
        /// these fields the value of an item is parsed from its text by
        /// GetSpinnerItemDateTimeOffset instead of being derived from its index by GetDateTime.
        /// Only the keys are read and the stored value is always true.
        /// </summary>
        private Dictionary<DateTimeField, bool> itemsSourceModifiedColumnList = new Dictionary<DateTimeField, bool>();
        #endregion
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeSpinnerBase" /> class.
        /// </summary>
        public DateTimeSpinnerBase()
        {
            DefaultStyleKey = typeof(DateTimeSpinnerBase);
            // The calendar and culture are resolved here, from the registered defaults, so that
            // item lists and validation have them even before the template is applied or the
            // control is loaded.
            calendar = DateTimeHandler.GetCalendar(CalendarIdentifier);
            cultureInfo = DateTimeHandler.GetCultureInfo(Language, CalendarIdentifier);
            // Language and FlowDirection changes are watched: a language change rebuilds all
            // columns, and a flow direction change is mirrored onto the columns border.
            this.RegisterPropertyChangedCallback(LanguageProperty, OnLanguageChanged);
            this.RegisterPropertyChangedCallback(FlowDirectionProperty, OnFlowDirectionChanged);
            // Loaded re-registers the callbacks and resyncs the selection, and Unloaded
            // unregisters them and clears the pending value.
            Loaded += OnDateTimeSpinnerBaseLoaded;
            this.Unloaded += OnDateTimeSpinnerBaseUnLoaded;
        }
        #endregion
        #region public properties

        /// <summary>
        /// Occurs when selected date time is changed.
        /// </summary>
        public event EventHandler<SelectedDateTimeChangedEventArgs> SelectedDateTimeChanged;
        /// <summary>
        /// Occurs when spinner column is prepared.
        /// </summary>
        public event EventHandler<DateTimeFieldPreparedEventArgs> DateTimeFieldPrepared;
        /// <summary>
        /// Occurs when spinner item is prepared.
        /// </summary>
        public event EventHandler<DateTimeFieldItemPreparedEventArgs> DateTimeFieldItemPrepared;

        /// <summary>
        /// Gets or sets the selected date time value.
        /// </summary>
        public DateTimeOffset? SelectedDateTime
        {
            // The property is registered as object so that null can be stored, and it is read back
            // as a nullable DateTimeOffset. The registered default is the current time when the
            // type is first used.
            get { return (DateTimeOffset?)GetValue(SelectedDateTimeProperty); }
            set { SetValue(SelectedDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum time.
        /// </summary>
        public DateTimeOffset MinDateTime
        {
            get { return (DateTimeOffset)GetValue(MinDateTimeProperty); }
            set { SetValue(MinDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum time.
        /// </summary>
        public DateTimeOffset MaxDateTime
        {
            get { return (DateTimeOffset)GetValue(MaxDateTimeProperty); }
            set { SetValue(MaxDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format of date and time that to be displayed.
        /// </summary>
        public string DisplayDateTimeFormat
        {
            get { return (string)GetValue(DisplayDateTimeFormatProperty); }
            set { SetValue(DisplayDateTimeFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template applied for the item container. This is a dependency property.
        /// This property allows user to customize the time spinner column view item layout.
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style applied for the item container. This is a dependency property.
        /// </summary>
        public Style ItemContainerStyle
        {
            get { return (Style)GetValue(ItemContainerStyleProperty); }
            set { SetValue(ItemContainerStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selector template. This is a dependency property.
        /// This property allows user to select the template based on the item and parent column view and customize the appearance.
        /// </summary>
        public DataTemplateSelector ItemTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
            set { SetValue(ItemTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// Gets the blackout dates that cannot be shown.
        /// </summary>
        public DateTimeOffsetCollection BlackoutDates
        {
            get { return (DateTimeOffsetCollection)GetValue(BlackoutDatesProperty); }
            set { SetValue(BlackoutDatesProperty, value); }
        }

        /// <summary>
        /// Gets or sets the calendar identifier that to used to identify the calendar. This is a dependency property.
        /// </summary>
        public string CalendarIdentifier
        {
            get { return (string)GetValue(CalendarIdentifierProperty); }
            set { SetValue(CalendarIdentifierProperty, value); }
        }

        /// <summary>
        /// Gets the validation mode of min and max date to determine whether the range should be considered only date based or both date and time. This is a dependency property.
        /// </summary>
        internal MinMaxDateValidationMode MinMaxDateValidationMode
        {
            get { return (MinMaxDateValidationMode)GetValue(MinMaxDateValidationModeProperty); }
            set { SetValue(MinMaxDateValidationModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the clock identifier value. This is a dependency property.
        /// </summary>
        internal string ClockIdentifier
        {
            get { return (string)GetValue(ClockIdentifierProperty); }
            set { SetValue(ClockIdentifierProperty, value); }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Invalidates the available date time fields.
        /// </summary>
        /// <param name="field">The value that should be used to invalid.</param>
        public void InvalidateFields(DateTimeField field)
        {
            // With no columns there are no realized items to revalidate.
            if (Columns == null || !Columns.Any())
            {
                return;
            }

            // Re-runs ItemPrepared on every realized item of each column whose Field equals the
            // argument, so enabled state, display text, style and template are recomputed from the
            // current range, blackout dates and handlers. The loop index i is passed so that
            // ItemPrepared looks up the same column.
            for (int i = 0; i < Columns.Count; i++)
            {
                DateTimeSpinnerColumn dateTimeSpinnerColumn = Columns[i] as DateTimeSpinnerColumn;
                if (dateTimeSpinnerColumn != null && dateTimeSpinnerColumn.Field == field && dateTimeSpinnerColumn.ColumnView != null && dateTimeSpinnerColumn.ColumnView.SpinnerPanel != null)
                {
                    // Only containers currently in the panel are touched; items realized later are
                    // prepared through UpdateDataContext.
                    foreach (SpinnerItem spinnerItem in dateTimeSpinnerColumn.ColumnView.SpinnerPanel.Children)
                    {
                        DateTimeFieldItemInfo dateTimeFieldItemInfoInfo = spinnerItem.DataContext as DateTimeFieldItemInfo;
                        if (dateTimeFieldItemInfoInfo != null)
                        {
                            ItemPrepared(i, dateTimeFieldItemInfoInfo, spinnerItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the preparing spinner item.
        /// </summary>
        /// <param name="index">The index of preparing spinner item.</param>
        /// <param name="spinnerItemInfo">The spinner item info.</param>
        /// <param name="element">The spinner item element.</param>
        public override void ItemPrepared(int index, ISpinnerItemInfo spinnerItemInfo, SpinnerItem element)
        {
            DateTimeFieldItemInfo dateTimeFieldItemInfo = spinnerItemInfo as DateTimeFieldItemInfo;
            // Returns when the item carries no DateTimeFieldItemInfo, when there is no element, or
            // when the index is not below the number of columns.
            if (dateTimeFieldItemInfo == null || element == null || !Columns.Any() || Columns.Count <= index)
            {
                return;
            }
            DateTimeSpinnerColumn dateTimeSpinnerColumn = Columns[index] as DateTimeSpinnerColumn;
            if (dateTimeSpinnerColumn == null)
            {
                return;
            }
            // Containers are reused as the spinner scrolls, so the enabled flags and the
            // blackout-navigation flag are reset before validation; otherwise a container once
            // disabled for a blacked-out day would stay disabled after it moves onto a valid one.
            dateTimeFieldItemInfo.IsEnabled = true;
            element.AllowNavigationOnBlackout = false;
            element.IsEnabled = true;
            // LogicalIndex is the item's position in the column's ItemsSource, and it determines
            // the value this item would give if it were selected.
            int position = element.LogicalIndex;
            bool displayTextIsValid = true;

            // ValidateSpinnerItem returns three slots: [0] whether the value lies within the
            // min/max and calendar-supported range, [1] whether the value is not blacked out, and
            // [2] the DateTimeOffset the item stands for, which may be null.
            object[] validatedResult = ValidateSpinnerItem(dateTimeSpinnerColumn, dateTimeFieldItemInfo.DisplayText, position);
            if (validatedResult != null && validatedResult[0] != null)
            {
                displayTextIsValid = (bool)validatedResult[0];
                dateTimeFieldItemInfo.IsEnabled = (bool)validatedResult[1];
                dateTimeFieldItemInfo.DateTime = validatedResult[2] as DateTimeOffset?;
            }
            // Day, Minute and Month items that are out of range or blacked out get
            // AllowNavigationOnBlackout set; items of other fields never get it from this check.
            if ((dateTimeFieldItemInfo.Field == DateTimeField.Day || dateTimeFieldItemInfo.Field == DateTimeField.Minute || dateTimeFieldItemInfo.Field == DateTimeField.Month) && (!displayTextIsValid || !dateTimeFieldItemInfo.IsEnabled))
            {
                element.AllowNavigationOnBlackout = true;
            }
            // The display text is reformatted only after validation, because the formatter needs
            // the DateTime computed for this item; when that value is null the generated text is
            // kept.
            ConvertDisplayTextBasedOnCulture(ref dateTimeFieldItemInfo, dateTimeSpinnerColumn, dateTimeFieldItemInfo.DateTime, element);
            // Style and template are resolved on each preparation so that recycled containers pick
            // up the right look for their new item.
            UpdateStyle(dateTimeSpinnerColumn, element);
            UpdateTemplate(dateTimeSpinnerColumn, element);
            // A DateTimeFieldItemPrepared handler may change ItemInfo.IsEnabled, so the navigation
            // flag is evaluated again afterwards; it can only be switched on here, never off.
            if (this.DateTimeFieldItemPrepared != null)
            {
                var eventArgs = new DateTimeFieldItemPreparedEventArgs() { Element = element, ItemInfo = dateTimeFieldItemInfo };
                this.DateTimeFieldItemPrepared(this, eventArgs);
                if ((dateTimeFieldItemInfo.Field == DateTimeField.Day || dateTimeFieldItemInfo.Field == DateTimeField.Minute || dateTimeFieldItemInfo.Field == DateTimeField.Month) && !dateTimeFieldItemInfo.IsEnabled)
                {
                    element.AllowNavigationOnBlackout = true;
                }
            }
            // When the item stands for the current SelectedDateTime (the same instant or the same
            // date), its container is not yet loaded and the item is blacked out or disabled, the
            // current selection is invalid, so the OK button is disabled to stop it from being
            // confirmed.
            if (this.SelectedDateTime.HasValue && dateTimeFieldItemInfo.DateTime.HasValue && !element.IsLoaded && (IsBlackOutDate(dateTimeFieldItemInfo.DateTime) || !dateTimeFieldItemInfo.IsEnabled) && (this.SelectedDateTime == dateTimeFieldItemInfo.DateTime || this.SelectedDateTime.Value.Date == dateTimeFieldItemInfo.DateTime.Value.Date))
            {
                element.AllowNavigationOnBlackout = true;
                if (okButton != null)
                {
                    okButton.IsEnabled = false;
                }
            }
            // Column-level preparation runs last, after the control has decided the enabled state,
            // text, style and template.
            dateTimeSpinnerColumn.ItemPrepared(dateTimeFieldItemInfo, element);

            // The first column gets the LeftSelectionBorder state and the last column the
            // RightSelectionBorder state; with a single column only the left state is applied
            // because the i == 0 branch is taken first. This runs on every item preparation.
            for (int i = 0; i < this.Columns.Count;i++)
            {
                if (i == 0)
                {
                    VisualStateManager.GoToState(this.Columns[i].ColumnView, "LeftSelectionBorder",false);
                }
                else if (i == this.Columns.Count - 1)
                {
                    VisualStateManager.GoToState(this.Columns[i].ColumnView, "RightSelectionBorder", false);
                }
            }
        }

        /// <summary>
        /// Invokes when selected item is changed.
        /// </summary>
        /// <param name="eventArgs">The event arguments which contains the selected index information.</param>
        public override void OnSelectionChanged(SpinnerItemSelectionChangedEventArgs eventArgs)
        {
            // Selection changes that arrive before the control is loaded, or for a column without
            // realized items, are ignored.
            if (!this.IsLoaded || eventArgs == null || eventArgs.SpinnerColumn == null || eventArgs.SpinnerColumn.ColumnView == null || eventArgs.SpinnerColumn.ColumnView.SpinnerPanel == null || !eventArgs.SpinnerColumn.ColumnView.SpinnerPanel.Children.Any())
            {
                return;
            }
            DateTimeSpinnerColumn dateTimeSpinnerColumn = eventArgs.SpinnerColumn as DateTimeSpinnerColumn;
            // Only columns that carry both a Field and a Format contribute to the date value.
            if (dateTimeSpinnerColumn == null || dateTimeSpinnerColumn.Field == null || string.IsNullOrEmpty(dateTimeSpinnerColumn.Format))
            {
                return;
            }
            // For a column whose items source a handler replaced, the pending value is parsed from
            // the text of the item at NewIndex.
            if (this.itemsSourceModifiedColumnList.Count > 0 && this.itemsSourceModifiedColumnList.ContainsKey(dateTimeSpinnerColumn.Field.Value))
            {
                this.modifiedDateTimeOnSelection = GetSpinnerItemDateTimeOffset(dateTimeSpinnerColumn, null, eventArgs.NewIndex);
            }
            else
            {
                // Otherwise the value ItemPrepared already computed is taken from the visible
                // realized item at NewIndex. If no such item is found, modifiedDateTimeOnSelection
                // keeps its previous value.
                foreach (DateTimeSpinnerColumn column in this.Columns)
                {
                    if (dateTimeSpinnerColumn == column && column.ColumnView != null && column.ColumnView.SpinnerPanel != null)
                    {
                        foreach (SpinnerItem spinnerItem in column.ColumnView.SpinnerPanel.Children)
                        {
                            if (spinnerItem.LogicalIndex == eventArgs.NewIndex && spinnerItem.Visibility == Visibility.Visible)
                            {
                                DateTimeFieldItemInfo dateTimeFieldItemInfo = spinnerItem.DataContext as DateTimeFieldItemInfo;
                                if (dateTimeFieldItemInfo != null)
                                {
                                    this.modifiedDateTimeOnSelection = dateTimeFieldItemInfo.DateTime;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // While the panel is still animating, the commit is left to OnAnimationCompleted,
            // which runs the same checks once the column settles.
            if (!this.modifiedDateTimeOnSelection.HasValue || dateTimeSpinnerColumn.ColumnView.SpinnerPanel.CanAnimateItem)
            {
                return;
            }

            // The pending value is committed only when it is not blacked out, lies within range,
            // no selected item is blocked and it differs from the current value. The assignment
            // re-enters OnSelectedDateTimeChanged, which re-syncs every column.
            if (!this.IsBlackOutDate(this.modifiedDateTimeOnSelection) && IsMinMaxRange(this.modifiedDateTimeOnSelection) && !IsSelectedItemBlocked() && this.SelectedDateTime != modifiedDateTimeOnSelection)
            {
                this.SelectedDateTime = this.modifiedDateTimeOnSelection;
                UpdateSpinnerItemVisibility(false);
            }
            else
            {
                // A value that cannot be committed is handled in three steps: all items are
                // revalidated, the columns' selected indexes are moved to match the pending value
                // without writing SelectedDateTime (updateDate false), and then the enabled states
                // and the OK button are refreshed.
                UpdateSpinnerItemVisibility(true);
                UpdateSelectedIndex(false, this.modifiedDateTimeOnSelection);
                UpdateSpinnerItemVisibility(false);
            }
            base.OnSelectionChanged(eventArgs);
        }

        #endregion
        internal override void OnAnimationCompleted(SpinnerItemsPanel spinnerPanel)
        {
            // All realized items are revalidated first, so that the IsEnabled flags read by
            // IsSelectedItemBlocked describe the settled position of the columns.
            UpdateSpinnerItemVisibility(true);
            if (this.modifiedDateTimeOnSelection.HasValue && !this.IsBlackOutDate(this.modifiedDateTimeOnSelection) && this.SelectedDateTime != this.modifiedDateTimeOnSelection && !IsSelectedItemBlocked() && IsMinMaxRange(this.modifiedDateTimeOnSelection))
            {
                this.SelectedDateTime = modifiedDateTimeOnSelection;
                UpdateSpinnerItemVisibility(false);
            }
            else
            {
                // The rejected value still drives the selected indexes, but with updateDate false
                // SelectedDateTime keeps its last committed value.
                UpdateSelectedIndex(false, this.modifiedDateTimeOnSelection);
                UpdateSpinnerItemVisibility(false);
            }
            base.OnAnimationCompleted(spinnerPanel);
        }

        #region protected method

        /// <summary>
        /// Invokes whenever the item data context is changed.
        /// </summary>
        /// <param name="spinnerItem">The item container value.</param>
        /// <param name="columnView">The column view value.</param>
        internal override void UpdateDataContext(SpinnerItem spinnerItem, SpinnerColumnView columnView)
        {
            // Called when a container is bound to an item of a column; without a container or a
            // column view there is nothing to bind.
            if (spinnerItem == null || columnView == null)
            {
                return;
            }
            // Template and style are cleared so that UpdateStyle and UpdateTemplate in
            // ItemPrepared assign them from scratch for the new item.
            spinnerItem.ContentTemplate = null;
            spinnerItem.Style = null;
            spinnerItem.IsEnabled = true;
            DateTimeField dateTimeFieldValue = DateTimeField.Others;
            DateTimeSpinnerColumn dateSpinnerColumn = columnView.Column as DateTimeSpinnerColumn;
            object displayItemSource = string.Empty;
            // A negative LogicalIndex means the container has no backing item, and its display
            // text stays empty.
            if (spinnerItem.LogicalIndex >= 0)
            {
                displayItemSource = columnView.Column.ItemsSource.ElementAt(spinnerItem.LogicalIndex);
            }

            if (dateSpinnerColumn != null && dateSpinnerColumn.Field != null)
            {
                dateTimeFieldValue = dateSpinnerColumn.Field.Value;
            }

            // DateTime starts as null and is filled in by ItemPrepared, which computes the value
            // from the column and the item's position.
            var spinnerItemInfo = new DateTimeFieldItemInfo { DateTime = null, Field = dateTimeFieldValue, DisplayText = displayItemSource.ToString(), IsEnabled = spinnerItem.IsEnabled };
            spinnerItem.DataContext = spinnerItemInfo;
            // The column's position in Columns is the index ItemPrepared uses to find the same
            // column again.
            ItemPrepared(Columns.IndexOf(columnView.Column), spinnerItemInfo, spinnerItem);
        }

        /// <summary>
        /// Tells whether the current selection is blocked, looking only at selected items of
        /// non-DayName columns. The first pass returns true as soon as a selected item's info is
        /// disabled, meaning it is blacked out. The second pass returns false at the first selected
        /// container that is enabled, so the result is true only when at least one selected
        /// container exists and every one met is disabled. With no selected items the result is
        /// false.
        /// </summary>
        internal bool IsSelectedItemBlocked()
        {
            bool canReset = false;
            foreach (DateTimeSpinnerColumn column in this.Columns)
            {
                if (column.Field != null && column.Field != DateTimeField.DayName && column.ColumnView != null && column.ColumnView.SpinnerPanel != null)
                {
                    foreach (SpinnerItem spinnerItem in column.ColumnView.SpinnerPanel.Children)
                    {
                        DateTimeFieldItemInfo dateTimeFieldItemInfo = spinnerItem.DataContext as DateTimeFieldItemInfo;
                        if (dateTimeFieldItemInfo != null && spinnerItem.IsSelected && !dateTimeFieldItemInfo.IsEnabled)
                        {
                            return true;
                        }
                    }
                }
            }

            foreach (DateTimeSpinnerColumn column in this.Columns)
            {
                if (column.Field != null && column.Field != DateTimeField.DayName && column.ColumnView != null && column.ColumnView.SpinnerPanel != null)
                {
                    foreach (SpinnerItem spinnerItem in column.ColumnView.SpinnerPanel.Children)
                    {
                        DateTimeFieldItemInfo dateTimeFieldItemInfo = spinnerItem.DataContext as DateTimeFieldItemInfo;
                        if (dateTimeFieldItemInfo != null && spinnerItem.IsSelected)
                        {
                            if (spinnerItem.IsEnabled)
                            {
                                return false;
                            }
                            canReset = true;
                        }
                    }
                }
            }

            return canReset;
        }

        /// <summary>
        /// Builds the Windows DateTimeFormatter for the column's field from the format template
        /// returned by GetValidFormat, the control's Language, the current region code,
        /// CalendarIdentifier and a clock identifier.
        /// </summary>
        internal void SetFormater(DateTimeSpinnerColumn column)
        {
            GeographicRegion geographicRegion = new GeographicRegion();
            String region = geographicRegion.CodeTwoLetter;
            string clockIdentifier = this.ClockIdentifier;
            // An Hour24 field, or a column format of "H" or "HH", forces the 24-hour clock; every
            // other column uses ClockIdentifier, which is 12HourClock by default.
            if (column.Field == DateTimeField.Hour24 || column.Format == "H" || column.Format == "HH")
            {
                clockIdentifier = ClockIdentifiers.TwentyFourHour;
            }
            // DayName, Meridiem and Others columns get no formatter, and
            // ConvertDisplayTextBasedOnCulture skips those fields. MonthName shares monthFormater
            // with Month but is also skipped there.
            if (column.Field == DateTimeField.Day)
            {
                this.dayFormater = new DateTimeFormatter(DateTimeHandler.GetValidFormat(column.Format), new List<string> { this.Language }, region, this.CalendarIdentifier, clockIdentifier);
            }
            else if (column.Field == DateTimeField.Month || column.Field == DateTimeField.MonthName)
            {
                this.monthFormater = new DateTimeFormatter(DateTimeHandler.GetValidFormat(column.Format), new List<string> { this.Language }, region, this.CalendarIdentifier, clockIdentifier);
            }
            else if (column.Field == DateTimeField.Year)
            {
                this.yearFormater = new DateTimeFormatter(DateTimeHandler.GetValidFormat(column.Format), new List<string> { this.Language }, region, this.CalendarIdentifier, clockIdentifier);
            }
            else if (column.Field == DateTimeField.Hour12 || column.Field == DateTimeField.Hour24)
            {
                this.hourFormater = new DateTimeFormatter(DateTimeHandler.GetValidFormat(column.Format), new List<string> { this.Language }, region, this.CalendarIdentifier, clockIdentifier);
            }
            else if (column.Field == DateTimeField.Minute)
            {
                this.minuteFormater = new DateTimeFormatter(DateTimeHandler.GetValidFormat(column.Format), new List<string> { this.Language }, region, this.CalendarIdentifier, clockIdentifier);
            }
            else if (column.Field == DateTimeField.Second)
            {
                this.secondFormater = new DateTimeFormatter(DateTimeHandler.GetValidFormat(column.Format), new List<string> { this.Language }, region, this.CalendarIdentifier, clockIdentifier);
            }
        }
        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:Microsoft.UI.Xaml.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>

        protected override void OnApplyTemplate()
        {
            // When the template lacks this part the field is null, and UpdateFlowDirection and
            // OnFlowDirectionChanged then do nothing.
            columnsGridBorder = GetTemplateChild("ColumnsGridBorder") as Border;
            // The OK button is searched for in an ancestor grid named ContentPanel, outside this
            // control's own template, so it is found only when the spinner is hosted inside such a
            // panel.
            Grid spinnerParent = VisualTree.FindAscendantByName(this, "ContentPanel") as Grid;
            if (spinnerParent != null)
            {
                okButton = VisualTree.FindDescendantByName(spinnerParent, "OkButton") as Button;
            }
            // Columns are generated first, then the calendar handler runs again now that
            // columnsGridBorder is known: it applies the flow direction, clears the columns and
            // regenerates them, unless CalendarIdentifier resolves to no calendar.
            GenerateSpinnerColumn();
            OnCalendarIdentiferChanged();
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Creates <see cref="DateTimeSpinnerBaseAutomationPeer"/> for <see cref="DateTimeSpinnerBase"/>
        /// </summary>
        /// <returns>Returns <see cref="AutomationPeer"/> for <see cref="DateTimeSpinnerBase"/></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new DateTimeSpinnerBaseAutomationPeer(this);
        }

        /// <summary>
        /// Disposes all the resources occupied by this instance.
        /// </summary>
        /// <param name="disposing"> True if called from Dispose()</param>
        protected override void Dispose(bool disposing)
        {
            // Removes the handlers and callbacks registered by this instance and drops the
            // references it holds before the base class disposes.
            Loaded -= OnDateTimeSpinnerBaseLoaded;
            this.Unloaded -= OnDateTimeSpinnerBaseUnLoaded;
            // The tokens stored in the Loaded handler identify the callbacks to remove.
            this.UnregisterPropertyChangedCallback(LanguageProperty, this.languageProperty);
            this.UnregisterPropertyChangedCallback(FlowDirectionProperty, this.flowDirectionProperty);
            if (itemsSourceModifiedColumnList!=null)
            {
                itemsSourceModifiedColumnList.Clear();
                itemsSourceModifiedColumnList = null;
            }
            if (calendar!=null)
            {
                calendar = null;
            }
            if (cultureInfo != null)
            {
                cultureInfo = null;
            }
            if (dayFormater != null)
            {
                dayFormater = null;
            }
            if (monthFormater != null)
            {
                monthFormater = null;
            }
            if (yearFormater != null)
            {
                yearFormater = null;
            }
            if (hourFormater != null)
            {
                hourFormater = null;
            }
            if (minuteFormater != null)
            {
                minuteFormater = null;
            }
            if (secondFormater != null)
            {
                secondFormater = null;
            }
            if (okButton != null)
            {
                okButton = null;
            }
            if (modifiedDateTimeOnSelection.HasValue)
            {
                modifiedDateTimeOnSelection = null;
            }
            // Setting the event fields to null drops every subscriber of the three public events
            // at once.
            if (DateTimeFieldItemPrepared != null)
            {
                DateTimeFieldItemPrepared = null;
            }
            if (DateTimeFieldPrepared != null)
            {
                DateTimeFieldPrepared = null;
            }
            if (SelectedDateTimeChanged != null)
            {
                SelectedDateTimeChanged = null;
            }
            if (columnsGridBorder != null)
            {
                columnsGridBorder = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        private static void OnSelectedDateTimeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dateTimeSpinnerBase = sender as DateTimeSpinnerBase;
            dateTimeSpinnerBase.IsBlackOutDate((DateTimeOffset?)args.NewValue);

            // ValidateDate may clamp the value and assign SelectedDateTime again, which re-enters
            // this callback and runs it fully with the clamped value before this outer call
            // continues.
            dateTimeSpinnerBase.ValidateDate();

            var oldValue = args.OldValue as DateTimeOffset?;
            var newValue = args.NewValue as DateTimeOffset?;
            // The event is raised only when the stored value still equals the value this call was
            // made for. For example, setting a value below MinDateTime makes the inner call raise
            // the event with MinDateTime, while the outer call finds SelectedDateTime different
            // from its newValue and skips it.
            if (dateTimeSpinnerBase.SelectedDateTimeChanged != null && dateTimeSpinnerBase.SelectedDateTime == newValue)
            {
                var eventArgs = new SelectedDateTimeChangedEventArgs()
                {
                    NewDateTime = newValue,
                    OldDateTime = oldValue
                };
                dateTimeSpinnerBase.SelectedDateTimeChanged(dateTimeSpinnerBase, eventArgs);
            }
            // The pending value is reset to the committed one so that later index arithmetic in
            // GetDateTime starts from the accepted value.
            dateTimeSpinnerBase.modifiedDateTimeOnSelection = dateTimeSpinnerBase.SelectedDateTime;
            // With updateDate true, UpdateSelectedIndex may write back a corrected value when a
            // column cannot show the exact part, for example day 31 when the day list holds only
            // 30 items.
            dateTimeSpinnerBase.UpdateSelectedIndex(true, dateTimeSpinnerBase.SelectedDateTime);
            // Realized items are revalidated only after load, because before that no panel holds
            // items.
            if (dateTimeSpinnerBase.Columns != null && dateTimeSpinnerBase.Columns.Any() && dateTimeSpinnerBase.IsLoaded)
            {
                dateTimeSpinnerBase.ValidateSpinnerPanel();
            }
            dateTimeSpinnerBase.RaiseSelectedDateTimeChangedEvent((DateTimeOffset?)args.NewValue);
        }

        /// <summary>
        /// Keeps MinDateTime and MaxDateTime within the calendar's supported range and ordered,
        /// then refreshes everything that depends on them. Each assignment of either bound
        /// re-enters this callback with the new value.
        /// </summary>
        private static void OnMinMaxDateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            DateTimeSpinnerBase dateTimeSpinnerBase = sender as DateTimeSpinnerBase;
            dateTimeSpinnerBase.IsBlackOutDate((DateTimeOffset?)args.NewValue);
            // Bounds beyond what the calendar can represent are pulled in to the calendar's
            // MinSupportedDateTime or MaxSupportedDateTime.
            Calendar calendar = DateTimeHandler.GetCalendar(dateTimeSpinnerBase.CalendarIdentifier);
            if (calendar != null)
            {
                if (calendar.MinSupportedDateTime > dateTimeSpinnerBase.MinDateTime.UtcDateTime)
                {
                    dateTimeSpinnerBase.MinDateTime = calendar.MinSupportedDateTime;
                }
                if (calendar.MaxSupportedDateTime < dateTimeSpinnerBase.MaxDateTime.UtcDateTime)
                {
                    dateTimeSpinnerBase.MaxDateTime = calendar.MaxSupportedDateTime;
                }
            }

            // The bound that just changed wins: setting MaxDateTime below MinDateTime moves
            // MinDateTime down to the new maximum, and setting MinDateTime above MaxDateTime moves
            // MaxDateTime up to the new minimum.
            if (args.Property == MaxDateTimeProperty && dateTimeSpinnerBase.MaxDateTime.DateTime < dateTimeSpinnerBase.MinDateTime.DateTime)
            {
                dateTimeSpinnerBase.MinDateTime = dateTimeSpinnerBase.MaxDateTime;
            }

            if (args.Property == MinDateTimeProperty && dateTimeSpinnerBase.MinDateTime.DateTime > dateTimeSpinnerBase.MaxDateTime.DateTime)
            {
                dateTimeSpinnerBase.MaxDateTime = dateTimeSpinnerBase.MinDateTime;
            }

            // The selected value is then clamped into the new range, which may assign
            // SelectedDateTime.
            dateTimeSpinnerBase.ValidateDate();
            if (dateTimeSpinnerBase.Columns == null || !dateTimeSpinnerBase.Columns.Any())
            {
                return;
            }
            // Only the Year list depends on the range, so it is regenerated and
            // DateTimeFieldPrepared is raised again, letting a handler replace the list and
            // updating itemsSourceModifiedColumnList to match.
            for (int i = 0; i < dateTimeSpinnerBase.Columns.Count; i++)
            {
                DateTimeSpinnerColumn dateSpinnerColumn = dateTimeSpinnerBase.Columns[i] as DateTimeSpinnerColumn;
                if (dateSpinnerColumn != null && dateSpinnerColumn.Field != null && dateSpinnerColumn.Field == DateTimeField.Year)
                {
                    dateSpinnerColumn.ItemsSource = dateTimeSpinnerBase.GetYears(dateSpinnerColumn.Format);
                    dateTimeSpinnerBase.InvokeDateTimeFieldPrepared(dateSpinnerColumn, i);
                }
            }
            // Indexes are resynced because the year list may have shifted, which changes the
            // position of the selected year.
            dateTimeSpinnerBase.UpdateSelectedIndex(true, dateTimeSpinnerBase.SelectedDateTime);
            if (dateTimeSpinnerBase.IsLoaded)
            {
                dateTimeSpinnerBase.ValidateSpinnerPanel();
            }
        }
        private static void OnFormatStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DateTimeSpinnerBase monthDayPicker = obj as DateTimeSpinnerBase;
            // Any format change rebuilds every column from the parsed pattern.
            monthDayPicker.GenerateSpinnerColumn();
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one, so
        /// edits to the current collection are observed.
        /// </summary>
        private static void OnBlackoutDatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            DateTimeSpinnerBase dateTimeSpinnerBase = sender as DateTimeSpinnerBase;
            DateTimeOffsetCollection oldColleciton = args.OldValue as DateTimeOffsetCollection;
            DateTimeOffsetCollection newColleciton = args.NewValue as DateTimeOffsetCollection;
            if (oldColleciton != null)
            {
                oldColleciton.CollectionChanged -= dateTimeSpinnerBase.OnBlackOutItemCollectionChanged;
            }
            if (newColleciton != null)
            {
                newColleciton.CollectionChanged += dateTimeSpinnerBase.OnBlackOutItemCollectionChanged;

                // Realized items are revalidated after load only when the new collection holds at
                // least one date.
                if (newColleciton.Any())
                {
                    dateTimeSpinnerBase.IsBlackOutDate(dateTimeSpinnerBase.SelectedDateTime);

                    if (dateTimeSpinnerBase.Columns != null && dateTimeSpinnerBase.Columns.Any() && dateTimeSpinnerBase.IsLoaded)
                    {
                        dateTimeSpinnerBase.ValidateSpinnerPanel();
                    }
                }
            }
        }

        private static void OnItemTemplateSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dateTimeSpinnerBase = d as DateTimeSpinnerBase;
            // This callback is shared by ItemTemplate and ItemTemplateSelector; it reapplies the
            // template precedence to every realized item of each column.
            foreach (DateTimeSpinnerColumn spinnerColumn in dateTimeSpinnerBase.Columns)
            {
                if (spinnerColumn.ColumnView != null && spinnerColumn.ColumnView.SpinnerPanel != null)
                {
                    foreach (SpinnerItem spinnerItem in spinnerColumn.ColumnView.SpinnerPanel.Children)
                    {
                        dateTimeSpinnerBase.UpdateTemplate(spinnerColumn, spinnerItem);
                    }
                }
            }
        }

        private static void OnItemContainerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dateTimeSpinnerBase = d as DateTimeSpinnerBase;
            // Reapplies the style precedence to every realized item of each column after
            // ItemContainerStyle changes.
            foreach (DateTimeSpinnerColumn spinnerColumn in dateTimeSpinnerBase.Columns)
            {
                if (spinnerColumn.ColumnView != null && spinnerColumn.ColumnView.SpinnerPanel != null)
                {
                    foreach (SpinnerItem spinnerItem in spinnerColumn.ColumnView.SpinnerPanel.Children)
                    {
                        dateTimeSpinnerBase.UpdateStyle(spinnerColumn, spinnerItem);
                    }
                }
            }
        }

        private static void OnCalendarIdentifierChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            DateTimeSpinnerBase dateTimeSpinnerBase = sender as DateTimeSpinnerBase;
            // CalendarIdentifier and ClockIdentifier both route here, and either change leads to a
            // full rebuild of calendar, culture, bounds and columns.
            dateTimeSpinnerBase.OnCalendarIdentiferChanged();
        }

        /// <summary>
        /// Finds the index of a value string in a column's list, tolerating zero padding and
        /// missing entries. It first tries an exact match; for a value below 10 it then tries the
        /// unpadded form ("07" → "7") and the padded form ("7" → "07"). A number still not found is
        /// replaced by the nearest smaller number present, and isUpdateDateTime is set so the
        /// caller writes back a corrected value. A collection that is not an IList gives -1.
        /// </summary>
        private static int FindSelectedItemIndex(IEnumerable<object> collection, string value, ref bool isUpdateDateTime, DateTimeSpinnerColumn spinnerColumn)
        {
            int selectedIndex = -1;
            if (collection != null && collection is IList)
            {
                var items = collection as IList;
                // A fresh NumberFormatInfo is culture-invariant, so numbers are parsed and printed
                // with plain ASCII digits whatever the UI culture.
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                selectedIndex = items.IndexOf(value);
                if (selectedIndex < 0 && Regex.IsMatch(value, "^[0-9]{1,}$") && int.Parse(value, numberFormatInfo) < 10)
                {
                    selectedIndex = items.IndexOf(int.Parse(value, numberFormatInfo).ToString(numberFormatInfo));
                }
                if (selectedIndex < 0 && Regex.IsMatch(value, "^[0-9]{1,}$") && int.Parse(value, numberFormatInfo) < 10)
                {
                    selectedIndex = items.IndexOf("0" + value);
                }
                // Walk-down example: value "31" in a 30-item day list sets selectedIndex to 31,
                // decrements to 30, finds "30" and returns its index 29 with isUpdateDateTime
                // true. When the value is not numeric, the failed TryParse leaves selectedIndex at
                // 0 and 0 is returned.
                if (selectedIndex == -1 && int.TryParse(value, out selectedIndex))
                {
                    selectedIndex--;
                    while (selectedIndex != -1)
                    {
                        int value1 = items.IndexOf(selectedIndex.ToString(numberFormatInfo));
                        if (value1 == -1)
                        {
                            value1 = items.IndexOf("0" + selectedIndex.ToString(numberFormatInfo));
                        }
                        if (value1 != -1 && value1 >= 0 && value1 < items.Count)
                        {
                            isUpdateDateTime = true;
                            return value1;
                        }
                        selectedIndex--;
                    }

                    // When no smaller number exists down to 0, the column's current SelectedIndex
                    // is kept and still flagged for update.
                    if (!isUpdateDateTime)
                    {
                        selectedIndex = spinnerColumn.SelectedIndex;
                        isUpdateDateTime = true;
                    }
                }
            }
            return selectedIndex;
        }

        /// <summary>
        /// A 12-hour list holds 1 to 12 and a 24-hour list holds 0 to 23. Single digits get a
        /// leading "0" unless the pattern is "%h", "%H" or "{hour.integer}"; for example, an Hour12
        /// column with "hh" yields "01" to "12".
        /// </summary>
        private static ObservableCollection<string> GetHours(DateTimeField? field, string pattern)
        {
            ObservableCollection<string> defaultHours = new ObservableCollection<string>();
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            int indexStart = field == DateTimeField.Hour24 ? 0 : 01;
            int maxHour = field == DateTimeField.Hour24 ? 24 : 13;
            for (int i = indexStart; i < maxHour; i++)
            {
                if (i.ToString(numberFormatInfo).Length > 1 || pattern == "%h" || pattern == "%H" || pattern == "{hour.integer}")
                {
                    defaultHours.Add(i.ToString(numberFormatInfo));
                }
                else
                {
                    defaultHours.Add("0" + i.ToString(numberFormatInfo));
                }
            }
            return defaultHours;
        }

        /// <summary>
        /// Builds the 60 entries 0 to 59 for minute and second columns. Single digits are padded to
        /// "00"–"09" unless the pattern is one of the non-padded minute or second patterns.
        /// </summary>
        private static ObservableCollection<string> GetMinutesOrSeconds(string pattern)
        {
            ObservableCollection<string> defaultMinutes = new ObservableCollection<string>();
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            for (int i = 0; i < 60; i++)
            {
                if (i.ToString(numberFormatInfo).Length > 1 || pattern == "%s" || pattern == "{second.integer}" || pattern == "%m" || pattern == "{minute.integer}")
                {
                    defaultMinutes.Add(i.ToString(numberFormatInfo));
                }
                else
                {
                    defaultMinutes.Add("0" + i.ToString(numberFormatInfo));
                }
            }

            return defaultMinutes;
        }

        /// <summary>
        /// Builds the year list. Four-digit patterns list every calendar year from MinDateTime to
        /// MaxDateTime, formatted D4, with the limits clamped to the years the calendar supports;
        /// with a minimum year of 1921 and a maximum of 2121 that gives 201 items. Every other
        /// pattern gives 100 entries for 0 to 99, zero-padded to two digits for "yy" and the
        /// abbreviated templates and unpadded otherwise. GetDateTime maps a list position back to a
        /// year using the same two layouts.
        /// </summary>
        private ObservableCollection<string> GetYears(string pattern)
        {
            ObservableCollection<string> defaultYears = new ObservableCollection<string>();
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            Calendar calendar = DateTimeHandler.GetCalendar(this.CalendarIdentifier);
            // The range years come from the calendar field, while the supported limits come from a
            // calendar freshly resolved from CalendarIdentifier.
            int minYear = this.calendar.GetYear(this.MinDateTime.DateTime);
            int maxYear = this.calendar.GetYear(this.MaxDateTime.DateTime);
            if (minYear < calendar.GetYear(calendar.MinSupportedDateTime))
            {
                minYear = calendar.GetYear(calendar.MinSupportedDateTime);
            }
            if (maxYear > calendar.GetYear(calendar.MaxSupportedDateTime))
            {
                maxYear = calendar.GetYear(calendar.MaxSupportedDateTime);
            }
            if (pattern.ToLower(CultureInfo.CurrentUICulture) == "yyyy" || pattern.ToLower(CultureInfo.CurrentUICulture) == "yyy" || pattern == "{year.full}" || pattern == "{year.full(2)}" || pattern == "{year.abbreviated(4)}" || pattern == "{year.full(4)}")
            {
                for (int i = minYear; i <= maxYear; i++)
                {
                    defaultYears.Add(i.ToString("D4", numberFormatInfo));
                }
                return defaultYears;
            }
            minYear = 00;
            maxYear = 99;
            if (pattern.ToLower(CultureInfo.CurrentUICulture) == "yy" || pattern == "{year.abbreviated(2)}" || pattern == "{year.abbreviated}")
            {
                for (int i = minYear; i <= maxYear; i++)
                {
                    defaultYears.Add(i.ToString("D2", numberFormatInfo));
                }
            }
            else
            {
                for (int i = minYear; i <= maxYear; i++)
                {
                    defaultYears.Add(i.ToString(numberFormatInfo));
                }
            }
            return defaultYears;
        }

        /// <summary>
        /// The day count is the chosen calendar's month length for the year and month of
        /// selectedDateTime, which the callers pass already converted by
        /// GetDateTimeBasedOnCalendar. Single digits are padded unless the pattern is "%d" or
        /// "{day.integer}".
        /// </summary>
        private ObservableCollection<string> GetDays(string pattern, DateTime selectedDateTime)
        {
            ObservableCollection<string> days = new ObservableCollection<string>();
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            int minDate = 1;
            int maxDate = this.calendar.GetDaysInMonth(selectedDateTime.Year, selectedDateTime.Month);
            for (int i = minDate; i <= maxDate; i++)
            {
                if (i.ToString(numberFormatInfo).Length > 1 || pattern == "%d" || pattern == "{day.integer}")
                {
                    days.Add(i.ToString(numberFormatInfo));
                }
                else
                {
                    days.Add("0" + i.ToString(numberFormatInfo));
                }
            }
            return days;
        }

        /// <summary>
        /// Abbreviated patterns give the culture's abbreviated day names and every other pattern
        /// gives the full names, in DayOfWeek order starting with Sunday. DayName columns are
        /// disabled and never produce a date value.
        /// </summary>
        private ObservableCollection<string> GetDayNames(string pattern)
        {
            string[] names = null;
            if (pattern == "ddd" || pattern == "{dayofweek.abbreviated}" || pattern == "{dayofweek.abbreviated(3)}")
            {
                names = cultureInfo.DateTimeFormat.AbbreviatedDayNames;
            }
            else
            {
                names = cultureInfo.DateTimeFormat.DayNames;
            }
            ObservableCollection<string> dayNames = new ObservableCollection<string>();
            foreach (string name in names)
            {
                dayNames.Add(name);
            }
            return dayNames;
        }

        /// <summary>
        /// MonthName columns get culture names. Numeric month columns always hold 1 to 12, padded
        /// to two digits unless the pattern is "%M" or "{month.integer}".
        /// </summary>
        private ObservableCollection<string> GetMonths(DateTimeField? field, string pattern)
        {
            if (field != null && field == DateTimeField.MonthName)
            {
                return GetMonthNames(pattern);
            }

            var defaultMonths = new ObservableCollection<string>();
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            int indexStart = 1;
            int maxMonth = 12;
            for (int i = indexStart; i <= maxMonth; i++)
            {
                if (i.ToString(numberFormatInfo).Length > 1 || pattern == "%M" || pattern == "{month.integer}")
                {
                    defaultMonths.Add(i.ToString(numberFormatInfo));
                }
                else
                {
                    defaultMonths.Add("0" + i.ToString(numberFormatInfo));
                }
            }
            return defaultMonths;
        }

        /// <summary>
        /// The culture's month name arrays carry a 13th entry that is empty for 12-month calendars;
        /// empty entries are skipped, so such a culture yields 12 names.
        /// </summary>
        private ObservableCollection<string> GetMonthNames(string pattern)
        {
            string[] names = null;
            if (pattern == "MMM" || pattern == "{month.abbreviated}" || pattern == "{month.abbreviated(3)}")
            {
                names = cultureInfo.DateTimeFormat.AbbreviatedMonthNames;
            }
            else
            {
                names = cultureInfo.DateTimeFormat.MonthNames;
            }
            ObservableCollection<string> monthNames = new ObservableCollection<string>();
            foreach (string name in names)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    monthNames.Add(name);
                }
            }
            return monthNames;
        }

        /// <summary>
        /// Two entries, AM then PM, uppercased so that UpdateSelectedIndex can match them against
        /// the uppercased "tt" output of the selected value.
        /// </summary>
        private ObservableCollection<string> GetMeridiem()
        {
            ObservableCollection<string> meridiems = new ObservableCollection<string>();
            meridiems.Add(cultureInfo.DateTimeFormat.AMDesignator.ToUpper());
            meridiems.Add(cultureInfo.DateTimeFormat.PMDesignator.ToUpper());
            return meridiems;
        }

        /// <summary>
        /// Rebuilds the control for the current calendar and language. An identifier that resolves
        /// to no calendar leaves everything unchanged. Otherwise the culture and flow direction are
        /// refreshed, the columns are cleared, SelectedDateTime, MinDateTime and MaxDateTime are
        /// pulled into the calendar's supported range, and the columns are regenerated.
        /// SelectedDateTime must hold a value here.
        /// </summary>
        private void OnCalendarIdentiferChanged()
        {
            this.calendar = DateTimeHandler.GetCalendar(CalendarIdentifier);
            if (calendar == null)
            {
                return;
            }
            this.cultureInfo = DateTimeHandler.GetCultureInfo(Language, CalendarIdentifier);
            UpdateFlowDirection(calendar);

            this.Columns.Clear();
            // Each assignment in this block raises the property's own callback, which clamps the
            // value and resyncs before the columns are regenerated.
            if (this.calendar.MinSupportedDateTime > SelectedDateTime.Value.UtcDateTime)
            {
                SelectedDateTime = calendar.MinSupportedDateTime;
            }
            if (this.calendar.MaxSupportedDateTime < SelectedDateTime.Value.UtcDateTime)
            {
                SelectedDateTime = calendar.MaxSupportedDateTime;
            }
            if (this.calendar.MinSupportedDateTime > this.MinDateTime.UtcDateTime)
            {
                this.MinDateTime = calendar.MinSupportedDateTime;
            }
            if (this.calendar.MaxSupportedDateTime < this.MaxDateTime.UtcDateTime)
            {
                this.MaxDateTime = calendar.MaxSupportedDateTime;
            }
            this.GenerateSpinnerColumn();
        }

        /// <summary>
        /// Sets the columns' direction from the calendar and language, but only when the control
        /// has no local FlowDirection; a local value is mirrored by OnFlowDirectionChanged instead.
        /// </summary>
        private void UpdateFlowDirection(Calendar calendar)
        {
            if (this.columnsGridBorder == null || this.ReadLocalValue(FlowDirectionProperty) != DependencyProperty.UnsetValue)
            {
                return;
            }
            // Hebrew, Hijri, UmAlQura and Persian calendars, or a language whose script runs right
            // to left, lay the columns out right to left.
            if (calendar is HebrewCalendar|| calendar is HijriCalendar || calendar is UmAlQuraCalendar || calendar is PersianCalendar || CultureInfo.GetCultureInfo(this.Language).TextInfo.IsRightToLeft)
            {
                this.columnsGridBorder.FlowDirection =  FlowDirection.RightToLeft;
            }
            else
            {
                this.columnsGridBorder.FlowDirection = FlowDirection.LeftToRight;
            }
        }

        private void OnLanguageChanged(DependencyObject sender, DependencyProperty dp)
        {
            // A language change needs new names, culture and formatters, so it takes the same full
            // rebuild path as a calendar change.
            this.OnCalendarIdentiferChanged();
        }

        private void OnFlowDirectionChanged(DependencyObject sender, DependencyProperty dp)
        {
            if (this.columnsGridBorder != null)
            {
                // A FlowDirection set on the control is copied to the columns border, overriding
                // the calendar-based choice.
                this.columnsGridBorder.FlowDirection = this.FlowDirection;
            }
        }

        private void OnBlackOutItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.IsBlackOutDate(this.SelectedDateTime);
        }

        private void OnDateTimeSpinnerBaseLoaded(object sender, RoutedEventArgs e)
        {
            // The callbacks are registered on every load with their tokens stored, so the Unloaded
            // handler can remove exactly these registrations.
            this.languageProperty = this.RegisterPropertyChangedCallback(LanguageProperty, OnLanguageChanged);
            this.flowDirectionProperty = this.RegisterPropertyChangedCallback(FlowDirectionProperty, OnFlowDirectionChanged);
            calendar = DateTimeHandler.GetCalendar(CalendarIdentifier);
            cultureInfo = DateTimeHandler.GetCultureInfo(Language, CalendarIdentifier);
            // Indexes are synced from SelectedDateTime only when no pending value exists;
            // otherwise the columns already follow the pending value.
            if (!this.modifiedDateTimeOnSelection.HasValue)
            {
                this.UpdateSelectedIndex(true, this.SelectedDateTime);
            }
            // Day name columns only show the weekday of the chosen date, so their views are
            // disabled and cannot be scrolled.
            foreach (SpinnerColumn column in this.Columns)
            {
                DateTimeSpinnerColumn dateTimeSpinnerColumn = column as DateTimeSpinnerColumn;
                if (dateTimeSpinnerColumn != null && dateTimeSpinnerColumn.Field != null && column.ColumnView != null && dateTimeSpinnerColumn.Field == DateTimeField.DayName)
                {
                    column.ColumnView.IsEnabled = false;
                }
            }
            // Refreshes the enabled state of the selected items and the OK button without
            // revalidating every item.
            UpdateSpinnerItemVisibility(false);
        }

        private void OnDateTimeSpinnerBaseUnLoaded(object sender, RoutedEventArgs e)
        {
            this.UnregisterPropertyChangedCallback(LanguageProperty, this.languageProperty);
            this.UnregisterPropertyChangedCallback(FlowDirectionProperty, this.flowDirectionProperty);
            // Clearing the pending value makes the next load resync the columns from
            // SelectedDateTime.
            this.modifiedDateTimeOnSelection = null;
            // The OK button is re-enabled so that the hosting panel is not left disabled after the
            // spinner goes away.
            if (this.okButton != null && !this.okButton.IsEnabled)
            {
                this.okButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Rebuilds every column from DisplayDateTimeFormat. The field list is emptied along with
        /// the columns because each new column starts with a generated items source.
        /// </summary>
        private void GenerateSpinnerColumn()
        {
            if (Columns != null)
            {
                Columns.Clear();
                this.itemsSourceModifiedColumnList.Clear();
            }
            bool hourFieldEncountered = false;
            ObservableCollection<DateTimeProperties> patternCollection = new ObservableCollection<DateTimeProperties>();

            // The format is parsed into an ordered list of parts; literal parts carry the Others
            // field and get no column.
            ObservableCollection<DateTimeProperties> dateTimePattern = DateTimeHandler.CreateDateTimePattern(this.DisplayDateTimeFormat);
            calendar = DateTimeHandler.GetCalendar(CalendarIdentifier);
            cultureInfo = DateTimeHandler.GetCultureInfo(Language, CalendarIdentifier);
            foreach (var details in dateTimePattern)
            {
                if (details.DateTimeField != DateTimeField.Others)
                {
                    patternCollection.Add(details);
                }
                // An hour part written with the integer templates is mapped to Hour24 or Hour12
                // from ClockIdentifier, and a part already parsed as Hour24 is not turned into
                // Hour12. The part was already added above, and the change applies to that same
                // object.
                if (details.Pattern != null && (DateTimeHandler.GetValidFormat(details.Pattern) == "{hour.integer}" || DateTimeHandler.GetValidFormat(details.Pattern) == "{hour.integer(2)}"))
                {
                    if (this.ClockIdentifier == ClockIdentifiers.TwentyFourHour)
                    {
                        details.DateTimeField = DateTimeField.Hour24;
                    }
                    else if (this.ClockIdentifier == ClockIdentifiers.TwelveHour && details.DateTimeField != DateTimeField.Hour24)
                    {
                        details.DateTimeField = DateTimeField.Hour12;
                    }
                }

                // A 24-hour hour column makes an AM/PM column pointless, so the Meridiem part is
                // skipped further down.
                if (details.DateTimeField == DateTimeField.Hour24)
                {
                    hourFieldEncountered = true;
                }
            }

            // Columns are built only when SelectedDateTime has a value, because the day list and
            // the initial indexes depend on it.
            if (patternCollection != null && patternCollection.Any() && this.SelectedDateTime.HasValue)
            {
                for (int i = 0; i < patternCollection.Count; i++)
                {
                    bool canAddColumn = true;
                    DateTimeProperties field = patternCollection[i];
                    DateTimeSpinnerColumn spinnerColumn = new DateTimeSpinnerColumn();
                    if (field.DateTimeField == DateTimeField.Day)
                    {
                        spinnerColumn.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Day");
                    }
                    else if (field.DateTimeField == DateTimeField.DayName)
                    {
                        spinnerColumn.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("DayName");
                    }
                    else if (field.DateTimeField == DateTimeField.Month || field.DateTimeField == DateTimeField.MonthName)
                    {
                        spinnerColumn.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Month");
                    }
                    else if (field.DateTimeField == DateTimeField.Year)
                    {
                        // The year column does not wrap around, so scrolling stops at the first
                        // and last year instead of jumping between them.
                        spinnerColumn.ShouldLoop = false;
                        spinnerColumn.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Year");
                    }
                    else if (field.DateTimeField == DateTimeField.Hour12 || field.DateTimeField == DateTimeField.Hour24)
                    {
                        spinnerColumn.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Hour");
                    }
                    else if (field.DateTimeField == DateTimeField.Minute)
                    {
                        spinnerColumn.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Minutes");
                    }
                    else if (field.DateTimeField == DateTimeField.Second)
                    {
                        spinnerColumn.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Seconds");
                    }
                    else if (field.DateTimeField == DateTimeField.Meridiem)
                    {
                        if (!hourFieldEncountered)
                        {
                            // The AM/PM column has only two entries and does not wrap around.
                            spinnerColumn.ShouldLoop = false;
                            spinnerColumn.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Meridiem");
                        }
                        else
                        {
                            canAddColumn = false;
                        }
                    }
                    // Each column gets Field, Format and its generated items, then
                    // DateTimeFieldPrepared is raised so a handler can replace the items before
                    // the column is added. The index passed is the position in the pattern list,
                    // which equals the column position unless an earlier Meridiem part was
                    // skipped.
                    if (canAddColumn)
                    {
                        spinnerColumn.Field = field.DateTimeField;
                        spinnerColumn.Format = field.Pattern;
                        UpdateItemSource(spinnerColumn);
                        this.InvokeDateTimeFieldPrepared(spinnerColumn, i);
                        Columns.Add(spinnerColumn);
                    }
                }

                // Disables day name columns whose view already exists; the Loaded handler repeats
                // this for views created later.
                foreach (DateTimeSpinnerColumn column in this.Columns)
                {
                    if (column.Field != null && column.Field == DateTimeField.DayName && column.ColumnView != null)
                    {
                        column.ColumnView.IsEnabled = false;
                    }
                }
                // Moves the new columns to the selected value and lets a corrected value be
                // written back.
                this.UpdateSelectedIndex(true, this.SelectedDateTime);
            }
            // Formatters are rebuilt after the columns exist, and are all reset to null when no
            // column was built.
            UpdateFormatter();
        }

        private void RaiseSelectedDateTimeChangedEvent(DateTimeOffset? newValue)
        {
            // Automation work is done only when a client listens for property changes, and only
            // the peer already attached to the control is used.
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                AutomationPeer automationPeer = FrameworkElementAutomationPeer.FromElement(this);
                if (automationPeer != null)
                {
                    DateTimeSpinnerBaseAutomationPeer spinnerBaseAutomationPeer = automationPeer as DateTimeSpinnerBaseAutomationPeer;
                    if (spinnerBaseAutomationPeer != null)
                    {
                        spinnerBaseAutomationPeer.RaiseSelectedDateTimeChangedEvent(newValue);
                    }
                }
            }
        }

        private void UpdateItemSource(DateTimeSpinnerColumn column)
        {
            if (column.Field == DateTimeField.Day)
            {
                // The day list uses the month of the selected value in the chosen calendar, so
                // SelectedDateTime must have a value when a Day column is filled.
                column.ItemsSource = this.GetDays(column.Format, GetDateTimeBasedOnCalendar(this.SelectedDateTime.Value.DateTime));
            }
            else if (column.Field == DateTimeField.DayName)
            {
                column.ItemsSource = this.GetDayNames(column.Format);
            }
            else if (column.Field == DateTimeField.Month || column.Field == DateTimeField.MonthName)
            {
                column.ItemsSource = this.GetMonths(column.Field, column.Format);
            }
            else if (column.Field == DateTimeField.Year)
            {
                column.ItemsSource = this.GetYears(column.Format);
            }
            else if (column.Field == DateTimeField.Hour12 || column.Field == DateTimeField.Hour24)
            {
                column.ItemsSource = GetHours(column.Field, column.Format);
            }
            else if (column.Field == DateTimeField.Minute)
            {
                column.ItemsSource = GetMinutesOrSeconds(column.Format);
            }
            else if (column.Field == DateTimeField.Second)
            {
                column.ItemsSource = GetMinutesOrSeconds(column.Format);
            }
            else if (column.Field == DateTimeField.Meridiem)
            {
                column.ItemsSource = this.GetMeridiem();
            }
        }

        /// <summary>
        /// Moves each column's SelectedIndex to the part of selectedDateTime that the column shows.
        /// Each part is turned into text the way the column's list is built and located with
        /// FindSelectedItemIndex. With updateDate true, a column that had to substitute a nearby
        /// item writes a corrected value back to SelectedDateTime. Nothing happens without columns
        /// or a value.
        /// </summary>
        private void UpdateSelectedIndex(bool updateDate, DateTimeOffset? selectedDateTime)
        {
            if (this.Columns == null || !this.Columns.Any() || !selectedDateTime.HasValue)
            {
                return;
            }
            // The value is split into the chosen calendar's fields so that Year, Month and Day
            // below are calendar values.
            DateTime updatedDate = GetDateTimeBasedOnCalendar(selectedDateTime.Value.DateTime);
            for (int i = 0; i < this.Columns.Count; i++)
            {
                DateTimeSpinnerColumn dateSpinnerColumn = this.Columns[i] as DateTimeSpinnerColumn;
                if (dateSpinnerColumn != null)
                {
                    int selectedIndex = -1;
                    bool canUpdateDateTime = false;
                    NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                    bool updateColumnView = false;
                    if (dateSpinnerColumn.Field == DateTimeField.Day)
                    {
                        // The day list is resized only when its length differs from the month
                        // length of the value being shown.
                        if (dateSpinnerColumn.ItemsSource.Count() != this.GetDays(dateSpinnerColumn.Format, updatedDate).Count)
                        {
                            if (dateSpinnerColumn.ColumnView != null && dateSpinnerColumn.ColumnView.SpinnerPanel != null && dateSpinnerColumn.ColumnView.SpinnerPanel.Children.Any())
                            {
                                // Resizing happens only when a realized item sits at one of the
                                // last two positions of the list, or when the column has no
                                // realized items; otherwise the list keeps its length.
                                foreach (SpinnerItem spinnerItem in dateSpinnerColumn.ColumnView.SpinnerPanel.Children)
                                {
                                    if (spinnerItem.LogicalIndex >= (dateSpinnerColumn.ItemsSource.Count() - 2))
                                    {
                                        updateColumnView = true;
                                    }
                                }
                            }
                            else
                            {
                                updateColumnView = true;
                            }

                            if (updateColumnView)
                            {
                                // An observable list is edited in place: moving from a 31-day to a
                                // 30-day month removes "31", and moving from 28 to 31 days appends
                                // "29", "30" and "31". Appended days are never single digits, so
                                // no padding is needed.
                                if (dateSpinnerColumn.ItemsSource is ObservableCollection<string>)
                                {
                                    int daysInMonth = this.calendar.GetDaysInMonth(updatedDate.Year, updatedDate.Month);
                                    if (dateSpinnerColumn.ItemsSource.Count() > daysInMonth)
                                    {
                                        for (int j = dateSpinnerColumn.ItemsSource.Count() - 1; j >= daysInMonth; j--)
                                        {
                                            (dateSpinnerColumn.ItemsSource as ObservableCollection<string>).RemoveAt(j);
                                        }
                                    }
                                    else
                                    {
                                        for (int j = dateSpinnerColumn.ItemsSource.Count() + 1; j <= daysInMonth; j++)
                                        {
                                            (dateSpinnerColumn.ItemsSource as ObservableCollection<string>).Add(j.ToString(numberFormatInfo));
                                        }
                                    }
                                }
                                else
                                {
                                    // A list that is not an ObservableCollection is replaced by a
                                    // newly generated one.
                                    dateSpinnerColumn.ItemsSource = this.GetDays(dateSpinnerColumn.Format, updatedDate);
                                }
                            }

                            // A Day column whose items a handler had replaced is reset to the
                            // generated list; DateTimeFieldPrepared is raised right after, so the
                            // handler can substitute its own list again.
                            if (this.itemsSourceModifiedColumnList.Any() && this.itemsSourceModifiedColumnList.ContainsKey(dateSpinnerColumn.Field.Value))
                            {
                                dateSpinnerColumn.ItemsSource = this.GetDays(dateSpinnerColumn.Format, updatedDate);
                            }
                        }
                        this.InvokeDateTimeFieldPrepared(dateSpinnerColumn, i);
                        int noofDays = this.calendar.GetDaysInMonth(updatedDate.Year, updatedDate.Month);
                        // The calendar's own day: the carrier's is clamped to the Gregorian month.
                        int calendarDay = this.calendar.GetDayOfMonth(selectedDateTime.Value.DateTime);
                        // A day beyond the month's length is looked up as the month's last day,
                        // which makes FindSelectedItemIndex pick the closest existing entry.
                        if (calendarDay > noofDays)
                        {
                            selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, noofDays.ToString(numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                        }
                        else
                        {
                            selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, calendarDay.ToString(numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                        }
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.DayName)
                    {
                        // The weekday name is taken from updatedDate in the same abbreviated or
                        // full form the list was built with.
                        if (dateSpinnerColumn.Format == "ddd" || dateSpinnerColumn.Format == "{dayofweek.abbreviated}" || dateSpinnerColumn.Format == "{dayofweek.abbreviated(3)}")
                        {
                            selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, cultureInfo.DateTimeFormat.GetAbbreviatedDayName(updatedDate.DayOfWeek), ref canUpdateDateTime, dateSpinnerColumn);
                        }
                        else
                        {
                            selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, cultureInfo.DateTimeFormat.GetDayName(updatedDate.DayOfWeek), ref canUpdateDateTime, dateSpinnerColumn);
                        }
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.Month)
                    {
                        selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, updatedDate.Month.ToString(numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.MonthName)
                    {
                        if (dateSpinnerColumn.Format == "MMM" || dateSpinnerColumn.Format == "{month.abbreviated}" || dateSpinnerColumn.Format == "{month.abbreviated(3)}")
                        {
                            selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, cultureInfo.DateTimeFormat.GetAbbreviatedMonthName(updatedDate.Month), ref canUpdateDateTime, dateSpinnerColumn);
                        }
                        else
                        {
                            selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, cultureInfo.DateTimeFormat.GetMonthName(updatedDate.Month), ref canUpdateDateTime, dateSpinnerColumn);
                        }
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.Year)
                    {
                        // Four-digit formats look for the year formatted D4, matching GetYears;
                        // other formats look for the unpadded year.
                        if (dateSpinnerColumn.Format.ToLower(cultureInfo) == "yyyy" || dateSpinnerColumn.Format.ToLower(cultureInfo) == "yyy" || dateSpinnerColumn.Format == "{year.full}" || dateSpinnerColumn.Format == "{year.full(2)}" || dateSpinnerColumn.Format == "{year.abbreviated(4)}" || dateSpinnerColumn.Format == "{year.full(4)}")
                        {
                            selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, updatedDate.Year.ToString("D4", numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                        }
                        else
                        {
                            selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, updatedDate.Year.ToString(numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                        }
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.Hour12)
                    {
                        // Converts the 24-hour value to 12-hour form: 13 to 23 become 1 to 11, 0
                        // becomes 12 and 12 stays 12. For example, hour 15 is looked up as "3".
                        int hour12 = -1;
                        if (updatedDate.Hour > 12 && updatedDate.Hour - 12 > 0)
                        {
                            hour12 = updatedDate.Hour - 12;
                        }
                        else
                        {
                            hour12 = updatedDate.Hour;
                        }
                        if (hour12 == 0)
                        {
                            hour12 = 12;
                        }
                        selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, hour12.ToString(numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.Hour24)
                    {
                        selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, updatedDate.Hour.ToString(numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.Minute)
                    {
                        selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, updatedDate.Minute.ToString(numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.Second)
                    {
                        selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, updatedDate.Second.ToString(numberFormatInfo), ref canUpdateDateTime, dateSpinnerColumn);
                    }
                    else if (dateSpinnerColumn.Field == DateTimeField.Meridiem)
                    {
                        // The designator is uppercased to match the list GetMeridiem builds.
                        selectedIndex = FindSelectedItemIndex(dateSpinnerColumn.ItemsSource, updatedDate.ToString("tt", cultureInfo.DateTimeFormat).ToUpper(), ref canUpdateDateTime, dateSpinnerColumn);
                    }

                    // An index past the end is clamped to the last item, and -1 leaves the
                    // column's previous SelectedIndex in place.
                    if (selectedIndex > dateSpinnerColumn.ItemsSource.Count() - 1)
                    {
                        selectedIndex = dateSpinnerColumn.ItemsSource.Count() - 1;
                    }
                    dateSpinnerColumn.SelectedIndex = selectedIndex > -1 && selectedIndex <= (dateSpinnerColumn.ItemsSource.Count() - 1) ? selectedIndex : dateSpinnerColumn.SelectedIndex;
                    // The panel is refreshed only when the day list was resized above.
                    if (dateSpinnerColumn.ColumnView != null && dateSpinnerColumn.ColumnView.SpinnerPanel != null && updateColumnView)
                    {
                        dateSpinnerColumn.ColumnView.SpinnerPanel.RefreshPanel(false);
                    }
                    if (canUpdateDateTime && updateDate)
                    {////in case of date or month selected index is outside the range ,Then SelectedDateTime value will update with a valid value
                        // The corrected value is rebuilt from the text of the item now selected.
                        // It is committed when it has no value, when the column has no selected
                        // item, or when it lies within range, is not blacked out and falls within
                        // the calendar's supported range. The assignment re-enters
                        // OnSelectedDateTimeChanged.
                        DateTimeOffset? dateTimeOffset = GetSpinnerItemDateTimeOffset(dateSpinnerColumn, null, dateSpinnerColumn.SelectedIndex);
                        if (!dateTimeOffset.HasValue || dateSpinnerColumn.SelectedItem == null || dateSpinnerColumn.SelectedItem != null && ((IsMinMaxRange(dateTimeOffset) && !IsBlackOutDate(dateTimeOffset) && dateTimeOffset.Value.DateTime >= this.calendar.MinSupportedDateTime && dateTimeOffset.Value.DateTime <= this.calendar.MaxSupportedDateTime)))
                        {
                            SelectedDateTime = dateTimeOffset;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clamps SelectedDateTime: a null value is treated as the current time, a value before
        /// MinDateTime becomes MinDateTime, a value after MaxDateTime becomes MaxDateTime, and a
        /// value inside the range is pulled into the calendar's supported range. If the property is
        /// still null afterwards it is set to the current time. Each assignment re-enters
        /// OnSelectedDateTimeChanged.
        /// </summary>
        private void ValidateDate()
        {
            var currentDate = this.SelectedDateTime;
            var calendar = DateTimeHandler.GetCalendar(this.CalendarIdentifier);
            if (currentDate == null)
            {
                currentDate = DateTimeOffset.Now;
            }
            // DateTimeOffset comparisons compare instants, so differing offsets are accounted for.
            if (currentDate < this.MinDateTime)
            {
                SelectedDateTime = MinDateTime;
            }
            else if (currentDate > MaxDateTime)
            {
                SelectedDateTime = MaxDateTime;
            }
            else if (calendar != null)
            {
                if (currentDate.Value.DateTime < calendar.MinSupportedDateTime)
                {
                    this.SelectedDateTime = calendar.MinSupportedDateTime;
                }
                else if (currentDate.Value.DateTime > calendar.MaxSupportedDateTime)
                {
                    this.SelectedDateTime = calendar.MaxSupportedDateTime;
                }
            }
            if (this.SelectedDateTime == null)
            {
                SelectedDateTime = currentDate;
            }
        }

        /// <summary>
        /// Re-runs ItemPrepared on every visible realized item so enabled state and text match the
        /// current value, range and blackout dates.
        /// </summary>
        private void ValidateSpinnerPanel()
        {
            if (this.Columns != null && this.Columns.Any())
            {
                foreach (DateTimeSpinnerColumn spinnerColumn in this.Columns)
                {
                    if (spinnerColumn.ColumnView != null && spinnerColumn.ColumnView.SpinnerPanel != null)
                    {
                        foreach (SpinnerItem spinnerItem in spinnerColumn.ColumnView.SpinnerPanel.Children)
                        {
                            DateTimeFieldItemInfo itemInfo = spinnerItem.DataContext as DateTimeFieldItemInfo;
                            if (itemInfo != null && spinnerItem.Visibility == Visibility.Visible)
                            {
                                this.ItemPrepared(this.Columns.IndexOf(spinnerColumn), itemInfo, spinnerItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the three-slot result read by ItemPrepared: text valid, enabled, and the item's
        /// DateTimeOffset. A missing column, field or text counts as valid and enabled with no
        /// value. Day name items count as not valid but enabled, with no value.
        /// </summary>
        private object[] ValidateSpinnerItem(SpinnerColumn column, object itemContent, int selectedIndex)
        {
            DateTimeOffset? dateTime = null;
            var spinnerColumn = column as DateTimeSpinnerColumn;
            if (itemContent == null || spinnerColumn == null || spinnerColumn.Field == null)
            {
                return new object[] { true, true, dateTime };
            }
            if (spinnerColumn.Field == DateTimeField.DayName)
            {
                return new object[] { false, true, dateTime };
            }
            dateTime = this.GetDateTime(spinnerColumn, itemContent.ToString(), selectedIndex);
            // Values outside the min/max range or the calendar's supported range are reported as
            // not valid but still enabled.
            if (dateTime.HasValue && (!this.IsMinMaxRange(dateTime) || dateTime.Value.DateTime < this.calendar.MinSupportedDateTime || dateTime.Value.DateTime > this.calendar.MaxSupportedDateTime))
            {
                return new object[] { false, true, dateTime };
            }
            // Blackout dates disable only Day and Minute items; for example, a blacked-out 25th
            // disables that day, while months and years containing it stay enabled.
            if (this.IsBlackOutDate(dateTime) && (spinnerColumn.Field == DateTimeField.Day || spinnerColumn.Field == DateTimeField.Minute))
            {
                return new object[] { true, false, dateTime };
            }
            return new object[] { true, true, dateTime };
        }

        /// <summary>
        /// Computes the value that choosing the item at selectedIndex would give, by replacing one
        /// part of the pending value using index arithmetic in the chosen calendar. When the
        /// pending value is null it is seeded from SelectedDateTime as a side effect. It returns
        /// null without a SelectedDateTime or an item.
        /// </summary>
        private DateTimeOffset? GetDateTime(DateTimeSpinnerColumn spinnerColumn, string selectedItem, int selectedIndex)
        {
            DateTime datetime;
            if (this.SelectedDateTime == null)
            {
                return null;
            }
            if (SelectedDateTime != null && this.modifiedDateTimeOnSelection == null)
            {
                this.modifiedDateTimeOnSelection = this.SelectedDateTime;
            }
            // When the index lies within the list, the item text is read from the list and the
            // text passed in is ignored.
            if (spinnerColumn.ItemsSource != null && selectedIndex >= 0 && selectedIndex < spinnerColumn.ItemsSource.Count())
            {
                selectedItem = spinnerColumn.ItemsSource.ElementAt(selectedIndex).ToString();
            }

            if (selectedItem == null || this.modifiedDateTimeOnSelection == null)
            {
                return null;
            }

            // A list replaced by a handler has no fixed index-to-value mapping, so the value is
            // parsed from the item text instead.
            if (itemsSourceModifiedColumnList.Count > 0 && this.itemsSourceModifiedColumnList.ContainsKey(spinnerColumn.Field.Value))
            {
                return GetSpinnerItemDateTimeOffset(spinnerColumn, selectedItem, selectedIndex);
            }

            // The offset is computed in the chosen calendar, not the Gregorian one.
            // GetDateTimeBasedOnCalendar repacks calendar year/month/day into a DateTime, and
            // ToDateTime below converts it back.
            // The day is read from the calendar itself: the carrier's day is clamped to the
            // Gregorian month length (Persian 1403/2/30 is carried as 1403-02-28).
            datetime = GetDateTimeBasedOnCalendar(this.modifiedDateTimeOnSelection.Value.DateTime);
            int day = this.calendar.GetDayOfMonth(this.modifiedDateTimeOnSelection.Value.DateTime);
            // The hour is kept apart from the carrier date so that the 12-hour and AM/PM columns
            // can adjust it before the final conversion.
            int hour = datetime.Hour;
            DateTime minDateTime = this.MinDateTime.DateTime;
            DateTime maxDateTime = this.MaxDateTime.DateTime;
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();

            // Lists for day, month, year and 12-hour values start at 1, so the zero-based index
            // becomes the value by adding one; minute, second and 24-hour lists start at 0, where
            // the index already equals the value.
            if (spinnerColumn.Field != DateTimeField.Minute && spinnerColumn.Field != DateTimeField.Second && spinnerColumn.Field != DateTimeField.Hour24)
            {
                selectedIndex = selectedIndex + 1;
            }

            if (spinnerColumn != null)
            {
                if (spinnerColumn.Field == DateTimeField.Day)
                {
                    // This clamps to the calendar's month length. For example, index 29 (value
                    // 30) in a 29‑day month gives day 29. The day is kept apart from the carrier,
                    // whose Gregorian month may be shorter than the calendar's.
                    int dt = Math.Min(this.calendar.GetDaysInMonth(datetime.Year, datetime.Month), selectedIndex);
                    day = dt;
                }
                else if (spinnerColumn.Field == DateTimeField.Month || spinnerColumn.Field == DateTimeField.MonthName)
                {
                    // The month is clamped to the months in the calendar year, and AddMonths moves
                    // the carrier by the difference; for example, index 2 gives month 3, and a
                    // carrier in month 7 is moved by -4 months.
                    int multiple = Math.Min(this.calendar.GetMonthsInYear(datetime.Year), selectedIndex);
                    datetime = datetime.AddMonths(multiple - datetime.Month);
                }
                else if (spinnerColumn.Field == DateTimeField.Year)
                {
                    if (selectedItem.Length == 4 || spinnerColumn.Format.ToLower(CultureInfo.CurrentUICulture) == "yyyy" || spinnerColumn.Format.ToLower(CultureInfo.CurrentUICulture) == "yyy" || spinnerColumn.Format == "{year.full}" || spinnerColumn.Format == "{year.full(2)}" || spinnerColumn.Format == "{year.abbreviated(4)}" || spinnerColumn.Format == "{year.full(4)}")
                    {
                        // Full years run from the calendar year of MinDateTime, so the value is
                        // index + 1 + minYear - 1; with a minimum year of 1921, index 3 gives
                        // 1924.
                        selectedIndex += this.calendar.GetYear(minDateTime) - 1;
                    }
                    else
                    {
                        // Two-digit years keep the carrier's first two digits. For a carrier in
                        // 2024, the item "05" at index 5 becomes "20" + "06" minus 1, giving 2005.
                        // The last of 100 items (index 99, now 100) is decremented first and gives
                        // "2099", so a three-digit suffix never occurs.
                        if (selectedIndex == spinnerColumn.ItemsSource.Count())
                        {
                            selectedIndex--;
                            selectedIndex = Convert.ToInt32(datetime.Year.ToString(numberFormatInfo).Substring(0, 2) + selectedIndex.ToString("D2", numberFormatInfo), numberFormatInfo);
                        }
                        else
                        {
                            selectedIndex = Convert.ToInt32(datetime.Year.ToString(numberFormatInfo).Substring(0, 2) + selectedIndex.ToString("D2", numberFormatInfo), numberFormatInfo) - 1;
                        }
                    }
                    // AddYears moves the carrier by the difference between the target year and its
                    // own year.
                    datetime = datetime.AddYears(selectedIndex - datetime.Year);
                }
                else if (spinnerColumn.Field == DateTimeField.Hour12)
                {
                    // The carrier hour is set to the 12-hour value, then the pending value's
                    // designator decides the final hour by comparing first letters with the PM
                    // designator: PM adds 12 except that 12 stays 12, and AM keeps the value
                    // except that 12 becomes 0. For example, 3 with PM gives 15, and 12 with AM
                    // gives 0.
                    datetime = datetime.AddHours(selectedIndex - datetime.Hour);
                    hour = datetime.Hour;
                    string designator = this.modifiedDateTimeOnSelection.Value.ToString("tt", cultureInfo.DateTimeFormat);
                    if (!String.IsNullOrEmpty(designator))
                    {
                        char pmchar = this.modifiedDateTimeOnSelection.Value.ToString("tt", cultureInfo.DateTimeFormat)[0];
                        if (!string.IsNullOrEmpty(cultureInfo.DateTimeFormat.PMDesignator) && cultureInfo.DateTimeFormat.PMDesignator[0] == pmchar)
                        {
                            hour = (Convert.ToInt32(hour, numberFormatInfo) + 12) == 24 ? 12 : (Convert.ToInt32(hour, numberFormatInfo) + 12);
                        }
                        else
                        {
                            hour = (Convert.ToInt32(hour, numberFormatInfo) - 12) == 0 ? 0 : Convert.ToInt32(hour, numberFormatInfo);
                        }
                    }
                }
                else if (spinnerColumn.Field == DateTimeField.Hour24)
                {
                    datetime = datetime.AddHours(selectedIndex - datetime.Hour);
                    hour = datetime.Hour;
                }
                else if (spinnerColumn.Field == DateTimeField.Minute)
                {
                    datetime = datetime.AddMinutes(selectedIndex - datetime.Minute);
                }
                else if (spinnerColumn.Field == DateTimeField.Second)
                {
                    datetime = datetime.AddSeconds(selectedIndex - datetime.Second);
                }
                else if (spinnerColumn.Field == DateTimeField.Meridiem)
                {
                    // The chosen designator is matched by its first letter, ignoring case. AM
                    // moves hours 12 to 23 down by 12 and PM moves hours 0 to 11 up by 12; for
                    // example, hour 9 with PM gives 21.
                    if (!string.IsNullOrEmpty(cultureInfo.DateTimeFormat.AMDesignator) && cultureInfo.DateTimeFormat.AMDesignator.ToLower(cultureInfo)[0] == selectedItem.ToLower(cultureInfo)[0])
                    {
                        hour = hour >= 12 ? hour - 12 : hour;
                    }
                    else if (!string.IsNullOrEmpty(cultureInfo.DateTimeFormat.PMDesignator) && cultureInfo.DateTimeFormat.PMDesignator.ToLower(cultureInfo)[0] == selectedItem.ToLower(cultureInfo)[0])
                    {
                        hour = hour < 12 ? hour + 12 : hour;
                    }
                }
            }

            // After a month or year change the day may exceed the new month's length, so it is
            // clamped; day 31 moved into a 30-day month becomes 30.
            int daysInMonth = this.calendar.GetDaysInMonth(datetime.Year, datetime.Month);
            if (day > daysInMonth)
            {
                day = daysInMonth;
            }
            // The calendar's ToDateTime turns the calendar fields back into a DateTime, keeping
            // the pending value's milliseconds.
            datetime = this.calendar.ToDateTime(datetime.Year, datetime.Month, day, hour, datetime.Minute, datetime.Second, this.modifiedDateTimeOnSelection.Value.Millisecond);
            // Results beyond what DateTimeOffset can hold are clamped to its minimum or maximum;
            // otherwise the pending value's offset is attached.
            if (datetime.ToUniversalTime() <= DateTimeOffset.MinValue.UtcDateTime)
            {
                return DateTimeOffset.MinValue.UtcDateTime;
            }
            else if (datetime.ToUniversalTime() >= DateTimeOffset.MaxValue.UtcDateTime)
            {
                return DateTimeOffset.MaxValue.UtcDateTime;
            }
            else
            {
                return new DateTimeOffset(datetime, modifiedDateTimeOnSelection.Value.Offset);
            }
        }

        /// <summary>
        /// Splits a DateTime into the chosen calendar's fields and packs them into a plain
        /// DateTime, so callers can read Year, Month and Day as calendar values. The day is capped
        /// by the Gregorian month length because the DateTime constructor rejects days beyond it.
        /// </summary>
        private DateTime GetDateTimeBasedOnCalendar(DateTime dateTime)
        {
            int month = this.calendar.GetMonth(dateTime);
            int day = this.calendar.GetDayOfMonth(dateTime);
            int year = this.calendar.GetYear(dateTime);
            int hour = this.calendar.GetHour(dateTime);
            int minute = this.calendar.GetMinute(dateTime);
            int second = this.calendar.GetSecond(dateTime);
            int daysInMonth = DateTime.DaysInMonth(year, month);
            if (day > daysInMonth)
            {
                day = daysInMonth;
            }
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Replaces a numeric item's text with the DateTimeFormatter output for the item's value,
        /// so digits and layout follow the language and calendar. Day name, AM/PM and month name
        /// items keep their generated text. Nothing changes without a value, a field or a format,
        /// or when the value falls outside the calendar's supported range.
        /// </summary>
        private void ConvertDisplayTextBasedOnCulture(ref DateTimeFieldItemInfo fieldItemInfo, DateTimeSpinnerColumn column, DateTimeOffset? dateTime, SpinnerItem spinnerItem)
        {
            if (!dateTime.HasValue || fieldItemInfo == null || column == null || column.Field == null || string.IsNullOrEmpty(column.Format) || column.Field == DateTimeField.DayName || column.Field == DateTimeField.Meridiem || column.Field == DateTimeField.MonthName)
            {
                return;
            }
            if (spinnerItem.DataContext == null || fieldItemInfo.DisplayText == null || !(dateTime.Value.DateTime >= this.calendar.MinSupportedDateTime && dateTime.Value.DateTime <= this.calendar.MaxSupportedDateTime))
            {
                return;
            }
            if (column.Field == DateTimeField.Day)
            {
                // The formatter for the column's field must already exist; UpdateFormatter creates
                // one after the columns are generated.
                fieldItemInfo.DisplayText = this.dayFormater.Format(dateTime.Value.DateTime);
            }
            else if (column.Field == DateTimeField.Month)
            {
                fieldItemInfo.DisplayText = this.monthFormater.Format(dateTime.Value.DateTime);
            }
            else if (column.Field == DateTimeField.Year)
            {
                fieldItemInfo.DisplayText = this.yearFormater.Format(dateTime.Value.DateTime);
            }
            else if (column.Field == DateTimeField.Hour12 || column.Field == DateTimeField.Hour24)
            {
                fieldItemInfo.DisplayText = this.hourFormater.Format(dateTime.Value.DateTime);
            }
            else if (column.Field == DateTimeField.Minute)
            {
                fieldItemInfo.DisplayText = this.minuteFormater.Format(dateTime.Value.DateTime);
            }
            else if (column.Field == DateTimeField.Second)
            {
                fieldItemInfo.DisplayText = this.secondFormater.Format(dateTime.Value.DateTime);
            }
        }

        /// <summary>
        /// Raises DateTimeFieldPrepared and records whether the handler swapped the column's items
        /// source. The source is captured before the event and compared by reference afterwards. A
        /// swapped source adds the field to itemsSourceModifiedColumnList, and an unchanged source
        /// removes it. For example, a handler that assigns its own day list marks Day, and a later
        /// call where the handler leaves the list alone unmarks it.
        /// </summary>
        private void InvokeDateTimeFieldPrepared(DateTimeSpinnerColumn spinnerColumn, int columnIndex)
        {
            DateTimeFieldPreparedEventArgs eventArgs = new DateTimeFieldPreparedEventArgs() { Column = spinnerColumn, ColumnIndex = columnIndex };
            IEnumerable<object> actualItemSource = spinnerColumn.ItemsSource;
            if (this.DateTimeFieldPrepared != null)
            {
                this.DateTimeFieldPrepared(this, eventArgs);
            }

            if (spinnerColumn.Field != null)
            {
                if (actualItemSource != spinnerColumn.ItemsSource && !this.itemsSourceModifiedColumnList.ContainsKey((DateTimeField)spinnerColumn.Field))
                {
                    this.itemsSourceModifiedColumnList.Add((DateTimeField)spinnerColumn.Field, true);
                }
                else if (actualItemSource == spinnerColumn.ItemsSource && this.itemsSourceModifiedColumnList.ContainsKey((DateTimeField)spinnerColumn.Field))
                {
                    this.itemsSourceModifiedColumnList.Remove((DateTimeField)spinnerColumn.Field);
                }
            }
        }

        /// <summary>
        /// Builds the value for an item of a handler-supplied list by parsing its text into one
        /// part of the pending value's Gregorian date and time. Like GetDateTime, it seeds the
        /// pending value from SelectedDateTime when needed and returns null without a value or an
        /// item.
        /// </summary>
        private DateTimeOffset? GetSpinnerItemDateTimeOffset(DateTimeSpinnerColumn spinnerColumn, string selectedItem, int selectedIndex)
        {
            DateTimeOffset? dateTime = null;
            if (this.SelectedDateTime == null)
            {
                return null;
            }
            if (SelectedDateTime != null && this.modifiedDateTimeOnSelection == null)
            {
                this.modifiedDateTimeOnSelection = this.SelectedDateTime;
            }
            int month = this.modifiedDateTimeOnSelection.Value.Month;
            int day = this.modifiedDateTimeOnSelection.Value.Day;
            int year = this.modifiedDateTimeOnSelection.Value.Year;
            int hour = this.modifiedDateTimeOnSelection.Value.Hour;
            int minute = this.modifiedDateTimeOnSelection.Value.Minute;
            int second = this.modifiedDateTimeOnSelection.Value.Second;
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            if (spinnerColumn.ItemsSource != null && selectedIndex >= 0 && selectedIndex < spinnerColumn.ItemsSource.Count())
            {
                selectedItem = spinnerColumn.ItemsSource.ElementAt(selectedIndex).ToString();
            }

            if (selectedItem == null || this.modifiedDateTimeOnSelection == null)
            {
                return null;
            }
            if (spinnerColumn != null)
            {
                if (spinnerColumn.Field == DateTimeField.Day)
                {
                    // Numeric text is parsed with culture-invariant digits; text that is not a
                    // number makes Convert.ToInt32 throw a FormatException.
                    day = Convert.ToInt32(selectedItem, numberFormatInfo);
                }
                else if (spinnerColumn.Field == DateTimeField.Month)
                {
                    month = Convert.ToInt32(selectedItem, numberFormatInfo);
                }
                else if (spinnerColumn.Field == DateTimeField.MonthName)
                {
                    string[] names = spinnerColumn.Format == "MMM" || spinnerColumn.Format == "{month.abbreviated}" || spinnerColumn.Format == "{month.abbreviated(3)}" ? cultureInfo.DateTimeFormat.AbbreviatedMonthNames : cultureInfo.DateTimeFormat.MonthNames;
                    // The month is the one-based position of the name in the culture's list,
                    // matched ignoring case, and 0 when the name is not found.
                    month = Array.FindIndex(names, m => m.Equals(selectedItem, StringComparison.OrdinalIgnoreCase)) + 1;
                }
                else if (spinnerColumn.Field == DateTimeField.Year)
                {
                    if (selectedItem.Length == 4 || spinnerColumn.Format.ToLower(cultureInfo) == "yyyy" || spinnerColumn.Format.ToLower(cultureInfo) == "yyy" || spinnerColumn.Format == "{year.full}" || spinnerColumn.Format == "{year.full(2)}" || spinnerColumn.Format == "{year.abbreviated(4)}" || spinnerColumn.Format == "{year.full(4)}")
                    {
                        year = Convert.ToInt32(selectedItem, numberFormatInfo);
                    }
                    else if (spinnerColumn.Field == DateTimeField.Year)
                    {
                        int tempYear = Convert.ToInt32(selectedItem, numberFormatInfo);
                        // A two-digit year takes the pending value's first two digits; with a
                        // pending year of 2024, the item "7" becomes "20" + "07", giving 2007.
                        year = Convert.ToInt32(this.modifiedDateTimeOnSelection.Value.Year.ToString(numberFormatInfo).Substring(0, 2) + tempYear.ToString("D2", numberFormatInfo), numberFormatInfo);
                    }
                }
                else if (spinnerColumn.Field == DateTimeField.Hour12)
                {
                    hour = Convert.ToInt32((selectedItem), numberFormatInfo);
                    string designator = this.modifiedDateTimeOnSelection.Value.ToString("tt", cultureInfo.DateTimeFormat);
                    if (!String.IsNullOrEmpty(designator))
                    {
                        char pmchar = this.modifiedDateTimeOnSelection.Value.ToString("tt", cultureInfo.DateTimeFormat)[0];
                        if (!string.IsNullOrEmpty(cultureInfo.DateTimeFormat.PMDesignator) && cultureInfo.DateTimeFormat.PMDesignator[0] == pmchar)
                        {
                            // Same 12-hour mapping as in GetDateTime: PM adds 12 except for 12,
                            // and AM turns 12 into 0.
                            hour = (Convert.ToInt32(selectedItem, numberFormatInfo) + 12) == 24 ? 12 : (Convert.ToInt32(selectedItem, numberFormatInfo) + 12);
                        }
                        else
                        {
                            hour = (Convert.ToInt32(selectedItem, numberFormatInfo) - 12) == 0 ? 0 : Convert.ToInt32(selectedItem, numberFormatInfo);
                        }
                    }
                }
                else if (spinnerColumn.Field == DateTimeField.Hour24)
                {
                    hour = Convert.ToInt32((selectedItem), numberFormatInfo);
                }
                else if (spinnerColumn.Field == DateTimeField.Minute)
                {
                    minute = Convert.ToInt32(selectedItem, numberFormatInfo);
                }
                else if (spinnerColumn.Field == DateTimeField.Second)
                {
                    second = Convert.ToInt32((selectedItem), numberFormatInfo);
                }
                else if (spinnerColumn.Field == DateTimeField.Meridiem)
                {
                    if (!string.IsNullOrEmpty(cultureInfo.DateTimeFormat.AMDesignator) && cultureInfo.DateTimeFormat.AMDesignator.ToLower(cultureInfo)[0] == selectedItem.ToLower(cultureInfo)[0])
                    {
                        hour = hour >= 12 ? hour - 12 : hour;
                    }
                    else if (!string.IsNullOrEmpty(cultureInfo.DateTimeFormat.PMDesignator) && cultureInfo.DateTimeFormat.PMDesignator.ToLower(cultureInfo)[0] == selectedItem.ToLower(cultureInfo)[0])
                    {
                        hour = hour < 12 ? hour + 12 : hour;
                    }
                }
            }
            // The day is clamped to the Gregorian month length, because the parts here are
            // Gregorian and the DateTime constructor would reject a longer day.
            int daysInMonth = DateTime.DaysInMonth(year, month);
            if (day > daysInMonth)
            {
                day = daysInMonth;
            }
            // The new DateTime keeps the pending value's milliseconds and Kind, and the same
            // DateTimeOffset range clamp as GetDateTime follows.
            DateTime updatedDateTime = new DateTime(year, month, day, hour, minute, second, this.modifiedDateTimeOnSelection.Value.Millisecond, this.modifiedDateTimeOnSelection.Value.DateTime.Kind);
            if (updatedDateTime.ToUniversalTime() <= DateTimeOffset.MinValue.UtcDateTime)
            {
                dateTime = DateTimeOffset.MinValue.UtcDateTime;
            }
            else if (updatedDateTime.ToUniversalTime() >= DateTimeOffset.MaxValue.UtcDateTime)
            {
                dateTime = DateTimeOffset.MaxValue.UtcDateTime;
            }
            else
            {
                dateTime = new DateTimeOffset(updatedDateTime, modifiedDateTimeOnSelection.Value.Offset);
            }

            return dateTime;
        }

        /// <summary>
        /// Picks the container style in order: the column's style, the column's style selector,
        /// then the control's ItemContainerStyle, falling back to the column view's own style when
        /// none applies.
        /// </summary>
        private void UpdateStyle(DateTimeSpinnerColumn spinnerColumn, SpinnerItem spinnerItem)
        {
            Style itemContainerStyle = null;
            if (spinnerColumn.ItemContainerStyle != null)
            {
                itemContainerStyle = spinnerColumn.ItemContainerStyle;
            }
            else if (spinnerColumn.ItemContainerStyleSelector != null)
            {
                itemContainerStyle = spinnerColumn.ItemContainerStyleSelector.SelectStyle(spinnerItem.DataContext, spinnerItem);
            }
            else if (this.ItemContainerStyle != null)
            {
                itemContainerStyle = this.ItemContainerStyle;
            }

            if (itemContainerStyle == null)
            {
                itemContainerStyle = spinnerColumn.ColumnView.ItemContainerStyle;
            }

            spinnerItem.SetValue(SpinnerItem.StyleProperty, itemContainerStyle);
        }

        /// <summary>
        /// Picks the item template in order: the column's template, the column's selector, the
        /// control's ItemTemplate, then the control's selector, falling back to the column view's
        /// template when none applies.
        /// </summary>
        private void UpdateTemplate(DateTimeSpinnerColumn spinnerColumn, SpinnerItem spinnerItem)
        {
            DataTemplate itemTemplate = null;
            if (spinnerColumn.ItemTemplate != null)
            {
                itemTemplate = spinnerColumn.ItemTemplate;
            }
            else if (spinnerColumn.ItemTemplateSelector != null)
            {
                itemTemplate = spinnerColumn.ItemTemplateSelector.SelectTemplate(spinnerItem.DataContext, spinnerItem);
            }
            else if (this.ItemTemplate != null)
            {
                itemTemplate = this.ItemTemplate;
            }
            else if (this.ItemTemplateSelector != null)
            {
                itemTemplate = this.ItemTemplateSelector.SelectTemplate(spinnerItem.DataContext, spinnerItem);
            }

            if (itemTemplate == null)
            {
                itemTemplate = spinnerColumn.ColumnView.ItemTemplate;
            }

            spinnerItem.SetValue(SpinnerItem.ContentTemplateProperty, itemTemplate);
        }

        /// <summary>
        /// Reports whether a value falls on a blackout date; null, or a missing or empty
        /// collection, gives false. The value is first compared exactly, after conversion to the
        /// chosen calendar's fields. In Date validation mode any blackout entry with the same date
        /// part also matches, whatever its time.
        /// </summary>
        private bool IsBlackOutDate(DateTimeOffset? selectedDateTime)
        {
            if (selectedDateTime != null && this.BlackoutDates != null && this.BlackoutDates.Any())
            {
                var dateTimeOffset = GetDateTimeBasedOnCalendar(selectedDateTime.Value.DateTime);
                if (this.BlackoutDates.Contains(dateTimeOffset))
                {
                    return true;
                }
                else if (this.MinMaxDateValidationMode == Editors.MinMaxDateValidationMode.Date)
                {
                    foreach (DateTimeOffset blackoutDate in this.BlackoutDates)
                    {
                        if (blackoutDate.Date == selectedDateTime.Value.Date)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reports whether a value lies within MinDateTime to MaxDateTime and within the calendar's
        /// supported range; a null value counts as in range. In Date mode the date parts are
        /// compared first. The second check compares wall-clock DateTime values and ignores
        /// offsets, so in the default DateTime mode the time of day matters too; for example, a
        /// value at 10:00 on the minimum date is out of range when MinDateTime is at 10:30.
        /// </summary>
        private bool IsMinMaxRange(DateTimeOffset? selectedDate)
        {
            if (selectedDate != null)
            {
                var currentDate = (DateTimeOffset)selectedDate;
                var calendar = DateTimeHandler.GetCalendar(CalendarIdentifier);
                if (this.MinMaxDateValidationMode == Editors.MinMaxDateValidationMode.Date && (currentDate.Date < this.MinDateTime.Date || currentDate.Date > this.MaxDateTime.Date))
                {
                    return false;
                }
                if (currentDate.DateTime < this.MinDateTime.DateTime || currentDate.DateTime > this.MaxDateTime.DateTime || currentDate.DateTime < calendar.MinSupportedDateTime || currentDate.DateTime > calendar.MaxSupportedDateTime)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the enabled state of each column's selected container and of the OK button from the
        /// pending value, optionally revalidating all items first. Nothing happens while there is
        /// no pending value.
        /// </summary>
        private void UpdateSpinnerItemVisibility(bool canValidateSpinnerItem)
        {
            if (this.modifiedDateTimeOnSelection == null)
            {
                return;
            }
            bool canReset = false;
            if (canValidateSpinnerItem)
            {
                ValidateSpinnerPanel();
            }
            foreach (DateTimeSpinnerColumn spinnerColumn in Columns)
            {
                if (spinnerColumn.ColumnView != null && spinnerColumn.ColumnView.SpinnerPanel != null)
                {
                    foreach (SpinnerItem spinnerItem in spinnerColumn.ColumnView.SpinnerPanel.Children)
                    {
                        DateTimeFieldItemInfo dateTimeFieldItemInfo = spinnerItem.DataContext as DateTimeFieldItemInfo;
                        // canReset becomes true when any selected item is disabled as a blackout,
                        // and it then disables every selected container, not only the blacked-out
                        // one.
                        if (dateTimeFieldItemInfo != null && spinnerItem.IsSelected && !dateTimeFieldItemInfo.IsEnabled)
                        {
                            canReset = true;
                        }
                    }
                }
            }
            foreach (DateTimeSpinnerColumn spinnerColumn in Columns)
            {
                if (spinnerColumn.ColumnView != null && spinnerColumn.ColumnView.SpinnerPanel != null)
                {
                    // The items panel is looked up in the column view's visual tree for the
                    // enabling pass.
                    var spinnerPanel = VisualTree.FindDescendant<SpinnerItemsPanel>(spinnerColumn.ColumnView);
                    foreach (SpinnerItem spinnerItem in spinnerPanel.Children)
                    {
                        DateTimeFieldItemInfo dateTimeFieldItemInfo = spinnerItem.DataContext as DateTimeFieldItemInfo;
                        if (dateTimeFieldItemInfo != null && spinnerItem.IsSelected)
                        {
                            // A selected container stays enabled only when its item is enabled,
                            // not blacked out, within range, and no selected item in any column is
                            // blocked.
                            spinnerItem.IsEnabled = dateTimeFieldItemInfo.IsEnabled && !IsBlackOutDate(dateTimeFieldItemInfo.DateTime) && !canReset && IsMinMaxRange(dateTimeFieldItemInfo.DateTime);
                        }
                    }
                }
            }
            if (this.okButton != null)
            {
                // The OK button is enabled exactly when the pending value could be committed: not
                // blacked out, no blocked selection and within range.
                this.okButton.IsEnabled = !this.IsBlackOutDate(this.modifiedDateTimeOnSelection) && !this.IsSelectedItemBlocked() && this.IsMinMaxRange(this.modifiedDateTimeOnSelection);
            }
        }

        /// <summary>
        /// Every formatter is reset first, so a field that no longer has a column does not keep an
        /// old formatter. One formatter is then built per column; if two columns share a field, the
        /// later column's formatter is kept.
        /// </summary>
        private void UpdateFormatter()
        {
            dayFormater = null;
            monthFormater = null;
            yearFormater = null;
            hourFormater = null;
            minuteFormater = null;
            secondFormater = null;
            foreach (DateTimeSpinnerColumn spinnerColumn in this.Columns)
            {
                this.SetFormater(spinnerColumn);
            }
        }
    }
}
