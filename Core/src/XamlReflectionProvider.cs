using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.UI.Xaml.Markup;

namespace Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo
{
    /// <summary>
    /// Gives XAML the public types of one assembly, found by reflection: the shared body of each library's
    /// XAML metadata provider. A library's provider may name other providers to ask for the types it does
    /// not hold, and accessors that its members use instead of reflection.
    /// </summary>
    public class XamlReflectionProvider : IXamlMetadataProvider
    {
        #region Fields

        private readonly Assembly assembly;

        private readonly Dictionary<Type, IXamlType> types = new Dictionary<Type, IXamlType>();

        private readonly Dictionary<Type, IXamlType> systemTypes = new Dictionary<Type, IXamlType>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XamlReflectionProvider"/> class.
        /// </summary>
        /// <param name="assembly">The assembly whose public types are given.</param>
        public XamlReflectionProvider(Assembly assembly)
        {
            this.assembly = assembly;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the XAML type of a type that this provider holds, else the one another provider gives.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The XAML type, or null when no provider knows the type.</returns>
        public IXamlType GetXamlType(Type type)
        {
            if (type == null)
            {
                return null;
            }

            if (this.types.TryGetValue(type, out IXamlType xamlType))
            {
                return xamlType;
            }

            if (!this.IsKnownType(type))
            {
                return this.CheckOtherProvidersForType(type);
            }

            xamlType = new XamlReflectionType(this, type);
            this.types.Add(type, xamlType);
            return xamlType;
        }

        /// <summary>
        /// Gets the XAML type of a type by its full name.
        /// </summary>
        /// <param name="fullName">The full name of the type.</param>
        /// <returns>The XAML type, or null when no provider knows the name.</returns>
        public IXamlType GetXamlType(string fullName)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                return null;
            }

            Type type = this.FindType(fullName);
            return type != null && this.IsKnownType(type) ? this.GetXamlType(type) : this.CheckOtherProvidersForName(fullName);
        }

        /// <summary>
        /// Gets the XML namespace definitions of the library: none.
        /// </summary>
        /// <returns>An empty array.</returns>
        public XmlnsDefinition[] GetXmlnsDefinitions()
        {
            return Array.Empty<XmlnsDefinition>();
        }

        /// <summary>
        /// Gets the XAML type of a member's type or a base type: the one a provider gives, else a plain
        /// one for a type that the framework knows by itself.
        /// </summary>
        internal IXamlType ResolveType(Type type)
        {
            IXamlType xamlType = this.GetXamlType(type);
            if (xamlType == null && type != null && !this.systemTypes.TryGetValue(type, out xamlType))
            {
                xamlType = new XamlReflectionType(this, type);
                this.systemTypes.Add(type, xamlType);
            }

            return xamlType;
        }

        /// <summary>
        /// Gets whether this provider holds a type: by default, the public types of its assembly.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>True when this provider gives the type and its members.</returns>
        protected internal virtual bool IsKnownType(Type type)
        {
            return type.Assembly == this.assembly && type.IsVisible;
        }

        /// <summary>
        /// Finds a type by its full name among the types this provider may hold.
        /// </summary>
        /// <param name="fullName">The full name of the type.</param>
        /// <returns>The type, or null.</returns>
        protected virtual Type FindType(string fullName)
        {
            return this.assembly.GetType(fullName);
        }

        /// <summary>
        /// Creates an instance of a type by its parameterless constructor.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The new instance.</returns>
        protected internal virtual object ActivateInstance(Type type)
        {
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Gets the getter a member uses instead of reflection, if any.
        /// </summary>
        /// <param name="declaringType">The type that declares the member.</param>
        /// <param name="name">The name of the member.</param>
        /// <returns>The getter, or null to read the member by reflection.</returns>
        protected internal virtual Func<object, object> GetGetter(Type declaringType, string name)
        {
            return null;
        }

        /// <summary>
        /// Gets the setter a member uses instead of reflection, if any.
        /// </summary>
        /// <param name="declaringType">The type that declares the member.</param>
        /// <param name="name">The name of the member.</param>
        /// <returns>The setter, or null to write the member by reflection.</returns>
        protected internal virtual Action<object, object> GetSetter(Type declaringType, string name)
        {
            return null;
        }

        /// <summary>
        /// Asks the other providers for a type this provider does not hold.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The XAML type, or null.</returns>
        protected virtual IXamlType CheckOtherProvidersForType(Type type)
        {
            return null;
        }

        /// <summary>
        /// Asks the other providers for a type name this provider does not hold.
        /// </summary>
        /// <param name="fullName">The full name of the type.</param>
        /// <returns>The XAML type, or null.</returns>
        protected virtual IXamlType CheckOtherProvidersForName(string fullName)
        {
            return null;
        }

        /// <summary>
        /// Asks each provider in turn; the first constructible type found wins, else the last one found.
        /// </summary>
        /// <param name="providers">The providers.</param>
        /// <param name="lookup">The question to each provider.</param>
        /// <returns>The XAML type, or null.</returns>
        protected static IXamlType FindInProviders(IEnumerable<IXamlMetadataProvider> providers, Func<IXamlMetadataProvider, IXamlType> lookup)
        {
            IXamlType nonConstructible = null;
            foreach (IXamlMetadataProvider provider in providers)
            {
                IXamlType xamlType = lookup(provider);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }

                    nonConstructible = xamlType;
                }
            }

            return nonConstructible;
        }

        #endregion
    }
}
