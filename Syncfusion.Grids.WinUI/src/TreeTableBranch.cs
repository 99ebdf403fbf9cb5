/*
 * Implements an interior node of a binary tree whose leaves are entries. Each branch holds a left
 * and a right child, caches the entry count and the minimum of its subtree, and keeps the
 * children's Parent links in step when a child is replaced. Outside add mode, replacing a child
 * clears cached counts up the parent chain when the entry count changes, clears cached minima when
 * the tree is sorted, and calls the counter and summary hooks. Positions are derived by asking the
 * parent, so they are computed from the root down.
 */
using System;


namespace Syncfusion.UI.Xaml.Grids.Collections
{
	public class TreeTableBranch : TreeTableNode, ITreeTableBranch
	{
		ITreeTableNode _left;
		ITreeTableNode _right;

		/// <summary>
		/// -1 means the count is not computed yet; GetCount fills it in from both children when it
		/// is next read.
		/// </summary>
		internal Int32 _entryCount = -1;
		/// <summary>
		/// The shared emptyMin sentinel means the minimum must be recomputed from the left child.
		/// </summary>
		Object _minimum = emptyMin;

		public TreeTableBranch(TreeTable tree)
		{
			_tree = tree;
		}

		public override object GetMinimum()
		{
			// This is a reference comparison with the sentinel. Only the left subtree is asked,
			// since its leftmost entry holds the smallest key in a sorted tree.
			if (emptyMin == _minimum)
				_minimum = _left.GetMinimum();

			return _minimum;
		}

		public TreeTableNodeColor Color { get; set; }

		public ITreeTableBranch GetLeftB()
		{
			return (ITreeTableBranch)Left;
		}

		public ITreeTableBranch GetRightB()
		{
			return (ITreeTableBranch)Right;
		}

		public ITreeTableNode Left
		{
			get
			{
				return this._left;
			}
			set
			{

				SetLeft(value, false, Tree.Sorted);

			}
		}

		/// <summary>
		/// In add mode only the child and the Parent links change, and no cached count, minimum,
		/// counter or summary is cleared, so the caller must invalidate them itself.
		/// </summary>
		public virtual void SetLeft(ITreeTableNode value, bool inAddMode, bool isSorted)
		{
			if (_left != value)
			{
                if (inAddMode == true)
                {
                    // The old child is detached only if it still points here, so a node already
                    // moved under another branch keeps its new parent.
                    if (_left != null && _left.Parent == this)
                        _left.Parent = null;

                    this._left = value;

                    if (_left != null)
                        _left.Parent = this;

                    return;
                }

                // For example, replacing a left child of 3 entries with one of 5 gives a delta of
                // 2, so cached counts up to the root are cleared. Equal counts leave those caches
                // untouched.
                Int32 oldLeftCount = _left != null ? _left.GetCount() : 0;
                Int32 newLeftCount = value != null ? value.GetCount() : 0;
                Int32 deltaCount = newLeftCount - oldLeftCount;

                if (_left != null && _left.Parent == this)
                    _left.Parent = null;

                this._left = value;

                if (_left != null)
                    _left.Parent = this;

                if (deltaCount != 0)
                    InvalidateCountBottomUp();

                if (isSorted)
                    InvalidateMinimumBottomUp();

                InvalidateCounterBottomUp(false);
                InvalidateSummariesBottomUp(false);
            }
        }

		public ITreeTableNode Right
		{
			get
			{
				return this._right;
			}
			set
			{
				SetRight(value, false);
			}
		}

		/// <summary>
		/// Unlike SetLeft, this never clears minima, because GetMinimum reads only the left
		/// subtree.
		/// </summary>
		public virtual void SetRight(ITreeTableNode value, bool inAddMode)
		{
			if (_right != value)
			{

                if (inAddMode)
                {
                    if (_right != null && _right.Parent == this)
                        _right.Parent = null;

                    this._right = value;

                    if (_right != null)
                        _right.Parent = this;

                    return;
                }

                Int32 oldRightCount = _right != null ? _right.GetCount() : 0;
                Int32 newRightCount = value != null ? value.GetCount() : 0;
                Int32 deltaCount = newRightCount - oldRightCount;

                if (_right != null && _right.Parent == this)
                    _right.Parent = null;

                this._right = value;

                if (_right != null)
                    _right.Parent = this;

                if (deltaCount != 0)
                    InvalidateCountBottomUp();

                InvalidateCounterBottomUp(false);
                InvalidateSummariesBottomUp(false);
            }
		}

		public virtual int GetEntryPositionOfChild(ITreeTableNode node)
		{
			// For example, a branch at position 10 whose left child has 4 entries places the left
			// child at 10 and the right child at 14.
			int pos = GetPosition();

			if (node == this.Right)
				pos = pos + this.Left.GetCount();
			else if (node != this.Left)
				throw new ArgumentException("must be a child node", "node");

			return pos;
		}

		public override int GetCount()
		{
			// Both children must be non-null here.
			if (_entryCount < 0)
				_entryCount = this._left.GetCount() + this._right.GetCount();

			return _entryCount;
		}

		public override bool IsEntry()
		{
			return false;
		}

		public virtual void InvalidateCountBottomUp()
		{
			this._entryCount = -1;

			// A parent that is its own parent would make the upward walk endless, so it throws
			// instead.
			if (Parent != null)
				if (this.Parent.Parent == Parent)
					throw new InvalidOperationException();

			if (Parent != null)
				Parent.InvalidateCountBottomUp();
		}

		public virtual void InvalidateCountTopDown()
		{
			this._entryCount = -1;

			// Recursion stops at entries, which hold no cached branch count.
			if (!Left.IsEntry())
				GetLeftB().InvalidateCountTopDown();

			if (!Right.IsEntry())
				GetRightB().InvalidateCountTopDown();
		}

		public virtual void InvalidateMinimumBottomUp()
		{
			this._minimum = emptyMin;

			if (Parent != null)
				Parent.InvalidateMinimumBottomUp();
		}

		public virtual void InvalidateMinimumTopDown()
		{
			// Children are cleared before this node, from the leaves upward.
			if (!Left.IsEntry())
				GetLeftB().InvalidateMinimumTopDown();

			if (!Right.IsEntry())
				GetRightB().InvalidateMinimumTopDown();

			this._minimum = emptyMin;
		}
	}
}
