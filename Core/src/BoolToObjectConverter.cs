using System;
using Microsoft.UI.Xaml.Data;

namespace Syncfusion.UI.Xaml.Core
{
    /// <summary>
    /// Converts true to <see cref="TrueValue"/> and anything else to <see cref="FalseValue"/>.
    /// </summary>
    public class BoolToObjectConverter : IValueConverter
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value given for true.
        /// </summary>
        public object TrueValue { get; set; }

        /// <summary>
        /// Gets or sets the value given for false.
        /// </summary>
        public object FalseValue { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is bool flag && flag ? this.TrueValue : this.FalseValue;
        }

        /// <inheritdoc/>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return Equals(value, this.TrueValue);
        }

        #endregion
    }
}
