namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies how an <see cref="SfComboBox"/> matches the typed text.
    /// </summary>
    public enum ComboBoxTextSearchMode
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
