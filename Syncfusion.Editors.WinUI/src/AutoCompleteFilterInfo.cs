using System.Linq;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the filtering information of suggested items in SfAutoComplete.
    /// </summary>
    public class AutoCompleteFilterInfo
    {
        /// <summary>
        /// Gets the text which is currently available in SfAutoComplete control.
        /// </summary>
        public string Text { get; internal set; }
    }

    /// <summary>
    /// Represents the class for the search information.
    /// </summary>
    public class AutoCompleteSearchInfo
    {
        /// <summary>
        /// Gets the text from auto complete control.
        /// </summary>
        public string Text { get; internal set; }

        /// <summary>
        /// Gets the suggestion collection from SfAutoComplete.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<object> FilteredItems { get; internal set; }
    }
}
