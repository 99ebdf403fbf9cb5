/*
 * Checks that ArithmeticConverter applies its Operator to the bound value and its Operand, and
 * that an undefined operator value falls back to addition.
 */
using Syncfusion.UI.Xaml.Notifications;
using Xunit;

namespace Syncfusion.WinUI.Tests.Notifications
{
    public class ArithmeticConverterTests
    {
        [Theory]
        [InlineData(ArithmeticOperator.Addition, 14d)]
        [InlineData(ArithmeticOperator.Subtraction, 6d)]
        [InlineData(ArithmeticOperator.Multiplication, 40d)]
        [InlineData(ArithmeticOperator.Division, 2.5d)]
        public void ConvertAppliesOperatorWithOperand(ArithmeticOperator op, double expected)
        {
            // With 10 as the value and 4 as the operand: 10 + 4 = 14, 10 - 4 = 6, 10 × 4 = 40, 10
            // / 4 = 2.5.
            var converter = new ArithmeticConverter { Operator = op, Operand = 4 };

            Assert.Equal(expected, converter.Convert(10d, typeof(double), null, null));
        }

        [Fact]
        public void ConvertFallsBackToAdditionForUndefinedOperator()
        {
            // 99 is not a defined member, and the result 10 + 4 = 14 shows addition is used.
            var converter = new ArithmeticConverter { Operator = (ArithmeticOperator)99, Operand = 4 };

            Assert.Equal(14d, converter.Convert(10d, typeof(double), null, null));
        }
    }
}
