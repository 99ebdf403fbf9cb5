/*
 * Turns an RGBColor into a system color for display, optionally passing it through the HSV, HSL or
 * CMYK model and forcing some channels to fixed values, all driven by the converter parameter. The
 * parameter's prefix picks the model, and the text after its first dot names the channels to act
 * on. RGB and CMYK tokens such as R0 or Y1 pin one channel to its minimum or maximum. For HSV and
 * HSL, the listed letters keep their values and the other channels reset to fixed values. Non-RGB
 * results are rebuilt as RGB through ColorHelper before the final conversion.
 */
using Microsoft.UI.Xaml.Data;
using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// It converts the color stops to specified color filter type.
    /// </summary>
    public class ColorFilterConverter : IValueConverter
    {
        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI</summary>
        /// <param name="value">The source data being passed to the target.</param>
        /// <param name="targetType">The type of the target property, as a type reference (System.Type for Microsoft .NET, a TypeName helper struct for Visual C++ component extensions (C++/CX)).</param>
        /// <param name="parameter">RGB,HSV,HSL,(RGB/HSV/HSL)R0/R1/G0/G1/B0/B1</param>
        /// <param name="language">The language of the conversion.</param>
        /// <returns>the converted value</returns>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // A null or non-string parameter becomes empty, so no prefix or token matches and the
            // input color is returned unchanged apart from the final conversion.
            string filterString = parameter as string ?? string.Empty;
            // The value must be an RGBColor; an object of any other type makes this cast throw.
            RGBColor color = (RGBColor)value;
            // Checks run in order with no fallback, so an unrecognized prefix leaves value as the
            // RGBColor and sends it through the RGB branch below.
            if (filterString.StartsWith("RGB", StringComparison.Ordinal))
            {
                value = color;
            }
            else if (filterString.StartsWith("HSV", StringComparison.Ordinal))
            {
                value = ColorHelper.ToHsv(color);
            }
            else if (filterString.StartsWith("HSL", StringComparison.Ordinal))
            {
                value = ColorHelper.ToHsl(color);
            }
            else if (filterString.StartsWith("CMYK", StringComparison.Ordinal))
            {
                value = ColorHelper.ToCmyk(color);
            }

            // Cutting from the dot matters because the prefix letters would otherwise match the
            // channel checks. For example, "HSV.H" becomes ".H", so only H is kept; a bare "HSV"
            // keeps H, S and V because the prefix itself contains them.
            if (filterString.Contains(".", StringComparison.Ordinal))
            {
                filterString = filterString.Substring(filterString.IndexOf(".", StringComparison.Ordinal));
            }

            if (value is RGBColor)
            {
                RGBColor rGBColor = (RGBColor)value;

                // Only the first matching token applies. Each channel token also forces alpha to
                // 255, so the swatch is opaque unless the token is A0.
                if (filterString.Contains("R0", StringComparison.Ordinal))
                {
                    rGBColor.R = 0;
                    rGBColor.A = 255;
                }
                else if (filterString.Contains("R1", StringComparison.Ordinal))
                {
                    rGBColor.R = 255;
                    rGBColor.A = 255;
                }
                else if (filterString.Contains("G0", StringComparison.Ordinal))
                {
                    rGBColor.G = 0;
                    rGBColor.A = 255;
                }
                else if (filterString.Contains("G1", StringComparison.Ordinal))
                {
                    rGBColor.G = 255;
                    rGBColor.A = 255;
                }
                else if (filterString.Contains("B0", StringComparison.Ordinal))
                {
                    rGBColor.B = 0;
                    rGBColor.A = 255;
                }
                else if (filterString.Contains("B1", StringComparison.Ordinal))
                {
                    rGBColor.B = 255;
                    rGBColor.A = 255;
                }
                else if (filterString.Contains("A0", StringComparison.Ordinal))
                {
                    rGBColor.A = 0;
                }
                else if (filterString.Contains("A1", StringComparison.Ordinal))
                {
                    rGBColor.A = 255;
                }

                color = rGBColor;
            }
            else if (value is HSVColor)
            {
                HSVColor hSVColor = (HSVColor)value;

                // A letter missing from the suffix resets its channel. For ".H", S and V are both
                // set to 100 and only the hue survives; A is then fixed at 100 regardless of
                // input.
                if (!filterString.Contains("H", StringComparison.Ordinal))
                {
                    hSVColor.H = 0;
                }

                if (!filterString.Contains("S", StringComparison.Ordinal))
                {
                    hSVColor.S = 100;
                }

                if (!filterString.Contains("V", StringComparison.Ordinal))
                {
                    hSVColor.V = 100;
                }

                hSVColor.A = 100;
                color = ColorHelper.FromHsv(hSVColor);
            }
            else if (value is HSLColor)
            {
                HSLColor hSLColor = (HSLColor)value;

                // Same scheme as HSV, except that a dropped lightness resets to 50 rather than
                // 100.
                if (!filterString.Contains("H", StringComparison.Ordinal))
                {
                    hSLColor.H = 0;
                }

                if (!filterString.Contains("S", StringComparison.Ordinal))
                {
                    hSLColor.S = 100;
                }

                if (!filterString.Contains("L", StringComparison.Ordinal))
                {
                    hSLColor.L = 50;
                }

                hSLColor.A = 100;
                color = ColorHelper.FromHsl(hSLColor);
            }
            else if (value is CMYKColor)
            {
                CMYKColor cMYKColor = (CMYKColor)value;

                // An else-if chain, so one token at most. A bare K sets K to 0, and there is no
                // token that raises K.
                if (filterString.Contains("C0", StringComparison.Ordinal))
                {
                    cMYKColor.C = 0;
                }
                else if (filterString.Contains("C1", StringComparison.Ordinal))
                {
                    cMYKColor.C = 100;
                }
                else if (filterString.Contains("M0", StringComparison.Ordinal))
                {
                    cMYKColor.M = 0;
                }
                else if (filterString.Contains("M1", StringComparison.Ordinal))
                {
                    cMYKColor.M = 100;
                }
                else if (filterString.Contains("Y0", StringComparison.Ordinal))
                {
                    cMYKColor.Y = 0;
                }
                else if (filterString.Contains("Y1", StringComparison.Ordinal))
                {
                    cMYKColor.Y = 100;
                }
                else if (filterString.Contains("K", StringComparison.Ordinal))
                {
                    cMYKColor.K = 0;
                }

                cMYKColor.A = 100;
                color = ColorHelper.FromCmyk(cMYKColor);
            }

            return ColorHelper.ToSystemColor(color);
        }

        /// <summary>
        /// Since this converter works one-way, this method returns null.
        /// </summary>
        /// <param name="value">The target data being passed to the source.</param>
        /// <param name="targetType">The type of the source property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="language">The language of the conversion.</param>
        /// <returns>return null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // The converter is one-way; no mapping from a display color back to an RGBColor is
            // attempted.
            return null;
        }
    }
}
