/*
 * Answers XAML's type lookups for the notifications library's own assembly and builds its
 * controls. Five types are created through a table of factories, and every other type falls back
 * to the base activation. Lookups for a type or name the base does not resolve are handed to two
 * other providers, the WinUI controls provider and the core library's provider, whose list is
 * built on first use.
 */
using System.Collections.Generic;
using Microsoft.UI.Xaml.Markup;
using Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo;
using Syncfusion.UI.Xaml.Notifications;

namespace Syncfusion.Notifications.WinUI.Syncfusion_Notifications_WinUI_Net60_XamlTypeInfo
{
    /// <summary>
    /// Gives XAML the public types of the notifications library: the badge, its container and panel, the
    /// busy indicator, the arithmetic converter and their enums.
    /// </summary>
    public sealed class XamlMetaDataProvider : XamlReflectionProvider
    {
        #region Fields

        /// <summary>
        /// Keyed by exact type, so a type derived from one of these finds no entry; the table is
        /// static and shared by every instance.
        /// </summary>
        private static readonly Dictionary<System.Type, Activator> Activators = new Dictionary<System.Type, Activator>
        {
            [typeof(SfBadge)] = () => new SfBadge(),
            [typeof(BadgeContainer)] = () => new BadgeContainer(),
            [typeof(BadgePanel)] = () => new BadgePanel(),
            [typeof(SfBusyIndicator)] = () => new SfBusyIndicator(),
            [typeof(ArithmeticConverter)] = () => new ArithmeticConverter(),
        };

        /// <summary>
        /// Stays null until OtherProviders is first read.
        /// </summary>
        private List<IXamlMetadataProvider> otherProviders;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XamlMetaDataProvider"/> class.
        /// </summary>
        public XamlMetaDataProvider()
            : base(typeof(XamlMetaDataProvider).Assembly)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The ??= builds the list once per instance, on the first lookup that reaches it.
        /// </summary>
        private List<IXamlMetadataProvider> OtherProviders => this.otherProviders ??= new List<IXamlMetadataProvider>
        {
            new Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider(),
            new Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider(),
        };

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override object ActivateInstance(System.Type type)
        {
            // A type with no factory in the table goes to the base activation.
            return Activators.TryGetValue(type, out Activator activator) ? activator() : base.ActivateInstance(type);
        }

        /// <inheritdoc/>
        protected override IXamlType CheckOtherProvidersForType(System.Type type)
        {
            // A lookup by type searches the same two providers as a lookup by name.
            return FindInProviders(this.OtherProviders, provider => provider.GetXamlType(type));
        }

        /// <inheritdoc/>
        protected override IXamlType CheckOtherProvidersForName(string fullName)
        {
            return FindInProviders(this.OtherProviders, provider => provider.GetXamlType(fullName));
        }

        #endregion
    }
}
