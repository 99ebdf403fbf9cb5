using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;
using Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo;

namespace Syncfusion.Editors.WinUI.Syncfusion_Editors_WinUI_Net60_XamlTypeInfo
{
    /// <summary>
    /// Looks up the editors library's types for XAML. A member with a generated accessor
    /// (get_N_Type_Member / set_N_Type_Member) reads and writes through it; the others go by reflection.
    /// The types those accessors name (also internal ones and, outside the library, core converters,
    /// framework structs and controls) are held here too, as the generated table held them.
    /// </summary>
    internal partial class XamlTypeInfoProvider : XamlReflectionProvider
    {
        #region Fields

        private List<IXamlMetadataProvider> _otherProviders;

        private readonly Dictionary<string, Func<object, object>> getters = new Dictionary<string, Func<object, object>>();

        private readonly Dictionary<string, Action<object, object>> setters = new Dictionary<string, Action<object, object>>();

        private readonly HashSet<string> accessorTypes = new HashSet<string>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XamlTypeInfoProvider"/> class and gathers the
        /// generated accessors by their names.
        /// </summary>
        public XamlTypeInfoProvider()
            : base(typeof(XamlTypeInfoProvider).Assembly)
        {
            foreach (MethodInfo method in typeof(XamlTypeInfoProvider).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // get_N_Type_Member: N an index, Type the declaring type's name.
                string[] parts = method.Name.Split('_', 4);
                if (parts.Length < 4 || !int.TryParse(parts[1], out _))
                {
                    continue;
                }

                string key = parts[2] + "." + parts[3];
                if (parts[0] == "get")
                {
                    this.getters[key] = method.CreateDelegate<Func<object, object>>(this);
                }
                else if (parts[0] == "set")
                {
                    this.setters[key] = method.CreateDelegate<Action<object, object>>(this);
                }

                this.accessorTypes.Add(parts[2]);
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override bool IsKnownType(Type type)
        {
            return base.IsKnownType(type) || (this.accessorTypes.Contains(type.Name)
                && type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Any(property => this.getters.ContainsKey(type.Name + "." + property.Name) || this.setters.ContainsKey(type.Name + "." + property.Name)));
        }

        /// <inheritdoc/>
        protected override Type FindType(string fullName)
        {
            return base.FindType(fullName) ?? typeof(XamlReflectionProvider).Assembly.GetType(fullName) ?? typeof(Thickness).Assembly.GetType(fullName);
        }

        /// <inheritdoc/>
        protected override Func<object, object> GetGetter(Type declaringType, string name)
        {
            return this.getters.GetValueOrDefault(declaringType.Name + "." + name);
        }

        /// <inheritdoc/>
        protected override Action<object, object> GetSetter(Type declaringType, string name)
        {
            return this.setters.GetValueOrDefault(declaringType.Name + "." + name);
        }

        /// <inheritdoc/>
        protected override IXamlType CheckOtherProvidersForType(Type type)
        {
            return this.CheckOtherMetadataProvidersForType(type);
        }

        /// <inheritdoc/>
        protected override IXamlType CheckOtherProvidersForName(string fullName)
        {
            return this.CheckOtherMetadataProvidersForName(fullName);
        }

        #endregion
    }
}
