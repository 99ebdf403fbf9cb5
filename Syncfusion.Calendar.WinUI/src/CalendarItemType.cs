namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// The kind of a cell in the calendar.
    /// </summary>
    public enum CalendarItemType
    {
        /// <summary>
        /// A day in the month view.
        /// </summary>
        Day,

        /// <summary>
        /// A day name in the week-day row.
        /// </summary>
        Week,

        /// <summary>
        /// A week number.
        /// </summary>
        WeekNumber,

        /// <summary>
        /// A month in the year view.
        /// </summary>
        Month,

        /// <summary>
        /// A year in the decade view.
        /// </summary>
        Year,

        /// <summary>
        /// A decade in the century view.
        /// </summary>
        Decade
    }
}
