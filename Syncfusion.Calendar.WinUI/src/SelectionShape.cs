namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// The shape of the highlight of a selected cell.
    /// </summary>
    public enum SelectionShape
    {
        /// <summary>
        /// A circle.
        /// </summary>
        Circle,

        /// <summary>
        /// A rectangle.
        /// </summary>
        Rectangle
    }
}
