using System;
using Microsoft.UI.Xaml.Markup;

namespace Syncfusion.UI.Xaml.Core
{
    /// <summary>
    /// A markup extension that gives the values of an enum type.
    /// </summary>
    public class EnumValuesExtension : MarkupExtension
    {
        #region Properties

        /// <summary>
        /// Gets or sets the enum type whose values are given.
        /// </summary>
        public Type Type { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override object ProvideValue()
        {
            return this.Type == null ? null : Enum.GetValues(this.Type);
        }

        #endregion
    }
}
