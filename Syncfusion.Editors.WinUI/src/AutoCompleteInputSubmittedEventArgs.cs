using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the arguments that contains the event data for <see cref="SfAutoComplete.InputSubmitted"/> event.
    /// </summary>
    public class AutoCompleteInputSubmittedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the event was handled.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Gets the current text.
        /// </summary>
        public string Text { get; internal set; }

        /// <summary>
        /// Get or set the item in the current text.
        /// </summary>
        public object Item { get; set; }
    }
}
