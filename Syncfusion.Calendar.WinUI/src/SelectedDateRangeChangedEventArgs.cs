using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Provides information about the <see cref="SfCalendar.SelectedDateRangeChanged"/> event
    /// </summary>
    public class SelectedDateRangeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Fields are hidden from the debugger so only the public properties show when an instance
        /// is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DateTimeOffset? rangeStartOldValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DateTimeOffset? rangeStartNewValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DateTimeOffset? rangeEndOldValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DateTimeOffset? rangeEndNewValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedDateRangeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldrange">The old range.</param>
        /// <param name="newrange">The newrange.</param>
        internal SelectedDateRangeChangedEventArgs(DateTimeOffsetRange oldrange, DateTimeOffsetRange newrange)
        {
            // A null range means no selection; both old values then read as null rather than
            // throwing.
            if (oldrange is not null)
            {
                // Start and end are copied out here, so later changes to the range object do not
                // alter this event's values.
                rangeStartOldValue = oldrange.StartDate;
                rangeEndOldValue = oldrange.EndDate;
            }
            else
            {
                // Explicit nulls keep every field assigned in both branches, as readonly fields
                // are set only in the constructor.
                rangeStartOldValue = null;
                rangeEndOldValue = null;
            }

            // A null new range means the selection was cleared, so both new values read as null.
            if (newrange is not null)
            {
                rangeStartNewValue = newrange.StartDate;
                rangeEndNewValue = newrange.EndDate;
            }
            else
            {
                rangeStartNewValue = null;
                rangeEndNewValue = null;
            }
        }

        /// <summary>
        /// Gets the value before the SelectedDateRange property changed.
        /// </summary>
        /// <value>
        /// The value of the SelectedDateRange property before the property changed.
        /// </value>
        public DateTimeOffset? RangeStartOldValue => rangeStartOldValue;

        /// <summary>
        /// Gets the new SelectedDateRange value.
        /// </summary>
        /// <value>
        /// The new value of the SelectedDateRange property.
        /// </value>
        public DateTimeOffset? RangeStartNewValue => rangeStartNewValue;

        /// <summary>
        /// End values follow the same null rules as the start values above.
        /// </summary>
        public DateTimeOffset? RangeEndOldValue => rangeEndOldValue;

        public DateTimeOffset? RangeEndNewValue => rangeEndNewValue;
    }
}
