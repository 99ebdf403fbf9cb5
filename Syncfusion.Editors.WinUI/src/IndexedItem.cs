namespace Syncfusion.UI.Xaml.Editors.Primitives
{
    /// <summary>
    /// An item paired with its index.
    /// </summary>
    /// <typeparam name="TItem">The type of the item.</typeparam>
    /// <typeparam name="TIndex">The type of the index.</typeparam>
    internal class IndexedItem<TItem, TIndex>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IndexedItem{TItem, TIndex}"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The index of the item.</param>
        public IndexedItem(TItem item, TIndex index)
        {
            this.item = item;
            this.ItemIndex = index;
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        public TItem item { get; }

        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        public TIndex ItemIndex { get; }
    }
}
