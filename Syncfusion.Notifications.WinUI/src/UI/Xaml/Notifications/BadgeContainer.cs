/*
 * Hosts an SfBadge over ordinary content through the Badge dependency property. Assigning a
 * non-null badge invalidates its measure and arrange so layout runs again for it. Disposing the
 * container disposes the badge and clears the property.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;

namespace Syncfusion.UI.Xaml.Notifications
{
    public class BadgeContainer : ContentControl, IDisposable
    {
        #region DP
        /// <summary>
        /// Represents the dependency property of the <see cref="Badge"/> property.
        /// </summary>
        public static readonly DependencyProperty BadgeProperty =
            DependencyProperty.Register(nameof(Badge), typeof(SfBadge), typeof(BadgeContainer), new PropertyMetadata(null, OnBadgeChanged));
        #endregion

        #region Initialization

        public BadgeContainer()
        {
            DefaultStyleKey = typeof(BadgeContainer);
        }

        public SfBadge Badge
        {
            get { return (SfBadge)GetValue(BadgeProperty); }
            set { SetValue(BadgeProperty, value); }
        }

        #endregion

        #region Event

        private static void OnBadgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var badgeContainer = d as BadgeContainer;
            // The callback reads the Badge property, which already holds e.NewValue. Setting the
            // property to null skips this block, so clearing a badge triggers no layout work here.
            if (e.NewValue != null && e.NewValue is SfBadge)
            {
                badgeContainer.Badge.InvalidateMeasure();
                badgeContainer.Badge.InvalidateArrange();
            }
        }

        #endregion

        #region IDispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose call passes true, so the badge is released only on that
            // path.
            if (disposing)
            {
                if (this.Badge != null)
                {
                    Badge.Dispose();
                    // Clearing the property raises OnBadgeChanged with null, which does nothing.
                    Badge = null;
                }
            }
        }
        #endregion
    }
}
