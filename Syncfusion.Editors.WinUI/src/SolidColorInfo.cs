using System;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the information of a solid color brush being edited.
    /// </summary>
    public class SolidColorInfo : ColorInfo
    {
        #region Fields

        private readonly SolidColorBrush solidColorBrush;
        private RGBColor color;
        private HSVColor hsvColor;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidColorInfo"/> class.
        /// </summary>
        /// <param name="brush">The brush to edit; its color changes with <see cref="Color"/>.</param>
        /// <exception cref="ArgumentNullException">Argument is null.</exception>
        public SolidColorInfo(SolidColorBrush brush)
        {
            this.solidColorBrush = brush ?? throw new ArgumentNullException(nameof(brush));
            this.Brush = brush;
            this.color = ColorHelper.FromSystemColor(brush.Color);
            this.hsvColor = ColorHelper.ToHsv(this.color);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the color, with R, G, B and A in 0-255. It is written to the brush. A value
        /// equal to the current one (within 0.001) is ignored.
        /// </summary>
        public RGBColor Color
        {
            get
            {
                return this.color;
            }

            set
            {
                if (this.color != value)
                {
                    this.color = value;
                    this.solidColorBrush.Color = ColorHelper.ToSystemColor(value);
                    // HSVColor follows unless it already gives this color. A gray keeps the hue,
                    // and black keeps the saturation, so sliders do not jump on the way through.
                    if (ColorHelper.FromHsv(this.hsvColor) != value)
                    {
                        HSVColor hsv = ColorHelper.ToHsv(value);
                        if (hsv.V == 0)
                        {
                            hsv.S = this.hsvColor.S;
                        }

                        if (hsv.S == 0 || hsv.V == 0)
                        {
                            hsv.H = this.hsvColor.H;
                        }

                        this.hsvColor = hsv;
                        this.RaisePropertyChanged("HSVColor");
                    }

                    this.RaisePropertyChanged("Color");
                }
            }
        }

        /// <summary>
        /// Gets or sets the color in HSV. It is kept apart from <see cref="Color"/>, so the hue set
        /// here survives grays, where RGB has no hue.
        /// </summary>
        public HSVColor HSVColor
        {
            get
            {
                return this.hsvColor;
            }

            set
            {
                if (this.hsvColor != value)
                {
                    this.hsvColor = value;
                    this.RaisePropertyChanged("HSVColor");
                    this.Color = ColorHelper.FromHsv(value);
                }
            }
        }

        #endregion
    }
}
