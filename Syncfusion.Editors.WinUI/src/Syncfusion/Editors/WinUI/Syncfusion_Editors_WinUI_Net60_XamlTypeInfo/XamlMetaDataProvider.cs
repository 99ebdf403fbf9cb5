using System;
using Microsoft.UI.Xaml.Markup;

namespace Syncfusion.Editors.WinUI.Syncfusion_Editors_WinUI_Net60_XamlTypeInfo
{
    /// <summary>
    /// Gives XAML the types of the editors library: its controls, converters, models, enums and collections.
    /// </summary>
    public sealed class XamlMetaDataProvider : IXamlMetadataProvider
    {
        #region Fields

        private XamlTypeInfoProvider provider;

        #endregion

        #region Properties

        private XamlTypeInfoProvider Provider => this.provider ??= new XamlTypeInfoProvider();

        #endregion

        #region Methods

        /// <summary>
        /// Gets the XAML type of a type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The XAML type, or null when no provider knows the type.</returns>
        public IXamlType GetXamlType(Type type)
        {
            return this.Provider.GetXamlType(type);
        }

        /// <summary>
        /// Gets the XAML type of a type by its full name.
        /// </summary>
        /// <param name="fullName">The full name of the type.</param>
        /// <returns>The XAML type, or null when no provider knows the name.</returns>
        public IXamlType GetXamlType(string fullName)
        {
            return this.Provider.GetXamlType(fullName);
        }

        /// <summary>
        /// Gets the XML namespace definitions of the library.
        /// </summary>
        /// <returns>The definitions: none.</returns>
        public XmlnsDefinition[] GetXmlnsDefinitions()
        {
            return this.Provider.GetXmlnsDefinitions();
        }

        #endregion
    }
}
