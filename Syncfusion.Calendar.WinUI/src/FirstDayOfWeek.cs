namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// The first day of the week shown by the calendar.
    /// </summary>
    public enum FirstDayOfWeek
    {
        /// <summary>
        /// The first day of the week of the calendar's language.
        /// </summary>
        Auto,

        /// <summary>
        /// Sunday.
        /// </summary>
        Sunday,

        /// <summary>
        /// Monday.
        /// </summary>
        Monday,

        /// <summary>
        /// Tuesday.
        /// </summary>
        Tuesday,

        /// <summary>
        /// Wednesday.
        /// </summary>
        Wednesday,

        /// <summary>
        /// Thursday.
        /// </summary>
        Thursday,

        /// <summary>
        /// Friday.
        /// </summary>
        Friday,

        /// <summary>
        /// Saturday.
        /// </summary>
        Saturday
    }
}
