/*
 * Checks that setting DisplayText on DateTimeFieldItemInfo copies it into Item, raising Item
 * before DisplayText, and that assigning an unchanged value raises nothing.
 */
using System;
using System.Collections.Generic;
using Syncfusion.UI.Xaml.Editors;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.DateTime
{
    public class DateTimeFieldItemInfoTests
    {
        [Fact]
        public void ChangesNotifyItemBeforeDisplayTextAndOnlyOnChange()
        {
            var info = new DateTimeFieldItemInfo();
            var names = new List<string>();
            info.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            info.DisplayText = "05";
            info.DisplayText = "05";
            info.IsEnabled = false;
            info.IsEnabled = false;

            Assert.Equal("05", info.Item);
            Assert.Equal(new[] { "Item", "DisplayText", "IsEnabled" }, names);
        }
    }
}
