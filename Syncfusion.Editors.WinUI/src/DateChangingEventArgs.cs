using System;
using System.ComponentModel;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Provides data for the DateChanging event.
    /// </summary>
    public class DateChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets or sets the new date.
        /// </summary>
        /// <value>
        /// The new date.
        /// </value>
        public DateTimeOffset? NewDate
        {
            // Set only inside this assembly, so handlers can read the proposed date and cancel the
            // change but not replace it.
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the old date.
        /// </summary>
        /// <value>
        /// The old date.
        /// </value>
        public DateTimeOffset? OldDate
        {
            // Null when there was no previous date; Cancel from CancelEventArgs keeps this value.
            get;
            internal set;
        }
    }
}
