namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The field of a date-time format part.
    /// </summary>
    public enum DateTimeField
    {
        /// <summary>
        /// No field.
        /// </summary>
        None,

        /// <summary>
        /// Literal text.
        /// </summary>
        Others,

        /// <summary>
        /// The day of the month.
        /// </summary>
        Day,

        /// <summary>
        /// The name of the day of the week.
        /// </summary>
        DayName,

        /// <summary>
        /// The month as a number.
        /// </summary>
        Month,

        /// <summary>
        /// The name of the month.
        /// </summary>
        MonthName,

        /// <summary>
        /// The year.
        /// </summary>
        Year,

        /// <summary>
        /// The hour on a 12-hour clock.
        /// </summary>
        Hour12,

        /// <summary>
        /// The hour on a 24-hour clock.
        /// </summary>
        Hour24,

        /// <summary>
        /// The minute.
        /// </summary>
        Minute,

        /// <summary>
        /// The second.
        /// </summary>
        Second,

        /// <summary>
        /// The millisecond.
        /// </summary>
        Millisecond,

        /// <summary>
        /// The AM or PM designator.
        /// </summary>
        Meridiem
    }
}
