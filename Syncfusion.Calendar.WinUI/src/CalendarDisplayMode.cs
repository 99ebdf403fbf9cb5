namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// The views of the calendar. The names are also the names of the template parts and visual states of each view.
    /// </summary>
    public enum CalendarDisplayMode
    {
        /// <summary>
        /// The days of a month.
        /// </summary>
        Month,

        /// <summary>
        /// The months of a year.
        /// </summary>
        Year,

        /// <summary>
        /// The years of a decade.
        /// </summary>
        Decade,

        /// <summary>
        /// The decades of a century.
        /// </summary>
        Century
    }
}
