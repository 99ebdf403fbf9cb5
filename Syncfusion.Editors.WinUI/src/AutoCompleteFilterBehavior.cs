/*
 * Filters an SfAutoComplete's items source on a background task, keeping items whose member-path
 * text contains or starts with the typed text, ignoring case and diacritics. GetMatchingItemsAsync
 * cancels the previous request's token source, reads the control's settings, then runs
 * FilterSuggestion. FilterSuggestion resolves each item's text through GetStringFromMemberPath,
 * and GetUndiacriticsString strips accents from both sides. Dispose cancels and releases the
 * shared token source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents a default <see cref="IAutoCompleteFilterBehavior"/> which filter the suggestion based on TextSearchMode and SelectionMode.
    /// </summary>
    public class AutoCompleteFilterBehavior : IAutoCompleteFilterBehavior
    {
        #region Fields

        /// <summary>
        /// Shared between calls; each GetMatchingItemsAsync call cancels the one left by the
        /// previous call and replaces it.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;

        #endregion

        #region IAutoCompleteFilterBehavior

        /// <summary>
        /// Filter the suggested items.
        /// </summary>
        /// <param name="source">The auto-complete box that suggested items to be filtered.</param>
        /// <param name="filterInfo">The filtering information.</param>
        /// <returns>Returns the suggested item collection.</returns>
        public virtual async Task<object> GetMatchingItemsAsync(SfAutoComplete source, AutoCompleteFilterInfo filterInfo)
        {
            if (source == null)
            {
                return null;
            }

            // Cancelling here stops an earlier request whose task has not started yet; the earlier
            // caller's await then throws a cancellation exception.
            cancellationTokenSource?.Cancel();
            cancellationTokenSource = new CancellationTokenSource();

            // These settings are read before the background task starts, so the lambda works from
            // these values.
            var autoComplete = source;
            var selectedItems = autoComplete.SelectedItems;
            var selectionMode = autoComplete.SelectionMode;
            // TextMemberPath wins; DisplayMemberPath is used only when TextMemberPath is null or
            // empty.
            string searchPath = !string.IsNullOrEmpty(autoComplete.TextMemberPath)
              ? autoComplete.TextMemberPath : autoComplete.DisplayMemberPath;
            var currentSearchMode = autoComplete.TextSearchMode;

            return await Task.Run(() =>
            {
                try
                {
                    // A null filterInfo throws here inside the try, so it also ends in a null
                    // result.
                    return FilterSuggestion(autoComplete, filterInfo.Text, selectedItems, selectionMode, searchPath, currentSearchMode);
                }
                catch (Exception)
                {
                    // Any failure while filtering, such as the source changing mid-enumeration,
                    // returns null instead of faulting the task.
                    return null;
                }
            }, cancellationTokenSource.Token);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Setting the field to null lets a later GetMatchingItemsAsync call create a fresh token
        /// source.
        /// </summary>
        internal void Dispose()
        {
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
                cancellationTokenSource = null;
            }
        }

        private static IList<object> FilterSuggestion(
            SfAutoComplete autoComplete,
            string searchText,
            IList<object> selectedItems,
            AutoCompleteSelectionMode selectionMode,
            string searchPath,
            AutoCompleteTextSearchMode searchMode)
        {
            // Null or empty text yields null, not an empty list.
            if (string.IsNullOrEmpty(searchText))
            {
                return null;
            }

            List<object> autoCompleteAvailableSource = new List<object>();
            // Stripping accents lets "cafe" match an item whose text is "Café".
            searchText = GetUndiacriticsString(searchText);

            // When either list is null, the result is an empty list rather than null.
            if (autoComplete.ItemsSourceList != null && selectedItems != null)
            {
                // This(item != null) condition is to avoid crash
                // when user update item while filtering
                if (searchMode == AutoCompleteTextSearchMode.Contains)
                {
                    // Items that resolve to an empty string, such as already selected items in
                    // Multiple mode, never match, because the search text here is never empty.
                    autoCompleteAvailableSource.AddRange(autoComplete.ItemsSourceList.Cast<object>()
                                            .Where(item => item != null)
                                            .Select(item => new { item, filterItem = GetStringFromMemberPath(item, searchPath, selectedItems, selectionMode) })
                                            .Where(a => searchText != null && a.filterItem.Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                                            .Select(a => a.item));
                }
                else
                {
                    // Item text is trimmed at the start, so "  apple" still matches the search
                    // text "ap".
                    autoCompleteAvailableSource.AddRange(autoComplete.ItemsSourceList.Cast<object>()
                                            .Where(item => item != null)
                                            .Select(item => new { item, filterItem = GetStringFromMemberPath(item, searchPath, selectedItems, selectionMode) })
                                            .Where(a => searchText != null && a.filterItem.StartsWith(searchText, StringComparison.CurrentCultureIgnoreCase))
                                            .Select(a => a.item));
                }
            }

            return autoCompleteAvailableSource;
        }

        private static string GetStringFromMemberPath(object item, string searchPath, IList<object> selectedItems, AutoCompleteSelectionMode selectionMode)
        {
            // This method used only in filter the suggestion so returned empty string
            // to skip the selected item to add again in suggestion.
            if (selectionMode == AutoCompleteSelectionMode.Multiple && selectedItems.Contains(item))
            {
                return string.Empty;
            }

            // Used as the item's text when no member path is given.
            var itemToString = item.ToString();

            if (!string.IsNullOrEmpty(searchPath))
            {
                if (searchPath.Contains("."))
                {
                    // Only the first two segments are read: "Address.City.Name" reads Address,
                    // then City, and ignores Name.
                    var splitedPath = searchPath.Split('.');
                    object baseProperty = item?.GetType()?.GetProperty(splitedPath[0])?.GetValue(item, null);
                    string complex = splitedPath[1];
                    // A missing property or null value at either level gives null, which becomes
                    // an empty string below.
                    itemToString = baseProperty?.GetType()?.GetProperty(complex)?.GetValue(baseProperty, null)?.ToString();
                }
                else
                {
                    // A property not found on the runtime type gives null, so the item never
                    // matches.
                    itemToString = item.GetType().GetRuntimeProperty(searchPath)?.GetValue(item)?.ToString();
                }
            }

            return itemToString != null ? GetUndiacriticsString(itemToString.TrimStart()) : string.Empty;
        }

        /// <summary>
        /// To convert diacritic character to normal character
        /// </summary>
        private static string GetUndiacriticsString(string text)
        {
            // FormD splits "é" into "e" plus a combining accent; dropping nonspacing marks removes
            // the accent and FormC recomposes what remains.
            return string.Concat(text.Normalize(NormalizationForm.FormD)
                    .Where(charc => CharUnicodeInfo.GetUnicodeCategory(charc) != UnicodeCategory.NonSpacingMark))
                    .Normalize(NormalizationForm.FormC);
        }

        #endregion
    }
}
