#pragma warning disable 1591

namespace Syncfusion.UI.Xaml.Notifications
{
    /// <summary>
    /// An enum specifying animation type to be used in SfBusyIndicator
    /// </summary>
    public enum BusyIndicatorAnimationType
    {
        /// <summary>
        /// An animation type resembling a circle rotating the content message using dotted pattern
        /// </summary>
        DottedCircle,

        /// <summary>
        /// An animation type resembling a circle rotating the content message using dotted pattern
        /// </summary>
        DottedCircularFluent,

        /// <summary>
        ///  An animation type resembling a dots moving the content message horizontally from right to left
        /// </summary>
        DottedLinear,

        /// <summary>
        /// An animation type resembling a ring around the content message.
        /// </summary>
        DoubleCircle,
        
        /// <summary>
        /// An animation type resembling a box moving across the content message vertically from the top of the busy indicator to bottom
        /// </summary>
        LinearBox,

        /// <summary>
        /// An animation type resembling a chasing lines moving across the content message vertically from the top of the busy indicator to bottom.
        /// </summary>
        LinearFluent,

        /// <summary>
        /// An animation type resembling a box changing its dock position with the busy indicator loaded
        /// </summary>
        LinearOscillatingBox,

        /// <summary>
        /// An animation type resembling a ring is surrounding the busy indicator with its circumference increasing continuously
        /// </summary>
        SingleCircle,
    }

    /// <summary>
    /// An enum specifying busy content position in busy indicator
    /// </summary>
    public enum BusyIndicatorContentPosition
    {
        /// <summary>
        /// Busy Indicator content will be loaded at the bottom of the animation
        /// </summary>
        Bottom,

        /// <summary>
        /// Busy Indicator content will be loaded at the left of the animation
        /// </summary>
        Left,

        /// <summary>
        /// Busy Indicator content will be loaded at the right of the animation
        /// </summary>
        Right,

        /// <summary>
        /// Busy Indicator content will be loaded at the top of the animation
        /// </summary>
        Top
    }
}

#pragma warning restore 1591
