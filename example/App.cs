/*
 * Builds one window that shows one instance of each of several Syncfusion controls, and serves
 * XAML type metadata by chaining a list of providers. The constructor fills that list once, in a
 * fixed order. Both GetXamlType overloads ask each provider in that order and return the first
 * non-null answer. Calendar and Sliders types are read by reflection, and anything outside those
 * assemblies is handed to the Editors or Core provider. OnLaunched merges the standard control
 * resources, builds the controls and then activates the window.
 */
using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.XamlTypeInfo;
using Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo;
using Syncfusion.UI.Xaml.Calendar;
using Syncfusion.UI.Xaml.Editors;
using Syncfusion.UI.Xaml.Notifications;
using Syncfusion.UI.Xaml.Sliders;

namespace Syncfusion.WinUI.Example
{
    /// <summary>
    /// The example app: one window holding one of each control.
    /// </summary>
    public class App : Application, IXamlMetadataProvider
    {
        /// <summary>
        /// The order of this list is the order of lookup, so when two providers know a type, the
        /// earlier one wins.
        /// </summary>
        private readonly List<IXamlMetadataProvider> providers = new List<IXamlMetadataProvider>();

        /// <summary>
        /// Set only in OnLaunched and kept for the life of the app.
        /// </summary>
        private Window window;

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
        {
            // Core and Editors are kept in locals because each instance is both added to the list
            // and passed below as a fallback for a reflection provider.
            var core = new Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider();
            var editors = new Syncfusion.Editors.WinUI.Syncfusion_Editors_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider();
            // The standard WinUI controls provider goes first, so its types are resolved before
            // any Syncfusion provider is asked.
            this.providers.Add(new XamlControlsXamlMetaDataProvider());
            this.providers.Add(core);
            this.providers.Add(editors);
            this.providers.Add(new Syncfusion.Notifications.WinUI.Syncfusion_Notifications_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider());

            // Calendar and Sliders have no provider of their own: their types are read by reflection,
            // and their base types (the Editors drop-down and picker bases, Core's) come from the providers above.
            this.providers.Add(new LibraryProvider(typeof(SfCalendar), editors));
            // Slider types fall back to Core, where their base types are found.
            this.providers.Add(new LibraryProvider(typeof(SfSlider), core));
        }

        /// <summary>
        /// Opens the window with the controls.
        /// </summary>
        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            // Merged before any control is created, so the controls built below live in an app
            // whose resources already hold the standard control styles.
            this.Resources.MergedDictionaries.Add(new XamlControlsResources());

            // One list serves as the items of the picker column, the combo box and the
            // autocomplete box.
            var fruits = new List<string> { "Apple", "Banana", "Cherry", "Grape", "Mango", "Orange" };
            var picker = new SfPicker { Content = "Fruit" };
            // The picker has a single spinner column that shows the fruit names.
            picker.Columns.Add(new SpinnerColumn { Header = "Fruit", ItemsSource = fruits });

            var panel = new StackPanel { Spacing = 12, Padding = new Thickness(24) };
            panel.Children.Add(new SfCalendar());
            panel.Children.Add(new SfCalendarDatePicker { SelectedDate = DateTimeOffset.Now });
            panel.Children.Add(new SfCalendarDateRangePicker());
            panel.Children.Add(new SfComboBox { ItemsSource = fruits, PlaceholderText = "Pick a fruit" });
            panel.Children.Add(new SfAutoComplete { ItemsSource = fruits, PlaceholderText = "Type a fruit" });
            panel.Children.Add(new SfColorPalette());
            panel.Children.Add(new SfDropDownColorPalette());
            panel.Children.Add(new SfColorPicker { SelectedBrush = new SolidColorBrush(Microsoft.UI.Colors.SteelBlue) });
            panel.Children.Add(new SfDropDownColorPicker());
            panel.Children.Add(new SfRating { Value = 3 });
            panel.Children.Add(new SfSegmentedControl { ItemsSource = new List<object> { "Day", "Week", "Month" }, SelectedIndex = 0 });
            panel.Children.Add(new SfDatePicker { SelectedDate = DateTimeOffset.Now });
            panel.Children.Add(new SfTimePicker { SelectedTime = DateTimeOffset.Now });
            panel.Children.Add(picker);
            panel.Children.Add(new SfMaskedTextBox { Mask = "(000) 000-0000" });
            panel.Children.Add(new SfNumberBox { Value = 42, Minimum = 0, Maximum = 100 });
            panel.Children.Add(new BadgeContainer { Content = new Button { Content = "Inbox" }, Badge = new SfBadge { Content = "5" } });
            panel.Children.Add(new SfBusyIndicator { IsActive = true, BusyContent = "Loading" });
            panel.Children.Add(new SfSlider { Minimum = 0, Maximum = 100, Interval = 20, Value = 40, ShowTicks = true, ShowLabels = true });

            // The panel sits in a ScrollViewer because the stacked controls can be taller than the
            // window.
            this.window = new Window { Title = "Syncfusion WinUI controls", Content = new ScrollViewer { Content = panel } };
            this.window.Activate();
        }

        /// <inheritdoc/>
        public IXamlType GetXamlType(Type type)
        {
            // The first provider that returns a type ends the search, so later providers are never
            // asked about it.
            foreach (IXamlMetadataProvider provider in this.providers)
            {
                IXamlType xamlType = provider.GetXamlType(type);
                if (xamlType != null)
                {
                    return xamlType;
                }
            }

            // Null tells XAML that no provider knows the type.
            return null;
        }

        /// <inheritdoc/>
        public IXamlType GetXamlType(string fullName)
        {
            // The name lookup follows the same order and first-match rule as the type lookup.
            foreach (IXamlMetadataProvider provider in this.providers)
            {
                IXamlType xamlType = provider.GetXamlType(fullName);
                if (xamlType != null)
                {
                    return xamlType;
                }
            }

            return null;
        }

        /// <inheritdoc/>
        public XmlnsDefinition[] GetXmlnsDefinitions()
        {
            // No xmlns definitions are offered, so types are found only through the two lookups
            // above.
            return Array.Empty<XmlnsDefinition>();
        }

        /// <summary>
        /// Gives XAML the public types of a library without a provider, asking another provider for the rest.
        /// </summary>
        private sealed class LibraryProvider : XamlReflectionProvider
        {
            /// <summary>
            /// Asked for any type that reflection on this assembly cannot supply.
            /// </summary>
            private readonly IXamlMetadataProvider next;

            /// <summary>
            /// The sample type only selects the assembly whose types are reflected.
            /// </summary>
            internal LibraryProvider(Type sample, IXamlMetadataProvider next)
                : base(sample.Assembly)
            {
                this.next = next;
            }

            protected override IXamlType CheckOtherProvidersForType(Type type)
            {
                // Forwards the lookup to the next provider, which is where a base class from
                // Editors or Core is resolved.
                return this.next.GetXamlType(type);
            }

            protected override IXamlType CheckOtherProvidersForName(string fullName)
            {
                // Name lookups are forwarded the same way as type lookups.
                return this.next.GetXamlType(fullName);
            }
        }
    }
}
