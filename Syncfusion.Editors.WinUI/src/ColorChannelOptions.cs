using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The color models offered by <see cref="SolidColorChannelEditor"/>.
    /// </summary>
    [Flags]
    public enum ColorChannelOptions
    {
        /// <summary>
        /// Red, green and blue.
        /// </summary>
        RGB = 1,

        /// <summary>
        /// Hue, saturation and value.
        /// </summary>
        HSV = 2,

        /// <summary>
        /// Hue, saturation and lightness.
        /// </summary>
        HSL = 4,

        /// <summary>
        /// Cyan, magenta, yellow and black.
        /// </summary>
        CMYK = 8,

        /// <summary>
        /// Every model.
        /// </summary>
        All = RGB | HSV | HSL | CMYK
    }
}
