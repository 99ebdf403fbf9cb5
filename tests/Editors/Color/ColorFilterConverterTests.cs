/*
 * Feeds RGBColor values through ColorFilterConverter with a channel parameter and compares the
 * resulting Windows color as eight hex digits of ARGB, so a failure shows which channel differs.
 */
using Syncfusion.UI.Xaml.Editors;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.Color
{
    public class ColorFilterConverterTests
    {
        /// <summary>
        /// Unpacks a 0xAARRGGBB literal into the 0–255 channel values of RGBColor; Argb packs a
        /// Windows color back in the same order.
        /// </summary>
        private static RGBColor Rgb(uint argb)
        {
            return new RGBColor { A = argb >> 24, R = (argb >> 16) & 0xFF, G = (argb >> 8) & 0xFF, B = argb & 0xFF };
        }

        private static uint Argb(Windows.UI.Color color)
        {
            return ((uint)color.A << 24) | ((uint)color.R << 16) | ((uint)color.G << 8) | color.B;
        }

        // Each slider's gradient end: the model keeps the named channels and fixes the others, so
        // red comes out as H0 S100 V100, HSL L50 and CMYK 0/100/100/0.
        [Theory]
        [InlineData(0x280A141Eu, "RGB.R1", 0xFFFF141Eu)]
        [InlineData(0x280A141Eu, "RGB.G0", 0xFF0A001Eu)]
        [InlineData(0x280A141Eu, "RGB.A0", 0x000A141Eu)]
        [InlineData(0x280A141Eu, null, 0x280A141Eu)]
        [InlineData(0x40800000u, "HSV.HS", 0xFFFF0000u)]
        [InlineData(0xFFFF8080u, "HSV.HV", 0xFFFF0000u)]
        [InlineData(0xFF008080u, "HSV.H", 0xFF00FFFFu)]
        [InlineData(0xFF808080u, "HSV.HS", 0xFFFFFFFFu)]
        [InlineData(0xFF800000u, "HSL.HS", 0xFFFF0000u)]
        [InlineData(0xFFBF9F9Fu, "HSL.HL", 0xFFFF5F5Fu)]
        [InlineData(0xFF004040u, "HSL.H", 0xFF00FFFFu)]
        [InlineData(0xFF800000u, "CMYK.K", 0xFFFF0000u)]
        [InlineData(0xFFFF0000u, "CMYK.M0", 0xFFFFFF00u)]
        [InlineData(0xFFFF0000u, "CMYK.C1", 0xFF000000u)]
        public void ConvertGivesTheChannelGradientEnd(uint input, string parameter, uint expected)
        {
            // A null parameter returns the input unchanged; with "RGB.R1" or "RGB.G0" the digit
            // pins that channel to 255 or 0, the other colour channels stay, and alpha becomes
            // opaque unless A is the named channel.
            object result = new ColorFilterConverter().Convert(Rgb(input), typeof(Windows.UI.Color), parameter, string.Empty);

            Assert.Equal(expected.ToString("X8"), Argb((Windows.UI.Color)result).ToString("X8"));
        }
    }
}
