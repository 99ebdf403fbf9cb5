using System.Collections.ObjectModel;

using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the base information of a gradient brush.
    /// </summary>
    public abstract class GradientInfo : ColorInfo
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientInfo"/> class.
        /// </summary>
        /// <param name="brush">The Brush, that referes <see cref="Brush"/>.</param>
        protected GradientInfo(Brush brush)
        {
            // The brush is stored here before the derived constructor checks it for null, so a
            // null brush is assigned briefly before that constructor throws.
            this.Brush = brush;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets GradientStops, that references the collection of GradientStopInfo.
        /// </summary>
        public abstract ObservableCollection<GradientStopInfo> GradientStops { get; }

        /// <summary>
        /// Gets or sets SelectedStop, that references the GradientStopInfo.
        /// </summary>
        public abstract GradientStopInfo SelectedStop { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the given stop to the gradient.
        /// </summary>
        /// <param name="stop">The stop to add.</param>
        internal abstract void AddStop(GradientStopInfo stop);

        /// <summary>
        /// Removes the given stop from the gradient.
        /// </summary>
        /// <param name="stop">The stop to remove.</param>
        internal abstract void DeleteStop(GradientStopInfo stop);

        #endregion
    }
}
