/*
 * A selectable item container for the spinner. It keeps the item's selection flag, its logical and
 * visual indices and its visual state, and it passes taps to the enclosing SpinnerItemsPanel so
 * the panel can centre the item. The visual state comes from IsEnabled, IsSelected and
 * AllowNavigationOnBlackout, and it is worked out again whenever the selection changes, the item
 * loads or its enabled state changes. Pointer handlers only switch between the short-lived Pressed
 * and Normal looks. Loaded and Unloaded are attached for the item's whole lifetime,
 * IsEnabledChanged only while the item is loaded, and Dispose detaches all three.
 */
namespace Syncfusion.UI.Xaml.Editors
{
    using System;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Automation.Peers;    
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Input;
    using Microsoft.UI.Xaml.Media;
    using Syncfusion.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Core;

    /// <summary>
    /// Represents a selectable item that is contained in a <see cref="SfSpinner"/> control.
    /// </summary>
    public class SpinnerItem : ContentControl, IDisposable
    {
        /// <summary>
        /// Identifies the <see cref="IsSelected"/> dependency property.
        /// </summary>
        internal static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(SpinnerItem), new PropertyMetadata(false, OnIsSelectedChanged));

        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerItem"/> class.
        /// </summary>
        public SpinnerItem()
        {
            this.DefaultStyleKey = typeof(SpinnerItem);
            this.RenderTransform = new TranslateTransform();
            // -1 marks an item that has no position yet. SpinnerColumnView looks up the next item
            // by LogicalIndex after wrapping it into 0..count-1, so an item still at -1 never
            // matches that lookup.
            this.LogicalIndex = -1;
            this.VisualIndex = -1;
            this.Loaded += this.OnSpinnerItemLoaded;
            this.Unloaded += this.OnSpinnerItemUnloaded;
        }

        /// <summary>
        /// Internal, so selection is set only from inside the library. Each change runs
        /// OnIsSelectedChanged, which updates the visual state.
        /// </summary>
        internal bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        internal int LogicalIndex { get; set; }

        internal int VisualIndex { get; set; }

        internal bool IsSameItemRepeatedInView { get; set; }

        /// <summary>
        /// While true, the item always shows the Disabled state, and the pointer handlers leave its
        /// state untouched. SpinnerColumn.ItemPrepared also keeps IsEnabled unchanged for such
        /// items even when their item info is disabled.
        /// </summary>
        internal bool AllowNavigationOnBlackout { get; set; }

        /// <summary>
        /// Releases all unmanaged and managed resources used by the <see cref="SpinnerItem"/>.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing when the item is not inside a SpinnerItemsPanel. SpinnerColumnView calls
        /// the panel directly instead of going through this method.
        /// </summary>
        internal void MoveTappedItemToCenter(double tappedPosition, SpinnerItem tappedItem, bool canNavigateDisabledItem)
        {
            SpinnerItemsPanel itemsPanel = VisualTree.FindAscendant<SpinnerItemsPanel>(this);
            if (itemsPanel != null)
            {
                itemsPanel.MoveTappedItemToCenter(tappedPosition, tappedItem, canNavigateDisabledItem);
            }
           
        }
       
        /// <inheritdoc/>
        protected override void OnTapped(TappedRoutedEventArgs e)
        {
            // Tapping the item that is already selected does not move anything.
            if (e == null || this.IsSelected)
            {
                return;
            }
            
            if(!this.IsEnabled){
                return;
            }
          
            // The tap's Y position is taken relative to this item, and disabled items cannot be
            // reached this way.
            this.MoveTappedItemToCenter(e.GetPosition(this).Y, this, false);
            base.OnTapped(e);
        }

        /// <summary>
        /// Creates an instance of <see cref="SpinnerItemAutomationPeer"/> for UI Automation.
        /// </summary>
        /// <returns> An <see cref="AutomationPeer"/> for <see cref="SpinnerItem"/>.</returns> 
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new SpinnerItemAutomationPeer(this);
        }

        /// <inheritdoc/>
        protected override void OnPointerPressed(PointerRoutedEventArgs e)
        {
            // Pressed is shown only for unselected items, so the Selected look of the current item
            // stays in place.
            if (!this.IsSelected && !this.AllowNavigationOnBlackout)
            {
                VisualStateManager.GoToState(this, "Pressed", false);
            }

            base.OnPointerPressed(e);
        }

        /// <inheritdoc/>
        protected override void OnPointerReleased(PointerRoutedEventArgs e)
        {
            if (!this.IsSelected && !this.AllowNavigationOnBlackout)
            {
                VisualStateManager.GoToState(this, "Normal", false);
            }

            base.OnPointerReleased(e);
        }

        /// <inheritdoc/>
        protected override void OnPointerExited(PointerRoutedEventArgs e)
        {
            // Restores Selected as well as Normal, so a press or hover look does not stay after
            // the pointer leaves.
            if (!this.IsSelected && !this.AllowNavigationOnBlackout)
            {
                VisualStateManager.GoToState(this, "Normal", false);
            }
            else if (this.IsSelected && !this.AllowNavigationOnBlackout)
            {
                VisualStateManager.GoToState(this, "Selected", false);
            }

            base.OnPointerExited(e);
        }

        /// <inheritdoc/>
        protected override void OnPointerWheelChanged(PointerRoutedEventArgs e)
        {
            // Clears any pressed look on unselected items when the wheel scrolls the column.
            if (!this.IsSelected && !this.AllowNavigationOnBlackout)
            {
                VisualStateManager.GoToState(this, "Normal", false);
            }

            base.OnPointerWheelChanged(e);
        }

        /// <summary>
        /// Function called to release unmanaged resources for this object.
        /// </summary>
        /// <param name="disposing">Whether the external code is calling dispose``.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Detaches every handler the constructor and OnSpinnerItemLoaded attached, so the item
            // stops reacting once it is disposed.
            this.IsEnabledChanged -= this.OnSpinnerItemIsEnabledChanged;
            this.Loaded -= this.OnSpinnerItemLoaded;
            this.Unloaded -= this.OnSpinnerItemUnloaded;
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpinnerItem spinnerItem = d as SpinnerItem;
            spinnerItem.UpdateVisualState();
        }

        private void OnSpinnerItemLoaded(object sender, RoutedEventArgs e)
        {          
            this.UpdateVisualState();
            // Removing the handler before adding it keeps a single subscription when the item is
            // loaded, unloaded and loaded again.
            this.IsEnabledChanged -= this.OnSpinnerItemIsEnabledChanged;
            this.IsEnabledChanged += this.OnSpinnerItemIsEnabledChanged;            
        }

        private void OnSpinnerItemUnloaded(object sender, RoutedEventArgs e)
        {
            // The handler is attached again on the next Loaded event, so enabled changes made
            // while the item is unloaded are picked up by the UpdateVisualState call in
            // OnSpinnerItemLoaded.
            this.IsEnabledChanged -= this.OnSpinnerItemIsEnabledChanged;
        }

        private void OnSpinnerItemIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UpdateVisualState();
        }

        private void UpdateVisualState()
        {            
            // The order of the checks matters. Disabled wins over Selected, so a selected item
            // that is disabled or in blackout navigation shows Disabled. This matches the rule in
            // SpinnerColumn.ItemPrepared.
            if (!this.IsEnabled || this.AllowNavigationOnBlackout)
            {
                VisualStateManager.GoToState(this, "Disabled", false);
            }
            else if (this.IsSelected)
            {                
                VisualStateManager.GoToState(this, "Selected", false);
            }
            else
            {                
                VisualStateManager.GoToState(this, "Normal", false);
            }
        }
    }
}
