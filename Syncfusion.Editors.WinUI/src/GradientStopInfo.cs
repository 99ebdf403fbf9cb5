using System;

using Microsoft.UI.Xaml.Media;

using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the Gradient stop information.
    /// </summary>
    public class GradientStopInfo : NotificationObject
    {
        #region Fields

        /// <summary>
        /// Cached RGBColor form of Stop.Color. It is kept in step only through the Color setter, so
        /// changes made directly on Stop.Color are not seen here.
        /// </summary>
        private RGBColor rgbColor;
        private bool isSelected;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientStopInfo"/> class.
        /// </summary>
        /// <param name="gradientstop">The gradient stop, that referes <see cref="GradientStop"/>.</param>
        /// <exception cref="ArgumentNullException">Argument is null.</exception>
        public GradientStopInfo(GradientStop gradientstop)
        {
            if (gradientstop == null)
            {
                throw new ArgumentNullException("gradientstop");
            }

            this.Stop = gradientstop;
            // The stop's color is converted once, at construction.
            this.rgbColor = ColorHelper.FromSystemColor(this.Stop.Color);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets IsSelected, that references the bool.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.RaisePropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets Color, that references the RGBColor.
        /// </summary>
        public RGBColor Color
        {
            get
            {
                return this.rgbColor;
            }

            set
            {
                if (this.rgbColor != value)
                {
                    this.rgbColor = value;
                    // Writes through to the wrapped stop, so the brush changes before listeners
                    // are notified.
                    this.Stop.Color = ColorHelper.ToSystemColor(value);
                    this.RaisePropertyChanged("Color");
                }
            }
        }

        /// <summary>
        /// Gets or sets Offset, that references the double.
        /// </summary>
        public double Offset
        {
            get
            {
                return this.Stop.Offset;
            }

            set
            {
                // Offset has no backing field and reads and writes the stop directly. No range
                // check is made here.
                if (this.Stop.Offset != value)
                {
                    this.Stop.Offset = value;
                    this.RaisePropertyChanged("Offset");
                }
            }
        }

        /// <summary>
        /// The same GradientStop instance that sits in the brush's GradientStops. AddStop and
        /// DeleteStop rely on this reference to add and remove it in the brush.
        /// </summary>
        internal GradientStop Stop { get; set; }

        #endregion
    }
}
