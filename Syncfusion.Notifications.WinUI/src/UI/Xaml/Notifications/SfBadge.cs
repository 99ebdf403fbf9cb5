using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Syncfusion.UI.Xaml.Core;
using System;
using Windows.Foundation;

namespace Syncfusion.UI.Xaml.Notifications
{
    /// <summary>
    /// Represents a SfBadge control.
    /// </summary>
    public class SfBadge : ContentControl, IDisposable
    {
        /// <summary>
        /// Identifies the <see cref="HorizontalAnchor"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="HorizontalAnchor"/> for badge horizontal anchor location relative to a rendered item.
        /// </remarks>
        public static readonly DependencyProperty HorizontalAnchorProperty =
            DependencyProperty.Register("HorizontalAnchor", typeof(BadgeAnchor), typeof(SfBadge),
             new PropertyMetadata(BadgeAnchor.Center, OnBadgePositionChanged));

        /// <summary>
        /// Identifies the <see cref="VerticalAnchor"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="VerticalAnchor"/> for badge 
        /// vertical anchor location relative to a rendered item.
        /// </remarks>
        public static readonly DependencyProperty VerticalAnchorProperty =
            DependencyProperty.Register("VerticalAnchor", typeof(BadgeAnchor), typeof(SfBadge),
             new PropertyMetadata(BadgeAnchor.Center, OnBadgePositionChanged));

        /// <summary>
        /// Identifies the <see cref="HorizontalPosition"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="HorizontalPosition"/> for badge 
        /// horizontal position relative to a rendered item.
        /// </remarks>
        public static readonly DependencyProperty HorizontalPositionProperty =
            DependencyProperty.Register("HorizontalPosition", typeof(double), typeof(SfBadge),
             new PropertyMetadata(double.NaN, OnBadgePositionChanged));

        /// <summary>
        /// Identifies the <see cref="VerticalPosition"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="VerticalPosition"/> for 
        /// badge vertical position relative to a rendered item.
        /// </remarks>
        public static readonly DependencyProperty VerticalPositionProperty =
            DependencyProperty.Register("VerticalPosition", typeof(double), typeof(SfBadge),
             new PropertyMetadata(double.NaN, OnBadgePositionChanged));

        /// <summary>
        /// Identifies the <see cref="HorizontalAnchorPosition"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="HorizontalAnchorPosition"/> for custom badge horizontal 
        /// offset poistion when <see cref="HorizontalAnchor"/> is Custom.
        /// </remarks>
        public static readonly DependencyProperty HorizontalAnchorPositionProperty =
            DependencyProperty.Register("HorizontalAnchorPosition", typeof(double), typeof(SfBadge),
             new PropertyMetadata(0d, OnBadgePositionChanged));

        /// <summary>
        /// Identifies the <see cref="VerticalAnchorPosition"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="VerticalAnchorPosition"/> for  custom badge veritcal
        ///  offset poistion when <see cref="VerticalAnchor"/> is Custom.
        /// </remarks>
        public static readonly DependencyProperty VerticalAnchorPositionProperty =
            DependencyProperty.Register("VerticalAnchorPosition", typeof(double), typeof(SfBadge),
                new PropertyMetadata(0d, OnBadgePositionChanged));

        /// <summary>
        /// Identifies the <see cref="Shape"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="Shape"/> for badge shape. 
        /// </remarks>
        public static readonly DependencyProperty ShapeProperty =
            DependencyProperty.Register("Shape", typeof(BadgeShape), typeof(SfBadge),
             new PropertyMetadata(BadgeShape.Oval, OnBadgeShapeChanged));

        /// <summary>
        /// Identifies the <see cref="CustomShape"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="CustomShape"/> for custom badge shape.
        ///  shape should be set <see cref="Geometry"/>
        /// </remarks>
        public static readonly DependencyProperty CustomShapeProperty =
            DependencyProperty.Register("CustomShape", typeof(Geometry), typeof(SfBadge),
             new PropertyMetadata(null, OnBadgeShapeChanged));

        /// <summary>
        /// Identifies the <see cref="Fill"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="Fill"/> for background color of the badge.
        /// </remarks>
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(BadgeFill), typeof(SfBadge),
             new PropertyMetadata(BadgeFill.Accent, OnBadgeFillChanged));

