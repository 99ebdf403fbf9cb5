namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Where the preset area of the date-range picker is placed beside its calendar.
    /// </summary>
    public enum PresetPosition
    {
        /// <summary>
        /// After the calendar.
        /// </summary>
        End,

        /// <summary>
        /// Before the calendar.
        /// </summary>
        Start
    }
}
