namespace Syncfusion.UI.Xaml.Editors
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines how an <see cref="SfComboBox"/> filters its items as the user types.
    /// </summary>
    public interface IComboBoxFilterBehavior
    {
        /// <summary>
        /// Gets the indexes of the items that match the filter text.
        /// </summary>
        /// <param name="source">The combo box.</param>
        /// <param name="filterInfo">The filter text.</param>
        /// <returns>The indexes of the matching items.</returns>
        List<int> GetMatchingIndexes(SfComboBox source, ComboBoxFilterInfo filterInfo);
    }
}
