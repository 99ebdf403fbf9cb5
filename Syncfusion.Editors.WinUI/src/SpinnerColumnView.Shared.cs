namespace Syncfusion.UI.Xaml.Editors
{
    using System;
    using System.Linq;
    using Microsoft.UI.Input;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Input;
    using Microsoft.UI.Xaml.Media;
    using Syncfusion.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Core;
    using Windows.System;

    /// <summary>
    /// Represents the column view which presents one <see cref="SpinnerColumn"/> in a <see cref="SfSpinner"/>.
    /// </summary>
    public class SpinnerColumnView : Control, IDisposable
    {
        /// <summary>
        /// Identifies the <see cref="Column"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register("Column", typeof(SpinnerColumn), typeof(SpinnerColumnView), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ItemTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(SpinnerColumnView), new PropertyMetadata(null));
        
        /// <summary>
        /// Identifies the <see cref="ItemContainerStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register("ItemContainerStyle", typeof(Style), typeof(SpinnerColumnView), new PropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerColumnView"/> class
        /// </summary>
        public SpinnerColumnView()
        {
            this.DefaultStyleKey = typeof(SpinnerColumnView);
            // Unsubscribed again in Dispose.
            this.SizeChanged += this.OnColumnViewSizeChanged;
        }

        /// <summary>
        /// Gets or sets the <see cref="SpinnerColumn"/> instance of the <see cref="SpinnerColumnView"/>
        /// </summary>
        public SpinnerColumn Column
        {
            get { return (SpinnerColumn)this.GetValue(ColumnProperty); }
            set { this.SetValue(ColumnProperty, value); }
        }

        /// <summary>
        /// Gets or sets the item template to use to visualize the <see cref="SpinnerColumn"/> items
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)this.GetValue(ItemTemplateProperty); }
            set { this.SetValue(ItemTemplateProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the ItemContainerStyle of <see cref="SpinnerColumn"/>
        /// that is applied to the <see cref="SpinnerItem"/> container generated for its items in the spinner column view.
        /// </summary>
        public Style ItemContainerStyle
        {
            get { return (Style)this.GetValue(ItemContainerStyleProperty); }
            set { this.SetValue(ItemContainerStyleProperty, value); }
        }

        internal SpinnerItemsPanel SpinnerPanel { get; set; }

        /// <summary>
        /// Releases all unmanaged and managed resources used by the <see cref="SpinnerColumnView"/>.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="Control.ApplyTemplate"/>. In simpler terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            // A missing template part, or one of another type, leaves SpinnerPanel null. Key
            // handling and the selection scroll check for that.
            this.SpinnerPanel = this.GetTemplateChild("SpinnerItemsPanel") as SpinnerItemsPanel;
            if (this.SpinnerPanel != null)
            {
                // Gives the panel a back reference to the view that hosts it.
                this.SpinnerPanel.ColumnView = this;   
            }

            base.OnApplyTemplate();
        }

        /// <inheritdoc/>
        protected override void OnPointerPressed(PointerRoutedEventArgs e)
        {
            base.OnPointerPressed(e);
            if (e == null)
            {
                return;
            }
            // Taking focus on press lets later key presses reach OnKeyDown for this column.
            if (this.FocusState == FocusState.Unfocused)
            {            
                this.Focus(FocusState.Programmatic);
            }
        }

        /// <summary>
        /// Creates an instance of <see cref="SpinnerColumnViewAutomationPeer"/> for UI Automation.
        /// </summary>
        /// <returns>An <see cref="AutomationPeer"/> for <see cref="SpinnerColumnView"/>.</returns> 
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new SpinnerColumnViewAutomationPeer(this);
        }

        /// <inheritdoc/>
        protected override void OnPointerReleased(PointerRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            base.OnPointerReleased(e);
            // The release is marked handled only when this column holds focus.
            if (this.FocusState != FocusState.Unfocused)
            {
                e.Handled = true;
            }
        }

        /// <inheritdoc/>
        protected override void OnPointerWheelChanged(PointerRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            PointerPoint currentPointerPoint = e.GetCurrentPoint(this);
            SpinnerItem tappedItem = null;
            // A positive wheel delta selects the previous item; zero or a negative delta selects
            // the next one.
            if (currentPointerPoint.Properties.MouseWheelDelta > 0)
            {
                tappedItem = this.FindNexItemToSelect(true, VirtualKey.None);
            }
            else
            {
                tappedItem = this.FindNexItemToSelect(false, VirtualKey.None);
            }

            if (tappedItem != null)
            {
                this.SpinnerPanel.MoveTappedItemToCenter(tappedItem.ActualOffset.Y, tappedItem, false);
                // A disabled target leaves the wheel event unhandled, so it keeps routing upward.
                if (tappedItem.IsEnabled)
                {
                    e.Handled = true;
                }
            }

            if (this.FocusState == FocusState.Unfocused)
            {
                this.Focus(FocusState.Programmatic);
            }

            base.OnPointerWheelChanged(e);
        }

        /// <inheritdoc/>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            SpinnerItem itemNavigatedByKeys = null;
            // End goes through the "previous" branch and Home through the "next" branch. Both are
            // resolved to the last and first index inside FindNexItemToSelect, which then returns
            // null.
            if (e.Key == VirtualKey.Up || e.Key == VirtualKey.End)
            {
                itemNavigatedByKeys = this.FindNexItemToSelect(true, e.Key);
            }

            if (e.Key == VirtualKey.Down || e.Key == VirtualKey.Home)
            {
                itemNavigatedByKeys = this.FindNexItemToSelect(false, e.Key);
            }

            // Page keys are resolved by the panel rather than by stepping one index.
            if (this.SpinnerPanel != null && (e.Key == VirtualKey.PageDown || e.Key == (VirtualKey.PageUp)))
            {
                itemNavigatedByKeys = this.SpinnerPanel.FindNexItemToSelect(e.Key);
            }

            if (itemNavigatedByKeys != null)
            {
                // Home and End never reach here because they return null; their selection is
                // applied through SelectedIndex instead.
                this.SpinnerPanel.MoveTappedItemToCenter(itemNavigatedByKeys.ActualOffset.Y, itemNavigatedByKeys, false);
            }

            //// If its a spinner inside date picker control, need to move focus to another column.
            SpinnerView spinnerView = VisualTree.FindAscendant<SpinnerView>(this);
            if (spinnerView != null && spinnerView.Columns.Count > 0)
            {
                if (e.Key == VirtualKey.Right || e.Key == VirtualKey.Left)
                {
                    // Left and Right move focus to the neighbouring column without wrapping at
                    // either end. If this column is not in the list, IndexOf gives -1, so Right
                    // focuses the first column and Left does nothing.
                    var index = e.Key == VirtualKey.Right ? spinnerView.Columns.IndexOf(this.Column) + 1 : spinnerView.Columns.IndexOf(this.Column) - 1;
                    if (index < spinnerView.Columns.Count && index > -1 && spinnerView.Columns[index].ColumnView != null)
                    {
                        spinnerView.Columns[index].ColumnView.Focus(FocusState.Keyboard);
                    }
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Function called to release unmanaged resources for this object.
        /// </summary>
        /// <param name="disposing">Whether the external code is calling dispose``.</param>
        protected virtual void Dispose(bool disposing)
        {
            this.SizeChanged -= this.OnColumnViewSizeChanged;
            if (this.Column != null)
            {
                this.Column = null;
            }

            if (this.SpinnerPanel != null)
            {
                this.SpinnerPanel.Dispose();
                this.SpinnerPanel = null;
            }
        }

        /// <summary>
        /// Find the next item based on the key pressed.
        /// </summary>
        /// <param name="selectPrevious">Indicates whether to move to previous item or not.</param>
        /// <param name="virtualKey">Virtualkey pressed on a <see cref="SpinnerColumnView" />.</param>
        /// <returns>The spinner item to select.</returns>
        private SpinnerItem FindNexItemToSelect(bool selectPrevious, VirtualKey virtualKey)
        {
            if (this.Column.ItemsSource == null)
            {
                return null;
            }

            int nextItemIndex = -1;
            int sourceCount = this.Column.ItemsSource.Count();
            if (sourceCount == 0)
            {
                return null;
            }

            if (virtualKey == VirtualKey.Home || virtualKey == VirtualKey.End)
            {
                // Home and End are always in range, so the wrap checks below leave them unchanged.
                nextItemIndex = virtualKey == VirtualKey.End ? sourceCount - 1 : 0;
            }
            else
            {
                // Stepping is relative to the current SelectedIndex.
                nextItemIndex = selectPrevious ? this.Column.SelectedIndex - 1 : this.Column.SelectedIndex + 1;
            }

            if (selectPrevious)
            {
                if (nextItemIndex < 0)
                {
                    if (!this.Column.ShouldLoop)
                    {
                        return null;
                    }

                    // Wraps from the start to the end: with 5 items and index 0 selected, previous
                    // gives -1 + 5 = 4.
                    nextItemIndex = nextItemIndex + sourceCount;
                }
            }
            else
            {
                if (nextItemIndex >= sourceCount)
                {
                    if (!this.Column.ShouldLoop)
                    {
                        return null;
                    }

                    // Wraps from the end to the start: with 5 items and index 4 selected, next
                    // gives 5 % 5 = 0.
                    nextItemIndex = nextItemIndex % sourceCount;
                }
            }

            if (virtualKey == VirtualKey.Home || virtualKey == VirtualKey.End)
            {
                // Setting SelectedIndex moves the selection itself, so null is returned to keep
                // the caller from moving it a second time.
                this.Column.SelectedIndex = nextItemIndex;
                return null;
            }

            double selectedItemYPos = -1;
            // The row height is the larger of ItemHeight and the tallest container's actual
            // height.
            double visibleItemHeight = this.Column.ItemHeight;
            foreach (SpinnerItem eachItemInView in this.SpinnerPanel.Children)
            {
                if (eachItemInView.IsSelected && eachItemInView.Visibility == Visibility.Visible)
                {
                    selectedItemYPos = eachItemInView.ActualOffset.Y;
                }

                if (visibleItemHeight < eachItemInView.ActualHeight)
                {
                    visibleItemHeight = eachItemInView.ActualHeight;
                }
            }

            // With no visible selected container there is no reference position, so nothing is
            // selected.
            if (selectedItemYPos == -1)
            {
                return null;
            }

            double nextItemYPos = -1;
            if (selectPrevious)
            {
                // Stepping up from the top row wraps to the bottom row. With 7 containers 40 high
                // and the selection at 0, the target is 6 × 40 = 240.
                nextItemYPos = Math.Round(selectedItemYPos - visibleItemHeight) < 0 ? (this.SpinnerPanel.Children.Count - 1) * visibleItemHeight : (selectedItemYPos - visibleItemHeight);
            }
            else
            {
                // Stepping down from the bottom row wraps to 0. Rounding lets fractional layout
                // offsets still match whole rows.
                nextItemYPos = Math.Round(selectedItemYPos + visibleItemHeight) > Math.Round((this.SpinnerPanel.Children.Count - 1) * visibleItemHeight) ? 0 : (selectedItemYPos + visibleItemHeight);
            }

            foreach (SpinnerItem eachItemInView in this.SpinnerPanel.Children)
            {
                // A container must match both the target index and the target row position, so the
                // chosen one is the container adjacent to the selection.
                if (eachItemInView.LogicalIndex == nextItemIndex && eachItemInView.Visibility == Visibility.Visible && Math.Round(eachItemInView.ActualOffset.Y) == Math.Round(nextItemYPos))
                {
                    return eachItemInView;
                }
            }

            return null;
        }

        private void OnColumnViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Items are not shown when resizing 'SfSpinner':
            // Applied clip to SpinnerColumnView in order to restrict the panel within its area
            var clipRect = new RectangleGeometry();
            // The clip is rebuilt on every resize so the items panel never draws outside this
            // view's current bounds.
            clipRect.Rect = new Windows.Foundation.Rect(0, 0, e.NewSize.Width, e.NewSize.Height);
            this.Clip = clipRect;
        }
    }
}
