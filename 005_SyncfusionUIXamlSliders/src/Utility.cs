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

        #endregion
    }
}
