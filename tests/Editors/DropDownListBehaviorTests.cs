using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Editors;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors
{
    /// <summary>
    /// The default filter and search behaviours of the combo box and auto-complete, on the paths
    /// that need no control.
    /// </summary>
    public class DropDownListBehaviorTests
    {
        [Fact]
        public async Task BehavioursWithoutAControlMatchNothing()
        {
            Assert.Empty(new ComboBoxFilterBehavior().GetMatchingIndexes(null, new ComboBoxFilterInfo()));
            Assert.Equal(-1, new ComboBoxSearchBehavior().GetHighlightIndex(null, new ComboBoxSearchInfo()));
            Assert.Equal(-1, new ComboBoxSearchBehavior().FindFullMatchIndex(null, null, "a", string.Empty));
            Assert.Null(await new AutoCompleteFilterBehavior().GetMatchingItemsAsync(null, new AutoCompleteFilterInfo()));
        }

        [Fact]
        public void AutoCompleteHighlightsTheFirstSuggestion()
        {
            Assert.Equal(0, new AutoCompleteSearchBehavior().GetHighlightIndex(null, new AutoCompleteSearchInfo()));
        }
    }
}
