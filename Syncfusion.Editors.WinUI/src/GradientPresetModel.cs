using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Options to choose the gradient direction for linear and radial gradient.
    /// </summary>
    public enum GradientDirection
    {
        /// <summary>
        /// Center direction
        /// </summary>
        Center,
        /// <summary>
        /// Top left direction.
        /// </summary>
        TopLeft,
        /// <summary>
        /// Top direction.
        /// </summary>
        Top,
        /// <summary>
        /// Top right direction.
        /// </summary>
        TopRight,

        /// <summary>
        /// Right direction.
        /// </summary>
        Right,

        /// <summary>
        /// Bottom right direction.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Bottom direction.
        /// </summary>
        Bottom,

        /// <summary>
        /// Bottom left direction.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Left direction.
        /// </summary>
        Left,
    }

    /// <summary>
    /// Pairs a preset direction with the brush that previews it. It raises no change notifications,
    /// so bindings do not see edits made after the binding reads the values.
    /// </summary>
    internal class GradientPresetModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets Direction.
        /// </summary>
        /// <value>
        /// A <see cref="GradientDirection"/>.
        /// </value>
        public GradientDirection Direction { get; set; }

        /// <summary>
        /// Gets or sets Background.
        /// </summary>
        /// <value>
        /// A <see cref="Brush"/>.
        /// </value>
        public Brush Background { get; set; }

        #endregion
    }
}
