/*
 * Describes a .NET type to the XAML runtime by reading it through reflection, and resolves every
 * related type (base, boxed, item and key types) through the shared provider. Members are found on
 * first request, by walking up the base types that the provider knows. Each lookup result,
 * including a miss, is stored in a per-instance cache. Collection and map additions use the
 * non-generic IList or IDictionary when the instance has one, and otherwise call Add by reflection
 * on the closed generic interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;

namespace Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo
{
    /// <summary>
    /// A XAML type read from a .NET type by reflection. Its members are those its provider holds; a type the
    /// provider does not hold (a framework type) has none here, as the framework knows them by itself.
    /// </summary>
    internal class XamlReflectionType : IXamlType
    {
        #region Fields

        private readonly XamlReflectionProvider provider;

        private readonly Type type;

        /// <summary>
        /// Cache of member lookups by exact, case-sensitive name. A null result is stored too, so a
        /// missing name is searched only once.
        /// </summary>
        private readonly Dictionary<string, IXamlMember> members = new Dictionary<string, IXamlMember>();

        #endregion

        #region Constructor

        internal XamlReflectionType(XamlReflectionProvider provider, Type type)
        {
            this.provider = provider;
            this.type = type;
        }

        #endregion

        #region Properties

        public IXamlType BaseType => this.provider.ResolveType(this.type.BaseType);

        public IXamlType BoxedType => this.provider.ResolveType(Nullable.GetUnderlyingType(this.type));

        public IXamlMember ContentProperty
        {
            get
            {
                // Inherited attributes count, so a content property named on a base class applies
                // here as well, and it is found through the member cache.
                ContentPropertyAttribute attribute = this.type.GetCustomAttribute<ContentPropertyAttribute>(true);
                return attribute == null ? null : this.GetMember(attribute.Name);
            }
        }

        public string FullName => GetFullName(this.type);

        public bool IsArray => this.type.IsArray;

        public bool IsBindable => this.type.IsDefined(typeof(BindableAttribute), true);

        /// <summary>
        /// Dictionaries are excluded first because Dictionary&lt;K,V&gt; also implements
        /// ICollection&lt;KeyValuePair&lt;K,V&gt;&gt; and would otherwise be treated as a list.
        /// </summary>
        public bool IsCollection => !this.IsDictionary && (typeof(IList).IsAssignableFrom(this.type) || this.FindInterface(typeof(ICollection<>)) != null);

        /// <summary>
        /// Value types can always be default-created. A reference type needs a public parameterless
        /// constructor, which is the only kind GetConstructor(Type.EmptyTypes) finds.
        /// </summary>
        public bool IsConstructible => !this.type.IsAbstract && !this.type.IsInterface && !this.type.IsEnum
            && !this.type.ContainsGenericParameters && (this.type.IsValueType || this.type.GetConstructor(Type.EmptyTypes) != null);

        public bool IsDictionary => typeof(IDictionary).IsAssignableFrom(this.type) || this.FindInterface(typeof(IDictionary<,>)) != null;

        public bool IsMarkupExtension => typeof(MarkupExtension).IsAssignableFrom(this.type);

        public IXamlType ItemType
        {
            get
            {
                if (this.IsDictionary)
                {
                    // For a map the item type is the value argument: Dictionary<string,int> gives
                    // int. A non-generic IDictionary falls back to object.
                    return this.provider.ResolveType(this.FindInterface(typeof(IDictionary<,>))?.GetGenericArguments()[1] ?? typeof(object));
                }

                // List<string> gives string, ArrayList gives object, and a type that is neither a
                // collection nor a map gives null.
                return this.IsCollection ? this.provider.ResolveType(this.FindInterface(typeof(ICollection<>))?.GetGenericArguments()[0] ?? typeof(object)) : null;
            }
        }

        public IXamlType KeyType => this.IsDictionary ? this.provider.ResolveType(this.FindInterface(typeof(IDictionary<,>))?.GetGenericArguments()[0] ?? typeof(object)) : null;

        public Type UnderlyingType => this.type;

        #endregion

        #region Methods

        public object ActivateInstance()
        {
            return this.provider.ActivateInstance(this.type);
        }

        public void AddToMap(object instance, object key, object value)
        {
            if (instance is IDictionary dictionary)
            {
                dictionary.Add(key, value);
            }
            else
            {
                // The type must implement IDictionary<,> here, because FindInterface returns the
                // closed interface whose Add is invoked. Exceptions thrown by Add arrive wrapped
                // in TargetInvocationException.
                this.FindInterface(typeof(IDictionary<,>)).GetMethod("Add").Invoke(instance, new[] { key, value });
            }
        }

        public void AddToVector(object instance, object value)
        {
            if (instance is IList list)
            {
                list.Add(value);
            }
            else
            {
                // Same path as AddToMap, using Add on the closed ICollection<>.
                this.FindInterface(typeof(ICollection<>)).GetMethod("Add").Invoke(instance, new[] { value });
            }
        }

        public object CreateFromString(string value)
        {
            // Only enums can be created from text here; every other type throws.
            if (!this.type.IsEnum)
            {
                throw new ArgumentException("No conversion from a string to " + this.FullName + ".");
            }

            // Names (any case), numbers and comma-separated flags, as XAML writes them.
            return Enum.Parse(this.type, value, true);
        }

        public IXamlMember GetMember(string name)
        {
            if (!this.members.TryGetValue(name, out IXamlMember member))
            {
                member = this.FindMember(name);
                this.members.Add(name, member);
            }

            return member;
        }

        public void RunInitializer()
        {
            // Runs the static constructor if it has not run yet, so static fields are set before
            // members are read.
            RuntimeHelpers.RunClassConstructor(this.type.TypeHandle);
        }

        /// <summary>
        /// Gets the name XAML knows a type by: the WinRT name of a primitive or a nullable value.
        /// </summary>
        internal static string GetFullName(Type type)
        {
            Type boxed = Nullable.GetUnderlyingType(type);
            if (boxed != null)
            {
                // int? becomes "Windows.Foundation.IReference`1<Int32>", since the inner type goes
                // through the same naming rules.
                return "Windows.Foundation.IReference`1<" + GetFullName(boxed) + ">";
            }

            // Primitives, string and object use the short name (Int32, String, Object); every
            // other type uses its namespace-qualified name.
            return type.IsPrimitive || type == typeof(string) || type == typeof(object) ? type.Name : type.FullName;
        }

        private Type FindInterface(Type definition)
        {
            // A type that is itself the generic interface, such as ICollection<int>, does not list
            // itself in GetInterfaces, so it is checked first. When several closed forms exist,
            // only the first one found is used.
            return this.type.IsGenericType && this.type.GetGenericTypeDefinition() == definition
                ? this.type
                : this.type.GetInterfaces().FirstOrDefault(item => item.IsGenericType && item.GetGenericTypeDefinition() == definition);
        }

        /// <summary>
        /// Finds a property, or an attached property (static GetX/SetX), on the type or a base type the
        /// provider holds. A member with an accessor from the provider uses it; the rest go by reflection.
        /// </summary>
        private IXamlMember FindMember(string name)
        {
            const BindingFlags Declared = BindingFlags.Public | BindingFlags.DeclaredOnly;
            // The walk stops at the first base type that the provider does not know, so members
            // declared on framework bases are never returned from here.
            for (Type owner = this.type; owner != null && this.provider.IsKnownType(owner); owner = owner.BaseType)
            {
                // A static field or property named Name + "Property", public or not, marks the
                // member as a dependency property. Only the current owner is checked.
                bool isDependencyProperty = owner.GetMember(name + "Property", Declared | BindingFlags.NonPublic | BindingFlags.Static).Length > 0;
                PropertyInfo property = owner.GetProperties(Declared | BindingFlags.Instance).FirstOrDefault(item => item.Name == name);
                if (property != null)
                {
                    // Accessors from the provider take precedence. Reflection is used only for a
                    // public get or set method that the provider did not supply.
                    Func<object, object> getter = this.provider.GetGetter(owner, name);
                    Action<object, object> setter = this.provider.GetSetter(owner, name);
                    if (getter == null && property.GetMethod?.IsPublic == true)
                    {
                        getter = instance => property.GetValue(instance);
                    }

                    if (setter == null && property.SetMethod?.IsPublic == true)
                    {
                        setter = (instance, value) => property.SetValue(instance, value);
                    }

                    // The owner passed in is the declaring type, which may be a base of this type.
                    return new XamlReflectionMember(this.provider, name, owner, property.PropertyType, false, isDependencyProperty, getter, setter);
                }

                MethodInfo[] methods = owner.GetMethods(Declared | BindingFlags.Static);
                // An attached property is a static GetX with one parameter. That parameter's type
                // is recorded as the target type.
                MethodInfo get = methods.FirstOrDefault(item => item.Name == "Get" + name && item.GetParameters().Length == 1);
                if (get != null)
                {
                    // A matching SetX takes two parameters. Without one, the member gets a null
                    // setter.
                    MethodInfo set = methods.FirstOrDefault(item => item.Name == "Set" + name && item.GetParameters().Length == 2);
                    return new XamlReflectionMember(
                        this.provider,
                        name,
                        get.GetParameters()[0].ParameterType,
                        get.ReturnType,
                        true,
                        isDependencyProperty,
                        instance => get.Invoke(null, new[] { instance }),
                        set == null ? null : (instance, value) => set.Invoke(null, new[] { instance, value }));
                }
            }

            // Reached when no known owner declares the name. GetMember caches the null.
            return null;
        }

        #endregion
    }
}
