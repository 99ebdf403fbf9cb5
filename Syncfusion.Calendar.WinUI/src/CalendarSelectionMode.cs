namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// How dates are selected in the calendar.
    /// </summary>
    public enum CalendarSelectionMode
    {
        /// <summary>
        /// No date can be selected.
        /// </summary>
        None,

        /// <summary>
        /// One date can be selected.
        /// </summary>
        Single,

        /// <summary>
        /// Several dates can be selected.
        /// </summary>
        Multiple,

        /// <summary>
        /// A range of dates can be selected.
        /// </summary>
        Range
    }
}
