using Microsoft.UI.Xaml.Data;
using System;

namespace Syncfusion.UI.Xaml.Notifications
{
    /// <summary>
    /// Represents the Arithmetic operator of related Converter, followed by using operator type within the converter.
    /// </summary>
    public class ArithmeticConverter : IValueConverter
    {/// <summary>
     /// Represents the property operand value.
     /// </summary>
        public double Operand { get; set; }

        /// <summary>
        /// Represents the calculation of GetOpeartor value.
        /// </summary>
        public ArithmeticOperator Operator { get; set; }

        /// <summary>
        /// Converts the Double value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="language">The language.</param>
        /// <returns>Return the object type value.</returns>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // The bound value must be a boxed double; an int or string throws InvalidCastException
            // on unboxing.
            switch (Operator)
            {
                case ArithmeticOperator.Addition:
                    return (double)value + Operand;
                case ArithmeticOperator.Division:
                    // Double division by a zero Operand yields Infinity or NaN instead of
                    // throwing.
                    return (double)value / Operand;
                case ArithmeticOperator.Multiplication:
                    return (double)value * Operand;
                case ArithmeticOperator.Subtraction:
                    // For example, value 10 with Operand 4 gives 6.
                    return (double)value - Operand;
                // Any Operator value not listed above falls back to addition.
                default:
                    return (double)value + Operand;
            }
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="language">The language.</param>
        /// <returns>Return the object type exception</returns>
        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Only one-way bindings work; a binding that writes back to the source throws here.
            throw new NotImplementedException();
        }
    }
}
