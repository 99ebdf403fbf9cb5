using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Syncfusion.Core.WinUI;
using Syncfusion.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Core;
using Syncfusion.UI.Xaml.Editors;
using System;
using System.Globalization;
using Windows.Globalization;
using Windows.System.Profile;


namespace Syncfusion.UI.Xaml.Calendar
{
	/// <summary>
	/// Represents a control that allows user to select a single day, a contiguous date range, or non-contiguous date ranges.
	/// </summary>
	/// <remarks>
	/// SfCalendarDateRangePicker control includes a text box that displays the selected date or range of dates, 
	/// and allows you to enter or edit a specific date or range. 
	/// When you click the calendar icon, a calendar opens, enabling you to select a specific date or a range from the calendar.
	/// </remarks>
	/// <example>
	/// The following sample shows how to create an SfCalendarDateRangePicker.
	/// <code lang="XAML">
	///	<syncfusion:SfCalendarDateRangePicker  x:Name="DateRangePicker"/> 
	/// </code>
	/// <code lang="C#">
	///		<![CDATA[SfCalendarDateRangePicker dateRangePicker = new SfCalendarDateRangePicker();
	///		this.Content = dateRangePicker;]]>
	/// </code>
	/// </example>
	public class SfCalendarDateRangePicker : SfDropDownBase
	{
		#region DependencyProperty

