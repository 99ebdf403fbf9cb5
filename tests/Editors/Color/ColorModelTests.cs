/*
 * Covers three colour-editor pieces: change notification on ColorItemModel, ColorHelper.FromHex on
 * the partial texts a hex box sees while typing, and the theme palette built by
 * PaletteThemeColorCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.UI.Xaml.Editors;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.Color
{
    public class ColorModelTests
    {
        [Fact]
        public void ColorItemModelRaisesOnChangesAndAlwaysOnIsSelected()
        {
            var red = new Windows.UI.Color { A = 255, R = 255 };
            var model = new ColorItemModel(red, "Red");
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // Assigning the current Color or Tooltip raises nothing, new values raise their names
            // once, and IsSelected raises even for a false assignment.
            model.Color = red;
            model.Tooltip = "Red";
            model.Color = new Windows.UI.Color { A = 255, B = 255 };
            model.Tooltip = "Blue";
            model.IsSelected = false;

            Assert.Equal(new[] { "Color", "Tooltip", "IsSelected" }, raised);
        }

        // The hex box cancels an edit when parsing throws, so every prefix of a valid text must
        // parse, and anything else must throw one of the two exceptions it catches.
        [Theory]
        [InlineData("", 0xFF000000u)]
        [InlineData("#", 0xFF000000u)]
        [InlineData("#F", 0xFF00000Fu)]
        [InlineData("#FF0000", 0xFFFF0000u)]
        [InlineData("80ff0000", 0x80FF0000u)]
        public void FromHexParsesEveryPrefix(string text, uint expected)
        {
            // Short texts read as a right-aligned value with alpha defaulting to FF, so "#F" gives
            // 0xFF00000F and an empty or bare "#" gives opaque black; eight digits set alpha too.
            var color = ColorHelper.ToSystemColor(ColorHelper.FromHex(text));

            Assert.Equal(expected, ((uint)color.A << 24) | ((uint)color.R << 16) | ((uint)color.G << 8) | color.B);
        }

        [Theory]
        [InlineData("#G", typeof(FormatException))]
        [InlineData("##", typeof(FormatException))]
        [InlineData(" #12", typeof(FormatException))]
        [InlineData("#123456789", typeof(ArgumentException))]
        public void FromHexThrowsWhatTheHexBoxCancels(string text, Type exception)
        {
            // IsType demands the exact exception type: a bad digit, a second '#' or a leading
            // space give FormatException, and nine digits give ArgumentException.
            Assert.IsType(exception, Record.Exception(() => ColorHelper.FromHex(text)));
        }

        [Fact]
        public void ThemeColorsAreTenFreshModelsPerCall()
        {
            // Two calls give independent collections: clearing the first leaves the second with
            // ten distinct colours, each with a tooltip.
            ColorCollection first = PaletteThemeColorCollection.GetColorCollection(ColorPaletteNames.Office);
            ColorCollection second = PaletteThemeColorCollection.GetColorCollection(ColorPaletteNames.Office);
            first.Clear();

            Assert.Equal(10, second.Count);
            Assert.Equal(10, second.Select(model => model.Color).Distinct().Count());
            Assert.All(second, model => Assert.False(string.IsNullOrEmpty(model.Tooltip)));
        }
    }
}
