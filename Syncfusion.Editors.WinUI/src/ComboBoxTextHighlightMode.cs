namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies which part of the items' text an <see cref="SfComboBox"/> highlights in its drop-down.
    /// </summary>
    public enum ComboBoxTextHighlightMode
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
        Unmatched,
    }
}
