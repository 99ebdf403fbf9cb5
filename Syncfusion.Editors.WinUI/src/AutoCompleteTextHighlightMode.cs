namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies which part of the suggestions' text a <see cref="SfAutoComplete"/> highlights in its drop-down.
    /// </summary>
    public enum AutoCompleteTextHighlightMode
    {
        /// <summary>
        /// No text is highlighted.
        /// </summary>
        None,

        /// <summary>
        /// The typed text is highlighted.
        /// </summary>
        Matched,

        /// <summary>
        /// The text that was not typed is highlighted.
        /// </summary>
        Custom,
    }
}
