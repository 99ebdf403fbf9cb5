/*
 * Turns one CalendarItemInfo data context into the visual state and selection geometry of a single
 * cell inside an SfCalendar. Loading or applying the template runs HookEvents, which finds the
 * ancestor calendar, reads the three template paths and the current context, and subscribes to
 * context, data-context and border changes. OnDateInfoChanged is the central refresh: it picks a
 * week, out-of-scope, selected or plain-date state, and UpdateSelectedCalendarItem and
 * UpdateDateInfo narrow that down to a named visual state. RaiseEvent recomputes blackout and
 * enabled flags and raises the calendar's item-prepared event. Pointer handlers apply temporary
 * hover and press states, and the geometry helpers size paths from the active navigator's item
 * size.
 */
using System;
using System.ComponentModel;
using Syncfusion.UI.Xaml.Core;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Syncfusion.UI.Xaml.Automation.Peers;
using Windows.Foundation;

namespace Syncfusion.UI.Xaml.Calendar
{
    using Microsoft.UI.Xaml.Controls;

    /// <summary>
    /// Represents a visual item within a calendar, typically a date or week cell.
    /// Handles interaction, state visualization, and content presentation.
    /// </summary>
    public class CalendarItem : ContentControl
    {
        /// <summary>
        /// Reference to the parent <see cref="SfCalendar"/> control.
        /// </summary>
        private SfCalendar? calendar;

        /// <summary>
        /// Stores the contextual information related to this calendar item.
        /// </summary>
        private CalendarItemInfo? context;

        /// <summary>
        /// Represents the primary path used for selection visualization.
        /// </summary>
        private Path? selectedPath;

        /// <summary>
        /// Represents the inner decorative path, such as the "Today" indicator.
        /// </summary>
        private Path? innerPath;

        /// <summary>
        /// Used to render range selection start or end shapes.
        /// </summary>
        private Path? rangePath;

        /// <summary>
        /// Token for <see cref="Control.BorderThicknessProperty"/> change notification.
        /// </summary>
        private long borderThicknessToken;

        /// <summary>
        /// Token for <see cref="Control.CornerRadiusProperty"/> change notification.
        /// </summary>
        private long cornerRadiusToken;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarItem"/> class.
        /// </summary>
        public CalendarItem()
        {
            // Uses the CalendarItem default style, so the named template parts SelectionPath,
            // InnerBorder and RangeStart come from that template.
            this.DefaultStyleKey = typeof(CalendarItem);
            // Loaded re-hooks and refreshes, and Unloaded unhooks, so a cell that leaves and
            // rejoins the tree picks up its data again; Dispose removes both handlers.
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }

        /// <inheritdoc />
        protected override void OnPointerEntered(PointerRoutedEventArgs pointerRoutedEventArgs)
        {
            // Week and WeekNumber cells, and cells with no context, get no hover state; they
            // return before the base call, so base.OnPointerEntered is skipped for them.
            if (this.context is null || this.context.ItemType == CalendarItemType.Week || this.context.ItemType == CalendarItemType.WeekNumber)
            {
                return;
            }

            var isOutline = this.context!.SelectionHighlightMode == SelectionHighlightMode.Outline;

            if (this.context.DateInfo.Contains(CalendarDateInfo.Selected))
            {
                // Dates in the middle of a range use the range hover state; range start and end
                // cells fall to the single-selection branch below.
                if (this.calendar?.SelectionMode == CalendarSelectionMode.Range && this.context.RangeSelectionState == RangeSelectionState.InRange)
                {
                    VisualStateManager.GoToState(this, "RangePointerOver", false);
                }
                else if (!this.context.DateInfo.HasFlag(CalendarDateInfo.OutOfScope) ||
                         (this.context.OutOfScopeVisibility != OutOfScopeVisibility.Disabled && this.context.DateInfo.HasFlag(CalendarDateInfo.OutOfScope) && this.context.DateInfo.HasFlag(CalendarDateInfo.Selected)))
                {
                    // Reached for in-scope selected dates and for selected out-of-scope dates
                    // whose visibility is not Disabled, so a selected out-of-scope date with
                    // Disabled visibility keeps its current state on hover.
                    if (this.context.DateInfo.Contains(CalendarDateInfo.Today))
                    {
                        VisualStateManager.GoToState(this, "TodaySelectedPointerOver", false);
                    }
                    else
                    {
                        // The selected hover look follows the context's highlight mode: Outline
                        // gives SelectedPointerOver, any other mode gives FillSelectedPointerOver.
                        VisualStateManager.GoToState(this, isOutline ? "SelectedPointerOver" : "FillSelectedPointerOver", false);
                    }
                }
            }
            else
            {
                // Only a DateInfo exactly equal to Normal gets the plain hover; any combination of
                // flags falls through to the Today and OutOfScope checks.
                if (this.context.DateInfo == CalendarDateInfo.Normal)
                {
                    VisualStateManager.GoToState(this, "PointerOver", false);
                }
                else if (this.context.DateInfo.Contains(CalendarDateInfo.Today))
                {
                    // Outline mode maps to TodayPointerOver and Filled mode to
                    // TodayOutlinePointerOver, the same pairing UpdateDateInfo uses for the
                    // resting Today and TodayOutline states.
                    VisualStateManager.GoToState(this, isOutline ? "TodayPointerOver" : "TodayOutlinePointerOver", false);
                }
                else if (this.context.DateInfo.Contains(CalendarDateInfo.OutOfScope))
                {
                    // An out-of-scope date with Disabled visibility gets no hover state. A Hidden
                    // one gets plain PointerOver, although the cell is collapsed at that point.
                    if (this.context.OutOfScopeVisibility == OutOfScopeVisibility.Enabled)
                    {
                        VisualStateManager.GoToState(this, "OutOfScopePointerOver", false);
                    }
                    else if (this.context.OutOfScopeVisibility == OutOfScopeVisibility.Hidden)
                    {
                        VisualStateManager.GoToState(this, "PointerOver", false);
                    }
                }
            }

            base.OnPointerEntered(pointerRoutedEventArgs);
        }

