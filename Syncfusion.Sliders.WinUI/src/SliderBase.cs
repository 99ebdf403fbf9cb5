using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Windows.Foundation;

namespace Syncfusion.UI.Xaml.Sliders
{
    /// <summary>
    /// The base of the sliders: a track between a minimum and a maximum, with the ticks, labels
    /// and dividers that its <see cref="SliderScalePanel"/> lays out.
    /// </summary>
    public abstract class SliderBase : Control
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Minimum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(SliderBase), new PropertyMetadata(0d, OnRangePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Maximum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(SliderBase), new PropertyMetadata(100d, OnRangePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Interval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register(nameof(Interval), typeof(double), typeof(SliderBase), new PropertyMetadata(0d, OnRangePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MinorTicksPerInterval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinorTicksPerIntervalProperty =
            DependencyProperty.Register(nameof(MinorTicksPerInterval), typeof(int), typeof(SliderBase), new PropertyMetadata(0, OnRangePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ShowTicks"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTicksProperty =
            DependencyProperty.Register(nameof(ShowTicks), typeof(bool), typeof(SliderBase), new PropertyMetadata(false, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ShowLabels"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowLabelsProperty =
            DependencyProperty.Register(nameof(ShowLabels), typeof(bool), typeof(SliderBase), new PropertyMetadata(false, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ShowDividers"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowDividersProperty =
            DependencyProperty.Register(nameof(ShowDividers), typeof(bool), typeof(SliderBase), new PropertyMetadata(false, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsInversed"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsInversedProperty =
            DependencyProperty.Register(nameof(IsInversed), typeof(bool), typeof(SliderBase), new PropertyMetadata(false, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Orientation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(nameof(Orientation), typeof(Orientation), typeof(SliderBase), new PropertyMetadata(Orientation.Horizontal, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="InactiveTrackHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InactiveTrackHeightProperty =
            DependencyProperty.Register(nameof(InactiveTrackHeight), typeof(double), typeof(SliderBase), new PropertyMetadata(4d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ActiveTrackHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActiveTrackHeightProperty =
            DependencyProperty.Register(nameof(ActiveTrackHeight), typeof(double), typeof(SliderBase), new PropertyMetadata(6d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MajorTickLength"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MajorTickLengthProperty =
            DependencyProperty.Register(nameof(MajorTickLength), typeof(double), typeof(SliderBase), new PropertyMetadata(8d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MinorTickLength"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinorTickLengthProperty =
            DependencyProperty.Register(nameof(MinorTickLength), typeof(double), typeof(SliderBase), new PropertyMetadata(5d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="TickOffset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TickOffsetProperty =
            DependencyProperty.Register(nameof(TickOffset), typeof(double), typeof(SliderBase), new PropertyMetadata(3d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="LabelOffset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelOffsetProperty =
            DependencyProperty.Register(nameof(LabelOffset), typeof(double), typeof(SliderBase), new PropertyMetadata(3d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ThumbWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThumbWidthProperty =
            DependencyProperty.Register(nameof(ThumbWidth), typeof(double), typeof(SliderBase), new PropertyMetadata(20d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ThumbHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThumbHeightProperty =
            DependencyProperty.Register(nameof(ThumbHeight), typeof(double), typeof(SliderBase), new PropertyMetadata(20d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ThumbOverlayRadius"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThumbOverlayRadiusProperty =
            DependencyProperty.Register(nameof(ThumbOverlayRadius), typeof(double), typeof(SliderBase), new PropertyMetadata(0d, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="LabelPlacement"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelPlacementProperty =
            DependencyProperty.Register(nameof(LabelPlacement), typeof(Placement), typeof(SliderBase), new PropertyMetadata(Placement.After, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="TickPlacement"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TickPlacementProperty =
            DependencyProperty.Register(nameof(TickPlacement), typeof(Placement), typeof(SliderBase), new PropertyMetadata(Placement.After, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="LabelTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelTemplateProperty =
            DependencyProperty.Register(nameof(LabelTemplate), typeof(DataTemplate), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ActiveLabelTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActiveLabelTemplateProperty =
            DependencyProperty.Register(nameof(ActiveLabelTemplate), typeof(DataTemplate), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="DividerTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DividerTemplateProperty =
            DependencyProperty.Register(nameof(DividerTemplate), typeof(DataTemplate), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ActiveDividerTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActiveDividerTemplateProperty =
            DependencyProperty.Register(nameof(ActiveDividerTemplate), typeof(DataTemplate), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MajorTickStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MajorTickStyleProperty =
            DependencyProperty.Register(nameof(MajorTickStyle), typeof(Style), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MinorTickStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinorTickStyleProperty =
            DependencyProperty.Register(nameof(MinorTickStyle), typeof(Style), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ActiveMajorTickStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActiveMajorTickStyleProperty =
            DependencyProperty.Register(nameof(ActiveMajorTickStyle), typeof(Style), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ActiveMinorTickStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActiveMinorTickStyleProperty =
            DependencyProperty.Register(nameof(ActiveMinorTickStyle), typeof(Style), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="DisabledBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisabledBrushProperty =
            DependencyProperty.Register(nameof(DisabledBrush), typeof(Brush), typeof(SliderBase), new PropertyMetadata(null, OnScalePropertyChanged));

        #endregion

        #region Fields

        /// <summary>
        /// The panel of the template that lays out the ticks, labels, dividers and inactive track.
        /// </summary>
        private SliderScalePanel scalePanel;

        /// <summary>
        /// The active track of the template.
        /// </summary>
        private FrameworkElement activeTrack;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SliderBase"/> class.
        /// </summary>
        protected SliderBase()
        {
            this.AvailableSize = Size.Empty;
            this.ActiveRange = new double[2];
            this.UpdateVisibleLabels();
            this.IsEnabledChanged += this.OnIsEnabledChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the smallest value of the range.
        /// </summary>
        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the largest value of the range.
        /// </summary>
        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the distance between two labels, major ticks and dividers; when it is not positive they are placed at the minimum and the maximum only.
        /// </summary>
        public double Interval
        {
            get { return (double)this.GetValue(IntervalProperty); }
            set { this.SetValue(IntervalProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of minor ticks between two labels.
        /// </summary>
        public int MinorTicksPerInterval
        {
            get { return (int)this.GetValue(MinorTicksPerIntervalProperty); }
            set { this.SetValue(MinorTicksPerIntervalProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the major and minor ticks are shown.
        /// </summary>
        public bool ShowTicks
        {
            get { return (bool)this.GetValue(ShowTicksProperty); }
            set { this.SetValue(ShowTicksProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the labels are shown.
        /// </summary>
        public bool ShowLabels
        {
            get { return (bool)this.GetValue(ShowLabelsProperty); }
            set { this.SetValue(ShowLabelsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the dividers are shown on the track.
        /// </summary>
        public bool ShowDividers
        {
            get { return (bool)this.GetValue(ShowDividersProperty); }
            set { this.SetValue(ShowDividersProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the direction of the values is reversed: the minimum lies at the right of a horizontal slider and at the top of a vertical one.
        /// </summary>
        public bool IsInversed
        {
            get { return (bool)this.GetValue(IsInversedProperty); }
            set { this.SetValue(IsInversedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the orientation of the slider.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)this.GetValue(OrientationProperty); }
            set { this.SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the thickness of the inactive track.
        /// </summary>
        public double InactiveTrackHeight
        {
            get { return (double)this.GetValue(InactiveTrackHeightProperty); }
            set { this.SetValue(InactiveTrackHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the thickness of the active track.
        /// </summary>
        public double ActiveTrackHeight
        {
            get { return (double)this.GetValue(ActiveTrackHeightProperty); }
            set { this.SetValue(ActiveTrackHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the length of the major ticks.
        /// </summary>
        public double MajorTickLength
        {
            get { return (double)this.GetValue(MajorTickLengthProperty); }
            set { this.SetValue(MajorTickLengthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the length of the minor ticks.
        /// </summary>
        public double MinorTickLength
        {
            get { return (double)this.GetValue(MinorTickLengthProperty); }
            set { this.SetValue(MinorTickLengthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gap between the track and the ticks.
        /// </summary>
        public double TickOffset
        {
            get { return (double)this.GetValue(TickOffsetProperty); }
            set { this.SetValue(TickOffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gap between the labels and the ticks, or the track when no ticks lie between them.
        /// </summary>
        public double LabelOffset
        {
            get { return (double)this.GetValue(LabelOffsetProperty); }
            set { this.SetValue(LabelOffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the thumb.
        /// </summary>
        public double ThumbWidth
        {
            get { return (double)this.GetValue(ThumbWidthProperty); }
            set { this.SetValue(ThumbWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the thumb.
        /// </summary>
        public double ThumbHeight
        {
            get { return (double)this.GetValue(ThumbHeightProperty); }
            set { this.SetValue(ThumbHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the radius of the overlay around the thumb, for which room is left around the track; 0 leaves room for the thumb alone.
        /// </summary>
        public double ThumbOverlayRadius
        {
            get { return (double)this.GetValue(ThumbOverlayRadiusProperty); }
            set { this.SetValue(ThumbOverlayRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the side of the track on which the labels are placed.
        /// </summary>
        public Placement LabelPlacement
        {
            get { return (Placement)this.GetValue(LabelPlacementProperty); }
            set { this.SetValue(LabelPlacementProperty, value); }
        }

        /// <summary>
        /// Gets or sets the side of the track on which the ticks are placed.
        /// </summary>
        public Placement TickPlacement
        {
            get { return (Placement)this.GetValue(TickPlacementProperty); }
            set { this.SetValue(TickPlacementProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the labels; its data context is a <see cref="SliderLabelInfo"/>.
        /// </summary>
        public DataTemplate LabelTemplate
        {
            get { return (DataTemplate)this.GetValue(LabelTemplateProperty); }
            set { this.SetValue(LabelTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the labels in the active range; when null, <see cref="LabelTemplate"/> is used.
        /// </summary>
        public DataTemplate ActiveLabelTemplate
        {
            get { return (DataTemplate)this.GetValue(ActiveLabelTemplateProperty); }
            set { this.SetValue(ActiveLabelTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the dividers; its data context is the slider.
        /// </summary>
        public DataTemplate DividerTemplate
        {
            get { return (DataTemplate)this.GetValue(DividerTemplateProperty); }
            set { this.SetValue(DividerTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the dividers in the active range; when null, <see cref="DividerTemplate"/> is used.
        /// </summary>
        public DataTemplate ActiveDividerTemplate
        {
            get { return (DataTemplate)this.GetValue(ActiveDividerTemplateProperty); }
            set { this.SetValue(ActiveDividerTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the major ticks (a <see cref="Line"/> style).
        /// </summary>
        public Style MajorTickStyle
        {
            get { return (Style)this.GetValue(MajorTickStyleProperty); }
            set { this.SetValue(MajorTickStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the minor ticks (a <see cref="Line"/> style).
        /// </summary>
        public Style MinorTickStyle
        {
            get { return (Style)this.GetValue(MinorTickStyleProperty); }
            set { this.SetValue(MinorTickStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the major ticks in the active range; when null, <see cref="MajorTickStyle"/> is used.
        /// </summary>
        public Style ActiveMajorTickStyle
        {
            get { return (Style)this.GetValue(ActiveMajorTickStyleProperty); }
            set { this.SetValue(ActiveMajorTickStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the minor ticks in the active range; when null, <see cref="MinorTickStyle"/> is used.
        /// </summary>
        public Style ActiveMinorTickStyle
        {
            get { return (Style)this.GetValue(ActiveMinorTickStyleProperty); }
            set { this.SetValue(ActiveMinorTickStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the stroke of the ticks while the slider is disabled.
        /// </summary>
        public Brush DisabledBrush
        {
            get { return (Brush)this.GetValue(DisabledBrushProperty); }
            set { this.SetValue(DisabledBrushProperty, value); }
        }

        /// <summary>
        /// Gets the labels of the range; they also place the major ticks and the dividers.
        /// </summary>
        internal List<SliderLabelInfo> VisibleLabels { get; private set; }

        /// <summary>
        /// Gets the values of the minor ticks.
        /// </summary>
        internal List<double> MinorTickPoints { get; private set; }

        /// <summary>
        /// Gets the minimum of the range after validation.
        /// </summary>
        internal double ActualMinimum { get; private set; }

        /// <summary>
        /// Gets the maximum of the range after validation.
        /// </summary>
        internal double ActualMaximum { get; private set; }

        /// <summary>
        /// Gets or sets the inclusive start ([0]) and end ([1]) values of the active part of the
        /// track.
        /// </summary>
        internal double[] ActiveRange { get; set; }

        /// <summary>
        /// Gets the inactive track of the template, which the scale panel sizes and places.
        /// </summary>
        internal FrameworkElement InactiveTrack { get; private set; }

        /// <summary>
        /// Gets the length of the track, between the room left for the thumb or the end labels.
        /// </summary>
        internal double TrackLength { get; private set; }

        /// <summary>
        /// Gets the size last offered to the slider; <see cref="Size.Empty"/> until it is measured.
        /// </summary>
        internal Size AvailableSize { get; private set; }

        /// <summary>
        /// Gets or sets the position of the track's start: X along the track, Y across it.
        /// </summary>
        internal Point TrackPosition { get; set; }

        /// <summary>
        /// Gets or sets the size of the label at the start of the track.
        /// </summary>
        internal Size FirstLabelSize { get; set; }

        /// <summary>
        /// Gets or sets the size of the label at the end of the track.
        /// </summary>
        internal Size LastLabelSize { get; set; }

        /// <summary>
        /// Gets or sets the largest width and the largest height of the labels.
        /// </summary>
        internal Size LabelMaximumSize { get; set; }

        /// <summary>
        /// Gets or sets the largest width and the largest height of the dividers.
        /// </summary>
        internal Size DividerMaximumSize { get; set; }

        /// <summary>
        /// Gets the radius of the thumb overlay, never less than half the thumb.
        /// </summary>
        internal double ActualThumbOverlayRadius
        {
            get { return Math.Max(this.ThumbOverlayRadius, Math.Max(this.ThumbWidth, this.ThumbHeight) / 2); }
        }

        /// <summary>
        /// Gets a value indicating whether the minimum lies at the far end of the track: the right
        /// of an inversed horizontal slider, or the bottom of a vertical one that is not inversed.
        /// </summary>
        internal bool IsReversed
        {
            get { return (this.Orientation == Orientation.Horizontal) == this.IsInversed; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the thickness of the thicker of the two tracks.
        /// </summary>
        /// <returns>The thickness.</returns>
        internal double GetMaxTrackSize()
        {
            return Math.Max(this.InactiveTrackHeight, this.ActiveTrackHeight);
        }

        /// <summary>
        /// Gets the largest extent of the labels across the track, or 0 when they are hidden.
        /// </summary>
        /// <returns>The length.</returns>
        internal double GetLabelMaxLength()
        {
            return this.ShowLabels ? this.GetCrossLength(this.LabelMaximumSize) : 0;
        }

        /// <summary>
        /// Gets the extent of the first label along the track, or 0 when labels are hidden.
        /// </summary>
        /// <returns>The length.</returns>
        internal double GetFirstLabelLength()
        {
            return this.ShowLabels ? this.GetAlongLength(this.FirstLabelSize) : 0;
        }

        /// <summary>
        /// Gets the length of the longer ticks shown, or 0 when ticks are hidden.
        /// </summary>
        /// <returns>The length.</returns>
        internal double GetActualMaxTickLength()
        {
            return this.ShowTicks ? Math.Max(this.MajorTickLength, this.MinorTicksPerInterval > 0 ? this.MinorTickLength : 0) : 0;
        }

        /// <summary>
        /// Gets the gap between the track and the ticks, or 0 when ticks are hidden.
        /// </summary>
        /// <returns>The offset.</returns>
        internal double GetActualTickOffset()
        {
            return this.ShowTicks ? this.TickOffset : 0;
        }

        /// <summary>
        /// Gets the gap before the labels, or 0 when labels are hidden.
        /// </summary>
        /// <returns>The offset.</returns>
        internal double GetActualLabelOffset()
        {
            return this.ShowLabels ? this.LabelOffset : 0;
        }

        /// <summary>
        /// Gets the distance of a value from the start of the track.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The position along the track.</returns>
        internal double GetPositionFromValue(double value)
        {
            return Utility.GetPositionFromValue(value, this.ActualMinimum, this.ActualMaximum, this.TrackLength, this.IsReversed);
        }

        /// <summary>
        /// Gets how far the thumb, or its overlay, reaches past each side of the track band.
        /// </summary>
        /// <param name="overlayHeight">Receives the reach past one side of the band (0 or more).</param>
        /// <param name="yOverlay">Receives the reach from the track's centre line.</param>
        internal void GetOverlayHeight(ref double overlayHeight, ref double yOverlay)
        {
            yOverlay = this.GetThumbReach();
            overlayHeight = Math.Max(0, yOverlay - (this.GetMaxTrackSize() / 2));
        }

        /// <summary>
        /// Gets how far the dividers reach past each side of the track band.
        /// </summary>
        /// <param name="dividerHeight">Receives the reach past one side of the band (0 or more).</param>
        /// <param name="actualDividerOffset">Receives the reach from the track's centre line.</param>
        internal void GetDividersHeight(ref double dividerHeight, ref double actualDividerOffset)
        {
            actualDividerOffset = this.ShowDividers ? this.GetCrossLength(this.DividerMaximumSize) / 2 : 0;
            dividerHeight = Math.Max(0, actualDividerOffset - (this.GetMaxTrackSize() / 2));
        }

        /// <summary>
        /// Sets <see cref="ActiveRange"/> from the slider's values.
        /// </summary>
        internal abstract void UpdateActiveRange();

        /// <summary>
        /// Places the thumbs at their values once the track is arranged.
        /// </summary>
        internal abstract void ArrangeThumbs();

        /// <summary>
        /// Centres an element on the track's centre line at a value.
        /// </summary>
        /// <param name="thumb">The element, sized <see cref="ThumbWidth"/> by <see cref="ThumbHeight"/>.</param>
        /// <param name="value">The value.</param>
        internal void ArrangeThumb(FrameworkElement thumb, double value)
        {
            double along = this.TrackPosition.X + this.GetPositionFromValue(value);
            double across = this.TrackPosition.Y + (this.GetMaxTrackSize() / 2);
            thumb.Margin = this.Orientation == Orientation.Horizontal
                ? new Thickness(along - (this.ThumbWidth / 2), across - (this.ThumbHeight / 2), 0, 0)
                : new Thickness(across - (this.ThumbWidth / 2), along - (this.ThumbHeight / 2), 0, 0);
        }

        /// <summary>
        /// Makes the scale panel and the slider lay out again.
        /// </summary>
        internal void InvalidateScale()
        {
            this.scalePanel?.InvalidateMeasure();
            this.InvalidateMeasure();
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.scalePanel != null)
            {
                this.scalePanel.Slider = null;
            }

            this.InactiveTrack = this.GetTemplateChild("PART_InactiveTrack") as FrameworkElement;
            this.activeTrack = this.GetTemplateChild("PART_ActiveTrack") as FrameworkElement;
            this.scalePanel = this.GetTemplateChild("PART_ScalePanel") as SliderScalePanel;
            if (this.scalePanel != null)
            {
                this.scalePanel.Slider = this;
            }

            // The shared defaults fill only what neither the app nor a style has set.
            ResourceDictionary common = SliderDictionaries.GenericCommonDictionary;
            this.MajorTickStyle ??= common["SliderMajorTickStyle"] as Style;
            this.MinorTickStyle ??= common["SliderMinorTickStyle"] as Style;
            this.LabelTemplate ??= common["SliderLabelTemplate"] as DataTemplate;
            this.DividerTemplate ??= common["SliderDividerTemplate"] as DataTemplate;
            this.DisabledBrush ??= common["SliderDisabledBrush"] as Brush;
            this.InvalidateScale();
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(Size availableSize)
        {
            this.AvailableSize = availableSize;
            if (this.scalePanel != null)
            {
                // Elements are generated and measured first: the sizes of the labels and
                // dividers decide where the track goes.
                this.scalePanel.UpdateTickElements();
                this.scalePanel.UpdateLabels();
                this.scalePanel.MeasureLabels();
                this.scalePanel.UpdateDividers();
                this.scalePanel.MeasureDividers();
            }

            base.MeasureOverride(availableSize);
            double along = this.Orientation == Orientation.Horizontal ? availableSize.Width : availableSize.Height;
            if (double.IsInfinity(along))
            {
                along = this.GetTrackStartOffset() + this.GetTrackEndOffset();
            }

            double overlayHeight = 0, yOverlay = 0, dividerHeight = 0, dividerOffset = 0;
            this.GetOverlayHeight(ref overlayHeight, ref yOverlay);
            this.GetDividersHeight(ref dividerHeight, ref dividerOffset);
            double edge = Math.Max(overlayHeight, dividerHeight);
            double ticks = this.GetActualMaxTickLength() + this.GetActualTickOffset();
            double labels = this.GetLabelMaxLength() + this.GetActualLabelOffset();
            double before = (this.TickPlacement == Placement.Before ? ticks : 0) + (this.LabelPlacement == Placement.Before ? labels : 0);
            double after = (this.TickPlacement == Placement.After ? ticks : 0) + (this.LabelPlacement == Placement.After ? labels : 0);
            double across = Math.Max(before, edge) + this.GetMaxTrackSize() + Math.Max(after, edge);
            return this.Orientation == Orientation.Horizontal ? new Size(along, across) : new Size(across, along);
        }

        /// <inheritdoc/>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double along = this.Orientation == Orientation.Horizontal ? finalSize.Width : finalSize.Height;
            this.TrackLength = Math.Max(0, along - this.GetTrackStartOffset() - this.GetTrackEndOffset());
            if (this.scalePanel != null)
            {
                // ArrangeTracks sets TrackPosition, which every later step reads.
                this.scalePanel.ArrangeTracks();
                this.scalePanel.ArrangeTicks();
                this.scalePanel.ArrangeLabels();
                this.scalePanel.ArrangeDividers();
            }

            this.ArrangeActiveTrack();
            this.ArrangeThumbs();
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Refreshes the labels, the ticks and the active range after a change, and lays out again.
        /// </summary>
        private static void OnRangePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = (SliderBase)d;
            slider.UpdateVisibleLabels();
            slider.UpdateActiveRange();
            slider.InvalidateScale();
        }

        /// <summary>
        /// Lays the slider out again after a property that the scale panel reads changed.
        /// </summary>
        private static void OnScalePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SliderBase)d).InvalidateScale();
        }

        /// <summary>
        /// Validates the range and computes the labels and the minor ticks from it.
        /// </summary>
        private void UpdateVisibleLabels()
        {
            double minimum = this.Minimum;
            double maximum = this.Maximum;
            Utility.ValidateMinimumMaximumValue(ref minimum, ref maximum);
            this.ActualMinimum = minimum;
            this.ActualMaximum = maximum;
            this.VisibleLabels = Utility.GetLabels(minimum, maximum, this.Interval);
            this.MinorTickPoints = Utility.GetMinorTickPoints(this.VisibleLabels, this.MinorTicksPerInterval);
        }

        /// <summary>
        /// Sizes and places the active track between the ends of <see cref="ActiveRange"/>.
        /// </summary>
        private void ArrangeActiveTrack()
        {
            if (this.activeTrack == null)
            {
                return;
            }

            double start = this.GetPositionFromValue(this.ActiveRange[0]);
            double end = this.GetPositionFromValue(this.ActiveRange[1]);
            double along = this.TrackPosition.X + Math.Min(start, end);
            double across = this.TrackPosition.Y + ((this.GetMaxTrackSize() - this.ActiveTrackHeight) / 2);
            bool horizontal = this.Orientation == Orientation.Horizontal;
            this.activeTrack.Width = horizontal ? Math.Abs(end - start) : this.ActiveTrackHeight;
            this.activeTrack.Height = horizontal ? this.ActiveTrackHeight : Math.Abs(end - start);
            this.activeTrack.Margin = horizontal ? new Thickness(along, across, 0, 0) : new Thickness(across, along, 0, 0);
        }

        /// <summary>
        /// Gets how far the thumb, or its overlay when it has one, reaches from its centre; the
        /// scale panel insets the track's start by at least this much.
        /// </summary>
        /// <returns>The reach.</returns>
        private double GetThumbReach()
        {
            if (this.ThumbOverlayRadius != 0)
            {
                return this.ActualThumbOverlayRadius;
            }

            return this.Orientation == Orientation.Horizontal ? this.ThumbHeight / 2 : this.ThumbWidth / 2;
        }

        /// <summary>
        /// Gets the room left before the track's start, as the scale panel computes it.
        /// </summary>
        /// <returns>The offset.</returns>
        private double GetTrackStartOffset()
        {
            return Math.Max(this.GetFirstLabelLength() / 2, this.GetThumbReach());
        }

        /// <summary>
        /// Gets the room left after the track's end, for the thumb or half the last label.
        /// </summary>
        /// <returns>The offset.</returns>
        private double GetTrackEndOffset()
        {
            return Math.Max((this.ShowLabels ? this.GetAlongLength(this.LastLabelSize) : 0) / 2, this.GetThumbReach());
        }

        /// <summary>
        /// Gets the extent of a size along the track.
        /// </summary>
        private double GetAlongLength(Size size)
        {
            return this.Orientation == Orientation.Horizontal ? size.Width : size.Height;
        }

        /// <summary>
        /// Gets the extent of a size across the track.
        /// </summary>
        private double GetCrossLength(Size size)
        {
            return this.Orientation == Orientation.Horizontal ? size.Height : size.Width;
        }

        /// <summary>
        /// Shows the ticks in the disabled brush while the slider is disabled.
        /// </summary>
        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.scalePanel == null)
            {
                return;
            }

            if (this.IsEnabled)
            {
                this.scalePanel.ClearTicksDisabledColor();
            }
            else
            {
                this.scalePanel.ApplyTicksDisabledColor();
            }
        }

        #endregion
    }
}
