using Microsoft.UI.Xaml.Media;

using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the base information of a color brush.
    /// </summary>
    public abstract class ColorInfo : NotificationObject
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorInfo"/> class.
        /// </summary>
        protected ColorInfo()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Brush, that references the Brush.
        /// </summary>
        public Brush Brush { get; set; }

        #endregion
    }
}
