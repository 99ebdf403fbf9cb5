/*
 * Checks that RGBColor, HSVColor, HSLColor and CMYKColor compare their components with a small
 * tolerance, and that ==, !=, typed Equals and object Equals agree in every case.
 */
using System;
using Syncfusion.UI.Xaml.Editors;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.Color
{
    public class ColorStructTests
    {
        /// <summary>
        /// Asserts that both operators and both Equals overloads give the expected answer, with !=
        /// always the negation of ==.
        /// </summary>
        private static void AssertEquality<T>(T left, T right, bool equal, Func<T, T, bool> eq, Func<T, T, bool> ne)
            where T : struct, IEquatable<T>
        {
            Assert.Equal(equal, eq(left, right));
            Assert.Equal(!equal, ne(left, right));
            Assert.Equal(equal, left.Equals(right));
            Assert.Equal(equal, left.Equals((object)right));
        }

        [Fact]
        public void ComponentsWithinToleranceAreEqualInEveryModel()
        {
            // Differences of 0.0004 to 0.0009 count as equal, while a difference of 0.001, below,
            // does not, so 0.001 is already at or beyond the tolerance.
            AssertEquality(new RGBColor { R = 50 }, new RGBColor { R = 50.0004 }, true, (a, b) => a == b, (a, b) => a != b);
            AssertEquality(new HSVColor { H = 120 }, new HSVColor { H = 120.0008 }, true, (a, b) => a == b, (a, b) => a != b);
            AssertEquality(new HSLColor { L = 50 }, new HSLColor { L = 49.9992 }, true, (a, b) => a == b, (a, b) => a != b);
            AssertEquality(new CMYKColor { K = 1 }, new CMYKColor { K = 1.0009 }, true, (a, b) => a == b, (a, b) => a != b);
        }

        [Fact]
        public void ComponentsAtOrBeyondToleranceAreUnequalInEveryModel()
        {
            AssertEquality(new RGBColor { A = 0 }, new RGBColor { A = 0.001 }, false, (a, b) => a == b, (a, b) => a != b);
            AssertEquality(new HSVColor { A = 0 }, new HSVColor { A = 0.001 }, false, (a, b) => a == b, (a, b) => a != b);
            AssertEquality(new HSLColor { A = 0 }, new HSLColor { A = 0.001 }, false, (a, b) => a == b, (a, b) => a != b);
            AssertEquality(new CMYKColor { A = 0 }, new CMYKColor { A = 0.001 }, false, (a, b) => a == b, (a, b) => a != b);
            // Object Equals is false for null and for a struct of another colour model, even when
            // both hold default components.
            Assert.False(new RGBColor().Equals(null));
            Assert.False(new RGBColor().Equals(new HSVColor()));
        }
    }
}
