/*
 * Serves as the shared base for tree nodes, holding the parent link and the owning tree. Position,
 * level and a debug description are all derived by walking up the parent links. Subclasses supply
 * IsEntry and GetCount. Here the minimum is the shared sentinel, and the counter and summary hooks
 * do nothing.
 */
using System.Diagnostics;

namespace Syncfusion.UI.Xaml.Grids.Collections
{
	public abstract class TreeTableNode : Disposable, ITreeTableNode
	{
		/// <summary>
		/// A single object compared by reference that marks "no minimum known".
		/// </summary>
		internal static readonly object emptyMin = new object();

		ITreeTableBranch _parent;
		internal TreeTable _tree;



		public abstract bool IsEntry();
		public abstract int GetCount();

		public TreeTable Tree
		{
			get
			{
				return _tree;
			}
			set
			{
				_tree = value;
			}
		}

		public ITreeTableBranch Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;

				// These debug-only checks catch cycles: a node may not be its own parent or
				// grandparent, and a parent may not be its own parent.
				Debug.Assert(_parent != this);

				Debug.Assert(!(_parent != null && _parent.Parent != null) || _parent.Parent != _parent);
				Debug.Assert(!(_parent != null && _parent.Parent != null) || _parent.Parent != this);

				Debug.Assert(!(this is ITreeTableBranch && _parent != null && _parent.Parent != null) || ((TreeTableBranch)this).Right != _parent.Parent.Right);
			}
		}



		public virtual int GetPosition()
		{
			// The root is at position 0, and each parent adds the entries that lie before the
			// child.
			if (Parent == null)
				return 0;
			else
				return Parent.GetEntryPositionOfChild(this);
		}
		public virtual object GetMinimum()
		{
			return emptyMin;
		}
		public virtual bool IsEmpty()
		{
			return GetCount() == 0;
		}
		public int GetLevel()
		{
			int i = 0;

			if (Parent != null)
				i = Parent.GetLevel() + 1;

			return i;
		}

		public virtual string GetNodeInfo()
		{
			string pos = "_";

			if (Parent != null)
			{
				// The side is "L" or "R", and "_" marks the root. The text reads as level, side,
				// position, count, for example "2,R,14, 3".
				pos = Parent.Left == this ? "L" : "R";
			}

			return GetLevel().ToString() + "," + pos + "," + GetPosition().ToString() + ", " + GetCount().ToString();
		}
		public override string ToString()
		{
			return this.GetType().Name + "{" + GetNodeInfo() + "}";
		}

		public virtual void InvalidateCounterBottomUp(bool notifyParentRecordSource)
		{
			;
		}

        public virtual void InvalidateSummariesBottomUp(bool notifyParentRecordSource)
        {
            ;
        }
    }
}
