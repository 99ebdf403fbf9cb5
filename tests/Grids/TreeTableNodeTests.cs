/*
 * Checks how a TreeTable branch derives entry counts, positions, levels and minimum keys from its
 * subtrees. Entry is a leaf that counts one and reports its key as its minimum. Branch links two
 * subtrees under a new branch of the given tree. Trees are built bottom-up, and the second test
 * checks that a later change reaches the root.
 */
using System;
using Syncfusion.UI.Xaml.Grids.Collections;
using Xunit;

namespace Syncfusion.WinUI.Tests.Grids
{
    public class TreeTableNodeTests
    {
        /// <summary>
        /// A leaf with count 1 whose minimum is its key, so minimums in a sorted tree can be traced
        /// to plain integers.
        /// </summary>
        private sealed class Entry : TreeTableNode
        {
            private readonly int key;

            public Entry(int key)
            {
                this.key = key;
            }

            public override bool IsEntry() => true;

            public override int GetCount() => 1;

            public override object GetMinimum() => this.key;
        }

        private static TreeTableBranch Branch(TreeTable tree, ITreeTableNode left, ITreeTableNode right)
        {
            var branch = new TreeTableBranch(tree);
            // Passes the tree's Sorted flag, so minimum keys are tracked for the new left child.
            branch.SetLeft(left, true, tree.Sorted);
            branch.SetRight(right, true);
            return branch;
        }

        [Fact]
        public void TreeBuiltBottomUpGivesCountsPositionsAndLevels()
        {
            var tree = new TreeTable(true);
            var a = new Entry(1);
            var b = new Entry(2);
            var c = new Entry(3);
            var d = new Entry(4);
            var e = new Entry(5);
            // Shape: root(left(a, b), right(c, inner(d, e))), which puts a to e at positions 0 to
            // 4 in order.
            var left = Branch(tree, a, b);
            var inner = Branch(tree, d, e);
            var right = Branch(tree, c, inner);
            var root = Branch(tree, left, right);

            Assert.Equal(5, root.GetCount());
            Assert.Equal(3, right.GetCount());
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, new[] { a.GetPosition(), b.GetPosition(), c.GetPosition(), d.GetPosition(), e.GetPosition() });
            // Levels count edges from the root: root 0, right 1, inner 2, e 3.
            Assert.Equal(0, root.GetLevel());
            Assert.Equal(2, inner.GetLevel());
            Assert.Equal(3, e.GetLevel());
            // Position 2 is the first entry under right, which comes after the two entries of
            // left.
            Assert.Equal(2, root.GetEntryPositionOfChild(right));
            Assert.Equal(1, root.GetMinimum());
            // c is a grandchild of root, not a direct child, so the lookup must throw.
            Assert.Throws<ArgumentException>(() => root.GetEntryPositionOfChild(c));
        }

        [Fact]
        public void ReplacingChildUpdatesRootCountAndMinimumInSortedTree()
        {
            var tree = new TreeTable(true);
            var left = Branch(tree, new Entry(5), new Entry(6));
            var root = Branch(tree, left, new Entry(9));
            Assert.Equal(3, root.GetCount());
            Assert.Equal(5, root.GetMinimum());

            // The left subtree goes from 2 entries to 3 (two in the new branch plus 6). The root's
            // count must rise from 3 to 4 and its minimum drop from 5 to 1.
            left.Left = Branch(tree, new Entry(1), new Entry(2));

            Assert.Equal(4, root.GetCount());
            Assert.Equal(1, root.GetMinimum());
        }
    }
}
