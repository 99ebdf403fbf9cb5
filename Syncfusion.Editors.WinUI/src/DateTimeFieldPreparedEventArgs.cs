using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Provides data for the events raised when a date-time spinner column is prepared.
    /// </summary>
    public class DateTimeFieldPreparedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the column being prepared.
        /// </summary>
        public DateTimeSpinnerColumn Column { get; internal set; }

        /// <summary>
        /// Gets the index of the column being prepared.
        /// </summary>
        public int ColumnIndex { get; internal set; }
    }
}