        /// <inheritdoc />
        protected override void OnPointerExited(PointerRoutedEventArgs pointerRoutedEventArgs)
        {
            // Hover states replace the selection and today states, so after the PointerNormal
            // reset OnDateInfoChanged reapplies the state that matches the current data.
            VisualStateManager.GoToState(this, "PointerNormal", false);
            this.OnDateInfoChanged();
            base.OnPointerExited(pointerRoutedEventArgs);
        }

        /// <inheritdoc />
        protected override void OnApplyTemplate()
        {
            // The template must be applied before HookEvents can read its named paths.
            base.OnApplyTemplate();
            this.HookEvents();
            // RaiseEvent runs after HookEvents, because it needs the calendar reference that
            // HookEvents finds.
            this.RaiseEvent();
        }

        /// <inheritdoc />
        protected override void OnTapped(TappedRoutedEventArgs tappedRoutedEventArgs)
        {
            base.OnTapped(tappedRoutedEventArgs);

            if (tappedRoutedEventArgs is not null)
            {
                // Marking the tap handled keeps it from bubbling to parent elements.
                tappedRoutedEventArgs.Handled = true;
            }

            // Taking pointer focus puts keyboard focus on the tapped cell.
            this.Focus(FocusState.Pointer);

            // Blackout items in Month display are not reported to the calendar; in other display
            // modes the click goes through whatever IsBlackout is. A cell with no context never
            // reports a click.
            if (this.context is not null && (this.calendar?.DisplayMode != CalendarDisplayMode.Month || !this.context.IsBlackout))
            {
                this.calendar?.OnCalendarItemClicked(this);
            }
        }

        /// <inheritdoc />
        protected override void OnPointerPressed(PointerRoutedEventArgs pointerRoutedEventArgs)
        {
            // Pressed states are skipped for week cells and for out-of-scope dates whose
            // visibility is Disabled.
            if (this.context is null || this.context.ItemType == CalendarItemType.Week || this.context.ItemType == CalendarItemType.WeekNumber ||
                    this.context.DateInfo.HasFlag(CalendarDateInfo.OutOfScope) && this.context.OutOfScopeVisibility == OutOfScopeVisibility.Disabled)
            {
                return;
            }

            var isOutline = this.context!.SelectionHighlightMode == SelectionHighlightMode.Outline;

            if (this.context.DateInfo.Contains(CalendarDateInfo.Selected))
            {
                // As with hover, dates in the middle of a range use the range press state, and
                // range ends use the selected press states.
                if (this.calendar?.SelectionMode == CalendarSelectionMode.Range && this.context.RangeSelectionState == RangeSelectionState.InRange)
                {
                    VisualStateManager.GoToState(this, "RangePressed", false);
                }
                else
                {
                    if (this.context.DateInfo.Contains(CalendarDateInfo.Today))
                    {
                        VisualStateManager.GoToState(this, "TodaySelectedPressed", false);
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, isOutline ? "SelectedPressed" : "FillSelectedPressed", false);
                    }
                }
            }
            else
            {
                if (this.context.DateInfo.Contains(CalendarDateInfo.Today))
                {
                    // Uses the same Outline/Filled pairing as the Today hover state in
                    // OnPointerEntered.
                    VisualStateManager.GoToState(this, isOutline ? "TodayPressed" : "TodayOutlinePressed", false);
                }
                else if (this.context.DateInfo.Contains(CalendarDateInfo.Normal))
                {
                    VisualStateManager.GoToState(this, "Pressed", false);
                }
            }

