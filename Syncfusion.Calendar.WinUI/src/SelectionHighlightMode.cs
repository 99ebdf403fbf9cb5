namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// How a selected cell is highlighted.
    /// </summary>
    public enum SelectionHighlightMode
    {
        /// <summary>
        /// The cell is outlined.
        /// </summary>
        Outline,

        /// <summary>
        /// The cell is filled.
        /// </summary>
        Filled
    }
}
