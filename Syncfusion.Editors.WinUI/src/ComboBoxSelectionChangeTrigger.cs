namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies when an editable <see cref="SfComboBox"/> changes its selection while the user moves through the items.
    /// </summary>
    public enum ComboBoxSelectionChangeTrigger
    {
        /// <summary>
        /// Only when the item is committed by Enter or a click.
        /// </summary>
        Committed,

        /// <summary>
        /// As soon as an item is highlighted.
        /// </summary>
        Always,
    }
}
