using System;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The event data of a change of the selected brush.
    /// </summary>
    public class SelectedBrushChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedBrushChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldBrush">The brush selected before.</param>
        /// <param name="newBrush">The brush selected now.</param>
        public SelectedBrushChangedEventArgs(Brush oldBrush, Brush newBrush)
        {
            this.OldBrush = oldBrush;
            this.NewBrush = newBrush;
        }

        /// <summary>
        /// Gets the brush selected before.
        /// </summary>
        public Brush OldBrush { get; }

        /// <summary>
        /// Gets the brush selected now.
        /// </summary>
        public Brush NewBrush { get; }
    }
}
