using Microsoft.UI.Xaml.Media;
using System.Linq;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents TextBox extension for filtering-related info.
    /// </summary>
    public class ComboBoxFilterInfo
    {
        /// <summary>
        /// Gets text that provided as filter to filter ComboBox items. 
        /// </summary>
        public string Text
        {
            get;
            internal set;
        }
    }

    /// <summary>
    /// Represents behaviors for how to filter items in an <see cref="AutoComplete"/> control.
    /// </summary>
    public class ComboBoxFilterBehavior : IComboBoxFilterBehavior
    {
        /// <summary>
        /// Returns a list of the index of the matching items.
        /// </summary>
        public virtual System.Collections.Generic.List<int> GetMatchingIndexes(SfComboBox source, ComboBoxFilterInfo filterInfo)
        {
            var list = new System.Collections.Generic.List<int>();
            // A null source, Items or filter text gives an empty list.
            if (source?.Items != null && filterInfo?.Text != null)
            {
                // Indexes refer to source.Items. A suggestion missing from Items yields -1, and
                // duplicate items all map to the first occurrence.
                list.AddRange(source.FilterSuggestion(filterInfo.Text).Select(item => source.Items.IndexOf(item)));
            }
            return list;
        }
    }
}