            base.OnPointerPressed(pointerRoutedEventArgs);
        }

        /// <inheritdoc />
        protected override global::Microsoft.UI.Xaml.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // Gives UI automation a CalendarItemAutomationPeer for this cell.
            return new CalendarItemAutomationPeer(this);
        }

        /// <copydoc cref="FrameworkElement.DataContextChanged" />
        private void OnDataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
        {
            // Detaches from the old item info first, so its later property changes no longer drive
            // this cell.
            if (this.context is not null)
            {
                this.context.PropertyChanged -= this.OnItemInfoPropertyChanged;
            }

            // A data context that is not a CalendarItemInfo leaves context null, which every
            // handler treats as "nothing to show".
            this.context = args.NewValue as CalendarItemInfo;
            // The visual state is refreshed before RaiseEvent updates the blackout flag and raises
            // the item-prepared event for the new date.
            this.OnDateInfoChanged();
            this.RaiseEvent();

            if (this.context is not null)
            {
                this.context.PropertyChanged += this.OnItemInfoPropertyChanged;
            }
        }

        private void OnItemInfoPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Dispatches by changed property name to the smallest refresh that covers it.
            switch (e.PropertyName)
            {
                // A new date may change the blackout and min/max status, so RaiseEvent recomputes
                // both and raises item-prepared again.
                case "Date":
                    this.RaiseEvent();
                    break;

                // DateInfo and IsBlackout both affect the chosen state and hit testing, so they
                // rerun the full refresh.
                case nameof(CalendarItemInfo.DateInfo):
                case nameof(CalendarItemInfo.IsBlackout):
                    this.OnDateInfoChanged();
                    break;

                case nameof(CalendarItemInfo.OutOfScopeVisibility):
                    // The visibility setting only matters for dates flagged out of scope; other
                    // dates ignore it.
                    if (this.context is not null && this.context.DateInfo.Contains(CalendarDateInfo.OutOfScope))
                    {
                        this.UpdateOutOfScopeCalendarItem(this.context.OutOfScopeVisibility);
                    }

                    break;

                // A change of highlight mode or shape picks the selected or today state again and
                // then rebuilds the path geometry for the current shape.
                case nameof(CalendarItemInfo.SelectionHighlightMode) or nameof(CalendarItemInfo.SelectionShape):

                    var isToday = this.context is not null && this.context.DateInfo.Contains(CalendarDateInfo.Today);

                    if (this.context is not null && this.context.DateInfo.Contains(CalendarDateInfo.Selected))
                    {
                        // A today date that is both the start and end of a range goes straight to
                        // TodaySelected and skips the range-shape logic.
                        if (isToday && this.context.RangeSelectionState == RangeSelectionState.StartAndEnd)
                        {
                            VisualStateManager.GoToState(this, "TodaySelected", false);
                        }
                        else
                        {
                            this.UpdateSelectedCalendarItem(this.context.SelectionHighlightMode);
                        }
                    }
                    else if (isToday)
                    {
                        // Filled mode shows the TodayOutline state and Outline mode shows Today,
                        // the same as UpdateDateInfo.
                        var displayState = this.context!.SelectionHighlightMode == SelectionHighlightMode.Filled ? "TodayOutline" : "Today";
                        VisualStateManager.GoToState(this, displayState, false);
                    }

                    if (this.context is not null)
                    {
                        this.UpdateShape(this.context.SelectionShape);
                    }

                    break;
            }
        }

        /// <summary>
        /// Does nothing until HookEvents has found the calendar and the calendar has an active
        /// navigator, and nothing when there is no context.
        /// </summary>
        private void RaiseEvent()
        {
            if (this.calendar?.GetActiveNavigator() is not null && this.context is not null)
            {
                var isBlackOut = this.calendar.IsBlackOutDate(this.context.Date);
                // IsBlackout is stored before the item-prepared event, so handlers of that event
                // see the current blackout value.
                this.context.IsBlackout = isBlackOut;
                this.calendar.RaiseItemPreparedEvent(this);
                // IsEnabled is set after the event is raised, so any IsEnabled value a handler
                // sets is replaced by the min/max check.
                this.IsEnabled = !this.calendar.GetActiveNavigator()!.IsBeyondMinMaxDate(this.context);
                if (this.context.ItemType == CalendarItemType.Day)
                {
                    // Only Day items stop taking hits when blacked out; other item types keep hit
                    // testing.
                    this.IsHitTestVisible = !this.context.IsBlackout;
                }
            }
        }

        /// <summary>
        /// Maps out-of-scope visibility to a state. Enabled shows the cell in the OutOfScope state,
        /// Hidden collapses it, and any other value shows it in the Disabled state. Week cells are
        /// left unchanged.
        /// </summary>
        private void UpdateOutOfScopeCalendarItem(OutOfScopeVisibility outOfScopeVisibility)
        {
            if (this.context?.ItemType == CalendarItemType.Week)
            {
                return;
            }

            if (outOfScopeVisibility == OutOfScopeVisibility.Enabled)
            {
                this.Visibility = Visibility.Visible;
                VisualStateManager.GoToState(this, "OutOfScope", false);
            }
            else if (outOfScopeVisibility == OutOfScopeVisibility.Hidden)
            {
                this.Visibility = Visibility.Collapsed;
                VisualStateManager.GoToState(this, "OutOfScope", false);
            }
            else
            {
                this.Visibility = Visibility.Visible;
                VisualStateManager.GoToState(this, "Disabled", false);
            }
        }

        /// <summary>
        /// The parameter is a SelectionShape, and its enum name is the key GetPathGeometry matches
        /// ("Rectangle" or "Circle"); any other name sets both paths' Data to null. Nothing happens
        /// before the template paths are found or when the shape is null.
        /// </summary>
        internal void UpdateShape(SelectionShape? highlightMode)
        {
            if (this.selectedPath is not null && this.innerPath is not null && highlightMode != null)
            {
                this.selectedPath.Data = this.GetPathGeometry(highlightMode.ToString());
                // The inner path is built with isToday set, which scales it to 90 percent of the
                // selection shape.
                this.innerPath.Data = this.GetPathGeometry(highlightMode.ToString(), true);
            }
        }

        /// <summary>
        /// Reapplies the selected state only for selected cells; OnBorderPropertyChanged uses it so
        /// range shapes follow new border sizes.
        /// </summary>
        internal void UpdateRangeSelection(SelectionHighlightMode highlightMode)
        {
            if (this.context is not null && this.context.DateInfo.Contains(CalendarDateInfo.Selected))
            {
                this.UpdateSelectedCalendarItem(highlightMode);
            }
        }

        /// <summary>
        /// Detaches every handler and drops every reference this cell holds. Afterwards context is
        /// null, so any handler that still runs returns early or does nothing.
        /// </summary>
        internal void Dispose()
        {
            this.Loaded -= this.OnLoaded;
            this.Unloaded -= this.OnUnloaded;
            // Unhooking runs before context is cleared, so PropertyChanged is removed from the
            // same item info it was added to.
            this.UnHookEvents();

            if (this.selectedPath != null)
            {
                this.selectedPath.Data = null;
                this.selectedPath.DataContext = null;
                this.selectedPath = null;
            }

            if (this.innerPath != null)
            {
                this.innerPath.Data = null;
                this.innerPath.DataContext = null;
                this.innerPath = null;
            }

            if (this.rangePath != null)
            {
                this.rangePath.Data = null;
                this.rangePath.DataContext = null;
                this.rangePath = null;
            }

            if (this.context != null)
            {
                this.context = null;
            }

            if (this.Content != null)
            {
                this.Content = null;
            }

            if (this.ContentTemplate != null)
            {
                this.ContentTemplate = null;
            }

            if (this.ContentTemplateSelector != null)
            {
                this.ContentTemplateSelector = null;
            }

            if (this.Template != null)
            {
                this.Template = null;
            }

            if (this.calendar != null)
            {
                this.calendar = null;
            }

            // DataContextChanged was already removed by UnHookEvents, so clearing the data context
            // here does not rerun OnDataContextChanged.
            if (this.DataContext != null)
            {
                this.DataContext = null;
            }


            if (this.Background != null)
            {
                this.Background = null;
            }

            if (this.Foreground != null)
            {
                this.Foreground = null;
            }

            if (this.BorderBrush != null)
            {
                this.BorderBrush = null;
            }

            if (this.Transitions != null)
            {
                this.Transitions.Clear();
                this.Transitions = null!;
            }

            if (this.RenderTransform != null)
            {
                this.RenderTransform = null;
            }

            if (this.Resources != null)
            {
                this.Resources.Clear();
                this.Resources = null!;
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Chooses the state for a selected cell. Week cells and Disabled out-of-scope selections
        /// return early. Range middles, range starts and range ends get range states, and
        /// everything else ends in TodaySelected or Outline/Filled selected.
        /// </summary>
        private void UpdateSelectedCalendarItem(SelectionHighlightMode highlightMode)
        {
            if (this.context != null && (this.context.ItemType == CalendarItemType.Week || this.context.ItemType == CalendarItemType.WeekNumber))
            {
                return;
            }

            // A selected date that is out of scope with Disabled visibility shows no selection and
            // only resets to PointerNormal.
            if (this.context?.OutOfScopeVisibility == OutOfScopeVisibility.Disabled && this.context.DateInfo.HasFlag(CalendarDateInfo.OutOfScope) && this.context.DateInfo.HasFlag(CalendarDateInfo.Selected))
            {
                VisualStateManager.GoToState(this, "PointerNormal", false);
                return;
            }

            var isOutline = highlightMode == SelectionHighlightMode.Outline;
            if (this.calendar != null)
            {
                var isRange = this.calendar.SelectionMode == CalendarSelectionMode.Range;

                var isRangeStartAndEnd = this.context?.RangeSelectionState == RangeSelectionState.StartAndEnd;

                // In range mode a cell that is both start and end of the range is treated as a
                // single selection and skips this block.
                if (isRange && !isRangeStartAndEnd)
                {
                    if (this.calendar.SelectionMode == CalendarSelectionMode.Range && this.context?.RangeSelectionState == RangeSelectionState.InRange)
                    {
                        // A blacked-out date inside a range gets its own RangeBlackout state
                        // instead of the in-range fill.
                        if (this.context.DateInfo.Contains(CalendarDateInfo.Blackout))
                        {
                            VisualStateManager.GoToState(this, "RangeBlackout", false);
                            return;
                        }

                        VisualStateManager.GoToState(this, "SelectedInRange", false);

                        return;
                    }
                    else
                    {
                        // Range start and end shapes are drawn only when the calendar has a
                        // selected range that reports HasRange and the RangeStart template part
                        // exists; otherwise control falls to the single-selection states below.
                        if (this.calendar.SelectedRange is not null && this.context is not null && this.rangePath is not null && this.calendar.SelectedRange.HasRange())
                        {
                            // Only Circle and Rectangle are handled; any other shape falls through
                            // to the single-selection states.
                            switch (this.calendar.SelectionShape)
                            {
                                case SelectionShape.Circle:
                                    // The circle range shape is a custom figure whose rounded side
                                    // is mirrored between the start and the end of the range.
                                    this.rangePath.Data = new PathGeometry() { Figures = this.GetCircleRangeStartPath(this.context.RangeSelectionState) };
                                    VisualStateManager.GoToState(this, isOutline ? "OutlineRangeStart" : "FilledRangeStart", false);
                                    return;

                                case SelectionShape.Rectangle:
                                    this.rangePath.Data = this.GetRectangleRangeStartPath(this.context.RangeSelectionState);
                                    VisualStateManager.GoToState(this, isOutline ? "OutlineRangeSelected" : "FilledRangeSelected", false);
                                    return;
                            }
                        }
                    }
                }
            }

            // Reached for single selections, for range ends that could not draw a range shape, and
            // outside range mode.
            if (this.context != null && this.context.DateInfo.Contains(CalendarDateInfo.Today))
            {
                VisualStateManager.GoToState(this, "TodaySelected", false);
            }
            else
            {
                VisualStateManager.GoToState(this, isOutline ? "OutlineSelected" : "FilledSelected", false);
            }
        }

        /// <summary>
        /// Applies a non-selected state with first-match priority: Normal, then Disabled, then
        /// Blackout, then Today, then OutOfScope. For example, Disabled together with Today gives
        /// TodayDisabled, and Blackout together with Today gives TodayBlackout.
        /// </summary>
        private void UpdateDateInfo(CalendarDateInfo info)
        {
            if (info == CalendarDateInfo.Normal)
            {
                VisualStateManager.GoToState(this, "Normal", false);
            }
            else if (info.Contains(CalendarDateInfo.Disabled))
            {
                // This branch never sets IsEnabled back to true; OnDateInfoChanged sets it from
                // the min/max check before calling here.
                this.IsEnabled = false;
                if (this.context != null && this.context.DateInfo.Contains(CalendarDateInfo.Today))
                {
                    VisualStateManager.GoToState(this, "TodayDisabled", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Disabled", false);
                }
            }
            else if (info.Contains(CalendarDateInfo.Blackout))
            {
                if (this.context != null && this.context.DateInfo.Contains(CalendarDateInfo.Today))
                {
                    VisualStateManager.GoToState(this, "TodayBlackout", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Blackout", false);
                }
            }
            else if (info.Contains(CalendarDateInfo.Today))
            {
                var displayState = this.context?.SelectionHighlightMode == SelectionHighlightMode.Filled ? "TodayOutline" : "Today";

                VisualStateManager.GoToState(this, displayState, false);
            }
            else if (this.context != null && info.Contains(CalendarDateInfo.OutOfScope))
            {
                this.UpdateOutOfScopeCalendarItem(this.context.OutOfScopeVisibility);
            }
        }

        /// <summary>
        /// Central refresh, called on load, on data-context change, on pointer exit and when
        /// DateInfo or IsBlackout change. It resets hit testing, enabled state, shape geometry and
        /// visibility, and then picks the state.
        /// </summary>
        private void OnDateInfoChanged()
        {
            if (this.context is null || this.context.ItemType == CalendarItemType.Week || this.context.ItemType == CalendarItemType.WeekNumber)
            {
                if (this.context is not null)
                {
                    // Week and WeekNumber cells go to the visual state named after their item
                    // type.
                    VisualStateManager.GoToState(this, this.context.ItemType.ToString(), false);
                }
            }
            else
            {
                if (this.context.ItemType == CalendarItemType.Day)
                {
                    // Blacked-out Day items stop taking hits, which matches what RaiseEvent does.
                    this.IsHitTestVisible = !this.context.IsBlackout;
                }

                // Enabled state and geometry are refreshed only when the calendar and its active
                // navigator are known, because the size helpers depend on the navigator's view.
                if (this.calendar is not null && this.calendar.GetActiveNavigator() is not null)
                {
                    this.IsEnabled = !this.calendar.GetActiveNavigator()!.IsBeyondMinMaxDate(this.context);
                    this.UpdateShape(this.calendar.SelectionShape);
                }

                // Visibility is reset first, so a cell collapsed as a hidden out-of-scope date
                // shows again once its flags change.
                this.Visibility = Visibility.Visible;

                // A hidden out-of-scope date stays collapsed even when it is selected, because
                // this check comes before the selection check.
                if (this.context.DateInfo.Contains(CalendarDateInfo.OutOfScope) && this.context.OutOfScopeVisibility == OutOfScopeVisibility.Hidden)
                {
                    this.Visibility = Visibility.Collapsed;
                    VisualStateManager.GoToState(this, "OutOfScope", false);
                }
                else if (this.context.DateInfo.Contains(CalendarDateInfo.Selected))
                {
                    this.UpdateSelectedCalendarItem(this.context.SelectionHighlightMode);
                }
                else
                {
                    // The Default state is applied first. If DateInfo matches none of the cases in
                    // UpdateDateInfo, the cell stays in Default.
                    VisualStateManager.GoToState(this, "Default", false);
                    this.UpdateDateInfo(this.context.DateInfo);
                }
            }
        }

        /// <copydoc cref="FrameworkElement.Unloaded" />
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Only handlers are removed here; the calendar, path and context references stay, and
            // OnLoaded reads them again through HookEvents.
            this.UnHookEvents();
        }

        /// <summary>
        /// Subscribe to render related events. (controlled events)
        /// </summary>
        private void HookEvents()
        {
            // HookEvents runs from both OnLoaded and OnApplyTemplate, so unhooking first keeps
            // each handler from being added twice.
            this.UnHookEvents();
            // The calendar is found by walking up the visual tree, so it stays null until this
            // cell is inside an SfCalendar.
            this.calendar = this.FindAscendant<SfCalendar>();
            this.selectedPath = this.GetTemplateChild("SelectionPath") as Path;
            this.innerPath = this.GetTemplateChild("InnerBorder") as Path;
            this.rangePath = this.GetTemplateChild("RangeStart") as Path;
            // The context is read directly, because the data context may have been set before
            // DataContextChanged was subscribed.
            this.context = this.DataContext as CalendarItemInfo;
            // GetWidth and GetHeight subtract BorderThickness, so changes to border thickness or
            // corner radius rebuild the geometry.
            this.borderThicknessToken = RegisterPropertyChangedCallback(Control.BorderThicknessProperty, this.OnBorderPropertyChanged);
            this.cornerRadiusToken = RegisterPropertyChangedCallback(Control.CornerRadiusProperty, this.OnBorderPropertyChanged);
            this.DataContextChanged += this.OnDataContextChanged;
            if (this.context is not null)
            {
                this.context.PropertyChanged += this.OnItemInfoPropertyChanged;
            }
        }

        /// <summary>
        /// UnSubscribe to render related events. (managed
        /// events)
        /// </summary>
        private void UnHookEvents()
        {
            this.UnregisterPropertyChangedCallback(Control.BorderThicknessProperty, this.borderThicknessToken);
            this.UnregisterPropertyChangedCallback(Control.CornerRadiusProperty, this.cornerRadiusToken);
            this.DataContextChanged -= this.OnDataContextChanged;
            if (this.context is not null)
            {
                this.context.PropertyChanged -= this.OnItemInfoPropertyChanged;
            }
        }

        /// <copydoc cref="DependencyPropertyChangedCallback"/>
        private void OnBorderPropertyChanged(DependencyObject sender, DependencyProperty dp)
        {
            // Rebuilds both selection paths, and in range mode the range start and end shape as
            // well.
            if (this.context is not null)
            {
                this.UpdateShape(this.context.SelectionShape);

                if (this.calendar?.SelectionMode == CalendarSelectionMode.Range)
                {
                    this.UpdateRangeSelection(this.context.SelectionHighlightMode);
                }
            }
        }

        /// <summary>
        /// Builds the selection shape from the cell's inner size. With ItemWidth 40, ItemHeight 30,
        /// no margin and a border of 1 on each side, the inner size is 38 by 28. A Rectangle is
        /// then 38 by 28 at (0,0); for the today path it is 34.2 by 25.2 at (1.9,1.4). A Circle
        /// uses minEdge 28, is centred at (14,14) and has radius 14, or 12.6 for the today path.
        /// </summary>
        private Geometry? GetPathGeometry(string shape, bool isToday = false)
        {
            var multiplierValue = isToday ? 0.90 : 1;

            switch (shape)
            {
                case "Rectangle":
                    var calculatedWidth = this.GetWidth() * multiplierValue;
                    var calculatedHeight = this.GetHeight() * multiplierValue;

                    var x = isToday ? (this.GetWidth() - calculatedWidth) / 2 : 0;
                    var y = isToday ? (this.GetHeight() - calculatedHeight) / 2 : 0;
                    var rectangle = new RectangleGeometry()
                    {
                        Rect = new Rect(x, y, calculatedWidth < 0 ? 0 : calculatedWidth, calculatedHeight < 0 ? 0 : calculatedHeight),
                    };
                    return rectangle;
                case "Circle":
                    var minEdge = Math.Min(this.GetWidth(), this.GetHeight());
                    var ellipse = new EllipseGeometry()
                    {
                        Center = new Point(minEdge / 2, minEdge / 2),
                        RadiusX = minEdge * multiplierValue / 2,
                        RadiusY = minEdge * multiplierValue / 2,
                    };
                    return ellipse;
            }

            return null;
        }

        /// <summary>
        /// A range start uses the navigator's full ItemWidth, and any other state uses the inner
        /// width plus the selection stroke. With ItemWidth 40, inner width 38 and a stroke of 2,
        /// both come to 40. Without a calendar, selection path or navigator it returns an empty
        /// rectangle.
        /// </summary>
        private Geometry GetRectangleRangeStartPath(RangeSelectionState state)
        {
            if (this.calendar == null || this.selectedPath == null || this.calendar.GetActiveNavigator() == null)
            {
                return new RectangleGeometry();
            }

            var calculatedWidth = state == RangeSelectionState.Start ? this.calendar.GetActiveNavigator()!.GetView().ItemWidth : this.GetWidth() + this.selectedPath.StrokeThickness;
            var calculatedHeight = this.GetHeight();
            var rectangle = new RectangleGeometry()
            {
                Rect = new Rect(0, 0, calculatedWidth < 0 ? 0 : calculatedWidth, calculatedHeight < 0 ? 0 : calculatedHeight),
            };

            return rectangle;
        }

        /// <summary>
        /// Draws a closed figure from (startX,0) to the cell's horizontal middle at the top, arcs
        /// down to the middle at endY, and returns along the bottom to startX. With ItemWidth 40,
        /// inner size 38 by 28 and a stroke of 2, a start gives startX 40, arc size (12,14) and
        /// endY 29. Without a calendar, selection path or navigator it returns no figures.
        /// </summary>
        private PathFigureCollection GetCircleRangeStartPath(RangeSelectionState state)
        {
            if (this.calendar == null || this.selectedPath == null || this.calendar.GetActiveNavigator() == null)
            {
                return new PathFigureCollection();
            }

            var calculatedWidth = this.GetWidth();
            var minEdge = Math.Min(calculatedWidth, this.GetHeight());
            var rectWidth = this.calendar.GetActiveNavigator()!.GetView().ItemWidth;

            bool isRangeStart = state == RangeSelectionState.Start;

            // Sweep direction determines the arc curvature direction used to form the range start/end shape.
            // Clockwise: Arc is drawn from the start point (top) to the end point in a clockwise direction, matching a typical visual flow.
            // Counter Clockwise: Arc is drawn in the reverse direction, resulting in a mirrored curve.
            var sweepDirection = isRangeStart ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;

            // Start point of the range, similar to a typical rectangular selection
            var startX = isRangeStart ? rectWidth : 0;

            // Half the height of the rectangle, used to calculate the radius for horizontal and vertical axes
            var halfRectHeight = minEdge / 2;

            // Adjusted radius to account for stroke width and maintain a clean visual appearance
            var arcSize = isRangeStart ? new Size(halfRectHeight - this.selectedPath.StrokeThickness, halfRectHeight) : new Size(halfRectHeight + this.selectedPath.StrokeThickness, halfRectHeight);

            // End point Y-coordinate, adjusted to span the height of the rectangle including half of the stroke width
            var endY = minEdge + (this.selectedPath.StrokeThickness / 2);

            var pathSegments = new PathSegmentCollection
            {
               new LineSegment()
               {
                   Point = new Point(calculatedWidth / 2, 0),
               },
               new ArcSegment()
               {
                   Point = new Point(calculatedWidth / 2, endY),
                   Size = arcSize,
                   IsLargeArc = false,
                   SweepDirection = sweepDirection,
               },
               new LineSegment()
               {
                   Point = new Point(startX, endY),
               },
            };

            var pathFigures = new PathFigureCollection
            {
                new()
                {
                    StartPoint = new Point(startX, 0),
                    IsClosed = true,
                    IsFilled = true,
                    Segments = pathSegments,
                },
            };

            return pathFigures;
        }

        /// <copydoc cref="FrameworkElement.Loaded" />
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.HookEvents();

            this.OnDateInfoChanged();
        }

        /// <summary>
        /// Returns ItemHeight minus the vertical margins and border thickness, or 0 without a
        /// navigator. For example, ItemHeight 30 with a margin of 1 and a border of 1 top and
        /// bottom gives 26. The result can be negative.
        /// </summary>
        private double GetHeight()
        {
            var calculatedHeight = 0.0;
            if (this.calendar is not null && this.calendar.GetActiveNavigator() is not null)
            {
                calculatedHeight = this.calendar.GetActiveNavigator()!.GetView().ItemHeight;
                var totalOffset = this.Margin.Top + this.Margin.Bottom + this.BorderThickness.Top + this.BorderThickness.Bottom;
                calculatedHeight -= totalOffset;
            }

            return calculatedHeight;
        }

        /// <summary>
        /// Horizontal counterpart of GetHeight: ItemWidth minus the left and right margins and
        /// border thickness, or 0 without a navigator. For example, ItemWidth 40 with a margin of 2
        /// and a border of 1 per side gives 34.
        /// </summary>
        private double GetWidth()
        {
            var calculatedWidth = 0.0;
            if (this.calendar is not null && this.calendar.GetActiveNavigator() is not null)
            {
                calculatedWidth = this.calendar.GetActiveNavigator()!.GetView().ItemWidth;
                var totalOffset = this.Margin.Left + this.Margin.Right + this.BorderThickness.Left + this.BorderThickness.Right;
                calculatedWidth -= totalOffset;
            }

            return calculatedWidth;
        }
    }
}
