namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies how a <see cref="SfAutoComplete"/> matches the typed text.
    /// </summary>
    public enum AutoCompleteTextSearchMode
    {
        /// <summary>
        /// Items whose text starts with the typed text match.
        /// </summary>
        StartsWith,

        /// <summary>
        /// Items whose text contains the typed text match.
        /// </summary>
        Contains,
    }
}
