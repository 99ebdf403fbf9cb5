namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies how an editable <see cref="SfComboBox"/> completes the typed text with the first match.
    /// </summary>
    public enum ComboBoxAutoAppendType
    {
        /// <summary>
        /// The rest of the match is appended and selected.
        /// </summary>
        TextWithSelection,

        /// <summary>
        /// The match is suggested without selecting the appended text.
        /// </summary>
        TextOnly,
    }
}
