using System.Collections.Generic;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Arguments passed when selection changes in the combo-box item.
    /// </summary>
    public class ComboBoxSelectionChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the list of items that have been added to selected items.
        /// </summary>
        public IList<object> AddedItems { get; internal set; }

        /// <summary>
        /// Gets the list of items that have been removed from the selected items.
        /// </summary>
        public IList<object> RemovedItems { get; internal set; }
    }
}
