namespace Syncfusion.UI.Xaml.Grids.Collections
{
	/// <summary>
	/// The colour of a branch in a red-black tree.
	/// </summary>
	public enum TreeTableNodeColor
	{
		/// <summary>
		/// A red branch.
		/// </summary>
		Red,

		/// <summary>
		/// A black branch.
		/// </summary>
		Black
	}
}
