namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies whether a <see cref="SfAutoComplete"/> selects one item or several.
    /// </summary>
    public enum AutoCompleteSelectionMode
    {
        /// <summary>
        /// One item can be selected.
        /// </summary>
        Single,

        /// <summary>
        /// Several items can be selected, shown as tokens.
        /// </summary>
        Multiple,
    }
}
