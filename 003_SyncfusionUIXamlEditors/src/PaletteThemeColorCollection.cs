namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The ten theme colors of each <see cref="ColorPaletteNames"/> palette.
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
            string[] codes;
            switch (name)
            {
                case ColorPaletteNames.Grayscale:
                    codes = new[] { "FFFFFF", "000000", "F2F2F2", "262626", "DDDDDD", "B2B2B2", "969696", "808080", "5F5F5F", "4D4D4D" };
                    break;
                case ColorPaletteNames.Warm:
                    codes = new[] { "FFFFFF", "000000", "EEECE1", "4E3B30", "A5300F", "D55816", "E19825", "B19C7D", "7F5F52", "B27D49" };
                    break;
                case ColorPaletteNames.Cool:
                    codes = new[] { "FFFFFF", "000000", "E8F0F7", "1F3A5F", "1F77B4", "17BECF", "2CA02C", "3D9970", "0074D9", "39CCCC" };
                    break;
                default:
                    codes = new[] { "FFFFFF", "000000", "E7E6E6", "44546A", "4472C4", "ED7D31", "A5A5A5", "FFC000", "5B9BD5", "70AD47" };
                    break;
            }

            ColorCollection colors = new ColorCollection();
            for (int i = 0; i < codes.Length; i++)
            {
                Windows.UI.Color color = ColorHelper.ToSystemColor(ColorHelper.FromHex(codes[i]));
                colors.Add(new ColorModel(color, ColorHelper.SuchColor(color), Variants[i]));
            }

            return colors;
        }

        #endregion
    }
}
