using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Notifications
{
    public partial class SfBusyIndicator
    {
        #region DependencyProperty
        /// <summary>
        /// Identifies the <see cref="IsActive" /> dependency property.
        /// </summary>
        /// <remarks>The identifier for the <see cref="IsActive" /> dependency property.</remarks>
        public static readonly DependencyProperty IsActiveProperty =
             DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(SfBusyIndicator), new PropertyMetadata(false, OnIsActiveChanged));

        /// <summary>
        /// Identifies the <see cref="AnimationType"/> dependency property.
        /// </summary>
        /// <remarks>
        ///     The identifier for the <see cref="AnimationType"/> dependency property
        ///     <para> The default Value is <see cref="Syncfusion.UI.Xaml.Notifications.BusyIndicatorAnimationType.DottedCircularFluent"/> </para>
        /// </remarks>
        public static readonly DependencyProperty AnimationTypeProperty =
            DependencyProperty.Register(nameof(AnimationType), typeof(BusyIndicatorAnimationType), typeof(SfBusyIndicator), new PropertyMetadata(BusyIndicatorAnimationType.DottedCircularFluent, OnAnimationTypeChanged));

        /// <summary>
        /// Identifies the <see cref="BusyContentPosition"/> dependency property.
        /// </summary>
        /// <remarks>The identifier for the <see cref="BusyContentPosition"/> dependency property.
        ///     <para> The default Value is <see cref="Syncfusion.UI.Xaml.Notifications.BusyIndicatorContentPosition.Bottom"/>. </para>
        /// </remarks>
        public static readonly DependencyProperty BusyContentPositionProperty =
            DependencyProperty.Register(nameof(BusyContentPosition), typeof(BusyIndicatorContentPosition), typeof(SfBusyIndicator), new PropertyMetadata(BusyIndicatorContentPosition.Bottom, OnContentPositionChanged));

        /// <summary>
        /// Identifies the <see cref="BusyContent" /> dependency property.
        /// </summary> 
        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register(nameof(BusyContent), typeof(object), typeof(SfBusyIndicator), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="BusyContentTemplate" /> dependency property.
        /// </summary> 
        public static readonly DependencyProperty BusyContentTemplateProperty =
            DependencyProperty.Register(nameof(BusyContentTemplate), typeof(DataTemplate), typeof(SfBusyIndicator), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="SizeFactor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SizeFactorProperty =
            DependencyProperty.Register(nameof(SizeFactor), typeof(double), typeof(SfBusyIndicator), new PropertyMetadata(0.5, OnSizeFactorChanged));

        /// <summary>
        /// Identifies the <see cref="Color"/> dependency property.
        /// </summary>
        /// <remarks>The identifier for the <see cref="Color" /> dependency property.</remarks>
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register(nameof(Color), typeof(Brush), typeof(SfBusyIndicator), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="DurationFactor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DurationFactorProperty =
            DependencyProperty.Register(nameof(DurationFactor), typeof(double), typeof(SfBusyIndicator), new PropertyMetadata(0.5, OnDurationFactorChanged));
        #endregion

        /// <summary>
        /// The <see cref="IsActive" /> is the Boolean property indicates whether the SfBusyIndicator is visible or not. True to
        /// set the IsActive visibility as visible and false to collapsed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive
        {
            // Changing this value shows or collapses the whole control through OnIsActiveChanged.
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        /// <summary>
        /// Gets or sets <see cref="BusyIndicatorAnimationType"/> object indicating the animation type of the busy indicator.
        /// </summary>
        /// <value>
        /// The type of the animation.
        /// </value>
        public BusyIndicatorAnimationType AnimationType
        {
            // The name of the chosen value is also used as a visual state name and an element name
            // in the template.
            get => (BusyIndicatorAnimationType)GetValue(AnimationTypeProperty);
            set => SetValue(AnimationTypeProperty, value);
        }

        /// <summary>
        /// Gets or sets <see cref="BusyIndicatorContentPosition"/> object indicating the position of busy content.
        /// </summary>
        public BusyIndicatorContentPosition BusyContentPosition
        {
            // Each change resets ContentRow and ContentColumn, which the template uses to place
            // BusyContent around the animation.
            get => (BusyIndicatorContentPosition)GetValue(BusyContentPositionProperty);
            set => SetValue(BusyContentPositionProperty, value);
        }

        /// <summary>
        /// Gets or sets <see cref="object"/> object indicating the content of busy indicator.
        /// </summary>
        public object BusyContent
        {
            get => GetValue(BusyContentProperty);
            set => SetValue(BusyContentProperty, value);
        }

        /// <summary>
        /// Gets or sets <see cref="DataTemplate"/> object indicating the content template of busy indicator.
        /// </summary>
        public DataTemplate BusyContentTemplate
        {
            get => (DataTemplate)GetValue(BusyContentTemplateProperty);
            set => SetValue(BusyContentTemplateProperty, value);
        }

        /// <summary>
        /// Gets or sets a float value indicating the size of the indicator.
        /// </summary>
        /// <value>
        /// The SizeFactor value ranges from 0 to 1.
        /// Positive fractions lesser than 1 will decrease the size of the indicator.
        /// By default the SizeFactor is set to 0.5.
        /// </value>
        public double SizeFactor
        {
            // After a change the stored value is always between 0 and 1, and IndicatorHeight,
            // IndicatorWidth and RectangleSize are derived from it.
            get => (double)GetValue(SizeFactorProperty);
            set => SetValue(SizeFactorProperty, value);
        }

        /// <summary>
        /// Gets or sets the color of the indicator.
        /// </summary>
        /// <value>
        /// The color of the indicator.
        /// When Color is not defined indicator will load indicator with accent color
        /// </value>
        public Brush Color
        {
            // Stored as a Brush, so it holds any brush and not only a solid color.
            get => (Brush)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        /// <summary>
        /// Gets or sets a double value indicating the duration of the indicator.
        /// </summary>
        /// <value>
        /// The DurationFactor value ranges from 0 to 1.
        /// The speed of indicator will be increased by increasing DurationFactor.
        /// By default the DurationFactor is set to 0.5
        /// </value>
        public double DurationFactor
        {
            // After a change the stored value is always between 0 and 1; it sets the storyboard's
            // speed ratio as 1.5 minus this value.
            get => (double)GetValue(DurationFactorProperty);
            set => SetValue(DurationFactorProperty, value);
        }

        /// <summary>
        /// Gets or sets double indicating the row of busy content
        /// </summary>
        public int ContentRow
        {
            // Written only by OnContentPositionChanged, with a value from 0 to 2.
            get { return (int)GetValue(ContentRowProperty); }
            set { SetValue(ContentRowProperty, value); }
        }

        /// <summary>
        /// Gets or sets double indicating the column of busy content.
        /// </summary>
        public int ContentColumn
        {
            // Written only by OnContentPositionChanged, with a value from 0 to 2.
            get { return (int)GetValue(ContentColumnProperty); }
            set { SetValue(ContentColumnProperty, value); }
        }

        /// <summary>
        /// Gets or sets double indicating the height of busy indicator.
        /// </summary>
        public double IndicatorHeight
        {
            // Derived as SizeFactor times 100 and not meant to be set on its own.
            get { return (double)GetValue(SfBusyIndicator.IndicatorHeightProperty); }
            set { SetValue(SfBusyIndicator.IndicatorHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets double indicating the width of busy content.
        /// </summary>
        public double IndicatorWidth
        {
            // Always set to the same value as IndicatorHeight, so the indicator stays square.
            get { return (double)GetValue(SfBusyIndicator.IndicatorWidthProperty); }
            set { SetValue(SfBusyIndicator.IndicatorWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets double indicating the width of right grid witout the width of rectangle.
        /// </summary>
        public double RightGridWidth
        {
            // Derived from the oscillating box grid width less RectangleSize each time that grid
            // changes size.
            get { return (double)GetValue(SfBusyIndicator.RightGridWidthProperty); }
            set { SetValue(SfBusyIndicator.RightGridWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets double indicating the width of left grid witout the width of rectangle.
        /// </summary>
        public double LeftGridWidth
        {
            // Always the negative of RightGridWidth, the far left end of the box's travel.
            get { return (double)GetValue(SfBusyIndicator.LeftGridWidthProperty); }
            set { SetValue(SfBusyIndicator.LeftGridWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets double indicating the size of rectangle.
        /// </summary>
        public double RectangleSize
        {
            // Derived as SizeFactor times 10 plus 2, so it stays between 2 and 12 for values in
            // range.
            get { return (double)GetValue(SfBusyIndicator.RectangleSizeProperty); }
            set { SetValue(SfBusyIndicator.RectangleSizeProperty, value); }
        }
    }
}
