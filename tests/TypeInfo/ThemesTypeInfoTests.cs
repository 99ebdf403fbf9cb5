/*
 * Checks that the XAML metadata providers can resolve every library type and member that the theme
 * files name. Each theme file is read from the source tree, found by walking up to the solution
 * file. The test then walks every element and collects three kinds of names: types from using:
 * namespaces and Style targets, the members those elements set, and markup extensions. It also
 * collects members bound from a template to its target type. Library members are asserted through
 * Resolves, which climbs library base types. DeclaredByLibrary skips members that a framework type
 * declares first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.UI.Xaml.Markup;
using Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo;
using Syncfusion.UI.Xaml.Calendar;
using Syncfusion.UI.Xaml.Sliders;
using Xunit;
using CoreProvider = Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider;
using EditorsProvider = Syncfusion.Editors.WinUI.Syncfusion_Editors_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider;
using NotificationsProvider = Syncfusion.Notifications.WinUI.Syncfusion_Notifications_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider;

namespace Syncfusion.WinUI.Tests.TypeInfo
{
    public class ThemesTypeInfoTests
    {
        /// <summary>
        /// Each library type a theme file names (element, Style target, markup extension) and each member of
        /// it the file sets is found through the library's provider; members the framework declares are its own.
        /// So is each member a template binds on its templated parent, on the template's target type or a base type.
        /// </summary>
        [Theory]
        [InlineData("Syncfusion.Calendar.WinUI/Themes/Generic.xaml")]
        [InlineData("Syncfusion.Editors.WinUI/Themes/Generic.xaml")]
        [InlineData("Syncfusion.Editors.WinUI/Themes/combobox.xaml")]
        [InlineData("Syncfusion.Editors.WinUI/Themes/autocomplete.xaml")]
        [InlineData("Syncfusion.Notifications.WinUI/Themes/Generic.xaml")]
        [InlineData("Syncfusion.Sliders.WinUI/Themes/Generic.xaml")]
        [InlineData("Syncfusion.Sliders.WinUI/Themes/common.xaml")]
        public void ProvidersResolveWhatTheThemesName(string file)
        {
            // Picks the provider by library folder. Calendar and Sliders use a reflection provider
            // over their own assembly that passes failed lookups to the editors or core provider;
            // Editors and Notifications use their generated providers.
            IXamlMetadataProvider provider = file.Split('/')[0] switch
            {
                "Syncfusion.Calendar.WinUI" => new LibraryProvider(typeof(SfCalendar), new EditorsProvider()),
                "Syncfusion.Editors.WinUI" => new EditorsProvider(),
                "Syncfusion.Notifications.WinUI" => new NotificationsProvider(),
                _ => new LibraryProvider(typeof(SfSlider), new CoreProvider()),
            };
            // AppContext.BaseDirectory ends with a separator, so the first pass only strips it. If
            // no ancestor holds the solution, GetDirectoryName eventually returns null and
            // Path.Combine throws.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Syncfusion.WinUI.sln")))
            {
                root = Path.GetDirectoryName(root);
            }

            foreach (XElement element in XDocument.Load(Path.Combine(root, file)).Descendants())
            {
                // Only elements in a using: namespace name a type; a dotted local name is a
                // property element and is skipped.
                string typeName = element.Name.NamespaceName.StartsWith("using:") && !element.Name.LocalName.Contains('.') ? Full(element.Name.NamespaceName, element.Name.LocalName) : null;
                XAttribute target = element.Name.LocalName == "Style" ? element.Attribute("TargetType") : null;
                if (target != null && target.Value.Contains(':'))
                {
                    // A prefixed TargetType replaces the element's name, since a Style element
                    // itself is a framework type. For example, local:SfSlider resolves through the
                    // prefix's using: namespace.
                    typeName = Full(element.GetNamespaceOfPrefix(target.Value.Split(':')[0]).NamespaceName, target.Value.Split(':')[1]);
                }

                IXamlType xamlType = typeName == null ? null : provider.GetXamlType(typeName);
                // The type name is passed as the failure message, so a failing case names the
                // missing type.
                Assert.True(typeName == null || xamlType != null, typeName);
                // Styles check their Setter Property values. Other elements check their attributes
                // that have no namespace and no dot, which leaves out x: attributes and attached
                // properties.
                var members = target != null
                    ? element.Elements().Where(item => item.Name.LocalName == "Setter").Select(item => (string)item.Attribute("Property"))
                    : element.Attributes().Where(item => item.Name.Namespace == XNamespace.None && !item.Name.LocalName.Contains('.')).Select(item => item.Name.LocalName);
                // Members that a framework type declares first are skipped. Unknown members pass
                // the filter, so they fail in Resolves.
                foreach (string member in members.Where(item => typeName != null && !item.Contains('.') && DeclaredByLibrary(xamlType.UnderlyingType, item)))
                {
                    Assert.True(Resolves(xamlType, member), typeName + "." + member);
                }

                foreach (string extension in element.Attributes().Select(item => item.Value).Where(item => item.StartsWith("{local:")))
                {
                    // Substring(7) drops "{local:", and the name runs to the first space or '}'.
                    // For example, "{local:Foo Bar=1}" becomes the namespace plus ".FooExtension".
                    string name = Full(element.GetNamespaceOfPrefix("local").NamespaceName, extension.Substring(7).Split(' ', '}')[0]) + "Extension";
                    Assert.True(provider.GetXamlType(name) != null, name);
                }

                // The nearest ControlTemplate at or above the element gives the type whose members
                // the bindings read.
                string templated = (string)element.AncestorsAndSelf().FirstOrDefault(item => item.Name.LocalName == "ControlTemplate")?.Attribute("TargetType");
                // Only a prefixed TargetType is resolved; an unprefixed or missing one leaves
                // owner null, and the bindings are not checked.
                IXamlType owner = templated?.Contains(':') == true ? provider.GetXamlType(Full(element.GetNamespaceOfPrefix(templated.Split(':')[0]).NamespaceName, templated.Split(':')[1])) : null;
                // Values mentioning TemplatedParent are read as {Binding ...}, capturing the word
                // after the last "Path=" or, without one, the first word. Other values must be
                // {TemplateBinding Name}.
                var bound = element.Attributes().Select(item => Regex.Match(item.Value, item.Value.Contains("TemplatedParent") ? @"^\{Binding (?:.*Path=)?(\w+)" : @"^\{TemplateBinding (\w+)"));
                foreach (string member in bound.Where(item => item.Success && owner != null).Select(item => item.Groups[1].Value).Where(item => DeclaredByLibrary(owner.UnderlyingType, item)))
                {
                    Assert.True(Resolves(owner, member), owner.FullName + "." + member);
                }
            }
        }

        /// <summary>
        /// Climbs while the member is missing and the next CLR base type still comes from a
        /// Syncfusion assembly, so the search stops at the first framework base.
        /// </summary>
        private static bool Resolves(IXamlType type, string member)
        {
            // As the framework does, a member not on the type is looked for on its base types.
            while (type.GetMember(member) == null && type.UnderlyingType.BaseType.Assembly.GetName().Name.StartsWith("Syncfusion"))
            {
                type = type.BaseType;
            }

            return type.GetMember(member) != null;
        }

        /// <summary>
        /// A reflection-based provider over one library assembly. Both overrides hand the type or
        /// name they receive to the next provider.
        /// </summary>
        private sealed class LibraryProvider : XamlReflectionProvider
        {
            private readonly IXamlMetadataProvider next;

            internal LibraryProvider(Type sample, IXamlMetadataProvider next)
                : base(sample.Assembly)
            {
                this.next = next;
            }

            protected override IXamlType CheckOtherProvidersForType(Type type)
            {
                return this.next.GetXamlType(type);
            }

            protected override IXamlType CheckOtherProvidersForName(string fullName)
            {
                return this.next.GetXamlType(fullName);
            }
        }

        /// <summary>
        /// Removes the length of "using:" and joins with a dot, so
        /// ("using:Syncfusion.UI.Xaml.Sliders", "SfSlider") gives
        /// "Syncfusion.UI.Xaml.Sliders.SfSlider".
        /// </summary>
        private static string Full(string xmlns, string name)
        {
            return xmlns.Substring("using:".Length) + "." + name;
        }

        private static bool DeclaredByLibrary(Type type, string member)
        {
            // Walks from the type toward object. The first type that declares a public instance
            // property with this name, or a public static field of the name plus "Property",
            // decides the answer.
            for (; type != null; type = type.BaseType)
            {
                if (type.GetProperty(member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null || type.GetField(member + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly) != null)
                {
                    // True only when that declaring type's assembly name starts with Syncfusion; a
                    // member first declared on a framework type gives false.
                    return type.Assembly.GetName().Name.StartsWith("Syncfusion");
                }
            }

            // No type declares the member, so it is still handed to Resolves, which then fails on
            // it.
            return true;
        }
    }
}
