using System;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

using Syncfusion.UI.Xaml.Core;

using Windows.UI;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    ///  Represents the <see cref="GradientStopThumb"/> control.
    /// </summary>
    public partial class GradientStopThumb : Control, IDisposable
    {
        #region Dependency Properties

        /// <summary>
        /// The Offset dependency property.
        /// </summary>
        public static readonly DependencyProperty OffsetProperty =
            DependencyProperty.Register(
                "Offset",
                typeof(double),
                typeof(GradientStopThumb),
                new PropertyMetadata(0.0d, OnOffsetChanged));

        /// <summary>
        /// The Color dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register(
                "Color",
                typeof(Color),
                typeof(GradientStopThumb),
                new PropertyMetadata(Microsoft.UI.Colors.Transparent, OnColorChanged));

        /// <summary>
        /// The IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(GradientStopThumb),
                new PropertyMetadata(false, OnIsSelectedChanged));

        #endregion

        #region Fields

        /// <summary>
        /// Ancestor GradientStopsEditor, found once the template is applied. Drag positions are
        /// measured against its width, and it is told to redraw its background when this thumb's
        /// color or offset changes. It stays null until OnApplyTemplate runs, and Dispose releases
        /// it without disposing it.
        /// </summary>
        private GradientStopsEditor editor;
        private bool isPressed;
        /// <summary>
        /// Horizontal distance from the thumb's center to the point where it was grabbed.
        /// Subtracting it during a drag keeps the thumb from jumping so that its center sits under
        /// the pointer.
        /// </summary>
        private double delta;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientStopThumb"/> class.
        /// </summary>
        public GradientStopThumb()
            : base()
        {
            this.DefaultStyleKey = typeof(GradientStopThumb);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Offset, that references the double.
        /// </summary>
        public double Offset
        {
            get
            {
                return (double)GetValue(OffsetProperty);
            }

            set
            {
                SetValue(OffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets Color, that references the Windows.UI.Color.
        /// </summary>
        public Color Color
        {
            get
            {
                return (Color)GetValue(ColorProperty);
            }

            set
            {
                SetValue(ColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets IsSelected, that references the bool.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }

            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the managed and unmanaged resources used by this <see cref="GradientStopThumb"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Releases the managed and unmanaged resources when is true otherwise releases the unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.editor != null)
            {
                this.editor = null;
            }
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Looked up here rather than in the constructor because the ancestor only exists once
            // the thumb is in the visual tree. The change handlers check for null because of this.
            this.editor = Core.VisualTree.FindAscendant<GradientStopsEditor>(this);
            this.UpdateSelectedState();
        }

        /// <inheritdoc/>
        protected override void OnPointerPressed(PointerRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            // Capture keeps moves outside the thumb routed here. isPressed is set only when
            // capture succeeds, so without capture the moves are ignored.
            if (base.CapturePointer(e.Pointer))
            {
                this.isPressed = true;

                e.Handled = true;
                // For example, a 20 wide thumb pressed at x = 14 gives delta = 14 - 10 = 4.
                this.delta = e.GetCurrentPoint(this).Position.X;
                this.delta -= this.ActualWidth / 2;
            }

            // The stop is selected on every press, even when capture fails.
            this.editor.ColorInfo.SelectedStop = DataContext as GradientStopInfo;

            base.OnPointerPressed(e);
        }

        /// <inheritdoc/>
        protected override void OnPointerMoved(PointerRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            if (e.Pointer.IsInContact && this.isPressed)
            {
                // The usable track is the editor width minus the thumb width. Offset 0 puts the
                // thumb's left edge at the editor's left, and offset 1 puts its right edge at the
                // editor's right.
                double width = this.editor.ActualWidth - this.ActualWidth;
                double x = e.GetCurrentPoint(this.editor).Position.X;
                x -= this.ActualWidth / 2;
                x -= this.delta;

                // Clamping keeps Offset within 0 to 1. For example, with an editor 220 wide, a
                // thumb 20 wide, a pointer at 114 and delta 4: x = 114 - 10 - 4 = 100, and 100 /
                // 200 gives Offset 0.5.
                x = x < 0 ? 0 : x > width ? width : x;

                this.Offset = x / width;
                e.Handled = true;
            }

            base.OnPointerMoved(e);
        }

        /// <inheritdoc/>
        protected override void OnPointerReleased(PointerRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            e.Handled = true;
            base.ReleasePointerCaptures();

            this.isPressed = false;
            base.OnPointerReleased(e);
            // Keyboard focus goes back to the editor after a drag, so key input reaches it rather
            // than the thumb.
            this.editor.Focus(FocusState.Keyboard);
        }

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GradientStopThumb stopThumb = d as GradientStopThumb;

            // Before the template is applied there is no editor to redraw, but the thumb's own
            // background is still updated.
            if (stopThumb.editor != null)
            {
                stopThumb.editor.UpdateBackground();
            }

            stopThumb.Background = new SolidColorBrush(stopThumb.Color);
        }

        private static void OnOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GradientStopThumb stopThumb = d as GradientStopThumb;

            // The containing panel is asked to arrange again so the thumb moves to its new offset.
            if (stopThumb.Parent != null)
            {
                (stopThumb.Parent as UIElement).InvalidateArrange();
            }

            if (stopThumb.editor != null)
            {
                stopThumb.editor.UpdateBackground();
            }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GradientStopThumb stopThumb = d as GradientStopThumb;

            stopThumb.UpdateSelectedState();
        }

        private void UpdateSelectedState()
        {
            // These state names must match the template's visual states. Transitions are off, so
            // the switch is immediate.
            if (this.IsSelected)
            {
                VisualStateManager.GoToState(this, "Selected", false);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", false);
            }
        }

        #endregion
    }
}
