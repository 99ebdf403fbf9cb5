using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// A color based on the CMYK color model.
    /// </summary>
    public struct CMYKColor : IEquatable<CMYKColor>
    {
        /// <summary>
        /// Gets or sets Cyan value of this color instance in the range of 0-100.
        /// </summary>
        public double C { get; set; }

        /// <summary>
        /// Gets or sets Magenta value of this color instance in the range of 0-100.
        /// </summary>
        public double M { get; set; }

        /// <summary>
        /// Gets or sets Yellow value of this color instance in the range of 0-100.
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// Gets or sets Black value of this color instance in the range of 0-100.
        /// </summary>
        public double K { get; set; }

        /// <summary>
        /// Gets or sets Alpha value of this color instance in the range of 0-100.
        /// </summary>
        public double A { get; set; }

        /// <summary>
        /// Indicates whether each component of the two <see cref="CMYKColor"/> instances are the same.
        /// </summary>
        /// <param name="left">The left side object.</param>
        /// <param name="right">The right side object.</param>
        /// <returns>True if the values are equal; false otherwise.</returns>
        public static bool operator ==(CMYKColor left, CMYKColor right)
        {
            // Components count as equal within an absolute 0.001, so values that passed through
            // float and percent conversions still match; 50.0004 equals 50. This is not
            // transitive: 0 matches 0.0008, and 0.0008 matches 0.0016, but 0 does not match
            // 0.0016.
            return Math.Abs(left.C - right.C) < 0.001
                && Math.Abs(left.M - right.M) < 0.001
                && Math.Abs(left.Y - right.Y) < 0.001
                && Math.Abs(left.K - right.K) < 0.001
                && Math.Abs(left.A - right.A) < 0.001;
        }

        /// <summary>
        /// Indicates whether any components of the two <see cref="CMYKColor"/> instances are not the same.
        /// </summary>
        /// <param name="left">The left side object.</param>
        /// <param name="right">The right side object.</param>
        /// <returns>True if the values are Not equal; otherwise false.</returns>
        public static bool operator !=(CMYKColor left, CMYKColor right)
        {
            // The exact negation of ==, so a component exactly 0.001 apart makes the colors
            // unequal rather than neither equal nor unequal.
            return !(left == right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this color instance.
        /// </summary>
        /// <param name="obj">The object to test for equality.</param>
        /// <returns>True if equal; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Equals defers to ==, so the same tolerance applies. A null or non-CMYKColor object
            // gives false.
            return obj is CMYKColor c && this == c;
        }

        /// <summary>
        /// Returns the hash code of this color instance.
        /// </summary>
        /// <returns>An integer hash code.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="CMYKColor"/> is equal to this color instance.
        /// </summary>
        /// <param name="color">The color to test for equality.</param>
        /// <returns>True if equal; false otherwise.</returns>
        public bool Equals(CMYKColor color)
        {
            // Same tolerance as ==.
            return this == color;
        }
    }
}
