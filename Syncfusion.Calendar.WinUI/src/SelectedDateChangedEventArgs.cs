using System;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Built only inside the library. Either date may be null.
    /// </summary>
    public class SelectedDateChangedEventArgs : EventArgs
    {
        internal SelectedDateChangedEventArgs(DateTimeOffset? oldValue, DateTimeOffset? newValue)
        {
            this.OldDate = oldValue;
            this.NewDate = newValue;
        }
        public DateTimeOffset? NewDate { get; }

        public DateTimeOffset? OldDate { get; }
    }
}
