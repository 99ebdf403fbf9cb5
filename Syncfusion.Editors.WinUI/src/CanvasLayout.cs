using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies <see cref="CanvasLayout"/> class.
    /// </summary>
    internal class CanvasLayout : NonVirtualizingLayout
    {
        #region Methods

        /// <summary>
        /// measures the size needed for each child.
        /// </summary>
        /// <param name="context">The NonVirtualizingLayoutContext that provides the Layout with access to the children collection.</param>
        /// <param name="availableSize">A representing the maximum size that the caller can give to infinity for a dimension in which the parent will self-size depending on its children.</param>
        /// <returns>The desired size of the layout.</returns>
        protected override Windows.Foundation.Size MeasureOverride(NonVirtualizingLayoutContext context, Windows.Foundation.Size availableSize)
        {
            // Every child must be a GradientStopThumb, or the foreach cast throws. The layout
            // reports zero size, so its size comes entirely from its parent.
            foreach (GradientStopThumb child in context.Children)
            {
                child.Measure(availableSize);
            }

            return new Windows.Foundation.Size(0, 0);
        }

        /// <summary>
        /// arranges the elements with corresponding size.
        /// </summary>
        /// <param name="context">The NonVirtualizingLayoutContext that provides the Layout with access to the collection children.</param>
        /// <param name="finalSize">The size that Panel computed for itself plus all of its children .</param>
        /// <returns>The actual size used.</returns>
        protected override Windows.Foundation.Size ArrangeOverride(NonVirtualizingLayoutContext context, Windows.Foundation.Size finalSize)
        {
            foreach (GradientStopThumb child in context.Children)
            {
                double childWidth = child.DesiredSize.Width;
                double childHeight = child.DesiredSize.Height;
                // Offset is a fraction of the free track width. Example: a track 200 wide and a
                // thumb 20 wide leave 180; Offset 0.5 puts the thumb at x = 90, vertically
                // centered.
                double right = (finalSize.Width - childWidth);
                child.Arrange(new Windows.Foundation.Rect(child.Offset * right, (finalSize.Height / 2) - (childHeight / 2), child.DesiredSize.Width, child.DesiredSize.Height));
            }

            return finalSize;
        }

        #endregion
    }
}
