namespace Syncfusion.UI.Xaml.Grids.Collections
{
	/// <summary>
	/// A branch of a <see cref="TreeTable"/>, with a left and a right child.
	/// </summary>
	public interface ITreeTableBranch : ITreeTableNode
	{
		/// <summary>
		/// Gets or sets the left child.
		/// </summary>
		ITreeTableNode Left { get; set; }

		/// <summary>
		/// Gets or sets the right child.
		/// </summary>
		ITreeTableNode Right { get; set; }

		/// <summary>
		/// Gets the depth of this branch; the root is level 0.
		/// </summary>
		int GetLevel();

		/// <summary>
		/// Gets the entry position of a child of this branch.
		/// </summary>
		int GetEntryPositionOfChild(ITreeTableNode node);

		/// <summary>
		/// Marks the counts of this branch and its ascendants stale.
		/// </summary>
		void InvalidateCountBottomUp();

		/// <summary>
		/// Marks the counts of this branch and its descendants stale.
		/// </summary>
		void InvalidateCountTopDown();

		/// <summary>
		/// Marks the minimums of this branch and its ascendants stale.
		/// </summary>
		void InvalidateMinimumBottomUp();

		/// <summary>
		/// Marks the minimums of this branch and its descendants stale.
		/// </summary>
		void InvalidateMinimumTopDown();
	}
}
