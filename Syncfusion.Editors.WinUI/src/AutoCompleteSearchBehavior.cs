namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents a default <see cref="IAutoCompleteSearchBehavior"/> which provides the highlighted text.
    /// </summary>
    /// <seealso cref="IAutoCompleteSearchBehavior" />
    public class AutoCompleteSearchBehavior : IAutoCompleteSearchBehavior
    {
        #region Public Methods

        /// <summary>
        /// Gets the highlight index from the auto complete.
        /// </summary>
        /// <param name="source">The auto-complete box.</param>
        /// <param name="searchInfo">The search information.</param>
        /// <returns>Returns the highlighted text index. </returns>
        public virtual int GetHighlightIndex(SfAutoComplete source, AutoCompleteSearchInfo searchInfo)
        {
            // Always highlights the first suggestion, whatever the text or filtered items;
            // subclasses override this to pick a different index.
            return 0;
        }

        #endregion
    }
}
