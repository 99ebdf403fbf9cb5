using System;
using System.Collections.Generic;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Event arguments for the <see cref="SfCalendar.SelectedDatesChanged" /> event
    /// </summary>
    public class SelectedDatesChangedEventArgs : EventArgs
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedDatesChangedEventArgs" /> class.
        /// </summary>
        /// <param name="addedDates">The dates that are added to the selection</param>
        /// <param name="removedDates">The dates that are removed from the selection</param>
        internal SelectedDatesChangedEventArgs(IReadOnlyList<DateTimeOffset> addedDates, IReadOnlyList<DateTimeOffset> removedDates)
        {
            // The lists are stored as given, with no copy and no null check; handlers see whatever
            // instance the caller passed.
            AddedDates = addedDates;
            // Only the read-only interface is exposed, so handlers cannot add or remove dates
            // through this event.
            RemovedDates = removedDates;
        }

        /// <summary>
        /// Provides the added dates
        /// </summary>
        public IReadOnlyList<DateTimeOffset> AddedDates { get; }

        /// <summary>
        /// Provides the removed dates
        /// </summary>
        public IReadOnlyList<DateTimeOffset> RemovedDates { get; }
    }
}
