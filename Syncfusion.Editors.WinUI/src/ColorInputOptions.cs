using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The kinds of input a color editor offers for a channel.
    /// </summary>
    [Flags]
    public enum ColorInputOptions
    {
        /// <summary>
        /// Number boxes.
        /// </summary>
        TextInput = 1,

        /// <summary>
        /// Sliders.
        /// </summary>
        SliderInput = 2,

        /// <summary>
        /// Number boxes and sliders.
        /// </summary>
        All = TextInput | SliderInput
    }
}
