/*
 * Holds the settings a ColorPalette displays: the theme color collection, whether base colors and
 * shades are shown, the shades gap, and a header with its template. Each setter raises
 * PropertyChanged through NotificationObject. ColorPalette reacts to Colors, ShowColors and
 * ShowColorShades by rebuilding its grid. The constructor supplies a localized header and a
 * default color collection from PaletteThemeColorCollection, so a new model has content without
 * further setup.
 */
using Windows.Foundation;
using Syncfusion.UI.Xaml.Core;
using Microsoft.UI.Xaml;

namespace Syncfusion.UI.Xaml.Editors
{
    public class ColorPaletteModel : NotificationObject
    {
        private ColorCollection colors;
        /// <summary>
        /// Default gap of 8, the same as the default of ColorGrid's ColorShadesSpacing.
        /// </summary>
        private double colorShadesSpacing = 8;
        private bool showColors = true;
        /// <summary>
        /// Starts false, but the constructor turns it on, so a new model shows both base colors and
        /// shades.
        /// </summary>
        private bool showColorShades;
        /// <summary>
        /// Replaced in the constructor by the localized header text.
        /// </summary>
        private object header = string.Empty;
        private bool showHeader = true;
        private DataTemplate headerTemplate;

        public ColorPaletteModel()
        {
            // Goes through the setter, so PropertyChanged is raised before any listener can have
            // subscribed.
            this.ShowColorShades = true;
            this.Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("ThemeColors");
            this.Colors = PaletteThemeColorCollection.GetColorCollection(ColorPaletteNames.Office);
        }

        public double ColorShadesSpacing
        {
            get { return this.colorShadesSpacing; }
            set
            {
                if (colorShadesSpacing != value)
                {
                    this.colorShadesSpacing = value;
                    this.RaisePropertyChanged(nameof(ColorShadesSpacing));
                }
            }
        }

        public ColorCollection Colors
        {
            get { return this.colors; }
            // Raises PropertyChanged even when the same collection is assigned again. That makes
            // ColorPalette re-subscribe to the collection and rebuild its items.
            set
            {
                this.colors = value;
                this.RaisePropertyChanged(nameof(Colors));
            }
        }

        public bool ShowColors 
        {
            get
            {
                return this.showColors;
            }
            set
            {
                if (this.showColors != value)
                {
                    this.showColors = value;
                    this.RaisePropertyChanged(nameof(ShowColors));
                }
            }
        }

        public bool ShowColorShades 
        {
            get
            {
                return this.showColorShades;
            }
            set
            {
                if(this.showColorShades != value)
                {
                    this.showColorShades = value;
                    this.RaisePropertyChanged(nameof(ShowColorShades));
                }
            }
        }

        public object Header
        {
            get { return this.header; }
            set
            {
                // Compared as object references, so an equal string held in a different instance
                // still counts as a change.
                if(this.header != value)
                {
                    this.header = value;
                    this.RaisePropertyChanged(nameof(Header));
                }
            }
        }

        public DataTemplate HeaderTemplate
        {
            get
            {
                return this.headerTemplate;
                
            }

            set
            {
                if (this.headerTemplate != value)
                {
                    this.headerTemplate = value;
                    this.RaisePropertyChanged(nameof(HeaderTemplate));
                }
            }
        }

        public bool ShowHeader
        {
            get { return this.showHeader; }
            set
            {
                if(this.showHeader != value)
                {
                    this.showHeader = value;
                    this.RaisePropertyChanged(nameof(ShowHeader));
                }
            }
        }
    }
}
