using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Provides data for the events raised when a selected date or time has changed.
    /// </summary>
    public class SelectedDateTimeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the new date and time.
        /// </summary>
        public DateTimeOffset? NewDateTime { get; internal set; }

        /// <summary>
        /// Gets the old date and time.
        /// </summary>
        public DateTimeOffset? OldDateTime { get; internal set; }
    }
}
