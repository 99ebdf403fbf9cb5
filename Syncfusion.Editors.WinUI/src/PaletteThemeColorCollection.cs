namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The ten theme colors of a <see cref="ColorPaletteNames"/> palette.
    /// </summary>
    internal static class PaletteThemeColorCollection
    {
        #region Fields

        /// <summary>
        /// The role of each of the ten colors, in the order the palettes list them: background,
        /// text, light background, dark text, then six accents.
        /// </summary>
        private static readonly VariantType[] Variants =
        {
            VariantType.Background, VariantType.Dark, VariantType.Light, VariantType.Foreground,
            VariantType.Accent, VariantType.Accent, VariantType.Accent, VariantType.Accent, VariantType.Accent, VariantType.Accent,
        };

        #endregion

        #region Methods

        /// <summary>
        /// Gives a new collection of the palette's ten theme colors on every call, so a palette may
        /// trim or clear the one it gets.
        /// </summary>
        /// <param name="name">The palette.</param>
        /// <returns>The palette's theme colors, named after the nearest web color.</returns>
        internal static ColorCollection GetColorCollection(ColorPaletteNames name)
        {
            // Office is the only palette there is.
            string[] codes = { "FFFFFF", "000000", "E7E6E6", "44546A", "4472C4", "ED7D31", "A5A5A5", "FFC000", "5B9BD5", "70AD47" };

            ColorCollection colors = new ColorCollection();
            for (int i = 0; i < codes.Length; i++)
            {
                Windows.UI.Color color = ColorHelper.ToSystemColor(ColorHelper.FromHex(codes[i]));
                colors.Add(new ColorModel(color, ColorHelper.GetColorName(color), Variants[i]));
            }

            return colors;
        }

        #endregion
    }
}
