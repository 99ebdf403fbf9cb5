using Syncfusion.UI.Xaml.Automation.Peers;
using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// This class represents a segmented item in the SfSegmentedControl control.
    /// </summary>
    [Browsable(false)]
    public class SfSegmentedItem : SelectorItem
    {
        /// <summary>
        /// This variable represents the content presenter of the segmented item.
        /// </summary>
        internal ContentPresenter segmentedItemContent;
		/// <summary>
		/// This variable represents the grid of the segmented item.
		/// </summary>
		internal Grid segmentedItemGrid;
        /// <summary>
        /// This variable represents the overlay of the segmented item.
        /// </summary>
        private Border segmentedItemOverlay;
		/// <summary>
		/// This variable represents the parent SfSegmentedControl of the segmented item.
		/// </summary>
		private SfSegmentedControl parentControl;
        /// <summary>
        /// This variable represents the registration token of the callback for the IsSelected property of the segmented item.
        /// </summary>
        private long isSelectedProperty;
        /// <summary>
        /// This variable represents the registration token of the callback for the Foreground property of the segmented item.
        /// </summary>
        private long foregroundProperty;
        /// <summary>
        /// This variable represents the mouse hover state of the segmented item.
        /// </summary>
        private bool isMouseOver;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfSegmentedItem"/> class.
        /// </summary>
        public SfSegmentedItem()
        {
            // The template lookup in OnApplyTemplate depends on this key, which resolves the
            // default style for this type.
            DefaultStyleKey = typeof(SfSegmentedItem);
            // The token is kept so the callback can be identified later; the callback refreshes
            // visual state and pushes the selection to the parent.
            isSelectedProperty = RegisterPropertyChangedCallback(Microsoft.UI.Xaml.Controls.Primitives.SelectorItem.IsSelectedProperty, OnIsSelectedChanged);
            foregroundProperty = RegisterPropertyChangedCallback(Microsoft.UI.Xaml.Controls.Control.ForegroundProperty, OnForegroundChanged);
            this.IsEnabledChanged += SfSegmentedItem_IsEnabledChanged;
        }

        /// <summary>
        /// Gets or sets the parent SfSegmentedControl of the segmented item.
        /// </summary>
        internal SfSegmentedControl ParentControl
        {
            get
            {
                return this.parentControl;
            }
            set
            {
                this.parentControl = value;
            }
        }

        /// <summary>
        /// Called when the control's style has been applied to the view, and the template has been attached to the visual tree.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            segmentedItemContent = GetTemplateChild("PART_SegmentedItemContent") as ContentPresenter;
            segmentedItemGrid = GetTemplateChild("PART_SegmentedItem") as Grid;
            segmentedItemOverlay = GetTemplateChild("PART_Overlay") as Border;

            // Items created by SegmentItemsControl already carry the parent, so this cast is only
            // reached for items placed some other way. It throws if Parent is set to something
            // other than an SfSegmentedControl.
            if (ParentControl == null)
            {
                ParentControl = (SfSegmentedControl)Parent;
            }

            if (ParentControl != null && ParentControl.Items != null)
            {
                // Items may be data objects wrapped in this container or the containers
                // themselves, so the data context is looked up first and the item itself second.
                var itemIndex = ParentControl.Items.IndexOf(DataContext);
                if (itemIndex == -1)
                {
                    itemIndex = ParentControl.Items.IndexOf(this);
                }

                // A border is applied even when the index is -1. Only a lookup hit on the first or
                // last position changes the corner radius.
                UpdateBorderThickness(itemIndex);

                if (itemIndex == 0)
                {
                    UpdateCornerRadius(0);
                }

                // A single item is both first and last, so both calls run. The second call uses
                // the else branch of UpdateCornerRadius, and its right corners replace those set
                // by the first call.
                if (itemIndex == ParentControl.Items.Count - 1)
                {
                    UpdateCornerRadius(ParentControl.Items.Count - 1);
                }
            }

            // The selected look set before the template existed had no grid to act on, so it is
            // applied again here.
            if (IsSelected)
            {
                UpdateSelectionState();
            }
        }

        /// <summary>
        /// This method is invoked, when the user enters the pointer (over the item).
        /// </summary>
        /// <param name="e">Provides data for pointer events.</param>
        protected override void OnPointerEntered(PointerRoutedEventArgs e)
        {
            // Hover looks are suppressed while the parent is animating so they do not fight the
            // selection animation.
            if (ParentControl != null && !ParentControl.isAnimationActive)
            {
                UpdatePointerHover();
            }
            base.OnPointerEntered(e);
        }

        /// <summary>
        /// This method is invoked, when the user moving the pointer.
        /// </summary>
        /// <param name="e">Provides data for pointer events.</param>
        protected override void OnPointerMoved(PointerRoutedEventArgs e)
        {
            // Entering alone can miss hover, for example after an animation ends with the pointer
            // already inside. Only a mouse without the left button down restores hover here, and
            // isMouseOver keeps this from repeating on every move.
            if (!isMouseOver && !IsSelected && ParentControl != null && !ParentControl.isAnimationActive)
            {
                var mouseType = e.Pointer;
                if (mouseType.PointerDeviceType == PointerDeviceType.Mouse)
                {
                    PointerPoint currentPoint = e.GetCurrentPoint(this);
                    if (!currentPoint.Properties.IsLeftButtonPressed)
                    {
                        UpdatePointerHover();
                    }
                }
            }
            base.OnPointerMoved(e);
        }

        /// <summary>
        /// This method is invoked, when the pointer (over the control) is pressed.
        /// </summary>
        /// <param name="e">Provides data for pointer events.</param>
        protected override void OnPointerPressed(PointerRoutedEventArgs e)
        {
            VisualStateManager.GoToState(this, "Pressed", true);
            base.OnPointerPressed(e);
        }

        /// <summary>
        /// This method is invoked, when the pointer exits (over the control).
        /// </summary>
        /// <param name="e">Provides data for pointer events.</param>
        protected override void OnPointerExited(PointerRoutedEventArgs e)
        {
            // Leaving always drops hover and pressed looks, falling back to the state that matches
            // selection.
            if (IsSelected)
            {
                VisualStateManager.GoToState(this, "Selected", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }

            this.isMouseOver = false;
            base.OnPointerExited(e);
        }

        /// <summary>
        /// This method is invoked, when the pointer is released from pressed state.
        /// </summary>
        /// <param name="e">Provides data for pointer events.</param>
        protected override void OnPointerReleased(PointerRoutedEventArgs e)
        {
            // A release selects this item even when the press began elsewhere. The parent is only
            // written when the index differs, so releasing on the selected item only resets its
            // visual state.
            UpdateSelectionProperties();
            VisualStateManager.GoToState(this, "Selected", true);
            base.OnPointerReleased(e);
        }

        /// <summary>
        /// Invoked when automation peer is created, mainly to expose the desired elements when Accessibility tool is ON.
        /// </summary>
        /// <returns>Returns segmentedItem automation peer.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new Syncfusion.UI.Xaml.Automation.Peers.SegmentedItemAutomationPeer(this);
        }

        /// <summary>
        /// Updates the selected index and segment's IsSelected state when this method is invoked.
        /// </summary>
        internal void UpdateSelectionProperties()
        {
            if (ParentControl != null && ParentControl.Items != null)
            {
                var index = ParentControl.Items.IndexOf(DataContext);
                if (index == -1)
                {
                    index = ParentControl.Items.IndexOf(this);
                }

                // An index of -1 means the item is not in the parent's collection, and nothing
                // changes. The index is set before the item so both describe the same entry.
                if (index != -1 && index != ParentControl.SelectedIndex)
                {
                    ParentControl.SelectedIndex = index;
                    ParentControl.SelectedItem = ParentControl.Items[index];
                }
            }
        }

        /// <summary>
        /// Updates the border thickness of the SfSegmentedItem based on the provided index.
        /// </summary>
        /// <param name="index">The index of the SfSegmentedItem in the parent control's collection.</param>
        internal void UpdateBorderThickness(int index)
        {
            if (ParentControl != null && ParentControl.Items != null)
            {
                var thickness = ParentControl.ItemBorderThickness;
                // The right edge is dropped only for the last item and only when the parent has no
                // local ItemBorderThickness. This keeps the default look from doubling the outer
                // edge, while an explicit value is kept as given.
                if (index == ParentControl.Items.Count - 1 && ParentControl.ReadLocalValue(SfSegmentedControl.ItemBorderThicknessProperty) == DependencyProperty.UnsetValue)
                {
                    BorderThickness = new Thickness(thickness.Left, thickness.Top, 0, thickness.Bottom);
                }
                else
                {
                    this.BorderThickness = thickness;
                }
            }
        }

        /// <summary>
        /// Updates the corner radius of the SfSegmentedItem based on the provided index.
        /// </summary>
        /// <param name="index">The index of the SfSegmentedItem in the parent control's collection.</param>
        internal void UpdateCornerRadius(int index)
        {
            bool isFirstItem = index == 0;
            CornerRadius parentBorderRadius = new CornerRadius(0, 0, 0, 0);
            if (ParentControl != null)
                parentBorderRadius = ParentControl.CornerRadius;
            // The grid starts from the item's own radius. Parent corners are merged only when the
            // item's top-left radius is 0, so a custom item radius is left as is.
            if (segmentedItemGrid != null)
                segmentedItemGrid.CornerRadius = this.CornerRadius;
            var itemRadius = this.CornerRadius;
            if (itemRadius.TopLeft == 0 && segmentedItemOverlay != null && segmentedItemGrid != null)
            {
                // Any index other than 0 takes the right-side corners. Callers must pass only the
                // first or last index. For example, a parent radius of 4 with an item radius of 0
                // gives the first item (4,0,0,4) and the last item (0,4,4,0).
                if (isFirstItem)
                {
                    itemRadius = new CornerRadius(parentBorderRadius.TopLeft, this.CornerRadius.TopRight, this.CornerRadius.BottomRight, parentBorderRadius.BottomLeft);
                    segmentedItemOverlay.CornerRadius = segmentedItemGrid.CornerRadius = itemRadius;
                }
                else
                {
                    itemRadius = new CornerRadius(this.CornerRadius.TopLeft, parentBorderRadius.TopRight, parentBorderRadius.BottomRight, this.CornerRadius.BottomLeft);
                    segmentedItemOverlay.CornerRadius = segmentedItemGrid.CornerRadius = itemRadius;
                }
            }
        }

        /// <summary>
        /// Updates the selection state of the given segmented item.
        /// </summary>
		internal void UpdateSelectionState()
        {
            if (this.segmentedItemGrid != null)
            {
                if (IsSelected)
                {
                    VisualStateManager.GoToState(this, "Selected", true);
                }
                else
                {
                    // Deselecting copies the item's Foreground back onto the presenter, since the
                    // Selected state may have set a different brush.
                    if (this.segmentedItemContent != null)
                    {
                        this.segmentedItemContent.Foreground = Foreground;
                        VisualStateManager.GoToState(this, "Normal", true);
                    }
                }
            }
        }

        /// <summary>
        /// Update the pointer hover call in SfSegmentedControl control.
        /// </summary>
        private void UpdatePointerHover()
        {
            if (IsSelected)
            {
                VisualStateManager.GoToState(this, "PointerOverSelected", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "PointerOver", true);
            }
            this.isMouseOver = true;
        }

        /// <summary>
        /// Update the IsEnabled property of SegmentedItem in SfSegmentedControl control.
        /// </summary>
        private void UpdateEnableState()
        {
            if (!IsEnabled)
            {
                if (IsSelected)
                {
                    // Disabling the selected item also moves the parent to Normal, hiding its
                    // selection look. Enabling it again restores Selected on the parent.
                    VisualStateManager.GoToState(this.ParentControl, "Normal", true);
                }
                VisualStateManager.GoToState(this, "Disabled", true);
            }
            else
            {
                if (IsSelected)
                {
                    VisualStateManager.GoToState(this, "EnabledSelected", true);
                    VisualStateManager.GoToState(this.ParentControl, "Selected", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Enabled", true);
                }
            }
        }

        /// <summary>
        /// Occurs when the Foreground property changed.
        /// </summary>
        /// <param name="sender">SfSegmentedItem</param>
        /// <param name="dependencyProperty">The foreground property of SfSegmentedItem</param>
        private void OnForegroundChanged(DependencyObject sender, DependencyProperty dependencyProperty)
        {
            SfSegmentedItem sfSegmentedItem = sender as SfSegmentedItem;
            // Foreground changes are pushed to the presenter only for enabled, unselected items,
            // so the selected and disabled brushes from the visual states are not overwritten.
            if (sfSegmentedItem != null && !sfSegmentedItem.IsSelected && sfSegmentedItem.IsEnabled && sfSegmentedItem.segmentedItemContent != null)
            {
                sfSegmentedItem.segmentedItemContent.Foreground = this.Foreground;
            }
        }

        /// <summary>
        /// Occurs when the IsEnabled property changed for SfSegmentedItem in SfSegmentedControl control.
        /// </summary>
        /// <param name="sender">SfSegmentedItem</param>
        /// <param name="e">The IsEnabled property of SfSegmentedItem</param>
        private void SfSegmentedItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var segmentedItem = sender as SfSegmentedItem;
            if (segmentedItem != null)
            {
                segmentedItem.UpdateEnableState();
            }
        }

        /// <summary>
        /// Occurs when the IsSelected property changed.
        /// </summary>
        /// <param name="sender">SfSegmentedItem</param>
        /// <param name="dependencyProperty">The IsSelected property of SfSegmentedItem</param>
        private void OnIsSelectedChanged(DependencyObject sender, DependencyProperty dependencyProperty)
        {
            var segmentedItem = sender as SfSegmentedItem;
            if (segmentedItem != null)
            {
                // Selection state is applied only when enabled, so a disabled item keeps its
                // Disabled look. The parent index is still synchronized either way.
                if (IsEnabled)
                {
                    segmentedItem.UpdateSelectionState();
                }
                if (IsSelected)
                {
                    segmentedItem.UpdateSelectionProperties();
                }
            }
        }
    }
}
