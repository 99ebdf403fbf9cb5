/*
 * Wraps one member as an IXamlMember whose reads and writes go through delegates given at
 * construction. A null setter makes the member read-only and makes SetValue throw
 * InvalidOperationException. A null getter makes GetValue throw the same way. Both type properties
 * are looked up through the owning provider, not stored as XAML types.
 */
using System;
using Microsoft.UI.Xaml.Markup;

namespace Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo
{
    /// <summary>
    /// A XAML member that reads and writes through the getter and setter it is given.
    /// </summary>
    internal class XamlReflectionMember : IXamlMember
    {
        #region Fields

        private readonly XamlReflectionProvider provider;

        private readonly System.Type targetType;

        private readonly System.Type memberType;

        private readonly Func<object, object> getter;

        private readonly Action<object, object> setter;

        #endregion

        #region Constructor

        internal XamlReflectionMember(XamlReflectionProvider provider, string name, System.Type targetType, System.Type memberType, bool isAttachable, bool isDependencyProperty, Func<object, object> getter, Action<object, object> setter)
        {
            this.provider = provider;
            this.Name = name;
            this.targetType = targetType;
            this.memberType = memberType;
            this.IsAttachable = isAttachable;
            this.IsDependencyProperty = isDependencyProperty;
            this.getter = getter;
            this.setter = setter;
        }

        #endregion

        #region Properties

        public bool IsAttachable { get; }

        public bool IsDependencyProperty { get; }

        public bool IsReadOnly => this.setter == null;

        public string Name { get; }

        /// <summary>
        /// This is looked up again on each call. ResolveType falls back to a plain XAML type for a
        /// framework type that no provider holds, so a non-null type always yields a non-null
        /// result.
        /// </summary>
        public IXamlType TargetType => this.provider.ResolveType(this.targetType);

        public IXamlType Type => this.provider.ResolveType(this.memberType);

        #endregion

        #region Methods

        public object GetValue(object instance)
        {
            if (this.getter == null)
            {
                throw new InvalidOperationException("The member " + this.Name + " has no getter.");
            }

            // The instance goes straight to the getter, so that delegate decides what happens for
            // a null or mismatched instance.
            return this.getter(instance);
        }

        public void SetValue(object instance, object value)
        {
            if (this.setter == null)
            {
                throw new InvalidOperationException("The member " + this.Name + " is read-only.");
            }

            this.setter(instance, value);
        }

        #endregion
    }
}
