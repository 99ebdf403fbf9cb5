using System.Numerics;
using Microsoft.UI;
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Hosting;
using Windows.UI;

namespace Syncfusion.UI.Xaml.Core
{
    /// <summary>
    /// A content control that draws a blurred, offset shadow in the shape of its content: a rounded
    /// rectangle of the content's size. The shadow is a composition visual laid over the control, so
    /// it is meant to sit behind the element it shadows (its content only gives the shadow's size).
    /// </summary>
    public class SfShadow : ContentControl
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Color"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(SfShadow), new PropertyMetadata(Colors.Black, OnShadowPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ShadowCornerRadius"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShadowCornerRadiusProperty =
            DependencyProperty.Register("ShadowCornerRadius", typeof(double), typeof(SfShadow), new PropertyMetadata(0d, OnShadowPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="BlurRadius"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BlurRadiusProperty =
            DependencyProperty.Register("BlurRadius", typeof(double), typeof(SfShadow), new PropertyMetadata(9d, OnShadowPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="OffsetX"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OffsetXProperty =
            DependencyProperty.Register("OffsetX", typeof(double), typeof(SfShadow), new PropertyMetadata(0d, OnShadowPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="OffsetY"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OffsetYProperty =
            DependencyProperty.Register("OffsetY", typeof(double), typeof(SfShadow), new PropertyMetadata(0d, OnShadowPropertyChanged));

        #endregion

        #region Fields

        private SpriteVisual shadowVisual;
        private DropShadow dropShadow;
        private ShapeVisual maskVisual;
        private CompositionRoundedRectangleGeometry maskGeometry;
        private CompositionVisualSurface maskSurface;
        private FrameworkElement contentElement;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfShadow"/> class.
        /// </summary>
        public SfShadow()
        {
            this.SizeChanged += (s, e) => this.UpdateShadow();
            this.Loaded += (s, e) => this.UpdateShadow();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the colour of the shadow.
        /// </summary>
        public Color Color
        {
            get { return (Color)this.GetValue(ColorProperty); }
            set { this.SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the corner radius of the shadow's rounded rectangle.
        /// </summary>
        public double ShadowCornerRadius
        {
            get { return (double)this.GetValue(ShadowCornerRadiusProperty); }
            set { this.SetValue(ShadowCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets how far the shadow is blurred.
        /// </summary>
        public double BlurRadius
        {
            get { return (double)this.GetValue(BlurRadiusProperty); }
            set { this.SetValue(BlurRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the horizontal offset of the shadow.
        /// </summary>
        public double OffsetX
        {
            get { return (double)this.GetValue(OffsetXProperty); }
            set { this.SetValue(OffsetXProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vertical offset of the shadow.
        /// </summary>
        public double OffsetY
        {
            get { return (double)this.GetValue(OffsetYProperty); }
            set { this.SetValue(OffsetYProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Follows the size of the new content.
        /// </summary>
        /// <param name="oldContent">The previous content.</param>
        /// <param name="newContent">The new content.</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (this.contentElement != null)
            {
                this.contentElement.SizeChanged -= this.OnContentSizeChanged;
            }

            this.contentElement = newContent as FrameworkElement;
            if (this.contentElement != null)
            {
                this.contentElement.SizeChanged += this.OnContentSizeChanged;
            }

            this.UpdateShadow();
        }

        private static void OnShadowPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SfShadow)d).UpdateShadow();
        }

        private void OnContentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateShadow();
        }

        /// <summary>
        /// Sizes and places the shadow on the content (or on the control when it has no element
        /// content) and applies the colour, blur, offset and corner radius.
        /// </summary>
        private void UpdateShadow()
        {
            var target = this.contentElement != null && this.contentElement.ActualWidth > 0 ? this.contentElement : this;
            var size = new Vector2((float)target.ActualWidth, (float)target.ActualHeight);
            if (size.X <= 0 || size.Y <= 0)
            {
                return;
            }

            if (this.shadowVisual == null)
            {
                var compositor = ElementCompositionPreview.GetElementVisual(this).Compositor;
                this.maskGeometry = compositor.CreateRoundedRectangleGeometry();
                var shape = compositor.CreateSpriteShape(this.maskGeometry);
                shape.FillBrush = compositor.CreateColorBrush(Colors.Black);
                this.maskVisual = compositor.CreateShapeVisual();
                this.maskVisual.Shapes.Add(shape);
                this.maskSurface = compositor.CreateVisualSurface();
                this.maskSurface.SourceVisual = this.maskVisual;
                this.dropShadow = compositor.CreateDropShadow();
                this.dropShadow.Mask = compositor.CreateSurfaceBrush(this.maskSurface);
                this.shadowVisual = compositor.CreateSpriteVisual();
                this.shadowVisual.Shadow = this.dropShadow;
                ElementCompositionPreview.SetElementChildVisual(this, this.shadowVisual);
            }

            this.maskGeometry.Size = size;
            this.maskGeometry.CornerRadius = new Vector2((float)this.ShadowCornerRadius);
            this.maskVisual.Size = size;
            this.maskSurface.SourceSize = size;
            this.shadowVisual.Size = size;
            var position = target == this ? default : target.TransformToVisual(this).TransformPoint(default);
            this.shadowVisual.Offset = new Vector3((float)position.X, (float)position.Y, 0);
            this.dropShadow.Color = this.Color;
            this.dropShadow.BlurRadius = (float)this.BlurRadius;
            this.dropShadow.Offset = new Vector3((float)this.OffsetX, (float)this.OffsetY, 0);
        }

        #endregion
    }
}
