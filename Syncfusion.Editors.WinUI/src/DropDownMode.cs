namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies how the buttons of a <see cref="SfDropDownBase"/> open its drop-down.
    /// </summary>
    public enum DropDownMode
    {
        /// <summary>
        /// One button that opens the drop-down.
        /// </summary>
        DropDown,

        /// <summary>
        /// A primary button that runs the action and a secondary button that opens the drop-down.
        /// </summary>
        Split,
    }
}
