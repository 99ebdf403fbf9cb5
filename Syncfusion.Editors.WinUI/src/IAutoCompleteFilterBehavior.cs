namespace Syncfusion.UI.Xaml.Editors
{
    using System.Threading.Tasks;

    /// <summary>
    /// Defines how a <see cref="SfAutoComplete"/> finds the suggestions for the typed text.
    /// </summary>
    public interface IAutoCompleteFilterBehavior
    {
        /// <summary>
        /// Gets the items that match the typed text.
        /// </summary>
        /// <param name="source">The auto-complete control.</param>
        /// <param name="filterInfo">The typed text.</param>
        /// <returns>The matching items.</returns>
        Task<object> GetMatchingItemsAsync(SfAutoComplete source, AutoCompleteFilterInfo filterInfo);
    }
}
