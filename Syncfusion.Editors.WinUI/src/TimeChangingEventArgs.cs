using System;
using System.ComponentModel;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Provides data for the TimeChanging event.
    /// </summary>
    public class TimeChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets or sets the new time.
        /// </summary>
        /// <value>
        /// The new time.
        /// </value>
        public DateTimeOffset? NewTime
        {
            // Set only inside this assembly, so handlers can read the proposed time and cancel the
            // change but not replace it.
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the old time.
        /// </summary>
        /// <value>
        /// The old time.
        /// </value>
        public DateTimeOffset? OldTime
        {
            // Null when there was no previous time; Cancel from CancelEventArgs keeps this value.
            get;
            internal set;
        }
    }
}
