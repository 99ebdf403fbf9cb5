/*
 * Checks the date-time picker template shipped in Generic.xaml and the picker styles that use it.
 * The document is loaded once per class. Template picks the one root-level ControlTemplate with a
 * given key, and FirstNamed reads the x:Name of the first element of a type in document order. The
 * test checks part and state names, then checks that both picker styles point their Template
 * setter at that template.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.DateTime
{
    /// <summary>
    /// The default templates of the pickers and spinners, read from where the library ships them.
    /// </summary>
    public class DateTimeViewsTests
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// Loaded once, when the class is first used. If the file is missing, the static
        /// initializer throws, so every test in the class fails, not just one.
        /// </summary>
        private static readonly XDocument Generic = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Syncfusion.Editors.WinUI", "Themes", "Generic.xaml"));

        private static XElement Template(string key)
        {
            // Only direct children of the root are searched. Single throws when no template
            // carries the key and also when more than one does.
            return Generic.Root.Elements(Presentation + "ControlTemplate").Single(t => (string)t.Attribute(X + "Key") == key);
        }

        private static string FirstNamed(XElement template, string type)
        {
            // Descendants walks in document order, so the element nearest the top of the tree
            // wins. First throws when the type is absent, and an unnamed first element gives null.
            return (string)template.Descendants(Presentation + type).First().Attribute(X + "Name");
        }

        [Fact]
        public void PickerTemplateHoldsItsPartsWithTheFieldFoundFirst()
        {
            // The pickers take the first Border, ContentPresenter and TextBox of their tree.
            var template = Template("DateTimePickerTemplate");
            // Unnamed elements add null entries to the array, which Contains simply never matches.
            var names = template.Descendants().Select(e => (string)e.Attribute(X + "Name")).ToArray();

            Assert.Equal("RootBorder", FirstNamed(template, "Border"));
            Assert.Equal("ContentPresenter", FirstNamed(template, "ContentPresenter"));
            Assert.Equal("MaskTextBox", FirstNamed(template, "TextBox"));
            Assert.Contains("HeaderContentPresenter", names);
            Assert.Contains("DescriptionPresenter", names);
            Assert.Contains("ClearButton", names);
            Assert.Contains("SecondaryButton", names);
            // Visual states are found through their x:Name, so each state must be named somewhere
            // in the template tree.
            foreach (var state in new[] { "Normal", "PointerOver", "Pressed", "Disabled", "Focused", "EditableFocused" })
            {
                Assert.Contains(state, names);
            }

            foreach (var control in new[] { "SfDatePicker", "SfTimePicker" })
            {
                // TargetType is compared as plain text, so the style must use the local prefix
                // exactly as written here.
                var style = Generic.Root.Elements(Presentation + "Style").Single(s => (string)s.Attribute("TargetType") == "local:" + control);
                // The setter value is compared as raw text, so extra spacing or another key inside
                // the braces fails the check.
                Assert.Contains(style.Elements(Presentation + "Setter"), s => (string)s.Attribute("Property") == "Template" && (string)s.Attribute("Value") == "{StaticResource DateTimePickerTemplate}");
            }
        }
    }
}
