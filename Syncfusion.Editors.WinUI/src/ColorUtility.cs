/*
 * Defines the data behind the palette swatches. ColorCollection is the observable list of
 * ColorModel theme colors that ColorPalette watches. Each ColorModel expands into ColorItemModel
 * swatches through GetVariants: its own color first, then five versions whose percentages depend
 * on its VariantType. ColorItemModel carries one swatch's color and tooltip, and it is the object
 * ColorItem hands to the palette when selected.
 */
using System;
using System.Collections.Generic;
using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    public class ColorCollection : System.Collections.ObjectModel.ObservableCollection<ColorModel>
    {
        public ColorCollection()
        {
            
        }
    }

    internal class ColorItemModel : NotificationObject
    {
        private Windows.UI.Color color;
        private string tooltip;
        private bool isSelected;

        public ColorItemModel(Windows.UI.Color color, string name)
        {
            this.Color = color;
            this.Tooltip = name;
        }
        public Windows.UI.Color Color
        {
            get 
            { 
                return this.color; 
            }
            set
            {
                if(this.color != value)
                {
                    this.color = value;
                    this.RaisePropertyChanged(nameof(Color));
                }
            }
        }

        public string Tooltip
        {
            get { return this.tooltip; }
            set
            {
                if(this.tooltip != value)
                {
                    this.tooltip = value;
                    this.RaisePropertyChanged(nameof(Tooltip));
                }
            }
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                // Unlike Color and Tooltip, raises PropertyChanged even when the value is
                // unchanged.
                this.isSelected = value;
                this.RaisePropertyChanged(nameof(IsSelected));
            }
        }
    }

    public class ColorModel
    {
        /// <summary>
        /// Cached result of GetVariants; entry 0 is always the unmodified base color.
        /// </summary>
        private List<ColorItemModel> variants;

        public ColorModel()
        {
            
        }

        /// <summary>
        /// The only place Type is set; the public constructor leaves it at its default value.
        /// </summary>
        internal ColorModel(Windows.UI.Color color, string name, VariantType type)
        {
            this.Color = color;
            this.Tooltip = name;
            this.Type = type;
        }

        public Windows.UI.Color Color
        {
            get;
            set;
        }

        public string Tooltip
        {
            get;
            set;
        }

        /// <summary>
        /// Private, so it is read only by GetVariants.
        /// </summary>
        VariantType Type
        {
            get;
            set;
        }

        internal List<ColorItemModel> GetVariants()
        {
            // The cache check looks only at Color, so a change to Tooltip alone keeps the cached
            // names.
            if(variants != null &&  variants.Count > 0 && variants[0].Color == this.Color)
            {
                return variants;
            }

            this.variants = new List<ColorItemModel>();

            List<double> tintValue = null;

            switch (this.Type)
            {
                case VariantType.Accent:
                    // Five percentages per type. Positive values are named lighter and negative
                    // ones darker below, and their order is the order of the shade rows.
                    tintValue = new List<double> { 80, 60, 40, -25, -50 };
                    break;
                case VariantType.Foreground:
                    tintValue = new List<double> { 80, 60, 40, -25, -50 };
                    break;
                case VariantType.Background:
                    tintValue = new List<double> { -10, -25, -50, -75, -90 };
                    break;
                case VariantType.Dark:
                    tintValue = new List<double> { 50, 35, 25, 15, 5 };
                    break;
                case VariantType.Light:
                    tintValue = new List<double> { -5, -15, -25, -35, -50 };
                    break;
                case VariantType.None:
                    tintValue = new List<double> { 80, 60, 60, -25, -50 };
                    break;
            }

            variants.Clear();

            // The first entry keeps the base color and the plain tooltip.
            ColorItemModel d = new ColorItemModel(this.Color, this.Tooltip);
            this.variants.Add(d);

            foreach (var value in tintValue)
            {
                var color = Ligten(this.Color, value);

                var name = this.Tooltip;
                // Without a tooltip, each shade keeps the same null or empty name instead of a
                // formatted one.
                if (!string.IsNullOrEmpty(Tooltip))
                {
                    if (value < 0)
                    {
                        var darker = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Darker");
                        // Negates the value for the name. A tooltip of Blue with -25 becomes
                        // "Blue, " followed by the localized Darker text and " 25%".
                        name = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}, {1} {2}%", name, darker, 0 - value);
                    }
                    else
                    {
                        var lighter = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Lighter");
                        // For example, 80 gives "Blue, " followed by the localized Lighter text
                        // and " 80%".
                        name = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}, {1} {2}%", name, lighter, value);
                    }
                }
                
                var item = new ColorItemModel(color, name);
                this.variants.Add(item);
            }

            return this.variants;
        }

        /// <summary>
        /// Wraps the color in a SolidColorBrush for SolidColorInfo and lets ColorHelper.Ligten
        /// adjust that info by the percentage. The result is read back from colorInfo.Color, not
        /// from a return value.
        /// </summary>
        static Windows.UI.Color Ligten(Windows.UI.Color color, double percentage)
        {
            SolidColorInfo colorInfo = new SolidColorInfo(new Microsoft.UI.Xaml.Media.SolidColorBrush(color));
            ColorHelper.Ligten(colorInfo, percentage);
            return ColorHelper.ToSystemColor(colorInfo.Color);
        }
    }
}
