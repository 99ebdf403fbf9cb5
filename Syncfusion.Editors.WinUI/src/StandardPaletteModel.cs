namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The palette model of the standard colors: one row of ten colors without shades.
    /// </summary>
    public class StandardPaletteModel : ColorPaletteModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandardPaletteModel"/> class.
        /// </summary>
        public StandardPaletteModel()
        {
            this.ShowColorShades = false;
            this.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("StandardColors");
            ColorCollection colors = new ColorCollection();
            foreach (string code in new[] { "C00000", "FF0000", "FFC000", "FFFF00", "92D050", "00B050", "00B0F0", "0070C0", "002060", "7030A0" })
            {
                Windows.UI.Color color = ColorHelper.ToSystemColor(ColorHelper.FromHex(code));
                colors.Add(new ColorModel(color, ColorHelper.GetColorName(color), VariantType.Accent));
            }

            this.Colors = colors;
        }
    }
}
