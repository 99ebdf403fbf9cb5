namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// How the direction of a linear gradient is entered.
    /// </summary>
    public enum AxisInputOption
    {
        /// <summary>
        /// By its angle.
        /// </summary>
        Simple,

        /// <summary>
        /// By its start and end points.
        /// </summary>
        Advanced
    }
}
