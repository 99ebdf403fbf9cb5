namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Defines which suggestion a <see cref="SfAutoComplete"/> highlights for the typed text.
    /// </summary>
    public interface IAutoCompleteSearchBehavior
    {
        /// <summary>
        /// Gets the index of the suggestion to highlight.
        /// </summary>
        /// <param name="source">The auto-complete control.</param>
        /// <param name="searchInfo">The typed text and the suggestions.</param>
        /// <returns>The index of the suggestion to highlight.</returns>
        int GetHighlightIndex(SfAutoComplete source, AutoCompleteSearchInfo searchInfo);
    }
}