        /// <summary>
        /// Identifies the <see cref="Stroke"/> dependency property
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(SfBadge),
             new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="StrokeThickness"/> dependency property
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(SfBadge),
             new PropertyMetadata(0d));

        /// <summary>
        /// Identifies the <see cref="AnimationType"/> dependency property.
        /// </summary>
        /// <remarks>
        /// The backing <see cref="AnimationType"/> type for badge content changing animation. 
        /// </remarks>
        public static readonly DependencyProperty AnimationTypeProperty =
            DependencyProperty.Register("AnimationType", typeof(BadgeAnimationType), typeof(SfBadge),
             new PropertyMetadata(BadgeAnimationType.None));

        private Path badgePath;
        private ContentPresenter contentPresenter;
        private long horizontalToken;
        private long verticalToken;
        private long backgroundToken;
        private long foregroundToken;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfBadge"/> class.
        /// </summary>
        public SfBadge()
        {
            // The default style must provide the parts named BadgePath and BadgeContent, and the
            // visual states used below, such as None, Auto, Custom, Normal and the animation
            // states.
            this.DefaultStyleKey = typeof(SfBadge);
            this.Loaded += this.OnBadgeLoaded;
            this.Unloaded += this.OnBadgeUnloaded;
        }

        /// <summary>
        /// Gets or sets the horizontal anchor for the badge to be applied.
        /// </summary>
        /// <value>It accepts the value of type <see cref="BadgeAnchor"/> and its default value is <see cref="BadgeAnchor.Center"/>.</value>
        /// <remarks>
        /// <para><b>BadgeAnchor.Inside</b> - The badge will be placed inside of the given element over the content.</para>
        /// <para><b>BadgeAnchor.Center</b> - The badge will be placed at the center of the given element.</para>
        /// <para><b>BadgeAnchor.Outside</b> - The badge will be placed outside of the given element.</para>
        /// <para><b>BadgeAnchor.Custom</b> - The badge will be placed at the custom position given by 
        /// the <see cref="HorizontalAnchorPosition"/>.The value specified here will be the percentage of offset to its 
        /// horizontal location i.e. When the value is set to 0.5, the badge is placed at horizontal center (50%) of anchor element</para>
        /// </remarks>
        public BadgeAnchor HorizontalAnchor
        {
            get { return (BadgeAnchor)GetValue(HorizontalAnchorProperty); }
            set { SetValue(HorizontalAnchorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vertical anchor for the badge to be applied.
        /// </summary>
        /// <value>It accepts the value of type <see cref="BadgeAnchor"/> and its default value is <see cref="BadgeAnchor.Center"/>.</value>
        /// <remarks>
        /// <para><b>BadgeAnchor.Inside</b> - The badge will be placed inside of the given element over the content.</para>
        /// <para><b>BadgeAnchor.Center</b> - The badge will be placed at the center of the given element.</para>
        /// <para><b>BadgeAnchor.Outside</b> - The badge will be placed outside of the given element.</para>
        /// <para><b>BadgeAnchor.Custom</b> - The badge will be placed at the custom position given by 
        /// the <see cref="VerticalAnchorPosition"/> property.The value specified here will be the percentage of offset to its 
        /// Vertical location i.e. When the value is set to 0.5, the badge is placed at Vertical center (50%) of anchor element</para>
        /// </remarks>
        public BadgeAnchor VerticalAnchor
        {
            get { return (BadgeAnchor)GetValue(VerticalAnchorProperty); }
            set { SetValue(VerticalAnchorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the horizontal position of the badge relative to 
        /// rendered element's <see cref="HorizontalAnchor"/>
        /// </summary>
        /// <value>It accepts the <see ref="double"/> value and its default value is double.NaN.</value>
        /// <remarks>
        /// When the value is set to 0.5, the badge is Horiozontally 
        /// placed at middle of the element. 
        /// </remarks>
        public double HorizontalPosition
        {
            get { return (double)GetValue(HorizontalPositionProperty); }
            set { SetValue(HorizontalPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the veritical position of the badge relative to 
        /// rendered element's <see cref="VerticalAnchor"/>
        /// </summary>
        /// <value>It accepts the <see ref="double"/> value and its default value is double.NaN.</value>
        /// <remarks>
        /// When the value is set to 0.5, the badge is veritcally 
        /// placed at middle of the element. 
        /// </remarks>
        public double VerticalPosition
        {
            get { return (double)GetValue(VerticalPositionProperty); }
            set { SetValue(VerticalPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the horizontal anchor position for the badge to be applied.
        /// </summary>
        /// <value>The value of type <see ref="double"/> indicates the offset value for badge.</value> 
        public double HorizontalAnchorPosition
        {
            get { return (double)GetValue(HorizontalAnchorPositionProperty); }
            set { SetValue(HorizontalAnchorPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vertical anchor position for the badge to be applied.
        /// </summary>
        /// <value>The value of type <see ref="double"/> indicates the offset value for badge.</value> 
        public double VerticalAnchorPosition
        {
            get { return (double)GetValue(VerticalAnchorPositionProperty); }
            set { SetValue(VerticalAnchorPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the badge shape for the badge to be applied.
        /// </summary>
        /// <value>It accepts the <see cref="BadgeShape"/> value and its default value is <see cref="BadgeShape.Oval"/>.</value> 
        public BadgeShape Shape
        {
            get { return (BadgeShape)GetValue(ShapeProperty); }
            set { SetValue(ShapeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the custom badge shape to be drawn as badge. 
        /// </summary>
        /// <value>It accepts the value of type <see cref="Geometry"/> and its default value is null.</value>
        /// <remarks>Set <see cref="Shape"/> property as <see cref="BadgeShape.Custom"/> to display custom <see cref="Geometry"/></remarks>
        public Geometry CustomShape
        {
            get { return (Geometry)GetValue(CustomShapeProperty); }
            set { SetValue(CustomShapeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the badge shape or badge shape to filled with the theme's color.
        /// </summary>
        /// <value>It accepts the <see cref="BadgeFill"/> value and its default value is <see cref="BadgeFill.Accent"/>.</value>
        public BadgeFill Fill
        {
            get { return (BadgeFill)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Stroke of the badge shape.
        /// </summary>
        /// <value>It accepts the value of type <see cref="Brush"/> and its default value is null.</value>
        public Brush Stroke
        {
            get { return (Brush) GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the stroke pen used to draw badge shape.
        /// </summary>
        /// <value>It accepts the <see ref="double"/> value and its default value is 0.</value>
        public double StrokeThickness
        {
            get { return (double) GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the type of the badge content changing animation. 
        /// </summary>
        /// <value>It accepts the value of type <see cref="BadgeAnimationType"/> and its default value is <see cref="BadgeAnimationType.None"/>.</value>
        public BadgeAnimationType AnimationType
        {
            get { return (BadgeAnimationType)GetValue(AnimationTypeProperty); }
            set { SetValue(AnimationTypeProperty, value); }
        }

        internal void UpdateBadgeLocation(FrameworkElement child, Size finalSize)
        {
            Size desiredSize = child.DesiredSize;

            // A stretched badge with no explicit position takes the full arranged size, so it
            // covers the whole element. Otherwise it keeps its measured size.
            if (HorizontalAlignment == HorizontalAlignment.Stretch && double.IsNaN(HorizontalPosition))
            {
                desiredSize.Width = finalSize.Width;
            }

            if (VerticalAlignment == VerticalAlignment.Stretch && double.IsNaN(VerticalPosition))
            {
                desiredSize.Height = finalSize.Height;
            }

            // The child is always arranged at the origin. Its placement is applied afterwards
            // through the render transform, so layout bounds never include the offset.
            child.Arrange(new Rect(0, 0, desiredSize.Width, desiredSize.Height));

            double horizontalPosition, verticalPosition;
            // With no explicit HorizontalPosition, the fraction comes from HorizontalAlignment:
            // Left and Stretch give 0, Center gives 0.5, and Right gives 1. An explicit
            // HorizontalPosition overrides the alignment.
            double x = double.IsNaN(HorizontalPosition) ? 
                (HorizontalAlignment == HorizontalAlignment.Left || HorizontalAlignment == HorizontalAlignment.Stretch) ? 0 :
                HorizontalAlignment == HorizontalAlignment.Center ? 0.5 : 1 : HorizontalPosition;
            // The base point is the fraction times the available width. The anchor branches below
            // may overwrite it or shift it.
            horizontalPosition = x * finalSize.Width;

            double y = double.IsNaN(VerticalPosition) ?
                       (VerticalAlignment == VerticalAlignment.Top || VerticalAlignment == VerticalAlignment.Stretch) ? 0 :
                       VerticalAlignment == VerticalAlignment.Center ? 0.5 : 1 : VerticalPosition;
            verticalPosition = y * finalSize.Height;

            // When the badge is stretched and has no explicit position, the anchor offsets are
            // skipped. The child then fills finalSize from the origin, so the translation stays
            // (0, 0).
            if (HorizontalAlignment != HorizontalAlignment.Stretch ||
                (HorizontalAlignment == HorizontalAlignment.Stretch && !double.IsNaN(HorizontalPosition)))
            {
                if (HorizontalAnchor == BadgeAnchor.Inside)
                {
                    // Inside keeps the badge within the element. With width 100, badge 20 and x =
                    // 1, the result is 1 * (100 - 20) = 80, so the badge's right edge meets the
                    // element's right edge.
                    horizontalPosition = x * (finalSize.Width - desiredSize.Width);
                }
                else if (HorizontalAnchor == BadgeAnchor.Center)
                {
                    // Center puts the badge's midpoint on the anchor point. With width 100, badge
                    // 20 and x = 1, the result is 100 - 10 = 90.
                    horizontalPosition -= desiredSize.Width / 2;
                }
                else if (HorizontalAnchor == BadgeAnchor.Outside)
                {
                    // Outside moves the badge just past the edge. With width 100, badge 20 and x =
                    // 1, the result is 1 * 120 - 20 = 100, so the badge's left edge sits on the
                    // element's right edge. With x = 0 the result is -20, so the badge's right
                    // edge sits on the element's left edge.
                    horizontalPosition = x * (finalSize.Width + desiredSize.Width) - desiredSize.Width;
                }
                else if (HorizontalAnchor == BadgeAnchor.Custom)
                {
                    // HorizontalAnchorPosition is a fraction of the badge's own width. With width
                    // 100, badge 20 and value 0.5, the result is 100 - 10 = 90. The default of 0
                    // puts the badge's left edge on the point.
                    horizontalPosition -= HorizontalAnchorPosition * desiredSize.Width;
                }
            }

            if (VerticalAlignment != VerticalAlignment.Stretch ||
                (VerticalAlignment == VerticalAlignment.Stretch && !double.IsNaN(VerticalPosition)))
            {
                if (VerticalAnchor == BadgeAnchor.Inside)
                {
                    // Uses the same rule as the horizontal Inside case, with heights: y * (height
                    // - badge height) keeps the badge inside the element.
                    verticalPosition = y * (finalSize.Height - desiredSize.Height);
                }
                else if (VerticalAnchor == BadgeAnchor.Center)
                {
                    verticalPosition -= desiredSize.Height / 2;
                }
                else if (VerticalAnchor == BadgeAnchor.Outside)
                {
                    // Uses the same rule as the horizontal Outside case. With y = 0 the badge sits
                    // entirely above the element, and with y = 1 it sits entirely below it.
                    verticalPosition = y * (finalSize.Height + desiredSize.Height) - desiredSize.Height;
                }
                else if (VerticalAnchor == BadgeAnchor.Custom)
                {
                    // VerticalAnchorPosition is a fraction of the badge's own height, and it is
                    // read only when VerticalAnchor is Custom.
                    verticalPosition -= VerticalAnchorPosition * desiredSize.Height;
                }
            }

            // An existing TranslateTransform is reused so that each arrange pass does not allocate
            // a new one. Any other kind of RenderTransform on the child is replaced.
            TranslateTransform transformFactor = child.RenderTransform as TranslateTransform;

            if (transformFactor == null)
            {
                transformFactor = new TranslateTransform();
                child.RenderTransform = transformFactor;
            }

            transformFactor.X = horizontalPosition;
            transformFactor.Y = verticalPosition;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding 
        /// layout pass) call <see cref="ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI 
        /// element displays in an application.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.badgePath = this.GetTemplateChild("BadgePath") as Path;
            this.contentPresenter = this.GetTemplateChild("BadgeContent") as ContentPresenter;

            if (this.contentPresenter != null)
            {
                // The shapes below are sized from the presenter's DesiredSize, so the geometry has
                // to be rebuilt whenever the content's size changes.
                this.contentPresenter.SizeChanged += (sender, eventArgs) => { this.UpdateBadgeShape(); };
            }

            // Builds the shape for the current properties at once, because property callbacks that
            // fired before the template existed found badgePath null and did nothing.
            this.UpdateBadgeShape();
        }

        /// <summary>
        /// Content property changed callback.
        /// </summary>
        /// <param name="oldContent">Old content.</param>
        /// <param name="newContent">New content.</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // Content can become null or empty text, and UpdateBadgeAppearance switches to the
            // None state in that case. It therefore runs before any animation is chosen.
            this.UpdateBadgeAppearance();

            if (this.AnimationType != BadgeAnimationType.None)
            {
                // GoToState does nothing when the control is already in the requested state. Going
                // to Normal first makes the animation state run again on every content change.
                VisualStateManager.GoToState(this, "Normal", false);
                // Every value other than None and Scale selects OpacityAnimation.
                VisualStateManager.GoToState(this, this.AnimationType == BadgeAnimationType.Scale ? "ScaleAnimation" : "OpacityAnimation", false);
            }
        }

        private static void OnBadgeShapeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var badge = d as SfBadge;
            badge.UpdateBadgeShape();
        }

        private static void OnBadgeFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var badge = d as SfBadge;
            badge.UpdateBadgeAppearance();
        }

        private static void OnBadgePositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var badge = d as SfBadge;
            // The metadata is registered on SfBadge, so d is always an SfBadge here.
            badge.Refresh();
        }

        /// <summary>
        /// This overload matches the DependencyPropertyChangedCallback signature needed by
        /// RegisterPropertyChangedCallback.
        /// </summary>
        private void OnBadgePositionChanged(object d, DependencyProperty e)
        {
            this.Refresh();
        }

        private void OnBadgeBackgroundChanged(object d, DependencyProperty e)
        {
            this.UpdateBadgeAppearance();
        }

        private void OnBadgeForegroundChanged(object d, DependencyProperty e)
        {
            this.UpdateBadgeAppearance();
        }

        private void OnBadgeLoaded(object sender, RoutedEventArgs e)
        {
            // The licence is checked on every Loaded event, not once per instance.
            Syncfusion.Core.WinUI.LicenseHelper.ValidateLicense(this.XamlRoot, false);
            // These are inherited properties that have no change callback of their own. The
            // callbacks are registered on every Loaded event and removed on every Unloaded event,
            // so each token belongs to the current load only.
            horizontalToken = this.RegisterPropertyChangedCallback(FrameworkElement.HorizontalAlignmentProperty, OnBadgePositionChanged);
            verticalToken = this.RegisterPropertyChangedCallback(FrameworkElement.VerticalAlignmentProperty, OnBadgePositionChanged);
            backgroundToken = this.RegisterPropertyChangedCallback(Control.BackgroundProperty, OnBadgeBackgroundChanged);
            foregroundToken = this.RegisterPropertyChangedCallback(Control.ForegroundProperty, OnBadgeForegroundChanged);
        }

        private void OnBadgeUnloaded(object sender, RoutedEventArgs e)
        {
            // Releases the registrations made in OnBadgeLoaded, so a badge that is unloaded and
            // loaded again does not collect duplicate callbacks.
            this.UnregisterPropertyChangedCallback(FrameworkElement.HorizontalAlignmentProperty, this.horizontalToken);
            this.UnregisterPropertyChangedCallback(FrameworkElement.VerticalAlignmentProperty, this.verticalToken);
            this.UnregisterPropertyChangedCallback(Control.BackgroundProperty, this.backgroundToken);
            this.UnregisterPropertyChangedCallback(Control.ForegroundProperty, this.foregroundToken);
        }

        private void UpdateBadgeShape()
        {
            if (this.badgePath != null)
            {
                var border = this.badgePath;
                switch (this.Shape)
                {
                    case BadgeShape.Ellipse:
                        // The ellipse is centred at (0, 0), and each radius is half the content
                        // size plus half the padding on that axis. Content of 20 by 10 with a
                        // padding of 4 on every side gives RadiusX 14 and RadiusY 9.
                        border.Data = new EllipseGeometry
                        {
                            Center = new Point(0, 0),
                            RadiusX = this.contentPresenter.DesiredSize.Width / 2 + (this.Padding.Left + this.Padding.Right) / 2,
                            RadiusY = this.contentPresenter.DesiredSize.Height / 2 + (this.Padding.Top + this.Padding.Bottom) / 2
                        };
                        break;
                    case BadgeShape.Oval:
                        // The figure starts at (0, 0), the default StartPoint. It arcs down to the
                        // bottom left with radius Padding.Left, runs straight along the bottom,
                        // arcs back up with radius Padding.Right, and the closing edge runs along
                        // the top.
                        var pathSegmentCollection = new PathSegmentCollection();
                        pathSegmentCollection.Add(new ArcSegment { Point = new Point(0, this.contentPresenter.DesiredSize.Height), Size = new Size(this.Padding.Left, this.Padding.Left) });
                        // The straight part ends at the content width minus the horizontal
                        // padding. Content 30 wide with padding 6 and 6 ends the straight part at
                        // x = 18.
                        pathSegmentCollection.Add(new LineSegment
                        {
                            Point = new Point(
                                this.contentPresenter.DesiredSize.Width - (this.Padding.Left + this.Padding.Right),
                                this.contentPresenter.DesiredSize.Height)
                        });
                        pathSegmentCollection.Add(new ArcSegment
                        {
                            Point = new Point(
                                this.contentPresenter.DesiredSize.Width - (this.Padding.Left + this.Padding.Right), 0),
                            Size = new Size(this.Padding.Right, this.Padding.Right)
                        });
                        var pathFigureCollection = new PathFigureCollection();
                        pathFigureCollection.Add(new PathFigure { Segments = pathSegmentCollection, IsClosed = true });

                        border.Data = new PathGeometry { Figures = pathFigureCollection };
                        break;
                    case BadgeShape.Rectangle:
                        border.Data = new RectangleGeometry { Rect = new Rect { X = 0, Y = 0, Width = this.contentPresenter.DesiredSize.Width, Height = this.contentPresenter.DesiredSize.Height } };
                        break;
                    case BadgeShape.Custom:
                        // When CustomShape is null, nothing is drawn, the same as with Shape set
                        // to None.
                        border.Data = this.CustomShape;
                        break;
                    case BadgeShape.None:
                        border.Data = null;
                        break;
                }

                // The visual state depends on Shape, so it is refreshed whenever the geometry
                // changes.
                this.UpdateBadgeAppearance();
            }
        }

        private void UpdateBadgeAppearance()
        {
            // The badge is hidden with the None state when there is no shape or when the content's
            // text is null or empty. Content whose ToString returns empty therefore counts as
            // empty.
            if (this.Shape == BadgeShape.None || this.Content == null ||
                string.IsNullOrEmpty(this.Content.ToString()))
            {
                VisualStateManager.GoToState(this, "None", false);
            }
            else
            {
                if (this.Background != null)
                {
                    // ReadLocalValue sees only a locally set Foreground. A Foreground supplied by
                    // a style counts as unset, which selects Auto rather than Custom.
                    if (this.ReadLocalValue(Control.ForegroundProperty) == DependencyProperty.UnsetValue)
                    {
                        VisualStateManager.GoToState(this, "Auto", false);
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "Custom", false);
                    }
                }
                else
                {
                    // The Fill enum name is used directly as the state name, so the template needs
                    // one visual state for each BadgeFill member. A Background that is not null
                    // takes precedence over Fill.
                    VisualStateManager.GoToState(this, this.Fill.ToString(), false);
                }
            }
        }

        private void Refresh()
        {
            // Position changes only request a new layout from the nearest BadgePanel ancestor,
            // which is where the location is computed. Outside such a panel this call has no
            // effect.
            var listView = VisualTree.FindAscendant<BadgePanel>(this);

            if (listView != null)
            {
                listView.InvalidateMeasure();
                listView.InvalidateArrange();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (badgePath != null)
                {
                    badgePath = null;
                }

                if (contentPresenter != null)
                {
                    contentPresenter = null;
                }
                // Detaching these handlers stops later load events from checking the licence or
                // registering callbacks again.
                Loaded -= OnBadgeLoaded;
                Unloaded -= OnBadgeUnloaded;
            }
        }
    }

}
