namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies whether an <see cref="SfComboBox"/> selects one item or several.
    /// </summary>
    public enum ComboBoxSelectionMode
    {
        /// <summary>
        /// One item can be selected.
        /// </summary>
        Single,

        /// <summary>
        /// Several items can be selected.
        /// </summary>
        Multiple,
    }
}
