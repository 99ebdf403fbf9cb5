namespace Syncfusion.UI.Xaml.Sliders
{
    /// <summary>
    /// Specifies on which side of the track the ticks or the labels of a slider are placed.
    /// </summary>
    public enum Placement
    {
        /// <summary>
        /// Above a horizontal track, or left of a vertical track.
        /// </summary>
        Before,

        /// <summary>
        /// Below a horizontal track, or right of a vertical track.
        /// </summary>
        After,
    }
}
