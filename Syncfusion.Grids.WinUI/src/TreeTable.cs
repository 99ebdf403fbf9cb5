namespace Syncfusion.UI.Xaml.Grids.Collections
{
	/// <summary>
	/// The tree that the branches and entries of a tree table belong to.
	/// </summary>
	public class TreeTable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TreeTable"/> class.
		/// </summary>
		/// <param name="sorted">Whether the entries are kept sorted by their minimum.</param>
		public TreeTable(bool sorted)
		{
			Sorted = sorted;
		}

		/// <summary>
		/// Gets whether the entries are kept sorted, so that a branch keeps its minimum.
		/// </summary>
		public bool Sorted { get; }
	}
}
