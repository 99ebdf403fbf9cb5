/*
 * Checks the theme files and string resources that ship beside the editors library. Shipped builds
 * each path under the library folder in the output directory. StyleOf finds the one Style for a
 * prefixed target anywhere in a document. Names collects every x:Name below an element. Each test
 * loads its document afresh, so the tests share no state and can run in any order.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors
{
    /// <summary>
    /// The theme files and strings that the combo box, auto-complete and drop-down base load at
    /// run time, read from where the library ships them.
    /// </summary>
    public class DropDownListViewsTests
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// The path parts are appended after the base directory and the library folder. For
        /// example, ("Themes", "combobox.xaml") loads
        /// Syncfusion.Editors.WinUI/Themes/combobox.xaml. A missing file makes Load throw.
        /// </summary>
        private static XDocument Shipped(params string[] path)
        {
            return XDocument.Load(Path.Combine(new[] { AppContext.BaseDirectory, "Syncfusion.Editors.WinUI" }.Concat(path).ToArray()));
        }

        /// <summary>
        /// Unlike a root-only search, this looks at every depth. Single throws when the target has
        /// no style or has several.
        /// </summary>
        private static XElement StyleOf(XDocument generic, string target)
        {
            return generic.Descendants(Presentation + "Style").Single(s => (string)s.Attribute("TargetType") == "local:" + target);
        }

        /// <summary>
        /// Null names are dropped, so the result holds only elements that carry an x:Name.
        /// </summary>
        private static string[] Names(XElement element)
        {
            return element.Descendants().Select(e => (string)e.Attribute(X + "Name")).Where(n => n != null).ToArray();
        }

        [Theory]
        [InlineData("combobox.xaml")]
        [InlineData("autocomplete.xaml")]
        public void EditableTokenTemplateHoldsTheTokenTextBoxAndSuggestion(string file)
        {
            // TokenContainer loads this file by its ms-appx path and reads the key; the drop-down
            // finds the two parts by name.
            var template = Shipped("Themes", file).Root.Elements(Presentation + "ControlTemplate")
                .Single(t => (string)t.Attribute(X + "Key") == "NewTokenItemTemplate");
            Assert.Contains("TokenTextBox", Names(template));
            Assert.Contains("MultiSelectionSuggestionTextBlock", Names(template));
        }

        [Theory]
        [InlineData("SfComboBox")]
        [InlineData("SfAutoComplete")]
        public void DropDownTemplateHoldsThePartsUsedWithoutCheck(string control)
        {
            // The names come from the whole style, including the ControlTemplate inside its
            // Template setter.
            var names = Names(StyleOf(Shipped("Themes", "Generic.xaml"), control));
            Assert.Contains("DropDownPopupGrid", names);
            Assert.Contains("DropDownContentPresenter", names);
            Assert.Contains("TokenContainer", names);
        }

        /// <summary>
        /// Each case lists, comma-separated, the visual states one control's template must define.
        /// </summary>
        [Theory]
        [InlineData("SfComboBox", "Normal,PointerOver,Pressed,Disabled,TextBoxUnfocused,TextBoxOverlayPointerOver,TextBoxOverlayPressed,TextBoxFocusedOverlayPointerOver,TextBoxFocusedOverlayPressed,Unfocused,NonEditableSingleModeFocused,NonEditableMultipleModeFocused,EditableFocused")]
        [InlineData("SfAutoComplete", "Normal,PointerOver,Focused,Disabled")]
        [InlineData("SfDropDownBase", "DropDown,Split")]
        public void TemplateHoldsTheStatesTheCodeGoesTo(string control, string states)
        {
            var names = Names(StyleOf(Shipped("Themes", "Generic.xaml"), control));
            // Assert.All checks every state and reports every missing one, not only the first.
            Assert.All(states.Split(','), state => Assert.Contains(state, names));
        }

        [Fact]
        public void ComboBoxItemHasAHighlightBrushForTheTokenHighlight()
        {
            // The property has no default; without this setter the highlighted item gets no border.
            var style = StyleOf(Shipped("Themes", "Generic.xaml"), "SfComboBoxItem");
            // A setter with an empty or absent Value counts as missing.
            Assert.Contains(style.Elements(Presentation + "Setter"), s => (string)s.Attribute("Property") == "HighlightBorderBrush" && !string.IsNullOrEmpty((string)s.Attribute("Value")));
        }

        [Fact]
        public void FlyoutPresenterTemplateHoldsTheOkButtonInsideContentPanel()
        {
            // The spinners look the OK button up below a "ContentPanel" ancestor.
            var style = StyleOf(Shipped("Themes", "Generic.xaml"), "DropDownFlyoutPresenter");
            // Single also fails when two elements are named ContentPanel.
            var panel = style.Descendants().Single(e => (string)e.Attribute(X + "Name") == "ContentPanel");
            // Names searches only below the panel, so a button placed elsewhere in the presenter
            // fails these checks.
            Assert.Contains("OkButton", Names(panel));
            Assert.Contains("CancelButton", Names(panel));
            Assert.Contains("AcceptDismissHostGrid", Names(panel));
        }

        [Fact]
        public void StringsHoldEveryKeyTheEditorsLookUp()
        {
            // Entries whose value element is empty or absent are left out, so a key with a blank
            // string counts as missing.
            var keys = Shipped("Strings", "en-US", "Syncfusion.Editors.WinUI.resw").Root.Elements("data")
                .Where(d => !string.IsNullOrEmpty((string)d.Element("value")))
                .Select(d => (string)d.Attribute("name")).ToArray();
            // The keys the editors request at run time; each must have a non-empty value.
            foreach (var key in new[]
            {
                "NoResultsFound", "ThemeColors", "RecentColors", "Darker", "Lighter", "OK", "Cancel",
                "RGB", "HSV", "HSL", "CMYK", "Day", "DayName", "Month", "Year", "Hour", "Minutes", "Seconds", "Meridiem",
            })
            {
                Assert.Contains(key, keys);
            }
        }
    }
}
