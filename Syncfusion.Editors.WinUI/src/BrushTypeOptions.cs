using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The kinds of brush <see cref="SfColorPicker"/> lets the user make.
    /// </summary>
    [Flags]
    public enum BrushTypeOptions
    {
        /// <summary>
        /// A solid color.
        /// </summary>
        SolidColorBrush = 1,

        /// <summary>
        /// A linear gradient.
        /// </summary>
        LinearGradientBrush = 2,

        /// <summary>
        /// A radial gradient.
        /// </summary>
        RadialGradientBrush = 4,

        /// <summary>
        /// Every kind.
        /// </summary>
        All = SolidColorBrush | LinearGradientBrush | RadialGradientBrush
    }
}
