namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies how a <see cref="SfAutoComplete"/> completes the typed text with the first suggestion.
    /// </summary>
    public enum AutoCompleteAutoAppendType
    {
        /// <summary>
        /// The rest of the suggestion is appended and selected.
        /// </summary>
        TextWithSelection,

        /// <summary>
        /// The suggestion is shown without selecting the appended text.
        /// </summary>
        TextOnly,
    }
}
