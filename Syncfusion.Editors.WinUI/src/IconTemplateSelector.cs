/*
 * Picks an icon template for a text box from its ErrorType, mapping Critical, Information, Warning
 * and Success to the matching template property. An item that is not a TextBoxExt yields null.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    internal class IconTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CriticalIcon { get; set; }
        public DataTemplate WarningIcon { get; set; }
        public DataTemplate InformationIcon { get; set; }
        public DataTemplate SuccessIcon { get; set; }
        protected override DataTemplate SelectTemplateCore(object item)
        {
            var textboxext = item as TextBoxExt;
            if (textboxext != null)
            {
                if (textboxext.ErrorType == ErrorType.Critical)
                    return CriticalIcon;
                else if (textboxext.ErrorType == ErrorType.Information)
                    return InformationIcon;
                else if (textboxext.ErrorType == ErrorType.Warning)
                    return WarningIcon;
                else if (textboxext.ErrorType == ErrorType.Success)
                    return SuccessIcon;
            }
            else
                return null;

            // Reached only for a TextBoxExt whose ErrorType matches none of the four checks, such
            // as Default, Custom or None, so the base selector decides.
            return base.SelectTemplateCore(item);
        }
    }
}
