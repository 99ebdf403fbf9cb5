using Windows.UI.Input.Inking;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Microsoft.UI.Xaml.Shapes;
using System;
using Windows.Devices.Input;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Provides data for the <see cref="SfRating.ValueChanged"/> event.
    /// </summary>
    /// <seealso cref="SfRating.ValueChanged"/>
    public class RatingValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RatingValueChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldValue">The old value of the parameter.</param>
        /// <param name="newValue">The new value of the parameter.</param>
        internal RatingValueChangedEventArgs(object oldValue, object newValue)
        {
            // The constructor is internal, so only this assembly raises the event. Values are
            // typed as object, and handlers must cast them to the value type the rating uses.
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
        /// <summary>
        /// Gets the new value of the parameter.
        /// </summary>
        /// <returns> The new value for the parameter.</returns>
        public object NewValue { get; internal set; }

        /// <summary>
        /// Gets the old value of the parameter.
        /// </summary>
        /// <returns> Returns the old value for the parameter.</returns>
        public object OldValue { get; internal set; }
    }
}
