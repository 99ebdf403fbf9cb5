using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Windows.Foundation;

namespace Syncfusion.UI.Xaml.Notifications
{
    /// <summary>
    /// Places each badge over its container's content; the BadgeContainer template creates it.
    /// </summary>
    public class BadgePanel : Canvas
    {
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Every child must be a FrameworkElement or the loop throws; only
            // ContentPresenter-hosted badges get positioned.
            foreach(FrameworkElement element in Children)
            {
                var badge = (element is ContentPresenter) ? (element as ContentPresenter).Content as SfBadge : null;
                if (badge != null)
                {
                    badge.UpdateBadgeLocation(element, finalSize);
                }
            }
            return finalSize;
        }
    }
}
