namespace Syncfusion.UI.Xaml.Editors
{
    using System;
    using System.ComponentModel;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Controls.Primitives;
    using Microsoft.UI.Xaml.Input;
    using Syncfusion.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Core;
    using Windows.UI;

    /// <summary>
    /// Provides data for the <see cref="SfSegmentedControl.SelectionChanged"/> event.
    /// </summary>
    public class SegmentSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentSelectionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldValue">The old value for the segment.</param>
        /// <param name="newValue">The new value for the segment.</param>
        internal SegmentSelectionChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Gets the old value for the segment.
        /// </summary>
        public object OldValue { get; internal set; }

        /// <summary>
        /// Gets the new value for the segment.
        /// </summary>
        public object NewValue { get; internal set; }
    }

    /// <summary>
    /// Represents the UI element that visually indicates the selected segment within the segmented control.
    /// </summary>
    /// <remarks>
    /// This type implies the visual styling of a selected segment at a UI level,
    /// but it does not represent or participate in the selection-state of the
    /// segmented control. Selection state is managed separately by the control itself,
    /// while this type reflects only the rendering of the selected segment.
    /// </remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SelectedSegmentBorder : Control
    {
        /// <summary>
        /// Identifies the <see cref="HasShadow"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HasShadowProperty =
            DependencyProperty.Register("HasShadow", typeof(bool), typeof(SelectedSegmentBorder), new PropertyMetadata(default(bool)));

        /// <summary>
        /// Identifies the <see cref="ShadowColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShadowColorProperty =
            DependencyProperty.Register("ShadowColor", typeof(Color), typeof(SelectedSegmentBorder), new PropertyMetadata(Color.FromArgb(25, 0, 0, 0)));

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedSegmentBorder"/> class.
        /// </summary>
        public SelectedSegmentBorder()
        {
            this.DefaultStyleKey = typeof(SelectedSegmentBorder);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selected segment border appears with a shadow effect.
        /// </summary>
        public bool HasShadow
        {
            get { return (bool)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the shadow applied to the selected segment border.
        /// </summary>
        public Color ShadowColor
        {
            get { return (Color)GetValue(ShadowColorProperty); }
            set { SetValue(ShadowColorProperty, value); }
        }
    }

    /// <summary>
    /// Represents a panel that arranges its child segments in a uniform grid
    /// to fit all segments within the available space, regardless of their sizes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SegmentPanel : Panel
    {
        /// <inheritdoc/>
        protected override Windows.Foundation.Size MeasureOverride(Windows.Foundation.Size availableSize)
        {
            // The panel asks for the widest child's width once per child, so every segment can get
            // the same width. Children widths 40, 60 and 50 give a desired size of 180 by the
            // tallest child's height.
            Windows.Foundation.Size resultSize = default;

            double maxItemWidth = 0;
            double maxItemHeight = 0;

            foreach (UIElement child in this.Children)
            {
                // To provide visibility for the ‘Selected SegmentBorder’ before the control is loaded,
                // set the ‘Uniform SegmentLayout’ Margin to 3. If any custom margin is applied to item, use it.
                SfSegmentedItem tempLayoutItem = child as SfSegmentedItem;
                if (tempLayoutItem != null && tempLayoutItem.ParentControl != null && tempLayoutItem.ParentControl.selectionFillBorder.HasShadow)
                {
                    // The 3-pixel margin is only applied while the item's left margin is 0. An
                    // item with any nonzero left margin keeps its own margin.
                    if (tempLayoutItem.Margin.Left == 0)
                        tempLayoutItem.Margin = new Thickness(3);
                }

                // Each child is measured against the whole available size, not against an equal
                // share of it.
                child.Measure(availableSize);

                Windows.Foundation.Size childMeasuredSize = child.DesiredSize;

                if (childMeasuredSize.Width > maxItemWidth)
                {
                    maxItemWidth = childMeasuredSize.Width;
                }

                if (childMeasuredSize.Height > maxItemHeight)
                {
                    maxItemHeight = childMeasuredSize.Height;
                }
            }

            resultSize.Width = maxItemWidth * this.Children.Count;
            resultSize.Height = maxItemHeight;

            return resultSize;
        }

        /// <inheritdoc/>
        protected override Windows.Foundation.Size ArrangeOverride(Windows.Foundation.Size finalSize)
        {
            // The final width is split evenly whatever each child asked for: 300 wide with 3
            // children gives 100 per segment. With no children the division gives infinity or NaN,
            // but the loop below never runs.
            double actualItemWidth = finalSize.Width / this.Children.Count;
            double actualItemHeight = finalSize.Height;

            double offsetX = 0;

            SfSegmentedItem selectedItem = null;
            int selectedItemIndex = -1;

            for (int i = 0; i < this.Children.Count; i++)
            {
                UIElement child = this.Children[i];

                // Segments are placed left to right in child order, each one starting where the
                // previous one ended.
                child.Arrange(new Windows.Foundation.Rect(offsetX, 0, actualItemWidth, actualItemHeight));

                offsetX += actualItemWidth;

                SfSegmentedItem currenItem = child as SfSegmentedItem;
                if (currenItem != null && currenItem.ParentControl != null)
                {
                    // Every item writes the same width and height to its parent, so the value
                    // stored is the equal segment size.
                    currenItem.ParentControl.segmentWidth = actualItemWidth;
                    currenItem.ParentControl.segmentHeight = actualItemHeight;

                    if (currenItem.IsSelected)
                    {
                        selectedItem = currenItem;
                        selectedItemIndex = i;
                    }
                }
            }

            return finalSize;
        }
    }
}
