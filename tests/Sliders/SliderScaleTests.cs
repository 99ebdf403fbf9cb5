/*
 * Checks the slider scale math in Utility: ordering bounds, laying out labels and minor ticks, and
 * mapping between a value and a position on a track of given length, forward or reversed.
 */
using System.Linq;
using Syncfusion.UI.Xaml.Sliders;
using Xunit;

namespace Syncfusion.WinUI.Tests.Sliders
{
    public class SliderScaleTests
    {
        [Theory]
        [InlineData(10, double.NaN, 0, 10)]
        [InlineData(5, -3, -3, 5)]
        public void ValidateMinimumMaximumValueReplacesNaNAndOrdersBounds(double minimum, double maximum, double expectedMinimum, double expectedMaximum)
        {
            // Case (10, NaN): NaN becomes 0, then the bounds are swapped to give 0 and 10. Case
            // (5, -3): only the swap happens.
            Utility.ValidateMinimumMaximumValue(ref minimum, ref maximum);
            Assert.Equal(expectedMinimum, minimum);
            Assert.Equal(expectedMaximum, maximum);
        }

        [Fact]
        public void LabelsStepByIntervalAndStopBeforePassingMaximum()
        {
            // After 90, the next step of 120 would pass 100, so it is not added, and 100 gets no
            // label of its own.
            var labels = Utility.GetLabels(0, 100, 30);
            Assert.Equal(new double[] { 0, 30, 60, 90 }, labels.Select(l => l.Value));
            // Each label's text must equal its value's ToString, so it follows the current
            // culture.
            Assert.Equal(labels.Select(l => l.Value.ToString()), labels.Select(l => l.Text));
        }

        [Fact]
        public void FractionalIntervalKeepsTheLastStepOnMaximumWithoutRoundingNoise()
        {
            // Eleven values from 0 to 1; the fourth must be exactly 0.3 and the last exactly 1,
            // with no accumulated rounding error.
            var values = Utility.GetLabels(0, 1, 0.1).Select(l => l.Value).ToList();
            Assert.Equal(11, values.Count);
            Assert.Equal(0.3, values[3]);
            Assert.Equal(1, values[10]);
        }

        [Fact]
        public void WithoutIntervalLabelsMarkTheEndsOnly()
        {
            // An interval of 0 gives only the minimum and maximum; equal bounds give a single
            // label.
            Assert.Equal(new double[] { -5, 5 }, Utility.GetLabels(-5, 5, 0).Select(l => l.Value));
            Assert.Equal(new double[] { 2 }, Utility.GetLabels(2, 2, 0).Select(l => l.Value));
        }

        [Fact]
        public void MinorTicksSplitEachIntervalEvenly()
        {
            var labels = Utility.GetLabels(0, 20, 10);
            // Three minor ticks split each 10-wide gap into four parts of 2.5. No tick falls on a
            // label.
            Assert.Equal(new double[] { 2.5, 5, 7.5, 12.5, 15, 17.5 }, Utility.GetMinorTickPoints(labels, 3));
            Assert.Empty(Utility.GetMinorTickPoints(labels, 0));
        }

        [Fact]
        public void PositionFollowsValueAndRunsBackwardWhenReversed()
        {
            // 25 is a quarter of 0 to 100, so it maps to 50 on a 200-long track. Reversed, it is
            // measured from the far end: 200 - 50 = 150.
            Assert.Equal(50, Utility.GetPositionFromValue(25, 0, 100, 200, false));
            Assert.Equal(150, Utility.GetPositionFromValue(25, 0, 100, 200, true));
            // A value beyond the maximum is clamped to the end of the track.
            Assert.Equal(200, Utility.GetPositionFromValue(150, 0, 100, 200, false));
            // With equal bounds the range is zero, and the position is 0 instead of a division by
            // zero.
            Assert.Equal(0, Utility.GetPositionFromValue(7, 7, 7, 200, false));
        }

        [Fact]
        public void ValueFromPositionInvertsPositionAndClampsToTrack()
        {
            // The inverse of the mapping: 50 / 200 × 100 = 25, and reversed, (200 - 150) / 200 ×
            // 100 = 25.
            Assert.Equal(25, Utility.GetValueFromPosition(50, 0, 100, 200, false));
            Assert.Equal(25, Utility.GetValueFromPosition(150, 0, 100, 200, true));
            // A position before the track clamps to the minimum, or to the maximum when reversed.
            Assert.Equal(0, Utility.GetValueFromPosition(-40, 0, 100, 200, false));
            Assert.Equal(100, Utility.GetValueFromPosition(-40, 0, 100, 200, true));
        }
    }
}
