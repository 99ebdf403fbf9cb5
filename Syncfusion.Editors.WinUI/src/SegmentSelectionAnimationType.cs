namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies how the selection fill of an <see cref="SfSegmentedControl"/> moves to a newly selected segment.
    /// </summary>
    public enum SegmentSelectionAnimationType
    {
        /// <summary>
        /// The fill slides from the previous segment to the new one.
        /// </summary>
        Slide,

        /// <summary>
        /// The fill is placed on the new segment at once.
        /// </summary>
        None,
    }
}
