namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies how an <see cref="SfComboBox"/> shows several selected items.
    /// </summary>
    public enum ComboBoxMultiSelectionDisplayMode
    {
        /// <summary>
        /// The items' texts joined with the delimiter.
        /// </summary>
        Delimiter,

        /// <summary>
        /// A token for each item.
        /// </summary>
        Token,
    }
}
