using System;

namespace Syncfusion.UI.Xaml.Grids.Collections
{
	/// <summary>
	/// A node of a <see cref="TreeTable"/>: a branch or an entry.
	/// </summary>
	public interface ITreeTableNode : IDisposable
	{
		/// <summary>
		/// Gets or sets the branch that holds this node.
		/// </summary>
		ITreeTableBranch Parent { get; set; }

		/// <summary>
		/// Gets the number of entries in this node.
		/// </summary>
		int GetCount();

		/// <summary>
		/// Gets the smallest key in this node.
		/// </summary>
		object GetMinimum();

		/// <summary>
		/// Tells whether this node is an entry rather than a branch.
		/// </summary>
		bool IsEntry();
	}
}
