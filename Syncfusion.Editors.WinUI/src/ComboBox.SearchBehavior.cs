using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Syncfusion.UI.Xaml.Editors.Primitives;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the search-behaviors for a <see cref="ComboBoxSearchInfo"/> class.
    /// </summary>
    public class ComboBoxSearchBehavior : IComboBoxSearchBehavior
    {
        /// <summary>
        /// Gets the search text from <see cref="Editors.IComboBoxSearchBehavior"/> for  customs to suggests items.
        /// </summary>
        private string searchText;

        /// <summary>
        /// Gets the previous search text from <see cref="IComboBoxSearchBehavior"/> for customs to suggests items.
        /// </summary>
        private string previousSearchText;

        internal int FindFullMatchIndex(SfComboBox source, IList<object> filterItems, string searchText, string previousSearchText)
        {
            // The texts are kept in fields because GetHighlightIndex reads them when it recomputes
            // suggestions and when it decides whether to keep the focused item.
            this.searchText = searchText;
            this.previousSearchText = previousSearchText;
            if (filterItems != null)
            {
                var args = new ComboBoxSearchInfo() { FilteredItems = new ReadOnlyCollection<object>(filterItems), Text = searchText };
                return GetHighlightIndex(source, args);
            }
            // Null filterItems gives -1 without searching.
            return -1;
        }

        /// <summary>
        /// Defines how to highlight item as default selection for <see cref="ComboBoxSearchInfo"/>.
        /// </summary>        
        public virtual int GetHighlightIndex(SfComboBox source, ComboBoxSearchInfo searchInfo)
        {
            if (source == null || searchInfo == null)
            {
                // -1 means no item is highlighted.
                return -1;
            }
            // Items count as grouped only when the source is a view with groups and at least one
            // group style is set.
            bool isGroupedItems = (source.ItemsSource is Microsoft.UI.Xaml.Data.ICollectionView { CollectionGroups: { } } && source.GroupStyle != null && source.GroupStyle.Any()) ? true : false;
            // The caller's filtered list is used only for editable, filtering, ungrouped boxes in
            // single or token mode. Otherwise suggestions are recomputed from the stored
            // searchText.
            var filterItems = (source.SelectionMode == ComboBoxSelectionMode.Single || source.MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                                && source.IsFilteringEnabled && source.IsEditable && !isGroupedItems && searchInfo.FilteredItems != null ?
                                searchInfo.FilteredItems.ToList() : source.FilterSuggestion(searchText);
            // Default is the first match's index in the drop-down list, or -1 when there are no
            // matches or no drop-down.
            var index = (source.DropDownListHost?.Items != null && filterItems.Any())?
                source.DropDownListHost.Items.IndexOf(filterItems.First())
                :-1;
            // When the box is not editable or uses delimiter multi-selection, the highlight is
            // chosen relative to the focused item.
            if (!source.IsEditable
                || (source.SelectionMode == ComboBoxSelectionMode.Multiple && source.MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter))
            {
                object currentHighlightItem = null;
                var fe = FocusManager.GetFocusedElement(source.XamlRoot) as SfComboBoxItem;
                if (fe is not null && fe.FocusState != FocusState.Unfocused)
                {
                    currentHighlightItem = source.DropDownListHost.ItemFromContainer(fe);
                }

                if (currentHighlightItem != null && source.Items != null)
                {
                    // Stays on the focused item when nothing matches, or when the text changed and
                    // the focused item still matches. This index comes from source.Items.
                    if ((!filterItems.Any()) ||
                        (!string.IsNullOrEmpty(previousSearchText) && searchText != previousSearchText && filterItems.Contains(currentHighlightItem)))
                    {
                        index = source.Items.IndexOf(currentHighlightItem);
                    }
                    else if (filterItems.Any())
                    {
                        // Otherwise moves to the first match after the focused item in
                        // source.Items order, keeping the default when there is none. For example,
                        // with focus at 3 and matches at 1 and 5, the result is 5.
                        var newIndex = filterItems.Select(item => new IndexedItem<object, int>(item, source.Items.IndexOf(item)))
                                      .Where(entry => entry.ItemIndex > source.Items.IndexOf(currentHighlightItem) && entry.ItemIndex < source.Items.Count)
                                      .Select(entry => source.Items.IndexOf(entry.item)).ToList();
                        index = newIndex.Any()? newIndex[0] : index;
                    }
                }
            }

            return index;
        }
    }
}

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the text-related information for a <see cref="IComboBoxSearchBehavior"/> class.
    /// </summary>
    public class ComboBoxSearchInfo
    {
        /// <summary>
        /// Gets the search text from <see cref="Editors.IComboBoxSearchBehavior"/> for  customs to suggests items.
        /// </summary>
        public string Text { get; internal set; }

        /// <summary>
        /// Gets the filtered item collection from <see cref="Editors.IComboBoxSearchBehavior"/> for customs to suggests items.
        /// </summary>
        public ReadOnlyCollection<object> FilteredItems { get; internal set; }
    }
}
