/*
 * Lays out a spinner column as a fixed set of recycled SpinnerItem children that scroll
 * vertically. A private animatable CenterOffset value drives everything: each change shifts the
 * children with TranslateTransform offsets and remaps which ItemsSource entry each child shows.
 * Layout creates the children and stacks them, and the first arrange after creation or refresh
 * centers the column's SelectedIndex. Touch and mouse drags move CenterOffset directly, and on
 * release the item under the panel's vertical middle is snapped to center and selected. Taps
 * animate CenterOffset through a Storyboard. Page keys pick a target item for the caller, and
 * looping columns wrap while non-looping ones clamp and hide the extra slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Syncfusion.UI.Xaml.Core;
using Windows.Foundation;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents class for SpinnerItemsPanel
    /// </summary>
    public class SpinnerItemsPanel : Panel, IDisposable
    {
        /// <summary>
        /// Vertical shift in pixels of the whole item strip. At 0 every child sits at its stacked
        /// position with logical item 0 in the top slot, and negative values move later items up.
        /// It is a dependency property so the Storyboard can animate it, and its change callback
        /// repositions items only while CanAnimateItem is set.
        /// </summary>
        private static readonly DependencyProperty CenterOffsetProperty =
            DependencyProperty.Register("CenterOffset", typeof(double), typeof(SpinnerItemsPanel), new PropertyMetadata(
                0.0, new PropertyChangedCallback(OnCenterOffsetChanged)));

        /// <summary>
        /// Child indices listed in top-to-bottom screen order, for example [2,3,4,5,0,1] after the
        /// strip has scrolled two and a half slots. There is one entry per child once items are
        /// positioned.
        /// </summary>
        private List<int> visualIndexChain;
        /// <summary>
        /// ItemsSource index shown in each screen slot, in the same order as visualIndexChain. For
        /// example, [7,8,9,0,1,2] for ten items scrolled down by 100 pixels with 40-pixel rows.
        /// </summary>
        private List<int> logicalIndexChain;
        private DoubleAnimation panelAnimation;
        private Storyboard storyboard;
        /// <summary>
        /// Child index (not logical index) of the child drawn as selected. It tells apart the
        /// copies of one logical item that appear more than once in a looping column, and -1 means
        /// none yet.
        /// </summary>
        private int visualSelectedIndex = -1;
        /// <summary>
        /// Arms the centering step in ArrangeOverride. It is set when items are created or
        /// refreshed and cleared once that centering has run.
        /// </summary>
        private bool canArrangeItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerItemsPanel"/> class.
        /// </summary>
        public SpinnerItemsPanel()
        {
            visualIndexChain = new List<int>();
            logicalIndexChain = new List<int>();
            // Only vertical translation with inertia is requested, so horizontal gestures produce
            // no manipulation events here.
            ManipulationMode = ManipulationModes.TranslateY | ManipulationModes.TranslateInertia;
            Loaded += OnSpinnerPanelLoaded;
            Unloaded += OnSpinnerPanelUnloaded;
        }

        /// <summary>
        /// Supplies Column, whose ItemsSource, ItemHeight, SelectedIndex and ShouldLoop settings
        /// drive all layout math. When it is null, measure and arrange return an empty size.
        /// </summary>
        internal SpinnerColumnView ColumnView { get; set; }

        /// <summary>
        /// True while a drag is in progress or a centering animation runs. During that time,
        /// MoveSelectedItemToCenter(int, bool) does nothing, CenterOffset changes reposition items,
        /// and pointer-over visual states are not applied.
        /// </summary>
        internal bool CanAnimateItem { get; set; }

        private double CenterOffset
        {
            get { return (double)GetValue(CenterOffsetProperty); }
            set { SetValue(CenterOffsetProperty, value); }
        }

        private double ActualItemHeight
        {
            get { return ColumnView.Column.ItemHeight; }
        }

        /// <summary>
        /// Clamps ItemWidth into MinItemWidth..MaxItemWidth, for example 30 with a minimum of 48
        /// gives 48. A NaN ItemWidth fails both comparisons and comes back as NaN, which the NaN
        /// checks in measure and item creation rely on.
        /// </summary>
        private double ActualItemWidth
        {
            get
            {
                if (ColumnView.Column.ItemWidth < ColumnView.Column.MinItemWidth)
                {
                    return ColumnView.Column.MinItemWidth;
                }
                else if (ColumnView.Column.ItemWidth > ColumnView.Column.MaxItemWidth)
                {
                    return ColumnView.Column.MaxItemWidth;
                }
                else
                {
                    return ColumnView.Column.ItemWidth;
                }
            }
        }

        /// <summary>
        /// Releases all resources used by the <see cref="Syncfusion.UI.Xaml.Editors.SpinnerItemsPanel"></see>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal void RefreshPanel(bool validateMeasure)
        {
            // A true argument tears down every child so the next measure rebuilds them. A false
            // argument keeps the children and only re-centers the current selection, and only if
            // children exist.
            if (validateMeasure)
            {
                // The running storyboard is stopped first so it no longer drives CenterOffset
                // while the children it positions are removed.
                if (storyboard != null && storyboard.GetCurrentState() != ClockState.Stopped)
                {
                    StopAnimation();
                }

                // Each child is detached from the pointer handler and has its DataContext cleared
                // before disposal, so nothing on the old item keeps referring to this panel or the
                // data.
                foreach (SpinnerItem item in Children)
                {
                    item.PointerEntered -= OnColumnItemPointerEntered;
                    item.DataContext = null;
                    item.Dispose();
                }

                Children.Clear();
                if (visualIndexChain != null)
                {
                    visualIndexChain.Clear();
                }

                if (logicalIndexChain != null)
                {
                    logicalIndexChain.Clear();
                }

                // Resetting the offset puts the rebuilt strip back at logical item 0 in the top
                // slot before ArrangeOverride re-centers the selection.
                CenterOffset = 0.0;
                if (validateMeasure)
                {
                    canArrangeItem = true;
                    InvalidateMeasure();
                }
            }
            else if(Children.Any())
            {
                MoveSelectedItemToCenter(ColumnView.Column.SelectedIndex, true);
            }
        }

        /// <summary>
        /// Centers the item with the given logical index without animation and makes it the
        /// selection. canReuseItem forces the children to be remapped even when the offset is
        /// unchanged.
        /// </summary>
        internal void MoveSelectedItemToCenter(int selectedIndex, bool canReuseItem)
        {
            // This overload does nothing while a drag or animation owns CenterOffset.
            if (CanAnimateItem)
            {
                return;
            }

            // visualItemNotInView is true when some slot already holds selectedIndex. A collapsed
            // child holding that index makes it count as absent, because the slot cannot be shown.
            var visualItemNotInView = logicalIndexChain.Contains(selectedIndex);
            foreach (SpinnerItem spinnerItem in Children)
            {
                if (spinnerItem.LogicalIndex == selectedIndex && spinnerItem.Visibility == Visibility.Collapsed)
                {
                    visualItemNotInView = false;
                }
            }

            if (!visualItemNotInView || canReuseItem)
            {
                // The offset is computed from logical indices relative to the top slot. For
                // example, ten items, 40-pixel rows, a 200-pixel panel, top slot 2 and target 5
                // give -80 - 120 + 80 = -120, which puts item 5 at y = 80, the panel's middle row.
                // The chain is checked again afterwards because the remap decides which slots now
                // exist.
                var offset = CalculateOffset(selectedIndex, logicalIndexChain[0], true);
                UpdatePositionOfItem(offset, false, canReuseItem);
                visualItemNotInView = logicalIndexChain.Contains(selectedIndex);
            }

            if (visualItemNotInView)
            {
                var logicalIndex = logicalIndexChain.IndexOf(selectedIndex);
                SpinnerItem spinnerItem = null;

                // Following condition is used to move the spinner item to center when clicking this item.
                if (Children.Count > GetLogicalCount() && ColumnView.Column.SelectedIndex > -1)
                {
                    // When slots outnumber items, the same logical index can sit in several
                    // children. This prefers the first child that is not a filler copy.
                    foreach (SpinnerItem childItem in Children)
                    {
                        // WHEN SHOULDLOOP IS FALSE, THE COLUMN VALUE CHANGED INCORRECTLY ON SELECTING AN INDEX USING MOUSE IN FLUENTDARK THEME
                        // if the item is the same and repeated in view(when column.SelectedIndex is big number), then no need to check for first item.
                        if (!childItem.IsSameItemRepeatedInView && childItem.LogicalIndex == selectedIndex)
                        {
                            // VisualIndex equals the child's own index in Children, as written by
                            // UpdateDataContext.
                            spinnerItem = Children[childItem.VisualIndex] as SpinnerItem;
                            break;
                        }
                    }
                }

                // Converts the slot position found in logicalIndexChain into the child that
                // occupies that slot.
                var index = visualIndexChain[logicalIndex];
                spinnerItem = spinnerItem == null ? Children[index] as SpinnerItem : spinnerItem ;

                // The non-animated centering runs only when the child is not already selected,
                // unless reuse is forced, so an already centered selection is not shifted again.
                if (!spinnerItem.IsSelected || canReuseItem)
                {
                    MoveSelectedItemToCenter(false, spinnerItem, canReuseItem);
                }

                if (spinnerItem.LogicalIndex == selectedIndex)
                {
                    UpdateSelectedIndexFromItem(spinnerItem, false);
                }

                // Visibility is recomputed for every child after the move, so non-looping columns
                // hide slots that fell outside the item range.
                foreach (SpinnerItem item in Children)
                {
                    UpdateVisualStateForItems(item);
                }
            }
        }

        /// <summary>
        /// Used for taps and clicks. The item is taken from the argument or looked up by its
        /// vertical position, and is then animated to the center and selected. Disabled items are
        /// skipped unless canNavigateDisabledItem is set.
        /// </summary>
        internal void MoveTappedItemToCenter(double tappedPosition, SpinnerItem tappedItem, bool canNavigateDisabledItem)
        {
            tappedItem = tappedItem == null ? GetSpinnerItemFromOffset(tappedPosition) : tappedItem;

            if (tappedItem == null)
            {
                return;
            }

            if (tappedItem.IsEnabled || canNavigateDisabledItem)
            {
                MoveSelectedItemToCenter(true, tappedItem, false);
                UpdateSelectedIndexFromItem(tappedItem, canNavigateDisabledItem);
            }
        }

        /// <summary>
        /// Returns the child to select for PageUp or PageDown, or null for any other key, for fewer
        /// than two slots, or when no child holds the chosen logical index.
        /// </summary>
        internal SpinnerItem FindNexItemToSelect(Windows.System.VirtualKey virtualKey)
        {
            if (logicalIndexChain == null || !logicalIndexChain.Any() ||
                logicalIndexChain.Count == 1 || this.ColumnView == null)
            {
                return null;
            }

            var itemIndex = -1;
            if (virtualKey == Windows.System.VirtualKey.PageUp ||
                virtualKey == Windows.System.VirtualKey.PageDown)
            {
                // The last slot is the extra one that is partly outside the view, so PageDown aims
                // at the second-to-last slot. With only two slots it aims at the last one.
                int itemIndexMove = logicalIndexChain.Count > 2 ? 2 : 1;
                if (this.ColumnView.Column.ShouldLoop)
                {
                    // In a looping column, every slot holds a valid item, so the top slot or the
                    // near-bottom slot is used directly.
                    itemIndex = virtualKey == Windows.System.VirtualKey.PageUp ?
                        logicalIndexChain[0] : logicalIndexChain[logicalIndexChain.Count - itemIndexMove];
                }
                else
                {
                    // In a non-looping column, itemIndex starts as a slot position and moves
                    // toward the middle of the view until a visible child really holds that slot's
                    // logical index. The matched slot is then replaced by the child's logical
                    // index.
                    itemIndex = virtualKey == Windows.System.VirtualKey.PageUp ?
                        0 : logicalIndexChain.Count - itemIndexMove;
                    for (var i = 0; i < Children.Count; i++)
                    {
                        if (visualIndexChain != null && !visualIndexChain.Any() &&
                            !(visualIndexChain.Count < itemIndex))
                        {
                            break;
                        }

                        var spinnerItem = Children[visualIndexChain[itemIndex]] as SpinnerItem;

                        // Workaround to avoid out of range error when using
                        // pageup/down keys in the spinner control
                        if ((spinnerItem != null) &&
                            spinnerItem.LogicalIndex == logicalIndexChain[itemIndex] &&
                            spinnerItem.Visibility == Visibility.Visible)
                        {
                            itemIndex = spinnerItem.LogicalIndex;
                            break;
                        }

                        itemIndex = virtualKey == Windows.System.VirtualKey.PageUp ?
                            itemIndex + 1 : itemIndex - 1;
                    }
                }
            }

            // A result of -1 (other keys) or an index past the end of ItemsSource yields no item.
            if (itemIndex < 0 || !(itemIndex < this.ColumnView.Column.ItemsSource.Count()))
            {
                return null;
            }

            foreach (SpinnerItem spinnerItem in Children)
            {
                if (spinnerItem.LogicalIndex == itemIndex)
                {
                    return spinnerItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Determines the desired size of the panel
        /// </summary>
        /// <param name="availableSize">The available size from the parent.</param>
        /// <returns>
        /// desired size
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Items are created lazily. CreatePickerItems returns early while ActualHeight is 0,
            // so children appear on a later measure pass once the panel has a size, such as the
            // one forced from Loaded.
            if (this.ColumnView == null)
            {
                return new Size(0, 0);
            }

            var microsoftSpinnerView = this.ColumnView.FindAscendant<SpinnerView>();
            if (microsoftSpinnerView != null && this.Children.Count == 0)
            {
                // Here we will create the SpinnerItem when the spinner view not having any childrens.
                // In this case we will definitely not have the ItemsHeight value.
                if (double.IsPositiveInfinity(availableSize.Height))
                {
                    // In  these cases we can't calcuate the count of need spinner items based on the collection,
                    // since ItemsHeight and Column Height value was infinity.
                    // So here we will take the creat the EditorItems based on the default value of the editor.
                    if (double.IsNaN(microsoftSpinnerView.Height) && microsoftSpinnerView.VisibleItemsCount <= 0)
                    {
                        // With an unbounded height, no explicit Height and no VisibleItemsCount,
                        // the panel assumes five rows, for example 200 pixels for 40-pixel items.
                        // That height is also what the panel reports.
                        availableSize.Height = ActualItemHeight * 5;
                    }
                }

                CreatePickerItems(microsoftSpinnerView);
            }

            foreach (UIElement child in Children)
            {
                var spinnerItem = child as SpinnerItem;
                if (spinnerItem != null)
                {
                    // This line is needed when custom ItemTemplate is set whose frameworkelemental have
                    // fixed size.
                    spinnerItem.Measure(availableSize);
                }
            }

            // Under unbounded width, the panel reports the clamped item width when one is set.
            // Otherwise it uses the current ActualWidth, or the desired width of the first child
            // that exceeds it.
            if (double.IsPositiveInfinity(availableSize.Width))
            {
                if (double.IsNaN(ActualItemWidth))
                {
                    var maxWidth = 0.0;
                    maxWidth = ActualWidth > 0 ? ActualWidth : maxWidth;
                    foreach (UIElement element in Children)
                    {
                        var spinnerItem = element as SpinnerItem;
                        if (spinnerItem != null)
                        {
                            if (maxWidth < spinnerItem.DesiredSize.Width)
                            {
                                maxWidth = spinnerItem.DesiredSize.Width;
                                // The scan stops at the first child wider than the running value
                                // rather than finding the widest child.
                                break;
                            }
                        }
                    }

                    return new Size(maxWidth, availableSize.Height);
                }
                else
                {
                    return new Size(ActualItemWidth, availableSize.Height);
                }
            }
            // With a bounded width, the panel simply takes all the space it was offered.
            return availableSize;
        }

        /// <summary>
        /// arrange the specified size
        /// </summary>
        /// <param name="finalSize">Size of the arrange.</param>
        /// <returns>
        /// Size the SpinnerItem panel.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.ColumnView == null)
            {
                return new Size(0, 0);
            }

            // Children are stacked in child order. Scrolling never changes these arranged
            // positions, only each child's TranslateTransform, so slot math elsewhere assumes
            // child i rests at i item heights.
            var offsetY = 0.0;
            var itemsHeight = ActualItemHeight;
            foreach (UIElement child in Children)
            {
                var spinnerItem = child as SpinnerItem;
                if (spinnerItem != null)
                {
                    var rect = new Rect(0, offsetY, spinnerItem.DesiredSize.Width, spinnerItem.DesiredSize.Height);
                    if (spinnerItem.DesiredSize.Height != 0)
                    {
                        itemsHeight = spinnerItem.DesiredSize.Height;
                    }

                    spinnerItem.Arrange(rect);
                    // A collapsed child measures 0 high but still advances by the last non-zero
                    // item height, so the children after it keep their slot positions.
                    offsetY += spinnerItem.Visibility == Visibility.Collapsed ? itemsHeight : spinnerItem.DesiredSize.Height;
                }
            }

            // The selection is centered only on an arranged pass with the flag set. The flag is
            // then cleared, and the next arrange sets it again.
            if (Children.Count > 0 && canArrangeItem)
            {
                if (this.ColumnView.Column.SelectedIndex > -1)
                {                    
                    MoveSelectedItemToCenter(this.ColumnView.Column.SelectedIndex, false);
                }

                canArrangeItem = false;
            }
            else
            {
                canArrangeItem = true;
            }

            return finalSize;
        }

        /// <summary>
        /// Tears down handlers, the storyboard and the children through UnHookEvent before dropping
        /// ColumnView. After that, measure and arrange return an empty size.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            UnHookEvent();
            if (this.ColumnView != null)
            {
                this.ColumnView = null;
            }

            Loaded -= OnSpinnerPanelLoaded;
            Unloaded -= OnSpinnerPanelUnloaded;
        }

        private static void OnCenterOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as SpinnerItemsPanel;
            // Animated or dragged offsets are pushed to the children here. Outside those phases,
            // the change callback does nothing because the code that set the value positions the
            // items itself.
            if (panel != null && panel.CanAnimateItem)
            {
                panel.UpdatePositionOfItem((double)e.NewValue, false, false);
            }
        }

        /// <summary>
        /// HookEvent starts by calling UnHookEvent, which refreshes the panel and invalidates
        /// measure, so every load rebuilds the children from scratch.
        /// </summary>
        private void OnSpinnerPanelLoaded(object sender, RoutedEventArgs e)
        {
            // Force remeasure to recreate spinner items.
            HookEvent();
            InvalidateMeasure();
        }

        private void OnSpinnerPanelUnloaded(object sender, RoutedEventArgs e)
        {
            UnHookEvent();
        }

        private void HookEvent()
        {
            // Unhooking first keeps handlers from being attached twice and replaces any previous
            // storyboard before a new one is created.
            UnHookEvent();
            SizeChanged += OnSpinnerPanelSizeChanged;
            ManipulationStarted += OnSpinnerPanelManipulationStarted;
            ManipulationDelta += OnSpinnerPanelManipulationDelta;
            ManipulationCompleted += OnSpinnerPanelManipulationCompleted;
            CreateOffsetAnimation();
        }

        private void UnHookEvent()
        {
            SizeChanged -= OnSpinnerPanelSizeChanged;
            ManipulationStarted -= OnSpinnerPanelManipulationStarted;
            ManipulationDelta -= OnSpinnerPanelManipulationDelta;
            ManipulationCompleted -= OnSpinnerPanelManipulationCompleted;
            // Clearing the children here means an unloaded panel holds no items until it is loaded
            // again.
            RefreshPanel(true);

            if (panelAnimation != null)
            {
                panelAnimation = null;
            }

            if (storyboard != null)
            {
                StopAnimation();
                storyboard.Completed -= OnOffsetAnimationCompleted;
                storyboard.Children.Clear();
                storyboard = null;
            }
        }

        private void OnSpinnerPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A height change with an existing selection rebuilds the children, because the number
            // of slots depends on the panel height.
            if (this.ColumnView != null && this.ColumnView.Column != null && this.ColumnView.Column.SelectedIndex > -1 && e.PreviousSize.Height != e.NewSize.Height)
            {
                // for SpinnerItem which has background set, we need need recreate the spinner item
                // to reset the background properly.
                RefreshPanel(true);
            }
        }

        private void OnSpinnerPanelManipulationStarted(object sender, ManipulationStartedRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Setting the flag makes CenterOffset changes reposition items and blocks programmatic
            // centering for the duration of the drag.
            this.CanAnimateItem = true;
        }

        private void OnSpinnerPanelManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {
            // Inertial deltas arriving after the drag state was cleared are ignored, so a
            // completed or interrupted drag does not keep scrolling.
            if (e == null || (e.IsInertial && !this.CanAnimateItem))
            {
                return;
            }

            var delta = e.Delta;
            // Translation.Y is the movement since the previous delta. The true argument adds it to
            // the current CenterOffset instead of replacing it.
            this.UpdatePositionOfItem(delta.Translation.Y, true, false);
        }

        private void OnSpinnerPanelManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            this.CanAnimateItem = false;
            // The item whose row spans the panel's vertical middle becomes the candidate
            // selection.
            var item = this.GetSpinnerItemFromOffset(ActualHeight / 2);
            if (item != null && item.IsEnabled)
            {
                this.MoveSelectedItemToCenter(item.LogicalIndex, false);
            }
            else
            {
                // When the middle item is missing or disabled, the old selected child is marked
                // unselected so that centering re-applies the selection. The column then snaps
                // back to its current SelectedIndex.
                foreach (SpinnerItem removeItem in Children)
                {
                    if (removeItem != null && removeItem.LogicalIndex == this.ColumnView.Column.SelectedIndex)
                    {
                        removeItem.IsSelected = false;
                    }
                }

                this.MoveSelectedItemToCenter(ColumnView.Column.SelectedIndex, false);
            }
        }

        /// <summary>
        /// Counts ItemsSource through LINQ Count() on each call. A missing column or source counts
        /// as 0.
        /// </summary>
        private int GetLogicalCount()
        {
            if (this.ColumnView != null && this.ColumnView.Column != null &&
                    this.ColumnView.Column.ItemsSource != null)
            {
                return this.ColumnView.Column.ItemsSource.Count();
            }

            return 0;
        }

        private void CreatePickerItems(SpinnerView spinnerView)
        {
            var logicalCount = this.GetLogicalCount();
            // Nothing is created before the panel has a height or when the source is empty, which
            // also keeps the modulo below from dividing by zero.
            if (ActualHeight == 0 || !(logicalCount > 0))
            {
                return;
            }

            var maxItemCount = 0;
            if (!double.IsNaN(spinnerView.Height) )
            {
                // One slot more than the rows that fit, for example a 200-pixel Height and
                // 40-pixel items give 5 + 1 = 6 slots. The extra slot covers the partly visible
                // row while scrolling.
                maxItemCount = (int)Math.Round((float)(spinnerView.Height / ActualItemHeight)) + 1; // Changed from ceiling to round since it's return more count
            }
            else if(spinnerView.VisibleItemsCount > 0)
            {
                maxItemCount = spinnerView.VisibleItemsCount + 1;
            }
            else
            {
                maxItemCount = (int)Math.Round((float)(ActualHeight / ActualItemHeight)) + 1;
            }

            for (var index = 0; index < maxItemCount; index++)
            {
                var spinnerItem = new SpinnerItem();

                int itemLogicalIndex;
                itemLogicalIndex = index;

                if (itemLogicalIndex >= logicalCount)
                {
                    // Slots beyond the item count wrap around, for example 6 slots over 4 items
                    // hold 0,1,2,3,0,1.
                    itemLogicalIndex %= logicalCount;
                }

                spinnerItem.PointerEntered += OnColumnItemPointerEntered;

                if (!double.IsNaN(this.ActualItemWidth))
                {
                    // An item is never narrower than the panel, so it fills the column when the
                    // panel is wider than the clamped item width.
                    spinnerItem.Width = this.ActualWidth > this.ActualItemWidth ? this.ActualWidth : this.ActualItemWidth;
                }

                if (!double.IsNaN(this.ActualItemHeight))
                {
                    spinnerItem.Height = this.ActualItemHeight;
                }

                // In a non-looping column, the wrapped slots are flagged as filler copies. Their
                // DataContext is rebuilt on every remap and their indices are not tracked.
                if (!this.ColumnView.Column.ShouldLoop && index > logicalCount - 1)
                {
                    spinnerItem.IsSameItemRepeatedInView = true;
                }
                else
                {
                    spinnerItem.IsSameItemRepeatedInView = false;
                }

                // The DataContext is built directly here (false), not through
                // SpinnerView.UpdateDataContext, which is used only when items are remapped while
                // scrolling.
                UpdateDataContext(spinnerItem, itemLogicalIndex, index, false);
                Children.Add(spinnerItem);
                visualIndexChain.Add(index);
                logicalIndexChain.Add(itemLogicalIndex);
            }

            // Following condition is used to set the value of canArrangeItem to true if the following conditions are false,
            // When spinner view first created.
            if (!this.canArrangeItem)
            {
                this.canArrangeItem = true;
            }
        }

        private void OnColumnItemPointerEntered(object sender, PointerRoutedEventArgs e)
        {
            var item = sender as SpinnerItem;

            // Show  items's PointerOver background when user interact the Spinner Item using mouse
            if (!this.CanAnimateItem && !item.IsSelected && !item.AllowNavigationOnBlackout)
            {
                VisualStateManager.GoToState(item, "PointerOver", false);
            }
            else if (!this.CanAnimateItem && item.IsSelected && !item.AllowNavigationOnBlackout)
            {
                VisualStateManager.GoToState(item, "SelectedPointerOver", false);
            }
        }

        #region Animation.

        private void CreateOffsetAnimation()
        {
            storyboard = new Storyboard();
            storyboard.Completed += OnOffsetAnimationCompleted;
            this.panelAnimation = new DoubleAnimation();
            // CenterOffset is a custom double property on the UI thread, and such dependent
            // animations do not run in XAML unless this is enabled.
            panelAnimation.EnableDependentAnimation = true;
            storyboard.Children.Add(panelAnimation);
            Storyboard.SetTarget(storyboard, this);
            // The storyboard animates this panel's own CenterOffset, so each animated frame passes
            // through OnCenterOffsetChanged.
            Storyboard.SetTargetProperty(storyboard, "CenterOffset");
        }

        private void AnimatePanel(double from, double to)
        {
            // Before Loaded or after Unloaded there is no animation, so the call does nothing.
            if (panelAnimation == null)
            {
                return;
            }

            var easeFunction = new ExponentialEase();
            easeFunction.EasingMode = EasingMode.EaseInOut;
            // A 0.1-second exponential ease in and out gives a short snap toward the target
            // offset.
            var timeDuration = TimeSpan.FromSeconds(0.1);
            panelAnimation.From = from;
            panelAnimation.To = to;
            panelAnimation.Duration = new Duration(timeDuration);
            panelAnimation.EasingFunction = easeFunction;
            storyboard.Begin();
        }

        private void OnOffsetAnimationCompleted(object sender, object e)
        {
            // Stopping clears CanAnimateItem before SpinnerView is told that this panel finished
            // moving.
            StopAnimation();
            var spinnerView = this.FindAscendant<SpinnerView>();
            if (spinnerView != null)
            {
                spinnerView.OnAnimationCompleted(this);
            }
        }

        private void StopAnimation()
        {
            storyboard.Stop();
            this.CanAnimateItem = false;
        }

        #endregion

        /// <summary>
        /// Either animates CenterOffset so the given child lands in the middle row, or jumps there
        /// immediately by remapping the items.
        /// </summary>
        private void MoveSelectedItemToCenter(bool animate, SpinnerItem item, bool canReuseItem)
        {
            if (animate)
            {
                // Transform the item bound from spinnerItem to SpinnerItemsPanel
                var itemTop = item.TransformToVisual(this).TransformBounds(new Rect(0, 0, item.DesiredSize.Width, item.DesiredSize.Height)).Y;
                // The offset moves by the distance between the child's current top and the
                // middle-row top. For example, CenterOffset -100, child top 140 and middle 80 give
                // -100 - 60 = -160.
                var to = this.CenterOffset - (itemTop - ((ActualHeight - this.ActualItemHeight) / 2));
                if (to != this.CenterOffset)
                {
                    // No animation starts when the child is already centered, so CanAnimateItem
                    // stays false and later centering calls are not blocked.
                    this.CanAnimateItem = true;
                    AnimatePanel(this.CenterOffset, to);
                }
            }
            else
            {
                var offset = 0.0;
                if (logicalIndexChain.Contains(item.LogicalIndex))
                {
                    // The offset is computed from child indices because this child is already in
                    // view. For example, six children with chain [2,3,4,5,0,1] and child 4 give 0
                    // - (2 + 2) * 40 + 80 = -80, which brings child 4 to y = 80.
                    offset = this.CalculateOffset(item.VisualIndex, visualIndexChain[0], false);
                    UpdatePositionOfItem(offset, false, canReuseItem);
                }
                else
                {
                    // A child whose logical index is not in any slot falls back to centering by
                    // logical index.
                    MoveSelectedItemToCenter(item.LogicalIndex, canReuseItem);
                }
            }
        }

        /// <summary>
        /// Core repositioning step. It writes CenterOffset, translates every child into its new
        /// slot, and rebuilds both index chains and each child's DataContext and visual state.
        /// </summary>
        private void UpdatePositionOfItem(double centerOffset, bool updateOffsetValue, bool canReuseItem)
        {
            if (!Children.Any())
            {
                return;
            }

            if (updateOffsetValue)
            {
                centerOffset += CenterOffset;
            }

            // Looping columns accept any offset, and non-looping ones are clamped so the first and
            // last items cannot move past the middle row.
            centerOffset = ColumnView.Column.ShouldLoop ? centerOffset : ValidateOffset(centerOffset);
            // An unchanged offset outside a drag or animation needs no work unless reuse is
            // forced.
            if (this.CenterOffset == centerOffset && !this.CanAnimateItem && !canReuseItem)
            {
                return;
            }

            var logicalCount = GetLogicalCount();
            this.CenterOffset = centerOffset;
            // Children are placed from the offset modulo the strip height. For example, six
            // 40-pixel children and offset -100 give -100 and a top child index of 2.
            double offsetValue = this.CenterOffset % (Children.Count * this.ActualItemHeight);
            int itemIndex = (int)(Math.Abs(offsetValue) / ActualItemHeight);

            visualIndexChain.Clear();
            ApplyTransformToItems(itemIndex, Children.Count, offsetValue);

            // The logical index of the top slot comes from the offset modulo the full item range,
            // so ten items and -100 give index 2. A positive offset counts backward from the end
            // instead, so +100 gives 10 - 1 - 2 = 7.
            offsetValue = CenterOffset % (logicalCount * ActualItemHeight);
            itemIndex = (int)(Math.Abs(offsetValue) / ActualItemHeight);

            if (CenterOffset > 0)
            {
                itemIndex = logicalCount - 1 - itemIndex;
            }

            for (int i = 0; i < Children.Count; i++)
            {
                var spinnerItem = Children[visualIndexChain[i]] as SpinnerItem;
                // Reaching the item count wraps back to index 0, so slots continue past the last
                // item.
                if (itemIndex == logicalCount)
                {
                    itemIndex %= logicalCount;
                }

                logicalIndexChain[i] = itemIndex;
                UpdateDataContext(spinnerItem, logicalIndexChain[i], visualIndexChain[i], true);

                // Update background if the SpinnerItem AllowNavigationOnBlackout property is false if not then update even when the item is disabled and set AllowNavigationOnBlackout true
                if (!spinnerItem.IsEnabled || spinnerItem.AllowNavigationOnBlackout)
                {
                    VisualStateManager.GoToState(spinnerItem, "Disabled", false);
                }
                else
                {
                    VisualStateManager.GoToState(spinnerItem, "Normal", false);
                }

                itemIndex++;
            }
        }

        /// <summary>
        /// Returns the CenterOffset that puts index in the middle row, counted in whole-strip
        /// cycles from the current offset. A true flag measures by logical items relative to
        /// topIndex, and false measures by child positions in visualIndexChain.
        /// </summary>
        private double CalculateOffset(int index, int topIndex, bool logicalIndexNotInView)
        {
            var logicalCount = this.GetLogicalCount();
            var totalItemsHeight = logicalIndexNotInView ? (logicalCount * this.ActualItemHeight) : (Children.Count * this.ActualItemHeight);
            var viewItemsHeight = (int)(this.CenterOffset / totalItemsHeight) * totalItemsHeight;

            if (logicalIndexNotInView)
            {
                if (ColumnView.Column.ShouldLoop)
                {
                    var offsetValue = this.CenterOffset > 0 ? (logicalCount - topIndex) * this.ActualItemHeight : -topIndex * this.ActualItemHeight;
                    var temp = index - topIndex;
                    // In a looping column, the shorter way around is used. For example, with ten
                    // items, going from top 1 to index 9 is treated as -2 rather than +8.
                    if (Math.Abs(temp) > (logicalCount / 2))
                    {
                        temp = temp > 0 ? temp - logicalCount : temp + logicalCount;
                    }

                    return viewItemsHeight + offsetValue - (temp * this.ActualItemHeight) + ((ActualHeight - this.ActualItemHeight) / 2);
                }
                else
                {
                    // Without looping, the offset is absolute. For example, index 5 with 40-pixel
                    // rows in a 200-pixel panel gives -200 + 80 = -120.
                    return (-index * this.ActualItemHeight) + ((ActualHeight - this.ActualItemHeight) / 2);
                }
            }
            else
            {
                var offset = viewItemsHeight - ((topIndex + visualIndexChain.IndexOf(index)) * this.ActualItemHeight) + ((ActualHeight - this.ActualItemHeight) / 2);
                if (CenterOffset > 0)
                {
                    // A positive offset that is not a whole number of strips counts one more
                    // strip, matching the backward wrap used for positive offsets in
                    // UpdatePositionOfItem.
                    if ((CenterOffset % totalItemsHeight) != 0)
                    {
                        offset += totalItemsHeight;
                    }
                }

                return offset;
            }
        }

        private double ValidateOffset(double centerOffset)
        {
            // The maximum offset puts the first item in the middle row and the minimum puts the
            // last one there. For example, a 200-pixel panel, 40-pixel rows and ten items allow 80
            // down to 80 - 360 = -280.
            var maximumoffset = (ActualHeight - this.ActualItemHeight) / 2;
            var minimumOffset = (GetLogicalCount() - 1) * this.ActualItemHeight;
            minimumOffset = maximumoffset - minimumOffset;
            if (centerOffset > maximumoffset)
            {
                centerOffset = maximumoffset;
            }

            if (centerOffset < minimumOffset)
            {
                centerOffset = minimumOffset;
            }

            return centerOffset;
        }

        /// <summary>
        /// Returns the first child whose row, at its rendered position, covers the given y
        /// coordinate inside the panel, or null when none does.
        /// </summary>
        private SpinnerItem GetSpinnerItemFromOffset(double position)
        {
            foreach (UIElement element in Children)
            {
                var spinnerItem = element as SpinnerItem;
                if (spinnerItem != null)
                {
                    // Transform the item bound from spinnerItem to SpinnerItemsPanel
                    var itemTop = spinnerItem.TransformToVisual(this).TransformBounds(new Rect(0, 0, this.DesiredSize.Width, this.DesiredSize.Height)).Y;
                    if (itemTop <= position && itemTop + this.ActualItemHeight > position)
                    {
                        return spinnerItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Translates children startIndex to the end by offset, and the rest one strip height
        /// further down, so the strip wraps. Each child is appended to visualIndexChain in that
        /// top-to-bottom order.
        /// </summary>
        private void ApplyTransformToItems(int startIndex, int endIndex, double offset)
        {
            // For a positive offset, the wrap point counts from the end. For example, six 40-pixel
            // children, offset 100 and start 2 begin at child 3 with -140, so child 3 lands at
            // -20.
            if (CenterOffset > 0)
            {
                startIndex = this.Children.Count - 1 - startIndex;
                endIndex = this.Children.Count;
                offset -= (this.Children.Count * this.ActualItemHeight);
            }

            for (var i = startIndex; i < endIndex; i++)
            {
                var spinnerItem = Children[i] as SpinnerItem;
                if (spinnerItem != null)
                {
                    (spinnerItem.RenderTransform as TranslateTransform).Y = offset;
                    if (!this.ColumnView.Column.ShouldLoop)
                    {
                        UpdateVisualStateForItems(spinnerItem);
                    }

                    visualIndexChain.Add(i);
                }
            }

            // The wrapped children are moved one full strip height below the others so that they
            // continue the sequence beneath them.
            offset += ((Children.Count) * ActualItemHeight);
            for (var i = 0; i < startIndex; i++)
            {
                var spinnerItem = Children[i] as SpinnerItem;
                if (spinnerItem != null)
                {
                    (spinnerItem.RenderTransform as TranslateTransform).Y = offset;
                    if (!this.ColumnView.Column.ShouldLoop)
                    {
                        UpdateVisualStateForItems(spinnerItem);
                    }

                    visualIndexChain.Add(i);
                }
            }
        }

        /// <summary>
        /// Looping columns show every child. Non-looping columns collapse a child whose rendered
        /// top lies above the first item or at or below the end of the last item.
        /// </summary>
        private void UpdateVisualStateForItems(SpinnerItem item)
        {
            if (ColumnView.Column.ShouldLoop)
            {
                item.Visibility = Visibility.Visible;
                return;
            }

            var itemTop = item.TransformToVisual(this).TransformBounds(new Rect(0, 0, item.DesiredSize.Width, item.DesiredSize.Height)).Y;
            // The bottom edge of the last logical item is the item count times the row height,
            // shifted by the offset. For example, three items at offset 80 end at 200.
            var itemBottom = this.GetLogicalCount() * this.ActualItemHeight + CenterOffset;

            // Validation for to align all Spinner items while scrolling in non infinite mode
            // So when scrolling Spinner to top, the bottom items should not visible  
            // and spinner items top position value will be less then CenterOffset value. 
            // So returned Visibility.Collapsed for that items
            if (((Math.Round(itemBottom) <= Math.Round(itemTop)) || (itemBottom <= itemTop)) ||
                ((Math.Round(itemTop) - Math.Round(CenterOffset)) < 0))
            {
                item.Visibility = Visibility.Collapsed;
            }
            else if (item.Visibility == Visibility.Collapsed)
            {
                item.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Writes the column's SelectedIndex from the child when that child is enabled or forced,
        /// then marks as selected only the visible child that matches both the stored child index
        /// and the selected logical index.
        /// </summary>
        private void UpdateSelectedIndexFromItem(SpinnerItem item, bool canSetSelectedItem)
        {
            if (!item.IsSelected && (item.IsEnabled || canSetSelectedItem))
            {
                ColumnView.Column.SelectedIndex = item.LogicalIndex;
                this.visualSelectedIndex = item.VisualIndex;
            }

            if (ColumnView.Column.SelectedIndex == item.LogicalIndex)
            {
                this.visualSelectedIndex = item.VisualIndex;
            }

            foreach (SpinnerItem picker in Children)
            {
                if (picker.Visibility == Visibility.Visible)
                {
                    // Collapsed children keep their previous IsSelected value because only visible
                    // children are updated.
                    picker.IsSelected = this.visualSelectedIndex == picker.VisualIndex && picker.LogicalIndex == ColumnView.Column.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Binds a child to the ItemsSource entry at logicalIndex. The DataContext is rebuilt only
        /// when the child's logical index changes or the child is not loaded yet, except for filler
        /// copies, which are rebuilt on every call.
        /// </summary>
        private void UpdateDataContext(SpinnerItem spinnerItem, int logicalIndex, int visualIndex, bool canInvokeOverrideMethod)
        {
            if (!spinnerItem.IsSameItemRepeatedInView)
            {
                // Spinner Visibility.Collapsed item was not updated properly when SpinnerItem PointerEntered (different item
                // based on visual and virtual index) and moveselecteditemtocenter event called.
                spinnerItem.VisualIndex = visualIndex;
                // A DataContext that is already set is cleared before the new index is stored, so
                // the old data is not shown against the new logical index.
                if (spinnerItem.LogicalIndex != logicalIndex || spinnerItem.IsLoaded == false)
                {
                    if (spinnerItem.DataContext != null)
                    {
                        spinnerItem.DataContext = null;
                    }

                    spinnerItem.LogicalIndex = logicalIndex;
                    if (canInvokeOverrideMethod)
                    {
                        var microsoftSpinnerView = this.ColumnView.FindAscendant<SpinnerView>();
                        if (microsoftSpinnerView != null)
                        {
                            // While scrolling, SpinnerView builds the DataContext for this column
                            // instead of the panel creating a SpinnerItemInfo here.
                            microsoftSpinnerView.UpdateDataContext(spinnerItem, this.ColumnView);
                        }
                    }
                    else
                    {
                        spinnerItem.DataContext = new SpinnerItemInfo()
                        {
                            Item = this.ColumnView.Column.ItemsSource.ElementAt(logicalIndex),
                            IsEnabled = spinnerItem.IsEnabled
                        };
                    }
                }
            }
            else
            {
                // Filler copies always receive a fresh SpinnerItemInfo, and their VisualIndex and
                // LogicalIndex are left unchanged.
                spinnerItem.DataContext = new SpinnerItemInfo()
                        {
                            Item = this.ColumnView.Column.ItemsSource.ElementAt(logicalIndex),
                            IsEnabled = spinnerItem.IsEnabled
                        };
            }
        }
    }
}
