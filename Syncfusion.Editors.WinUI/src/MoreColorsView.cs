using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies <see cref="MoreColorsView"/> class.
    /// </summary>
    public class MoreColorsView : Control
    {
        /// <summary>
        /// Identifies <see cref="CurrentBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentBrushProperty =
            DependencyProperty.Register(nameof(CurrentBrush), typeof(Brush), typeof(MoreColorsView), new PropertyMetadata(new SolidColorBrush(Microsoft.UI.Colors.Black)));

        /// <summary>
        /// Identifies <see cref="NewBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NewBrushProperty =
            DependencyProperty.Register(nameof(NewBrush), typeof(Brush), typeof(MoreColorsView), new PropertyMetadata(new SolidColorBrush(Microsoft.UI.Colors.Black)));

        /// <summary>
        /// Initializes an instance of <see cref="MoreColorsView"/> class.
        /// </summary>
        public MoreColorsView()
        {
            // Selects the default template keyed to this type; without it the control shows no
            // template.
            this.DefaultStyleKey = typeof(MoreColorsView);
        }

        /// <summary>
        /// Gets or sets the brush value of current color.
        /// </summary>
        /// <value>The current color.</value>
        public Brush CurrentBrush
        {
            // The palette sets both brushes to its current selection when the dialog opens. When
            // the dialog closes with the primary button, only NewBrush is read back, so
            // CurrentBrush serves only as the reference swatch.
            get
            {
                return (Brush)this.GetValue(MoreColorsView.CurrentBrushProperty);
            }

            set
            {
                this.SetValue(MoreColorsView.CurrentBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the brush value of new color.
        /// </summary>
        /// <value>The new color.</value>
        public Brush NewBrush
        {
            // This brush is the value that gets committed, so the dialog's editing parts must
            // write to it.
            get
            {
                return (Brush)this.GetValue(MoreColorsView.NewBrushProperty);
            }

            set
            {
                this.SetValue(MoreColorsView.NewBrushProperty, value);
            }
        }
    }
}
