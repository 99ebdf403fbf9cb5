/*
 * Exercises the editors library's XamlMetaDataProvider the way XAML loading does. It looks up
 * types by name or Type, creates instances, reads and writes members, parses enum text and adds
 * items to collections. Each test builds its own provider.
 */
using Microsoft.UI.Xaml;
using Syncfusion.UI.Xaml.Core;
using Syncfusion.UI.Xaml.Editors;
using Xunit;
using EditorsProvider = Syncfusion.Editors.WinUI.Syncfusion_Editors_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider;

namespace Syncfusion.WinUI.Tests.TypeInfo
{
    public class EditorsXamlMetaDataProviderTests
    {
        [Fact]
        public void MakesAColorModelAndSetsItsMembersThroughTheGeneratedAccessors()
        {
            // Lookup by full type name returns the type entry, and ActivateInstance creates an
            // object through it.
            var xamlType = new EditorsProvider().GetXamlType("Syncfusion.UI.Xaml.Editors.ColorModel");
            var model = (ColorModel)xamlType.ActivateInstance();
            // Opaque red: alpha and red at 255, with green and blue left at 0.
            var red = new Windows.UI.Color { A = 255, R = 255 };

            xamlType.GetMember("Color").SetValue(model, red);
            xamlType.GetMember("Tooltip").SetValue(model, "Red");

            Assert.Equal(red, model.Color);
            // Tooltip is read back through the same member entry that set it.
            Assert.Equal("Red", xamlType.GetMember("Tooltip").GetValue(model));
        }

        [Fact]
        public void HoldsTheCoreFrameworkAndInternalTypesItsAccessorsName()
        {
            var provider = new EditorsProvider();
            var converter = new BoolToObjectConverter();

            // BoolToObjectConverter comes from the core namespace, yet it must resolve through the
            // editors provider.
            provider.GetXamlType(typeof(BoolToObjectConverter)).GetMember("FalseValue").SetValue(converter, "no");

            Assert.Equal("no", converter.FalseValue);
            // Framework structs resolve too: Top of Thickness(1, 2, 3, 4) is 2.
            Assert.Equal(2d, provider.GetXamlType("Microsoft.UI.Xaml.Thickness").GetMember("Top").GetValue(new Thickness(1, 2, 3, 4)));
            Assert.NotNull(provider.GetXamlType("Syncfusion.UI.Xaml.Editors.TextBoxExt").GetMember("ErrorType"));
        }

        [Fact]
        public void ParsesEnumNamesAndCombinedFlags()
        {
            var provider = new EditorsProvider();

            Assert.Equal(AutoCompleteTextSearchMode.Contains, provider.GetXamlType(typeof(AutoCompleteTextSearchMode)).CreateFromString("Contains"));
            // Comma-separated flag names are combined into one flags value, and the space after
            // the comma is accepted.
            Assert.Equal(BrushTypeOptions.SolidColorBrush | BrushTypeOptions.RadialGradientBrush, provider.GetXamlType(typeof(BrushTypeOptions)).CreateFromString("SolidColorBrush, RadialGradientBrush"));
        }

        [Fact]
        public void AddsItemsToACollectionOfItsItemType()
        {
            var xamlType = new EditorsProvider().GetXamlType(typeof(ColorCollection));
            var colors = (ColorCollection)xamlType.ActivateInstance();
            var model = new ColorModel();

            // AddToVector must append the item to the collection through its type entry.
            xamlType.AddToVector(colors, model);

            Assert.True(xamlType.IsCollection);
            Assert.Equal(typeof(ColorModel), xamlType.ItemType.UnderlyingType);
            // Exactly one item, and it is the same instance that was added.
            Assert.Same(model, Assert.Single(colors));
        }
    }
}
