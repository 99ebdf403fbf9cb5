/*
 * Tests the generated XAML metadata providers of the Core and Notifications assemblies by
 * resolving types through them, activating instances, and reading and writing members through the
 * returned metadata. Each test builds its own provider, so no state is shared between tests. The
 * Core tests check lookup by name and by Type, refusal of unknown or foreign types, and the
 * markup-extension flag. The Notifications tests check enum creation from strings and the
 * dependency properties the busy indicator exposes.
 */
using Syncfusion.UI.Xaml.Core;
using Syncfusion.UI.Xaml.Notifications;
using Xunit;
using CoreProvider = Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider;
using NotificationsProvider = Syncfusion.Notifications.WinUI.Syncfusion_Notifications_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider;

namespace Syncfusion.WinUI.Tests.TypeInfo
{
    public class XamlMetaDataProviderTests
    {
        [Fact]
        public void CoreProviderMakesAConverterAndSetsItsMembers()
        {
            var provider = new CoreProvider();
            var xamlType = provider.GetXamlType("Syncfusion.UI.Xaml.Core.BoolToObjectConverter");

            // Name lookup and Type lookup must return the very same instance, so the provider
            // hands out one XamlType per type.
            Assert.Same(xamlType, provider.GetXamlType(typeof(BoolToObjectConverter)));
            var converter = (BoolToObjectConverter)xamlType.ActivateInstance();
            var trueValue = xamlType.GetMember("TrueValue");
            trueValue.SetValue(converter, "yes");

            Assert.Equal("yes", trueValue.GetValue(converter));
            // A value set through the metadata must reach the real property, so Convert(true)
            // returns "yes".
            Assert.Equal("yes", converter.Convert(true, null, null, null));
            // The member type is reported as Object, so TrueValue accepts any value.
            Assert.Equal("Object", trueValue.Type.FullName);
            Assert.Null(xamlType.GetMember("Missing"));
        }

        [Fact]
        public void CoreProviderAnswersOnlyItsOwnPublicTypes()
        {
            var provider = new CoreProvider();

            Assert.Null(provider.GetXamlType("Syncfusion.UI.Xaml.Core.NoSuchType"));
            // A system type outside the assembly yields null rather than a fallback entry.
            Assert.Null(provider.GetXamlType(typeof(string)));
            Assert.True(provider.GetXamlType(typeof(EnumValuesExtension)).IsMarkupExtension);
            Assert.NotNull(provider.GetXamlType(typeof(EnumValuesExtension)).GetMember("Type"));
        }

        [Fact]
        public void NotificationsProviderSetsAConverterFromXamlStrings()
        {
            var provider = new NotificationsProvider();
            var xamlType = provider.GetXamlType("Syncfusion.UI.Xaml.Notifications.ArithmeticConverter");
            var converter = (ArithmeticConverter)xamlType.ActivateInstance();
            var op = xamlType.GetMember("Operator");

            // The enum value is parsed from its name as a string, not passed as a typed value.
            op.SetValue(converter, provider.GetXamlType(typeof(ArithmeticOperator)).CreateFromString("Division"));
            xamlType.GetMember("Operand").SetValue(converter, 2d);

            Assert.Equal(ArithmeticOperator.Division, op.GetValue(converter));
            // Trace: operator Division with operand 2 turns 10 into 5.
            Assert.Equal(5d, converter.Convert(10d, typeof(double), null, null));
            // An unknown enum name must throw an ArgumentException or a subtype instead of
            // producing a default value.
            Assert.ThrowsAny<System.ArgumentException>(() => provider.GetXamlType(typeof(ArithmeticOperator)).CreateFromString("Modulo"));
        }

        [Fact]
        public void NotificationsProviderFindsTheBusyIndicatorLayoutValuesTheTemplateBinds()
        {
            var xamlType = new NotificationsProvider().GetXamlType(typeof(SfBusyIndicator));

            foreach (var name in new[] { "ContentRow", "ContentColumn", "IndicatorHeight", "IndicatorWidth", "RectangleSize", "LeftGridWidth", "RightGridWidth" })
            {
                // A missing member gives null through the null-conditional, which fails
                // Assert.True with the member name as the message.
                Assert.True(xamlType.GetMember(name)?.IsDependencyProperty, name);
            }
        }
    }
}
