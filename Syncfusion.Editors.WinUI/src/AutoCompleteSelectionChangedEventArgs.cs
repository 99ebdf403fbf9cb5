using System;
using System.Collections.Generic;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the arguments that contains the event data for <see cref="SfAutoComplete.SelectionChanged"/> event.
    /// </summary>
    public class AutoCompleteSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the added items.
        /// </summary>
        public IList<object> AddedItems { get; internal set; }

        /// <summary>
        /// Gets the removed items.
        /// </summary>
        public IList<object> RemovedItems { get; internal set; }
    }
}
