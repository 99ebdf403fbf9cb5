using System;
using System.Collections.Generic;
using System.Globalization;

namespace Syncfusion.UI.Xaml.Sliders
{
    internal static class Utility
    {
        #region Static Methods

        /// <summary>
        /// Replaces NaN values with zero and orders the minimum and maximum values.
        /// </summary>
        /// <param name="minimum">The minimum value; receives the smaller of the two values.</param>
        /// <param name="maximum">The maximum value; receives the larger of the two values.</param>
        internal static void ValidateMinimumMaximumValue(ref double minimum, ref double maximum)
        {
            var minValue = double.IsNaN(minimum) ? 0 : minimum;
            var maxValue = double.IsNaN(maximum) ? 0 : maximum;
            // Reversed bounds are swapped and equal bounds stay as they are. For example, minimum
            // 10 with maximum NaN gives minimum 0 and maximum 10.
            minimum = minValue < maxValue ? minValue : maxValue;
            maximum = minValue > maxValue ? minValue : maxValue;
        }

        /// <summary>
        /// Gets the labels of a range: one at the minimum and one at every interval after it that
        /// does not pass the maximum, or only the minimum and the maximum when the interval is not
        /// positive.
        /// </summary>
        /// <param name="minimum">The validated minimum of the range.</param>
        /// <param name="maximum">The validated maximum of the range.</param>
        /// <param name="interval">The distance between two labels.</param>
        /// <returns>The labels in increasing order of value.</returns>
        internal static List<SliderLabelInfo> GetLabels(double minimum, double maximum, double interval)
        {
            var values = new List<double>();
            if (interval > 0 && !double.IsInfinity(interval))
            {
                // A small tolerance keeps a last step that lands on the maximum despite rounding,
                // and rounding the values drops digits such as 0.30000000000000004.
                int count = (int)Math.Floor(((maximum - minimum) / interval) + 1e-9);
                for (int i = 0; i <= count; i++)
                {
                    values.Add(Math.Round(minimum + (i * interval), 10));
                }
            }
            else
            {
                values.Add(minimum);
                if (maximum != minimum)
                {
                    values.Add(maximum);
                }
            }

            var labels = new List<SliderLabelInfo>(values.Count);
            foreach (double value in values)
            {
                labels.Add(new SliderLabelInfo { Value = value, Text = value.ToString(CultureInfo.CurrentCulture) });
            }

            return labels;
        }

        /// <summary>
        /// Gets the values of the minor ticks: <paramref name="ticksPerInterval"/> evenly spaced
        /// values between each two neighbouring labels.
        /// </summary>
        /// <param name="labels">The labels, in increasing order of value.</param>
        /// <param name="ticksPerInterval">The number of minor ticks between two labels.</param>
        /// <returns>The minor tick values in increasing order.</returns>
        internal static List<double> GetMinorTickPoints(IList<SliderLabelInfo> labels, int ticksPerInterval)
        {
            var points = new List<double>();
            for (int i = 1; i < labels.Count && ticksPerInterval > 0; i++)
            {
                double start = labels[i - 1].Value;
                double step = (labels[i].Value - start) / (ticksPerInterval + 1);
                for (int j = 1; j <= ticksPerInterval; j++)
                {
                    points.Add(start + (j * step));
                }
            }

            return points;
        }

        /// <summary>
        /// Gets the distance of a value from the start of the track. The value is clamped to the
        /// range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minimum">The validated minimum of the range.</param>
        /// <param name="maximum">The validated maximum of the range.</param>
        /// <param name="trackLength">The length of the track.</param>
        /// <param name="isReversed">Whether the minimum lies at the far end of the track.</param>
        /// <returns>The position along the track, from 0 to <paramref name="trackLength"/>.</returns>
        internal static double GetPositionFromValue(double value, double minimum, double maximum, double trackLength, bool isReversed)
        {
            double factor = maximum > minimum ? (Math.Min(Math.Max(value, minimum), maximum) - minimum) / (maximum - minimum) : 0;
            return (isReversed ? 1 - factor : factor) * trackLength;
        }

        /// <summary>
        /// Gets the value at a distance from the start of the track; the inverse of
        /// <see cref="GetPositionFromValue"/>. The position is clamped to the track.
        /// </summary>
        /// <param name="position">The position along the track.</param>
        /// <param name="minimum">The validated minimum of the range.</param>
        /// <param name="maximum">The validated maximum of the range.</param>
        /// <param name="trackLength">The length of the track.</param>
        /// <param name="isReversed">Whether the minimum lies at the far end of the track.</param>
        /// <returns>The value, from <paramref name="minimum"/> to <paramref name="maximum"/>.</returns>
        internal static double GetValueFromPosition(double position, double minimum, double maximum, double trackLength, bool isReversed)
        {
            double factor = trackLength > 0 ? Math.Min(Math.Max(position / trackLength, 0), 1) : 0;
            return minimum + ((isReversed ? 1 - factor : factor) * (maximum - minimum));
        }

        #endregion
    }
}
