using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Windows.System;

namespace Syncfusion.UI.Xaml.Sliders
{
    /// <summary>
    /// A slider that selects one value between <see cref="SliderBase.Minimum"/> and
    /// <see cref="SliderBase.Maximum"/>, by dragging its thumb or by the arrow keys.
    /// </summary>
    public class SfSlider : SliderBase
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(double), typeof(SfSlider), new PropertyMetadata(0d, OnValueChanged));

        /// <summary>
        /// Identifies the <see cref="StepSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StepSizeProperty =
            DependencyProperty.Register(nameof(StepSize), typeof(double), typeof(SfSlider), new PropertyMetadata(1d));

        #endregion

        #region Fields

        /// <summary>
        /// The thumb of the template.
        /// </summary>
        private Thumb thumb;

        /// <summary>
        /// The position of the pointer along the track while the thumb is dragged.
        /// </summary>
        private double dragPosition;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfSlider"/> class.
        /// </summary>
        public SfSlider()
        {
            this.DefaultStyleKey = typeof(SfSlider);
            this.UpdateActiveRange();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of the slider; the thumb and the active track show it clamped to
        /// the range.
        /// </summary>
        public double Value
        {
            get { return (double)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the amount by which an arrow key changes <see cref="Value"/>.
        /// </summary>
        public double StepSize
        {
            get { return (double)this.GetValue(StepSizeProperty); }
            set { this.SetValue(StepSizeProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the active range from the minimum to the value.
        /// </summary>
        internal override void UpdateActiveRange()
        {
            this.ActiveRange[0] = this.ActualMinimum;
            this.ActiveRange[1] = Math.Clamp(this.Value, this.ActualMinimum, this.ActualMaximum);
        }

        /// <summary>
        /// Places the thumb at the value.
        /// </summary>
        internal override void ArrangeThumbs()
        {
            if (this.thumb != null)
            {
                this.ArrangeThumb(this.thumb, this.Value);
            }
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            if (this.thumb != null)
            {
                this.thumb.DragStarted -= this.OnThumbDragStarted;
                this.thumb.DragDelta -= this.OnThumbDragDelta;
            }

            base.OnApplyTemplate();
            this.thumb = this.GetTemplateChild("PART_Thumb") as Thumb;
            if (this.thumb != null)
            {
                this.thumb.DragStarted += this.OnThumbDragStarted;
                this.thumb.DragDelta += this.OnThumbDragDelta;
            }
        }

        /// <summary>
        /// Moves the value by <see cref="StepSize"/>: right and up increase it, left and down
        /// decrease it, the other way round when the slider is inversed.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            int direction = e.Key == VirtualKey.Right || e.Key == VirtualKey.Up ? 1 : e.Key == VirtualKey.Left || e.Key == VirtualKey.Down ? -1 : 0;
            if (direction == 0)
            {
                base.OnKeyDown(e);
                return;
            }

            direction = this.IsInversed ? -direction : direction;
            this.Value = Math.Clamp(this.Value + (direction * this.StepSize), this.ActualMinimum, this.ActualMaximum);
            e.Handled = true;
        }

        /// <summary>
        /// Updates the active range and the layout after the value changed.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = (SfSlider)d;
            slider.UpdateActiveRange();
            slider.InvalidateScale();
        }

        /// <summary>
        /// Starts a drag from the thumb's position, and takes the focus for the arrow keys.
        /// </summary>
        private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            this.dragPosition = this.GetPositionFromValue(this.Value);
            this.Focus(FocusState.Pointer);
        }

        /// <summary>
        /// Sets the value under the dragged thumb.
        /// </summary>
        private void OnThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            this.dragPosition += this.Orientation == Orientation.Horizontal ? e.HorizontalChange : e.VerticalChange;
            this.Value = Utility.GetValueFromPosition(this.dragPosition, this.ActualMinimum, this.ActualMaximum, this.TrackLength, this.IsReversed);
        }

        #endregion
    }
}
