/*
 * Checks that SpinnerColumn raises PropertyChanged only when SelectedIndex really changes, and
 * that the index is range-checked against ItemsSource only once one is assigned.
 */
using System;
using System.Collections.Generic;
using Syncfusion.UI.Xaml.Editors;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.DateTime
{
    public class SpinnerColumnTests
    {
        [Fact]
        public void SelectedIndexIsCheckedAgainstItemsSourceOnlyWhenOneIsSet()
        {
            var column = new SpinnerColumn();
            var names = new List<string>();
            column.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            column.SelectedIndex = 5;
            // Assigning the same value again must not add a second entry to the recorded names.
            column.SelectedIndex = 5;
            Assert.Equal(new[] { "SelectedIndex" }, names);

            // With three items the valid range becomes 0 to 2, so 2 is kept while 3 and -1 must
            // throw.
            column.ItemsSource = new object[] { "a", "b", "c" };
            column.SelectedIndex = 2;
            Assert.Equal(2, column.SelectedIndex);
            Assert.Throws<ArgumentOutOfRangeException>(() => column.SelectedIndex = 3);
            Assert.Throws<ArgumentOutOfRangeException>(() => column.SelectedIndex = -1);
        }
    }
}
