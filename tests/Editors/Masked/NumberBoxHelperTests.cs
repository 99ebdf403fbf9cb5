/*
 * Checks NumberBoxHelper's pure numeric routines: clamping a value, stepping it, parsing text
 * under a culture and formatting a value for display. Each call gets its culture and limits as
 * arguments, so the tests need no control.
 */
using System.Globalization;
using Syncfusion.UI.Xaml.Editors;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.Masked
{
    public class NumberBoxHelperTests
    {
        [Fact]
        public void ValueIsClampedAndNullOnlyWhenAllowed()
        {
            // A value above the maximum becomes 10, and one below the minimum becomes 0.
            Assert.Equal(10, NumberBoxHelper.Coerce(15, null, 0, 10, true));
            Assert.Equal(0, NumberBoxHelper.Coerce(-5, null, 0, 10, true));
            // When null is allowed, null stays null even though a previous value of 4 is given.
            Assert.Null(NumberBoxHelper.Coerce(null, 4, 0, 10, true));
            // When null is not allowed, NaN falls back to the second argument, 4.
            Assert.Equal(4, NumberBoxHelper.Coerce(double.NaN, 4, 0, 10, false));
            // With no fallback, the minimum of 2 is used.
            Assert.Equal(2, NumberBoxHelper.Coerce(null, null, 2, 10, false));
        }

        [Fact]
        public void StepIsClampedAndStartsFromZero()
        {
            // 9.5 + 1 = 10.5, which is clamped to the maximum, 10.
            Assert.Equal(10, NumberBoxHelper.Step(9.5, 1, 0, 10));
            // A null value steps from 0, so a step of -1 gives -1.
            Assert.Equal(-1, NumberBoxHelper.Step(null, -1, -5, 5));
        }

        [Fact]
        public void StepAddsNoBinaryNoise()
        {
            // Plain double addition would give 0.30000000000000004; the result must equal 0.3
            // exactly.
            Assert.Equal(0.3, NumberBoxHelper.Step(0.1, 0.2, 0, 10));
        }

        [Fact]
        public void TextIsParsedWithTheCulture()
        {
            var german = new CultureInfo("de-DE");

            // de-DE uses '.' for groups and ',' for decimals, so "1.234,5" reads as 1234.5.
            Assert.True(NumberBoxHelper.TryParse("1.234,5", null, german, out double? value));
            Assert.Equal(1234.5, value);
            // A percent value is divided by 100, so "50 %" reads as 0.5.
            Assert.True(NumberBoxHelper.TryParse("50 %", null, CultureInfo.InvariantCulture, out value));
            Assert.Equal(0.5, value);
            // Blank text parses successfully to null instead of failing.
            Assert.True(NumberBoxHelper.TryParse(" ", null, german, out value));
            Assert.Null(value);
            Assert.False(NumberBoxHelper.TryParse("12a", null, german, out _));
        }

        [Fact]
        public void ShownTextIsNotParsedBack()
        {
            string shown = NumberBoxHelper.Format(1234.5, null, "N0", CultureInfo.InvariantCulture);

            // The fifth argument is the text currently shown. Text equal to it is refused, so the
            // rounded display string is not read back as a new value.
            Assert.False(NumberBoxHelper.TryParse(shown, null, CultureInfo.InvariantCulture, out _, shown));
        }

        [Fact]
        public void ValueIsFormattedWithTheCustomFormatAndCulture()
        {
            Assert.Equal("1.234,50", NumberBoxHelper.Format(1234.5, null, "N2", new CultureInfo("de-DE")));
            // A null value formats as an empty string, even with a null culture.
            Assert.Equal(string.Empty, NumberBoxHelper.Format(null, null, "N2", null));
        }
    }
}
