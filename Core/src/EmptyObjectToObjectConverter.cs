using System;
using Microsoft.UI.Xaml.Data;

namespace Syncfusion.UI.Xaml.Core
{
    /// <summary>
    /// Converts an empty value (null or an empty string) to <see cref="EmptyValue"/> and any other to <see cref="NotEmptyValue"/>.
    /// </summary>
    public class EmptyObjectToObjectConverter : IValueConverter
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value given for a value that is not empty.
        /// </summary>
        public object NotEmptyValue { get; set; }

        /// <summary>
        /// Gets or sets the value given for an empty value.
        /// </summary>
        public object EmptyValue { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value == null || (value is string text && text.Length == 0) ? this.EmptyValue : this.NotEmptyValue;
        }

        /// <inheritdoc/>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
