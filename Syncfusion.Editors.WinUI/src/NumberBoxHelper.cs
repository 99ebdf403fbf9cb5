using System;
using System.Globalization;
using Windows.Globalization.NumberFormatting;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The value rules of <see cref="SfNumberBox"/>: clamping, stepping, formatting and parsing. It
    /// holds no WinUI object.
    /// </summary>
    internal static class NumberBoxHelper
    {
        /// <summary>
        /// Keeps the value within minimum and maximum; null (or NaN) stays null only when null is
        /// allowed, else the fallback (or 0) is taken.
        /// </summary>
        internal static double? Coerce(double? value, double? fallback, double minimum, double maximum, bool allowNull)
        {
            if (value == null || double.IsNaN(value.Value))
            {
                value = allowNull ? null : fallback ?? 0;
            }

            return value == null ? null : Math.Min(Math.Max(value.Value, minimum), maximum);
        }

        /// <summary>
        /// Gets the value moved by the change (from 0 when there is none), rounded to the larger number of
        /// decimals of the two so that it carries no binary noise, kept within minimum and maximum.
        /// </summary>
        internal static double Step(double? value, double change, double minimum, double maximum)
        {
            int decimals = Math.Max(NumberBoxHelper.Decimals(value ?? 0), NumberBoxHelper.Decimals(change));
            return Math.Min(Math.Max(Math.Round((value ?? 0) + change, decimals), minimum), maximum);
        }

        /// <summary>
        /// Gets the number of decimals the number shows with its 15 significant digits.
        /// </summary>
        private static int Decimals(double number)
        {
            string text = number.ToString("0.###############", CultureInfo.InvariantCulture);
            return text.Contains('.') ? text.Length - text.IndexOf('.') - 1 : 0;
        }

        /// <summary>
        /// Formats the value with the number formatter, else with the custom format and culture; null gives
        /// an empty text.
        /// </summary>
        internal static string Format(double? value, INumberFormatter formatter, string customFormat, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return formatter != null ? formatter.Format(value.Value) : value.Value.ToString(customFormat, culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Parses typed text: through the formatter when it is a number parser, else with the culture,
        /// taking its currency and percent symbols and group separators. An empty text gives null.
        /// Returns false for text that is not a number, and for the text still shown for the value, so
        /// the value stays as it is.
        /// </summary>
        internal static bool TryParse(string text, INumberFormatter formatter, CultureInfo culture, out double? value, string shown = null)
        {
            value = null;
            if (text == shown)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                return true;
            }

            if (formatter is INumberParser parser)
            {
                value = parser.ParseDouble(text);
                return value != null;
            }

            culture = culture ?? CultureInfo.CurrentCulture;
            string percent = culture.NumberFormat.PercentSymbol;
            bool isPercent = text.Contains(percent);
            if (double.TryParse(isPercent ? text.Replace(percent, string.Empty) : text, NumberStyles.Any, culture, out double number))
            {
                value = isPercent ? number / 100 : number;
                return true;
            }

            return false;
        }
    }
}
