namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The data of one item of a spinner column.
    /// </summary>
    public interface ISpinnerItemInfo
    {
        /// <summary>
        /// Gets the item shown.
        /// </summary>
        object Item { get; }

        /// <summary>
        /// Gets a value indicating whether the item can be selected.
        /// </summary>
        bool IsEnabled { get; }
    }
}
