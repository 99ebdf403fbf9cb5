using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Syncfusion.Core.WinUI;
#if WPF
using System.Drawing.Imaging;
#endif


namespace Syncfusion.UI.Xaml.Editors
{
    public class MaskedTextBoxValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a value that determines the old value of the event.
        /// </summary>
        public object OldValue { get; internal set; }

        /// <summary>
        ///  Gets a value that determines the new value of the event.
        /// </summary>
        public object NewValue { get; internal set; }

        /// <summary>
        ///  Gets a value that determines whether the value is currently accepted or not.
        /// </summary>
        public bool IsMaskCompleted { get; internal set; }
    }

    public class MaskedTextBoxValueChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets a value that determines the old value of the event.
        /// </summary>
        public object OldValue { get; internal set; }

        /// <summary>
        ///  Gets a value that determines the new value of the event.
        /// </summary>
        public object NewValue { get; internal set; }

        /// <summary>
        ///  Gets or sets a value that determines whether the value is currently accepted or not.
        /// </summary>
        public bool IsValid { get; set; }
    }
}
