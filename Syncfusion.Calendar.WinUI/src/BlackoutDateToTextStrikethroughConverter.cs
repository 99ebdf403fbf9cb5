using Microsoft.UI.Xaml.Data;
using System;
using Windows.UI.Text;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Converts the True and False value to text decoration collections like strikethrough and underline.
    /// </summary>
    public class BlackoutDateToTextStrikethroughConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Throws if the value is null or not a bool; true gives strikethrough text.
            if ((bool)value)
                return TextDecorations.Strikethrough;
            else
                return TextDecorations.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // The value passes back unchanged.
            return value;
        }
    }
}
