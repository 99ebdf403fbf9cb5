namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The sets of theme colors that <see cref="SfColorPalette"/> can show.
    /// </summary>
    public enum ColorPaletteNames
    {
        /// <summary>
        /// Office theme colors.
        /// </summary>
        Office
    }
}
