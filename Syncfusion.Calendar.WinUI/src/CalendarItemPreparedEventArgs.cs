/*
 * Carries a prepared calendar cell and its info to handlers; both are fixed when this assembly
 * creates the arguments.
 */
using System;

namespace Syncfusion.UI.Xaml.Calendar
{
    public class CalendarItemPreparedEventArgs : EventArgs
    {
        internal CalendarItemPreparedEventArgs(CalendarItem element, CalendarItemInfo info)
        {
            this.Element = element;
            this.ItemInfo = info;
        }
        public CalendarItem Element { get; }

        public CalendarItemInfo ItemInfo { get; }
    }
}
