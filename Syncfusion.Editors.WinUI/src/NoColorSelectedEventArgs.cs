using Microsoft.UI.Xaml.Media;
using System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the event data of <see cref="SfColorPalette.NoColorSelected"/> event.
    /// </summary>
    public class NoColorSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes an instance of <see cref="NoColorSelectedEventArgs"/> class.
        /// </summary>
        public NoColorSelectedEventArgs()
        {
        }

        /// <summary>
        /// The palette passes a new transparent brush here. Handlers may replace Brush, and the
        /// palette applies whatever Brush holds after the event.
        /// </summary>
        internal NoColorSelectedEventArgs(Brush brush)
        {
            this.Brush = brush;
        }

        /// <summary>
        /// Gets or sets the current selected brush of the sfcolorpalette.
        /// </summary>
        public Brush Brush { get; set; }
    }
}