		/// <summary>
		/// This <see cref="DependencyProperty"/> property represents the currently selected date range from the <see cref="SfCalendarDateRangePicker"/>.
		/// </summary>
		public static readonly DependencyProperty SelectedRangeProperty =
			DependencyProperty.Register(
				nameof(SelectedRange),
				typeof(DateTimeOffsetRange),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedRangeChanged)));

		/// <summary>
		/// An integer value that represents the minimum number of dates allowed within a selected range.
		/// </summary>
		public static readonly DependencyProperty MinDatesCountInRangeProperty =
			DependencyProperty.Register(
				nameof(MinDatesCountInRange),
				typeof(ulong),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(0ul, new PropertyChangedCallback(OnMinDateCountChanged)));

		/// <summary>
		/// An integer value that represents the maximum number of dates allowed within a selected range.
		/// </summary>
		public static readonly DependencyProperty MaxDatesCountInRangeProperty =
			DependencyProperty.Register(
				nameof(MaxDatesCountInRange),
				typeof(object),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(null, new PropertyChangedCallback(OnMaxDateCountChanged)));

		/// <summary>
		/// Gets or sets a value indicating whether the SfCalendarDateRangePicker should show a calendar.
		/// </summary>
		public static readonly DependencyProperty ShowCalendarProperty =
			DependencyProperty.Register(
				nameof(ShowCalendar),
				typeof(bool),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(true, new PropertyChangedCallback(OnShowCalendarChanged)));

		/// <summary>
		/// Identifies the <see cref="Preset"/> dependency property, allowing you to specify presets using string content.
		/// </summary>
		public static readonly DependencyProperty PresetProperty =
			DependencyProperty.Register(
				nameof(Preset),
				typeof(object),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(null, new PropertyChangedCallback(OnPresetChanged)));

		/// <summary>
		/// Identifies the <see cref="PresetTemplate"/> dependency property, allowing you to apply styling to a string preset.
		/// </summary>
		public static readonly DependencyProperty PresetTemplateProperty =
			DependencyProperty.Register(
				nameof(PresetTemplate),
				typeof(DataTemplate),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="PresetPosition"/> dependency property, which controls the position of the presets in the <see cref="SfCalendarDateRangePicker"/> flyout.
		/// </summary>
		public static readonly DependencyProperty PresetPositionProperty =
			DependencyProperty.Register(
				nameof(PresetPosition),
				typeof(PresetPosition),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(PresetPosition.End, new PropertyChangedCallback(OnPresetPositionChanged)));

		/// <summary>
		/// Identifies the <see cref="DateRangePicker.MinDate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinDateProperty =
			DependencyProperty.Register(
				nameof(MinDate),
				typeof(DateTimeOffset),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(new DateTimeOffset(1920, 1, 1, 0, 0, 0, TimeSpan.Zero)));

		/// <summary>
		/// Identifies the <see cref="DateRangePicker.MaxDate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaxDateProperty =
			DependencyProperty.Register(
				nameof(MaxDate),
				typeof(DateTimeOffset),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(new DateTimeOffset(2120, 12, 31, 23, 59, 59, TimeSpan.Zero)));

		/// <summary>
		/// Identifies the CalendarIdentifier dependency property.
		/// </summary>
		public static readonly DependencyProperty CalendarIdentifierProperty =
			DependencyProperty.Register(
				nameof(CalendarIdentifier),
				typeof(string),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(CalendarIdentifiers.Gregorian));

		/// <summary>
		/// Identifies the MaxDisplayMode dependency property.
		/// </summary>
		public static readonly DependencyProperty MaxDisplayModeProperty =
			DependencyProperty.Register(
				nameof(MaxDisplayMode),
				typeof(CalendarDisplayMode),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(CalendarDisplayMode.Century));

		/// <summary>
		/// Identifies the MinDisplayMode dependency property.
		/// </summary>
		public static readonly DependencyProperty MinDisplayModeProperty =
			DependencyProperty.Register(
				nameof(MinDisplayMode),
				typeof(CalendarDisplayMode),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(CalendarDisplayMode.Month));

		/// <summary>
		/// Identifies the FirstDayOfWeek dependency property.
		/// </summary>
		public static readonly DependencyProperty FirstDayOfWeekProperty =
			DependencyProperty.Register(
				nameof(FirstDayOfWeek),
				typeof(FirstDayOfWeek),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(FirstDayOfWeek.Auto));

		/// <summary>
		/// Identifies the DateRangePicker.MonthHeaderFormat dependency property.
		/// </summary>
		public static readonly DependencyProperty MonthHeaderFormatProperty =
			DependencyProperty.Register(
				nameof(MonthHeaderFormat),
				typeof(string),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata("month year"));

		/// <summary>
		/// Identifies the DateRangePicker.DayOfWeekFormat dependency property.
		/// </summary>
		public static readonly DependencyProperty DayOfWeekFormatProperty =
			DependencyProperty.Register(
				nameof(DayOfWeekFormat),
				typeof(string),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata("{dayofweek.abbreviated(2)}"));

		/// <summary>
		/// Identifies the DateRangePicker.MonthFormat dependency property.
		/// </summary>
		public static readonly DependencyProperty MonthFormatProperty =
			DependencyProperty.Register(
				nameof(MonthFormat),
				typeof(string),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata("{month.abbreviated}"));

		/// <summary>
		/// Identifies the DateRangePicker.DayFormat dependency property.
		/// </summary>
		public static readonly DependencyProperty DayFormatProperty =
			DependencyProperty.Register(
				nameof(DayFormat),
				typeof(string),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata("{day.integer}"));

		/// <summary>
		/// Identifies the DateRangePicker.BlackoutDates dependency property.
		/// </summary>
		public static readonly DependencyProperty BlackoutDatesProperty =
			DependencyProperty.Register(
				nameof(BlackoutDates),
				typeof(DateTimeOffsetCollection),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(null));


		/// <summary>
		/// Identifies the DisplayDateFormat dependency property.
		/// </summary>
		public static readonly DependencyProperty DisplayDateFormatProperty =
			DependencyProperty.Register(
				nameof(DisplayDateFormat),
				typeof(string),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata("{0:d} - {1:d}", new PropertyChangedCallback(OnFormatStringChanged)));

		/// <summary>
		/// Identifies the PlaceholderText dependency property.
		/// </summary>
		public static readonly DependencyProperty PlaceholderTextProperty =
			DependencyProperty.Register(
				nameof(PlaceholderText),
				typeof(string),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata("Select a date range", new PropertyChangedCallback(OnPlaceHolderTextChanged)));

		/// <summary>
		/// Identifies the ShowWeekNumbers dependency property.
		/// </summary>
		public static readonly DependencyProperty ShowWeekNumbersProperty =
			DependencyProperty.Register(
				nameof(ShowWeekNumbers),
				typeof(bool),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(false));

		/// <summary>
		/// Identifies the WeekNumberRule dependency property.
		/// </summary>
		public static readonly DependencyProperty WeekNumberRuleProperty =
			DependencyProperty.Register(
				nameof(WeekNumberRule),
				typeof(CalendarWeekRule),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(CalendarWeekRule.FirstDay));

		/// <summary>
		/// Identifies the WeekNumberFormat dependency property.
		/// </summary>
		public static readonly DependencyProperty WeekNumberFormatProperty =
			DependencyProperty.Register(
				nameof(WeekNumberFormat),
				typeof(string),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata("#"));

		/// <summary>
		/// Identifies the Header dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register(
				nameof(Header),
				typeof(object),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(null, new PropertyChangedCallback(OnHeaderChanged)));

		/// <summary>
		/// Identifies the HeaderTemplate dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTemplateProperty =
			DependencyProperty.Register(
				nameof(HeaderTemplate),
				typeof(DataTemplate),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(null));

		/// <summary>
		/// Identifies the Description dependency property.
		/// </summary>
		public static readonly DependencyProperty DescriptionProperty =
			DependencyProperty.Register(
				nameof(Description),
				typeof(object),
				typeof(SfCalendarDateRangePicker),
				new PropertyMetadata(null));
		#endregion

	#region Private members & constants

		//Constant
		private const string HeaderPresenter = "HeaderContentPresenter";
		private const string DescriptionPresenter = "DescriptionPresenter";


		private ContentPresenter headerPresenter;
		private DropDownFlyout flyout;
		private DateRangeFlyoutPresenter flyoutPresenter;
		private TextBox maskTextBox;
		private DateTimeHandler dateTimeHandlerValue;

		/// <summary>
		/// Message used when a selected range breaks the MinDatesCountInRange and
		/// MaxDatesCountInRange limits.
		/// </summary>
		private string minMaxDayCountException = "Date Range should be within MinDatesCountInRange and MaxDatesCountInRange";
		#endregion

		#region Event
		/// <summary>
		/// Occurs when an item is prepared.
		/// </summary>
		public event EventHandler<CalendarItemPreparedEventArgs>? ItemPrepared;

		/// <summary>
		/// Fires whenever the SelectedDateRange property changes.
		/// </summary>
		public event EventHandler<SelectedDateRangeChangedEventArgs> SelectedDateRangeChanged;

		#endregion

		#region Public property

		/// <summary>
		/// Gets or sets the selected date range from <see cref="SfCalendarDateRangePicker"/>.
		/// </summary>
		public DateTimeOffsetRange? SelectedRange
		{
			get { return (DateTimeOffsetRange)GetValue(SelectedRangeProperty); }
			set { SetValue(SelectedRangeProperty, value); }
		}

		/// <summary>
		/// Gets or sets an integer value that represents the minimum number of dates allowed within a selected range.
		/// </summary>
		public ulong MinDatesCountInRange
		{
			get { return (ulong)GetValue(MinDatesCountInRangeProperty); }
			set { SetValue(MinDatesCountInRangeProperty, value); }
		}

		/// <summary>
		/// Gets or sets an integer value that represents the maximum number of dates allowed within a selected range.
		/// </summary>
		public ulong? MaxDatesCountInRange
		{
			get { return (ulong?)GetValue(MaxDatesCountInRangeProperty); }
			set { SetValue(MaxDatesCountInRangeProperty, value); }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the calendar should be visible in the flyout.
		/// </summary>
		public bool ShowCalendar
		{
			get { return (bool)GetValue(ShowCalendarProperty); }
			set { SetValue(ShowCalendarProperty, value); }
		}

		/// <summary>
		/// Gets or sets the presets to be applied to the <see cref="SfCalendarDateRangePicker"/> flyout.
		/// </summary>
		/// <remarks>
		/// When setting the presets, you can use either an object with a <see cref="PresetTemplate"/> property 
		/// or a <see cref="System.Collections.IEnumerable"/> of <see cref="Object"/>. Setting presets to 
		/// a <see cref="System.Collections.IEnumerable"/> generates a list of presets, each represented by a <see cref="Syncfusion.UI.Xaml.Editors.DateRangePreset"/> object 
		/// with appropriately calculated <see cref="DateTimeOffsetRange"/> based on the given presets. 
		/// Each <see cref="Syncfusion.UI.Xaml.Editors.DateRangePreset"/> object is created using predefined <see cref="Syncfusion.UI.Xaml.Editors.RangeType"/> and the corresponding preset header.
		/// </remarks>
		/// <value>The <see cref="object"/> that represents the preset in <see cref="SfCalendarDateRangePicker"/>.</value>
		public object? Preset
		{
			get { return GetValue(PresetProperty); }
			set { SetValue(PresetProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Microsoft.UI.Xaml.DataTemplate"/> that applies styling to the string presets.
		/// </summary>
		/// <value>The <see cref="DataTemplate"/> that applies styling to the string presets.</value>
		public DataTemplate PresetTemplate
		{
			get { return (DataTemplate)GetValue(PresetTemplateProperty); }
			set { SetValue(PresetTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the position of the <see cref="DateRangePickerCalendar.Preset"/> within the <see cref="DateRangeButton"/> in the <see cref="DateRangePickerCalendar"/> UI.
		/// </summary>
		/// <remarks>
		/// If the <see cref="PresetPosition"/> property value set as <see cref="PresetPosition.Start"/>, then presets will be placed at the 
		/// top of <see cref="DateRangeButton"/> in <see cref="DateRangePickerCalendar"/>, else presets will be placed at the bottom of the <see cref="DateRangeButton"/> in <see cref="DateRangePickerCalendar"/> UI.
		/// </remarks>
		public PresetPosition PresetPosition
		{
			get { return (PresetPosition)GetValue(PresetPositionProperty); }
			set { SetValue(PresetPositionProperty, value); }
		}

		/// <summary>
		/// Gets or sets the specifies the first day of the week.
		/// </summary>
		public FirstDayOfWeek FirstDayOfWeek
		{
			get { return (FirstDayOfWeek)GetValue(FirstDayOfWeekProperty); }
			set { SetValue(FirstDayOfWeekProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value indicates the minimum view that user can navigate with SfCalendar.
		/// </summary>
		public CalendarDisplayMode MinDisplayMode
		{
			get { return (CalendarDisplayMode)GetValue(MinDisplayModeProperty); }
			set { SetValue(MinDisplayModeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value indicates the maximum view that user can navigate with SfCalendar.
		/// </summary>
		public CalendarDisplayMode MaxDisplayMode
		{
			get { return (CalendarDisplayMode)GetValue(MaxDisplayModeProperty); }
			set { SetValue(MaxDisplayModeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value indicates identifier that is used to compute the calendar's representation.
		/// </summary >
		public string CalendarIdentifier
		{
			get { return (string)GetValue(CalendarIdentifierProperty); }
			set { SetValue(CalendarIdentifierProperty, value); }
		}

		/// <summary>
		/// Gets or sets the specifies the MinDate.
		/// </summary>
		public DateTimeOffset MinDate
		{
			get { return (DateTimeOffset)GetValue(MinDateProperty); }
			set { SetValue(MinDateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the specifies the MaxDate.
		/// </summary>
		public DateTimeOffset MaxDate
		{
			get { return (DateTimeOffset)GetValue(MaxDateProperty); }
			set { SetValue(MaxDateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the day format.
		/// </summary>
		public string DayFormat
		{
			get { return (string)GetValue(DayFormatProperty); }
			set { SetValue(DayFormatProperty, value); }
		}

		/// <summary>
		/// Gets or sets the month format.
		/// </summary>
		public string MonthFormat
		{
			get { return (string)GetValue(MonthFormatProperty); }
			set { SetValue(MonthFormatProperty, value); }
		}

		/// <summary>
		/// Gets or sets the day of week format.
		/// </summary>
		public string DayOfWeekFormat
		{
			get { return (string)GetValue(DayOfWeekFormatProperty); }
			set { SetValue(DayOfWeekFormatProperty, value); }
		}

		/// <summary>
		/// Gets or sets the month header format.
		/// </summary>
		public string MonthHeaderFormat
		{
			get { return (string)GetValue(MonthHeaderFormatProperty); }
			set { SetValue(MonthHeaderFormatProperty, value); }
		}

		/// <summary>
		/// Gets or sets Blackout Dates.
		/// </summary>
		public DateTimeOffsetCollection BlackoutDates
		{
			get { return (DateTimeOffsetCollection)GetValue(BlackoutDatesProperty); }
			set { SetValue(BlackoutDatesProperty, value); }
		}

		/// <summary>
		/// Gets or sets the format of the date value displayed in the selector control input
		/// field, when the value is non-null.
		/// </summary>
		public string DisplayDateFormat
		{
			get { return (string)GetValue(DisplayDateFormatProperty); }
			set { SetValue(DisplayDateFormatProperty, value); }
		}

		/// <summary>
		/// Gets or sets a string that is shown inside the selector control input field
		/// when <see cref="SfCalendarDateRangePicker.SelectedRange"/> is null.
		/// </summary>
		public string PlaceholderText
		{
			get { return (string)GetValue(PlaceholderTextProperty); }
			set { SetValue(PlaceholderTextProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the week numbers should be displayed
		/// on the calendar.
		/// </summary>
		public bool ShowWeekNumbers
		{
			get { return (bool)GetValue(ShowWeekNumbersProperty); }
			set { SetValue(ShowWeekNumbersProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value indicates the rule for determining the first week of
		/// the year.
		/// </summary>
		public CalendarWeekRule WeekNumberRule
		{
			get { return (CalendarWeekRule)GetValue(WeekNumberRuleProperty); }
			set { SetValue(WeekNumberRuleProperty, value); }
		}

		/// <summary>
		/// Gets or sets the week number format.
		/// </summary>
		/// <value>The format is applied to the week number if the <see cref="SfCalendar.ShowWeekNumbers"/> is set to true, the format will be applied to week number text.</value>
		public string WeekNumberFormat
		{
			get { return (string)GetValue(WeekNumberFormatProperty); }
			set { SetValue(WeekNumberFormatProperty, value); }
		}

		/// <summary>
		/// Gets or Sets the Header text for <see cref="SfCalendarDateRangePicker"/>.
		/// </summary>
		public object Header
		{
			get { return GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}

		/// <summary>
		/// Gets or Sets the Template for the header.
		/// </summary>
		public DataTemplate HeaderTemplate
		{
			get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
			set { SetValue(HeaderTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or Sets the Description for the <see cref="SfCalendarDateRangePicker"/>.
		/// </summary>
		public object Description
		{
			get { return GetValue(DescriptionProperty); }
			set { SetValue(DescriptionProperty, value); }
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new instance of the <see cref="SfCalendarDateRangePicker"/> class.
		/// </summary>
		public SfCalendarDateRangePicker()
		{
			this.DefaultStyleKey = typeof(SfCalendarDateRangePicker);
			this.dateTimeHandlerValue = new DateTimeHandler();
			AttachFlyout();
			this.Loaded += OnLoaded;
			this.Unloaded += OnUnloaded;
		}
		#endregion

		#region Override Method

		/// <inheritdoc/>
		protected override void OnApplyTemplate()
		{
			// The flyout attached in the constructor is read back here. It is null if a different
			// type was attached.
			this.flyout = FlyoutBase.GetAttachedFlyout(this) as DropDownFlyout;
			InitializeValues();
			this.headerPresenter = GetTemplateChild(HeaderPresenter) as ContentPresenter;
			DateTimePickerBase.UpdateHeaderPresenterState(this.headerPresenter, this.HeaderTemplate, this.Header);
			this.GetTemplateChild(DescriptionPresenter);
			base.OnApplyTemplate();
		}

		/// <inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				// If the drop-down was never opened, no presenter was stored, so the flyout's
				// child is disposed directly.
				if (this.flyoutPresenter != null)
				{
					this.flyoutPresenter.Dispose();
					this.flyoutPresenter = null;
				}
				else
				{
					var presenter = this.flyout?.GetChild() as DateRangeFlyoutPresenter;
					if (presenter != null)
					{
						presenter.Dispose();
					}
				}

				if (this.headerPresenter != null)
				{
					this.headerPresenter = null;
				}

				if (this.flyout != null)
				{
					this.flyout = null;
				}

				if (this.dateTimeHandlerValue != null)
				{
					this.dateTimeHandlerValue = null;
				}
			}
		}

		/// <inheritdoc cref="Syncfusion.UI.Xaml.Editors.SfDropDownBase.OnAcceptButtonClicked"/>
		protected override void OnAcceptButtonClicked()
		{
			if (this.flyoutPresenter != null)
			{
				// Only a non-null range that differs from the current one is copied back. A null
				// range in the presenter leaves SelectedRange unchanged.
				if (this.flyoutPresenter.SelectedRange != null && !CalendarExtentions.IsEqual(flyoutPresenter.SelectedRange, SelectedRange))
				{
					SelectedRange = this.flyoutPresenter.SelectedRange;
				}
			}
			base.OnAcceptButtonClicked();
		}

		/// <inheritdoc/>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new CalendarDateRangePickerAutomationPeer(this);
		}
		#endregion

		#region on Pointer state changed
		/// <inheritdoc cref="UIElement.OnPointerEntered"/>
		protected override void OnPointerEntered(PointerRoutedEventArgs e)
		{
			base.OnPointerEntered(e);

			// While the drop-down presenter is loaded, pointer events do not change the visual
			// state.
			if (this.flyoutPresenter != null && flyoutPresenter.IsLoaded)
			{
				return;
			}

			// Only an unfocused text box gets pointer visual states, so the focus look is not
			// replaced.
			if (maskTextBox != null && this.maskTextBox.FocusState == FocusState.Unfocused)
			{
				VisualStateManager.GoToState(this, "PointerOver", true);
			}
		}

		/// <inheritdoc cref="UIElement.OnPointerPressed"/>
		protected override void OnPointerPressed(PointerRoutedEventArgs e)
		{
			base.OnPointerPressed(e);
			if (this.flyoutPresenter != null && flyoutPresenter.IsLoaded)
			{
				return;
			}
			if (maskTextBox != null && this.maskTextBox.FocusState == FocusState.Unfocused)
			{
				VisualStateManager.GoToState(this, "Pressed", true);
			}
		}

		/// <inheritdoc cref="UIElement.OnPointerExited"/>
		protected override void OnPointerExited(PointerRoutedEventArgs e)
		{
			base.OnPointerExited(e);
			this.GoToNormalState();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Updates the flyout only if it has been created. Otherwise OnFlyoutPresenterLoaded sets
		/// these states on the next open.
		/// </summary>
		private static void OnPresetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var rangePicker = d as SfCalendarDateRangePicker;

			if (rangePicker != null)
			{
				var flyout = rangePicker.flyoutPresenter;
				if (flyout != null)
				{
					VisualStateManager.GoToState(flyout, rangePicker.Preset != null ? "ShowPresets" : "Normal", false);
					// The separator is shown only when both the calendar and the presets are
					// visible.
					VisualStateManager.GoToState(flyout, rangePicker.ShowCalendar && rangePicker.Preset != null ? "ShowSeparator" : "HideSeparator", false);
				}
			}
		}

		private static void OnPresetPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var rangePicker = d as SfCalendarDateRangePicker;
			var flyout = rangePicker?.flyoutPresenter;
			if (flyout != null)
			{
				VisualStateManager.GoToState(flyout, rangePicker?.PresetPosition == PresetPosition.End ? "EndAlignment" : "StartAlignment", false);
			}
		}

		private static void OnMinDateCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var dateRangePicker = d as SfCalendarDateRangePicker;
			if (dateRangePicker != null)
			{
				// A null MaxDatesCountInRange makes this comparison false, so no maximum is
				// forced. Raising the maximum here runs OnMaxDateCountChanged, which then finds
				// both values equal and leaves the minimum alone, so the two callbacks do not
				// loop.
				if (dateRangePicker.MaxDatesCountInRange < dateRangePicker.MinDatesCountInRange)
				{
					dateRangePicker.MaxDatesCountInRange = dateRangePicker.MinDatesCountInRange;
				}

				if (dateRangePicker.SelectedRange?.HasRange() == true)
				{
					// Counts whole days between the end and the start, so a range whose ends are
					// four days apart gives 4. If either end is null the difference is null and
					// falls back to zero days.
					var count = dateRangePicker.SelectedRange.EndDate - dateRangePicker.SelectedRange.StartDate ?? TimeSpan.Zero;
					// Convert.ToInt64 throws OverflowException for a ulong above long.MaxValue. A
					// current range shorter than the new minimum is cleared rather than stretched.
					if (Convert.ToInt64(dateRangePicker.MinDatesCountInRange) > count.Days)
					{
						dateRangePicker.SelectedRange = null;
					}
				}
			}
		}

		private static void OnShowCalendarChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var dateRange = d as SfCalendarDateRangePicker;
			if (dateRange?.flyoutPresenter != null)
			{
				VisualStateManager.GoToState(dateRange.flyoutPresenter, dateRange.ShowCalendar ? "ShowCalendar" : "HideCalendar", false);
				// Same separator rule as in OnPresetChanged, because it depends on both
				// ShowCalendar and Preset.
				VisualStateManager.GoToState(dateRange.flyoutPresenter, dateRange.ShowCalendar && dateRange.Preset != null ? "ShowSeparator" : "HideSeparator", false);
			}
		}

		private static void OnMaxDateCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var dateRangePicker = d as SfCalendarDateRangePicker;
			if (dateRangePicker != null)
			{
				// A null maximum makes this comparison false, so the cast below never sees null.
				// Lowering the minimum to equal the maximum runs OnMinDateCountChanged, which
				// finds nothing more to clamp.
				if (dateRangePicker.MinDatesCountInRange > dateRangePicker.MaxDatesCountInRange)
				{
					dateRangePicker.MinDatesCountInRange = (ulong)dateRangePicker.MaxDatesCountInRange;
				}

				// A null maximum means no upper limit, so the range is kept.
				if (dateRangePicker?.SelectedRange?.HasRange() == true && dateRangePicker.MaxDatesCountInRange != null)
				{
					// Same day count as in OnMinDateCountChanged: end minus start, or zero when an
					// end is null.
					var count = dateRangePicker.SelectedRange.EndDate - dateRangePicker.SelectedRange.StartDate ?? TimeSpan.Zero;
					if (Convert.ToInt64(dateRangePicker.MaxDatesCountInRange) < count.Days)
					{
						dateRangePicker.SelectedRange = null;
					}
				}
			}
		}
		private static void OnSelectedRangeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var rangePicker = sender as SfCalendarDateRangePicker;
			if (rangePicker != null)
			{
				var oldValue = args.OldValue as DateTimeOffsetRange;
				var newValue = args.NewValue as DateTimeOffsetRange;
				// The public event is raised first, with the old and new ranges. Either may be
				// null or an incomplete range.
				if (rangePicker.SelectedDateRangeChanged != null)
				{
					var argument = new SelectedDateRangeChangedEventArgs(oldValue, newValue);
					rangePicker.SelectedDateRangeChanged(rangePicker, argument);
				}

				if (rangePicker.flyoutPresenter != null)
				{
					// Keeps an open drop-down showing the same range. Its own change notification
					// returns through OnRangeSelectorSelectedDateRangeChanged, where the IsEqual
					// check ends the round trip.
					rangePicker.flyoutPresenter.SelectedRange = newValue;
				}

				rangePicker.RaiseAutomationSelectedRangeChangedEvent(newValue);

				// The text box shows only a complete range. Anything else, including null, clears
				// the text.
				if (newValue?.HasRange() == true)
				{
					rangePicker.UpdateDisplayValue(newValue);

					if (rangePicker.MaxDatesCountInRange != null || rangePicker.MinDatesCountInRange != 0)
					{
						var count = newValue.EndDate - newValue.StartDate ?? TimeSpan.Zero;
						// Each limit is checked when it is set (a maximum, or a non-zero minimum).
						// It comes after the change event, the flyout sync, the automation event
						// and the text update, and the property already holds the new value when
						// the exception is thrown.
						if (count.Days < Convert.ToInt64(rangePicker.MinDatesCountInRange) || (rangePicker.MaxDatesCountInRange != null && count.Days > Convert.ToInt64(rangePicker.MaxDatesCountInRange.Value)))
						{
							throw new InvalidOperationException(rangePicker.minMaxDayCountException);
						}
					}
				}
				else if (rangePicker.maskTextBox != null)
				{
					rangePicker.maskTextBox.Text = string.Empty;
				}

				if (newValue?.HasRange() == true)
				{
					rangePicker?.dateTimeHandlerValue?.UpdateDisplayText();
					// Without submit buttons a complete selection closes the drop-down straight
					// away. With them, the user closes it through the accept path.
					if (rangePicker?.ShowSubmitButtons == false)
						rangePicker?.CloseDropDown();
				}
			}
		}

		private static void OnFormatStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			var dateRangePicker = obj as SfCalendarDateRangePicker;
			// With no selection there is nothing to reformat. The next complete range picks up the
			// new format.
			if (dateRangePicker != null && dateRangePicker.SelectedRange != null)
			{
				dateRangePicker.UpdateDisplayValue(dateRangePicker.SelectedRange);
				dateRangePicker.UpdateValues();
				dateRangePicker.dateTimeHandlerValue?.UpdateDisplayText();
			}
		}

		private static void OnPlaceHolderTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			var dateRangePicker = obj as SfCalendarDateRangePicker;
			if (dateRangePicker != null)
			{
				if (dateRangePicker.maskTextBox != null)
				{
					dateRangePicker.maskTextBox.PlaceholderText = dateRangePicker.PlaceholderText;
				}
			}
		}

		private static void OnHeaderChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			var control = obj as SfCalendarDateRangePicker;
			if (control == null)
				return;

			DateTimePickerBase.UpdateHeaderPresenterState(control.headerPresenter, control.HeaderTemplate, control.Header);
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			// The handler removes itself, so it runs only for the first unload.
			this.UnHookEvents();
			this.Unloaded -= OnUnloaded;
			var presenter = this.FindDescendant<ContentPresenter>();
			if (presenter != null)
			{
				presenter.Loaded -= OnContentPresenterLoaded;
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			LicenseHelper.ValidateLicense(this.XamlRoot, false);
			InitializeValues();
		}

		/// <summary>
		/// Runs from both OnApplyTemplate and OnLoaded. Removing the handler before adding it keeps
		/// a single subscription.
		/// </summary>
		private void InitializeValues()
		{
			var presenter = this.FindDescendant<ContentPresenter>();
			if (presenter != null)
			{
				presenter.Loaded -= OnContentPresenterLoaded;
				presenter.Loaded += OnContentPresenterLoaded;
			}
		}

		private void HookEvents()
		{
			// Unhooking first makes repeated calls safe. OnContentPresenterLoaded calls this
			// method twice.
			this.UnHookEvents();

			if (this.flyout != null)
			{
				this.flyout.Opening += OnFlyoutOpening;
				this.flyout.Closed += OnFlyoutClosed;
			}

			if (this.maskTextBox != null)
			{
				this.maskTextBox.GotFocus += TextBoxOnGotFocus;
				this.maskTextBox.LostFocus += TextBoxOnLostFocus;
			}

		}

		private void UnHookEvents()
		{

			if (this.flyout != null)
			{
				this.flyout.Opening -= OnFlyoutOpening;
				this.flyout.Closed -= OnFlyoutClosed;
			}

			if (this.maskTextBox != null)
			{
				this.maskTextBox.GotFocus -= TextBoxOnGotFocus;
				this.maskTextBox.LostFocus -= TextBoxOnLostFocus;
			}

		}

		private void OnContentPresenterLoaded(object sender, RoutedEventArgs e)
		{
			// The first text box found is kept for the life of the control.
			this.maskTextBox = this.maskTextBox ?? this.FindDescendant<TextBox>();
			if (this.maskTextBox != null)
			{
				this.maskTextBox.PlaceholderText = this.PlaceholderText;
				// The box is read-only. Its text is written only by UpdateDisplayValue and the
				// clearing paths.
				this.maskTextBox.IsReadOnly = true;
				this.HookEvents();
				this.UpdateValues();
				this.dateTimeHandlerValue?.UpdateDisplayText();
			}

			// A range set before the template loaded is shown once the text box is found.
			if (this.SelectedRange != null)
			{
				UpdateDisplayValue(this.SelectedRange);
			}

			HookEvents();
		}

		private void OnFlyoutClosed(object sender, object e)
		{
			if (this.flyoutPresenter != null)
			{
				this.flyoutPresenter.SelectedDateRangeChanged -= OnRangeSelectorSelectedDateRangeChanged;
				this.flyoutPresenter.ItemPrepared -= OnRangeSelectorItemPrepared;
			}

			if (maskTextBox != null && this.maskTextBox.FocusState == FocusState.Unfocused)
			{
				VisualStateManager.GoToState(this, "Normal", true);
			}
		}

		private void OnFlyoutOpening(object sender, object e)
		{
			// The presenter is looked up again on every opening. Range and selection handlers are
			// added here and removed in OnFlyoutClosed, so each open has one subscription.
			this.flyoutPresenter = flyout?.GetChild() as DateRangeFlyoutPresenter;
			if (this.flyoutPresenter != null)
			{
				this.flyoutPresenter.Loaded += OnFlyoutPresenterLoaded;
				this.flyoutPresenter.MaxDatesCountInRange = this.MaxDatesCountInRange;
				this.flyoutPresenter.MinDatesCountInRange = this.MinDatesCountInRange;
				this.flyoutPresenter.MinDate = this.MinDate;
				this.flyoutPresenter.MaxDate = this.MaxDate;
				// When the picker has no range, the presenter keeps whatever range it already
				// holds.
				this.flyoutPresenter.SelectedRange = SelectedRange ?? flyoutPresenter.SelectedRange;
				this.flyoutPresenter.SelectedDateRangeChanged += OnRangeSelectorSelectedDateRangeChanged;
				this.flyoutPresenter.ItemPrepared += OnRangeSelectorItemPrepared;
			}
		}

		private void TextBoxOnGotFocus(object sender, RoutedEventArgs e)
		{
			// Focused is shown only for programmatic focus. Other kinds of focus show Normal.
			VisualStateManager.GoToState(this, this.maskTextBox?.FocusState == FocusState.Programmatic ? "Focused" : "Normal", true);
		}

		private void TextBoxOnLostFocus(object sender, RoutedEventArgs e)
		{
			this.GoToNormalState();
		}

		/// <summary>
		/// Returns to Normal only when the drop-down is not loaded and the text box has no focus.
		/// </summary>
		private void GoToNormalState()
		{
			if (flyoutPresenter != null && flyoutPresenter.IsLoaded)
			{
				return;
			}

			if (maskTextBox != null && this.maskTextBox.FocusState == FocusState.Unfocused)
			{
				VisualStateManager.GoToState(this, "Normal", true);
			}
		}

		private void OnRangeSelectorItemPrepared(object sender, CalendarItemPreparedEventArgs e)
		{
			if (this.ItemPrepared != null)
			{
				this.ItemPrepared(this, e);
			}
		}

		/// <summary>
		/// Copies the picker's calendar settings into the drop-down calendar each time the
		/// presenter loads. Outside-scope dates, selection shape and highlight mode are always
		/// fixed.
		/// </summary>
		private void UpdateCalendarProperties(SfCalendar calendar)
		{
			calendar.Language = this.Language;
			calendar.CalendarIdentifier = this.CalendarIdentifier;
			calendar.FirstDayOfWeek = this.FirstDayOfWeek;
			calendar.BlackoutDates = this.BlackoutDates;
			// A new range lying after the calendar's current MaxDate takes MaxDate first, so
			// MinDate is never set above MaxDate.
			if (this.MinDate.IsGreaterThan(calendar.MaxDate))
			{
				calendar.MaxDate = this.MaxDate;
			}

			calendar.MinDate = this.MinDate;
			calendar.MaxDate = this.MaxDate;
			calendar.DayFormat = this.DayFormat;
			calendar.MonthFormat = this.MonthFormat;
			calendar.DayOfWeekFormat = this.DayOfWeekFormat;
			calendar.MonthHeaderFormat = this.MonthHeaderFormat;
			calendar.MinDisplayMode = this.MinDisplayMode;
			calendar.MaxDisplayMode = this.MaxDisplayMode;
			calendar.OutOfScopeVisibility = OutOfScopeVisibility.Hidden;
			calendar.SelectionShape = SelectionShape.Circle;
			calendar.SelectionHighlightMode = SelectionHighlightMode.Outline;
			calendar.ShowWeekNumbers = this.ShowWeekNumbers;
			calendar.WeekNumberFormat = this.WeekNumberFormat;
			calendar.WeekNumberRule = this.WeekNumberRule;
			// Moves the calendar so it shows the month that holds the selected start date.
			if (calendar.SelectedRange != null)
			{
				calendar.SetDisplayDate((calendar?.SelectedRange?.StartDate).GetValueOrDefault());
			}
		}

		private void OnRangeSelectorSelectedDateRangeChanged(object sender, SelectedDateRangeChangedEventArgs e)
		{
			if (flyoutPresenter != null)
			{
				// The count limits are pushed again on every selection change, so the presenter
				// keeps using the picker's current limits.
				flyoutPresenter.MaxDatesCountInRange = MaxDatesCountInRange;
				flyoutPresenter.MinDatesCountInRange = MinDatesCountInRange;
			}

			var newValue = new DateTimeOffsetRange(e.RangeStartNewValue, e.RangeEndNewValue);
			// With submit buttons shown, the picker's range changes only in OnAcceptButtonClicked.
			// Without them it follows every change made in the calendar.
			if (!ShowSubmitButtons && !CalendarExtentions.IsEqual(SelectedRange, newValue))
			{
				// A range with both ends null is stored as null, so the placeholder shows instead
				// of an empty range.
				this.SelectedRange = newValue?.StartDate != null || newValue?.EndDate != null ? newValue : default;
			}
		}

		private void OnFlyoutPresenterLoaded(object sender, RoutedEventArgs e)
		{
			VisualStateManager.GoToState(this, "Normal", true);
			// The navigator's minimum size is reset only in month view, and only when
			// MinDisplayMode is Month.
			if (this.flyoutPresenter?.LeftCalendar?.GetActiveNavigator()?.NavigatorState != null && this.MinDisplayMode == CalendarDisplayMode.Month && this.flyoutPresenter?.LeftCalendar?.DisplayMode == CalendarDisplayMode.Month)
			{
				this.flyoutPresenter.LeftCalendar.GetActiveNavigator().NavigatorState.MinSize = new Windows.Foundation.Size(0, 0);
			}

			// FlowDirection is copied only when it was set locally on the picker. Otherwise the
			// calendar keeps the value it inherits.
			if (this.ReadLocalValue(FlowDirectionProperty) != DependencyProperty.UnsetValue && this.flyoutPresenter?.LeftCalendar != null)
			{
				this.flyoutPresenter.LeftCalendar.FlowDirection = FlowDirection;
			}

			// Presets and calendar settings are applied only once the presenter's template parts
			// exist.
			if (this.flyoutPresenter?.PresetsContentPresenter != null && this.flyoutPresenter?.LeftCalendar != null)
			{
				this.flyoutPresenter.PresetsContentPresenter.Content = Preset;
				this.flyoutPresenter.PresetsContentPresenter.ContentTemplate = PresetTemplate;
				this.UpdateCalendarProperties(this.flyoutPresenter.LeftCalendar);
			}

			// The property callbacks change visual states only while a presenter exists. These
			// four calls apply the current values each time the presenter loads.
			VisualStateManager.GoToState(flyoutPresenter, this.Preset != null ? "ShowPresets" : "Normal", false);
			VisualStateManager.GoToState(flyoutPresenter, this.ShowCalendar ? "ShowCalendar" : "HideCalendar", false);
			VisualStateManager.GoToState(flyoutPresenter, this.ShowCalendar && this.Preset != null ? "ShowSeparator" : "HideSeparator", false);
			VisualStateManager.GoToState(flyoutPresenter, this.PresetPosition == PresetPosition.End ? "EndAlignment" : "StartAlignment", false);
		}

		private void UpdateDisplayValue(DateTimeOffsetRange range)
		{
			if (this.maskTextBox == null)
			{
				return;
			}

			if (!range.HasRange() == true)
			{
				this.maskTextBox.Text = string.Empty;
				return;
			}

			object[] flag1 = null;
			object[] flag2 = null;

			// IsValidDate returns an array. When it holds at least two entries and the second one
			// is a DateTimeOffset, that value is used. Otherwise the end shows
			// DateTimeOffset.MinValue.
			if (!string.IsNullOrEmpty(range.StartDate.ToString()))
			{
				flag1 = this.dateTimeHandlerValue?.IsValidDate($"{range.StartDate?.ToString(CultureInfo.CurrentUICulture.DateTimeFormat)}");
			}

			if (!string.IsNullOrEmpty(range.EndDate.ToString()))
			{
				flag2 = this.dateTimeHandlerValue?.IsValidDate($"{range.EndDate?.ToString(CultureInfo.CurrentUICulture.DateTimeFormat)}");
			}

			object[]? args1 = flag1;
			var result1 = (args1?.Length > 1 && args1[1] is DateTimeOffset offset) ?
					offset : DateTimeOffset.MinValue;

			object[]? args2 = flag2;
			var result2 = (args2?.Length > 1 && args2[1] is DateTimeOffset offset1) ?
					offset1 : DateTimeOffset.MinValue;

			// DisplayDateFormat receives the start as {0} and the end as {1}. The default "{0:d} -
			// {1:d}" prints both as short dates in the current UI culture, joined by " - ".
			this.maskTextBox.Text =
			   string.Format(
				   CultureInfo.CurrentUICulture,
				   this.DisplayDateFormat,
				   result1,
				   result2);
		}

		/// <summary>
		/// Copies the picker's settings into the handler before the display text is built. MaskText
		/// is set last so it uses the other values.
		/// </summary>
		private void UpdateValues()
		{
			if (this.maskTextBox == null || this.dateTimeHandlerValue == null)
			{
				return;
			}

			this.dateTimeHandlerValue.Language = Language;
			this.dateTimeHandlerValue.CalendarIdentifier = CalendarIdentifier;
			// The clock is always set to twelve-hour, whatever the language.
			this.dateTimeHandlerValue.ClockIdentifier = ClockIdentifiers.TwelveHour;
			this.dateTimeHandlerValue.FormatString = this.DisplayDateFormat;
			this.dateTimeHandlerValue.AllowNullValue = true;
			this.dateTimeHandlerValue.MaxDate = MaxDate;
			this.dateTimeHandlerValue.MinDate = MinDate;
			this.dateTimeHandlerValue.SelectionStart = this.maskTextBox.SelectionStart;
			this.dateTimeHandlerValue.SelectedText = this.maskTextBox.SelectedText;
			this.dateTimeHandlerValue.IsReadOnly = maskTextBox.IsReadOnly;
			this.dateTimeHandlerValue.MaskText = this.dateTimeHandlerValue.CreateDisplayText(Language);
		}

		/// <summary>
		/// The flyout is attached once in the constructor. OnApplyTemplate reads it back.
		/// </summary>
		private void AttachFlyout()
		{
			var flyout = new DateRangeFlyout();
			FlyoutBase.SetAttachedFlyout(this, flyout);
		}

		private void RaiseAutomationSelectedRangeChangedEvent(DateTimeOffsetRange? newValue)
		{
			// The peer is looked up only when some tool is listening. A null range raises no
			// event.
			if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
			{
				var peer = FrameworkElementAutomationPeer.FromElement(this);
				if (peer != null)
				{
					var dateRangePickerAutomationPeer = peer as CalendarDateRangePickerAutomationPeer;

					if (dateRangePickerAutomationPeer != null && newValue != null)
						dateRangePickerAutomationPeer.RaiseSelectedRangeChangedEvent(newValue);
				}
			}
		}


		#endregion
	}
}
