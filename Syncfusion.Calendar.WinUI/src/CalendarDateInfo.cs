using System;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Describes the state of a date cell in the calendar. The values combine as flags.
    /// </summary>
    [Flags]
    public enum CalendarDateInfo
    {
        /// <summary>
        /// A plain date.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// The date is selected.
        /// </summary>
        Selected = 1,

        /// <summary>
        /// The date is today.
        /// </summary>
        Today = 2,

        /// <summary>
        /// The date is a blackout date and cannot be selected.
        /// </summary>
        Blackout = 4,

        /// <summary>
        /// The date lies outside MinDate and MaxDate.
        /// </summary>
        Disabled = 8,

        /// <summary>
        /// The date belongs to the previous or next month, year, decade or century of the view.
        /// </summary>
        OutOfScope = 16
    }
}
