namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Defines which item an <see cref="SfComboBox"/> highlights for the typed text.
    /// </summary>
    public interface IComboBoxSearchBehavior
    {
        /// <summary>
        /// Gets the index of the item to highlight.
        /// </summary>
        /// <param name="source">The combo box.</param>
        /// <param name="searchInfo">The typed text and the filtered items.</param>
        /// <returns>The index of the item to highlight, or -1 for none.</returns>
        int GetHighlightIndex(SfComboBox source, ComboBoxSearchInfo searchInfo);
    }
}
