using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Event data for the <see cref="ComboBoxInputSubmittedEventArgs"/> event.
    /// </summary>
    public class ComboBoxInputSubmittedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether to prevent the <see cref="ComboBoxInputSubmittedEventArgs"/> from handling submitted event.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Gets the text to custom  to set search text before adding item to items-collection. 
        /// </summary>
        public string Text { get; internal set; }

        /// <summary>
        /// Represents the custom object that added to the Items collection before focus is lost from the ComboBox.
        /// <para>
        /// Settings this property will not take effect.
        ///  </para>
        /// </summary>
        public object Item { get; set; }
    }
}
