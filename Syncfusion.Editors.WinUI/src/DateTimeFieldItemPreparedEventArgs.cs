using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Provides data for the events raised when an item of a date-time spinner column is prepared.
    /// </summary>
    public class DateTimeFieldItemPreparedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the element that shows the item.
        /// </summary>
        public SpinnerItem Element { get; internal set; }

        /// <summary>
        /// Gets the data of the item.
        /// </summary>
        public DateTimeFieldItemInfo ItemInfo { get; internal set; }
    }
}
