/*
 * Splits the final size evenly among the children, side by side when horizontal or stacked when
 * vertical, whatever size each child wants.
 */
using Windows.UI.Input.Inking;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Microsoft.UI.Xaml.Shapes;

namespace Syncfusion.UI.Xaml.Editors
{
    internal class RatingPanel : StackPanel
    {
        protected override Size ArrangeOverride(Size finalSize)
        {
            double offset = 0;
            // Each child gets an equal share along the stacking axis and the full size across it.
            // For example, 300 by 60 with five horizontal children gives 60 by 60 slots at x 0,
            // 60, 120, 180 and 240. With no children the division gives no usable size, but
            // neither loop runs.
            double viewWidth = this.Orientation == Orientation.Vertical ?
                finalSize.Width :
                finalSize.Width / this.Children.Count;

            double viewHeight = this.Orientation == Orientation.Vertical ?
                finalSize.Height / this.Children.Count :
                finalSize.Height;
            if (this.Orientation == Orientation.Horizontal)
            {
                for (int i = 0; i < this.Children.Count; i++)
                {
                    var child = this.Children[i];
                    child.Arrange(new Rect(offset, 0, viewWidth, viewHeight));
                    offset += viewWidth;
                }
            }
            else
            {
                // Children are placed in reverse order, so the last child sits at the top and the
                // first at the bottom.
                for (int i = this.Children.Count - 1; i >= 0; i--)
                {
                    var child = this.Children[i];
                    child.Arrange(new Rect(0, offset, viewWidth, viewHeight));
                    offset += viewHeight;
                }
            }

            return finalSize;
        }
    }
}
