/*
 * Builds, styles, measures and positions a slider's scale on a Canvas: the inactive track, the
 * major and minor tick lines, and the label and divider content controls. Each kind of element
 * comes from its own UIElementsRecycler, which the panel creates once. Update methods create,
 * clear and restyle elements from the owning Slider's settings. Measure methods write sizes back
 * onto the Slider, and Arrange methods compute a panel origin and place each element at
 * Slider.GetPositionFromValue plus that origin. Positions use track-axis coordinates (X along the
 * track, Y across it), which are swapped onto Top/Left for vertical sliders. Measuring must come
 * before arranging, and ArrangeTracks, which sets Slider.TrackPosition, must come before the other
 * Arrange methods.
 */
using System;
using System.Linq;
using Syncfusion.Core.Helpers;
using Windows.Foundation;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;

namespace Syncfusion.UI.Xaml.Sliders
{
    /// <summary>
    /// Represents a panel that contains the ticks, labels, and thumbs.
    /// </summary>
    public class SliderScalePanel : Canvas
    {
        /// <summary>
        /// The recycler that generates the major ticks.
        /// </summary>
        private UIElementsRecycler<Line> majorTicksRecycler;

        /// <summary>
        /// The recycler that generates the minor ticks.
        /// </summary>
        private UIElementsRecycler<Line> minorTicksRecycler;

        /// <summary>
        /// Position of the major ticks panel.
        /// </summary>
        private Point majorTicksPanelPosition;

        /// <summary>
        /// Position of the minor ticks panel.
        /// </summary>
        private Point minorTicksPanelPosition;

        /// <summary>
        /// The recycler that generates the labels.
        /// </summary>
        private UIElementsRecycler<ContentControl> labelsContentControlRecycler;

        /// <summary>
        /// Position of the labels panel.
        /// </summary>
        private Point labelsPanelPosition;

        /// <summary>
        /// The recycler that generates the dividers.
        /// </summary>
        private UIElementsRecycler<ContentControl> dividersContentControlRecycler;

        /// <summary>
        /// Position of the dividers panel.
        /// </summary>
        private Point dividersPanelPosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="SliderScalePanel"/> class.
        /// </summary>
        public SliderScalePanel()
        {
            // Each recycler is handed this panel. These four fields are assigned only here, so the
            // null checks in the Update methods only matter if construction is bypassed.
            this.majorTicksRecycler = new UIElementsRecycler<Line>(this);
            this.minorTicksRecycler = new UIElementsRecycler<Line>(this);
            this.labelsContentControlRecycler = new UIElementsRecycler<ContentControl>(this);
            this.dividersContentControlRecycler = new UIElementsRecycler<ContentControl>(this);
        }

        /// <summary>
        /// Gets or sets the slider.
        /// </summary>
        internal SliderBase Slider { get; set; }

        /// <summary>
        /// Updates the ticks elements.
        /// </summary>
        internal void UpdateTickElements()
        {
            // When Slider is null, none of the branches below changes anything. With ticks hidden,
            // both recyclers are emptied so no lines remain on the canvas.
            if (this.majorTicksRecycler == null || this.minorTicksRecycler == null)
            {
                return;
            }
            else if (Slider != null && !Slider.ShowTicks)
            {
                this.majorTicksRecycler.Clear();
                this.minorTicksRecycler.Clear();
                return;
            }
            else if (Slider != null && Slider.VisibleLabels != null)
            {
                // There is one major tick per visible label, and UpdateTicks and ArrangeMajorTicks
                // pair line i with VisibleLabels[i].
                int labelsCount = this.Slider.VisibleLabels.Count;

                this.UpdateTicks(labelsCount, this.majorTicksRecycler, true);

                // When there are minor ticks, one line is generated per MinorTickPoints entry.
                // Otherwise the minor recycler is cleared so that lines left from an earlier
                // layout disappear.
                if (this.Slider.MinorTicksPerInterval > 0d)
                {
                    this.UpdateTicks(Slider.MinorTickPoints.Count, this.minorTicksRecycler, false);
                }
                else
                {
                    this.minorTicksRecycler.Clear();
                }
            }
        }

        /// <summary>
        /// Arranges the inactive track in the slider scale.
        /// </summary>
        internal void ArrangeTracks()
        {
            // Nothing is arranged without a slider and its inactive track element.
            if (Slider == null || Slider.InactiveTrack == null)
            {
                return;
            }

            // maxTrackSize is used to centre the inactive track across the thickest track. For
            // example, maxTrackSize 8 and InactiveTrackHeight 4 give an extra (8 - 4) / 2 = 2
            // added to TrackPosition.Y.
            double maxTrackSize = Slider.GetMaxTrackSize();
            // This sets Slider.TrackPosition, which the margins below and every other panel
            // position in this class read, so it has to run first.
            this.CalculateInActiveTrackPosition();

            if (Slider.Orientation == Orientation.Horizontal)
            {
                Slider.InactiveTrack.Height = Slider.InactiveTrackHeight;
                Slider.InactiveTrack.Width = Slider.TrackLength;
                Slider.InactiveTrack.Margin = new Thickness() { Left = Slider.TrackPosition.X, Top = Slider.TrackPosition.Y + ((maxTrackSize - Slider.InactiveTrackHeight) / 2) };
            }
            else
            {
                // In vertical orientation, width and height swap, and the track-axis X becomes Top
                // while the cross-axis Y becomes Left.
                Slider.InactiveTrack.Height = Slider.TrackLength;
                Slider.InactiveTrack.Width = Slider.InactiveTrackHeight;
                Slider.InactiveTrack.Margin = new Thickness() { Top = Slider.TrackPosition.X, Left = Slider.TrackPosition.Y + ((maxTrackSize - Slider.InactiveTrackHeight) / 2) };
            }
        }

        /// <summary>
        /// Arranges the ticks in the slider scale.
        /// </summary>
        internal void ArrangeTicks()
        {
            // Each arrange call recomputes its own panel position from Slider.TrackPosition before
            // placing its lines.
            this.ArrangeMajorTicks();
            this.ArrangeMinorTicks();
        }

        /// <summary>
        /// Updates the labels of the slider.
        /// </summary>
        internal void UpdateLabels()
        {
            // Labels are produced only with both a slider and a recycler. When ShowLabels is
            // false, all label controls are removed.
            if (Slider == null || labelsContentControlRecycler == null)
            {
                return;
            }
            else if (!Slider.ShowLabels)
            {
                labelsContentControlRecycler.Clear();
                return;
            }
            else if (Slider.VisibleLabels != null)
            {
                // GenerateElements sizes the recycler to the label count, so GeneratedElements[i]
                // is the control for VisibleLabels[i].
                this.labelsContentControlRecycler.GenerateElements(Slider.VisibleLabels.Count);
                for (int i = 0; i < Slider.VisibleLabels.Count; i++)
                {
                    var labelInfo = Slider.VisibleLabels[i];
                    DataTemplate labelTemplate = Slider.LabelTemplate;
                    var element = labelsContentControlRecycler.GeneratedElements[i];

                    // A label takes the active template only when one is set and its value lies
                    // inside ActiveRange[0]..ActiveRange[1], both ends included. With range [20,
                    // 60], a label at 20 is active and one at 61 is not. ActiveRange must hold at
                    // least two entries.
                    if (Slider.ActiveLabelTemplate != null && labelInfo.Value <= Slider.ActiveRange[1] && labelInfo.Value >= Slider.ActiveRange[0])
                    {
                        labelTemplate = Slider.ActiveLabelTemplate;
                    }

                    // The template is assigned only when it differs, so unchanged controls keep
                    // the template already applied.
                    if (element.ContentTemplate != labelTemplate)
                    {
                        element.ContentTemplate = labelTemplate;
                    }

                    // Recycled content is replaced when either the value or the text differs.
                    if (element.Content != null)
                    {
                        // Both flags need label to be non-null, so existing content that is not a
                        // SliderLabelInfo is left as it is. A SliderLabelInfo is replaced only if
                        // its Value or Text differs from the new one.
                        SliderLabelInfo label = element.Content as SliderLabelInfo;
                        bool isValueChanged = label != null && label.Value != labelInfo.Value;
                        bool isTextChanged = label != null && label.Text != labelInfo.Text;

                        if (isValueChanged || isTextChanged)
                        {
                            element.Content = labelInfo;
                        }
                    }
                    else
                    {
                        element.Content = labelInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Measures the labels in the slider.
        /// </summary>
        internal void MeasureLabels()
        {
            // Without a slider, no sizes are written.
            if (Slider == null)
            {
                return;
            }

            // These maxima stay 0 when labels are hidden, so LabelMaximumSize becomes (0, 0) and
            // leaves no room for labels.
            double maxWidth = 0;
            double maxHeight = 0;

            int index = 0;

            if (Slider.ShowLabels)
            {
                // Every control is measured against the slider's available size, and its
                // DesiredSize is then used by ArrangeLabels.
                foreach (FrameworkElement child in this.labelsContentControlRecycler)
                {
                    child.Measure(Slider.AvailableSize);
                    // The first and last controls' sizes are stored as FirstLabelSize and
                    // LastLabelSize, and swapped when IsInversed is true. With a single label,
                    // only the index-0 branch runs, so only one of the two sizes is updated.
                    if (index == 0)
                    {
                        if (Slider.IsInversed)
                        {
                            Slider.LastLabelSize = child.DesiredSize;
                        }
                        else
                        {
                            Slider.FirstLabelSize = child.DesiredSize;
                        }
                    }
                    else if (index == this.labelsContentControlRecycler.Count - 1)
                    {
                        if (Slider.IsInversed)
                        {
                            Slider.FirstLabelSize = child.DesiredSize;
                        }
                        else
                        {
                            Slider.LastLabelSize = child.DesiredSize;
                        }
                    }

                    // The widest and tallest label are tracked separately, so the maximum size may
                    // combine dimensions from two different labels.
                    maxHeight = Math.Max(maxHeight, child.DesiredSize.Height);
                    maxWidth = Math.Max(maxWidth, child.DesiredSize.Width);
                    index++;
                }
            }

            Slider.LabelMaximumSize = new Size(maxWidth, maxHeight);
        }

        /// <summary>
        /// Arranges the labels in the slider scale.
        /// </summary>
        internal void ArrangeLabels()
        {
            if (Slider != null)
            {
                // Arranging is skipped while AvailableSize is still Size.Empty.
                if (Slider.AvailableSize == Size.Empty)
                {
                    return;
                }

                // labelMaxLength aligns labels placed Before against the track side. For example,
                // panel Y 0, labelMaxLength 20 and a label height of 14 give a top of 6, so every
                // label's near edge sits at Y 20.
                double labelMaxLength = Slider.GetLabelMaxLength();

                this.CalculateLabelsPanelPosition();
                // The array is indexed in step with the generated controls, so there must be at
                // least as many visible labels as controls, which UpdateLabels ensures.
                double[] labels = Slider.VisibleLabels.Select(val => val.Value).ToArray();
                int activeIndex = 0;
                for (int i = 0; i < this.labelsContentControlRecycler.GeneratedElements.Count; i++)
                {
                    double value = Slider.GetPositionFromValue(labels[activeIndex]);
                    ContentControl element = this.labelsContentControlRecycler.GeneratedElements[i];
                    if (Slider.Orientation == Orientation.Horizontal)
                    {
                        // Labels are centred on their value along the track. Position 100, panel X
                        // 12 and width 30 give a left of 100 + 12 - 15 = 97.
                        Canvas.SetLeft(element, value + this.labelsPanelPosition.X - (element.DesiredSize.Width / 2));
                        Canvas.SetTop(element, Slider.LabelPlacement == Placement.Before ? this.labelsPanelPosition.Y + labelMaxLength - element.DesiredSize.Height : this.labelsPanelPosition.Y);
                    }
                    else
                    {
                        // In vertical orientation the label is centred by its height along Top,
                        // and the cross-axis placement moves to Left.
                        Canvas.SetTop(element, value + this.labelsPanelPosition.X - (element.DesiredSize.Height / 2));
                        Canvas.SetLeft(element, Slider.LabelPlacement == Placement.Before ? this.labelsPanelPosition.Y + labelMaxLength - element.DesiredSize.Width : this.labelsPanelPosition.Y);
                    }

                    activeIndex++;
                }
            }
        }

        /// <summary>
        /// Updates the dividers of the slider.
        /// </summary>
        internal void UpdateDividers()
        {
            // Dividers follow the same flow as labels. When ShowDividers is false, all divider
            // controls are removed.
            if (Slider == null || dividersContentControlRecycler == null)
            {
                return;
            }
            else if (!Slider.ShowDividers)
            {
                dividersContentControlRecycler.Clear();
                return;
            }
            else if (Slider.VisibleLabels != null)
            {
                // There is one divider per visible label, so GeneratedElements[i] matches
                // VisibleLabels[i].
                this.dividersContentControlRecycler.GenerateElements(Slider.VisibleLabels.Count);
                for (int i = 0; i < Slider.VisibleLabels.Count; i++)
                {
                    var dividerInfo = Slider.VisibleLabels[i];

                    ContentControl content = this.dividersContentControlRecycler.GeneratedElements[i];

                    DataTemplate dataTemplate = Slider.DividerTemplate;
                    // This uses the same inclusive ActiveRange test as labels and ticks, applied
                    // only when an active divider template is set.
                    if (Slider.ActiveDividerTemplate != null && dividerInfo.Value <= Slider.ActiveRange[1] && dividerInfo.Value >= Slider.ActiveRange[0])
                    {
                        dataTemplate = Slider.ActiveDividerTemplate;
                    }

                    if (content.ContentTemplate != dataTemplate)
                    {
                        content.ContentTemplate = dataTemplate;
                    }

                    // Every divider's DataContext is the slider itself rather than its label info,
                    // so divider templates bind against slider properties.
                    content.DataContext = Slider;
                    // A z-index of 1 draws dividers above sibling elements left at the default
                    // z-index of 0.
                    if (Canvas.GetZIndex(content) != 1)
                    {
                        Canvas.SetZIndex(content, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Measures the dividers in the slider.
        /// </summary>
        internal void MeasureDividers()
        {
            // Without a slider, DividerMaximumSize is not written.
            if (Slider == null)
            {
                return;
            }

            // When dividers are hidden, these stay 0 and DividerMaximumSize becomes (0, 0).
            double maxWidth = 0;
            double maxHeight = 0;

            int index = 0;

            if (Slider.ShowDividers)
            {
                foreach (FrameworkElement child in this.dividersContentControlRecycler)
                {
                    // DesiredSize from this measure is what ArrangeDividers uses for offsets.
                    child.Measure(Slider.AvailableSize);
                    maxHeight = Math.Max(maxHeight, child.DesiredSize.Height);
                    maxWidth = Math.Max(maxWidth, child.DesiredSize.Width);
                    index++;
                }
            }

            Slider.DividerMaximumSize = new Size(maxWidth, maxHeight);
        }

        /// <summary>
        /// Arranges the dividers in the slider scale.
        /// </summary>
        internal void ArrangeDividers()
        {
            if (Slider != null)
            {
                // The divider origin is the track start along the axis and the middle of the track
                // across it.
                this.CalculateDividersPanelPosition();
                // valueIndex advances with i, so divider i sits at VisibleLabels[i]'s position.
                // This needs as many labels as dividers.
                double[] labels = Slider.VisibleLabels.Select(val => val.Value).ToArray();
                int valueIndex = 0;

                for (int i = 0; i < this.dividersContentControlRecycler.Count; i++)
                {
                    double dividerValue, halfDividerValue;
                    double dividerWidth = this.dividersContentControlRecycler[i].DesiredSize.Width;
                    double dividerHeight = this.dividersContentControlRecycler[i].DesiredSize.Height;
                    dividerValue = Slider.GetPositionFromValue(labels[valueIndex]);
                    double dividerSize = Slider.Orientation == Orientation.Horizontal ? dividerWidth : dividerHeight;

                    // The first and last dividers are not centred. Their offset is either 0 or the
                    // full divider size, so each lies entirely on one side of its point, and which
                    // side depends on orientation and IsInversed.
                    if (valueIndex == 0)
                    {
                        if ((Slider.Orientation == Orientation.Horizontal && Slider.IsInversed) || (Slider.Orientation == Orientation.Vertical && !Slider.IsInversed))
                        {
                            halfDividerValue = dividerSize;
                        }
                        else
                        {
                            halfDividerValue = 0;
                        }
                    }
                    else if (valueIndex == this.dividersContentControlRecycler.Count - 1)
                    {
                        // For example, horizontal and not inversed, a last divider of width 10 at
                        // position 200 gets a left of 190 plus panel X, so its right edge is on
                        // the point.
                        if ((Slider.Orientation == Orientation.Horizontal && !Slider.IsInversed) || (Slider.Orientation == Orientation.Vertical && Slider.IsInversed))
                        {
                            halfDividerValue = dividerSize;
                        }
                        else
                        {
                            halfDividerValue = 0;
                        }
                    }
                    else
                    {
                        // Middle dividers are centred: a size of 10 shifts them back by 5.
                        halfDividerValue = dividerSize / 2;
                    }

                    if (Slider.Orientation == Orientation.Horizontal)
                    {
                        Canvas.SetLeft(this.dividersContentControlRecycler[i], dividerValue + this.dividersPanelPosition.X - halfDividerValue);
                        // Across the track, each divider is centred on the track's midline. Panel
                        // Y 20 and height 12 give a top of 14.
                        Canvas.SetTop(this.dividersContentControlRecycler[i], this.dividersPanelPosition.Y - (dividerHeight / 2));
                    }
                    else
                    {
                        // Vertical dividers use Top for the along-track offset and centre by width
                        // on Left.
                        Canvas.SetTop(this.dividersContentControlRecycler[i], dividerValue + this.dividersPanelPosition.X - halfDividerValue);
                        Canvas.SetLeft(this.dividersContentControlRecycler[i], this.dividersPanelPosition.Y - (dividerWidth / 2));
                    }

                    valueIndex++;
                }
            }
        }

        /// <summary>
        /// Applies the disabled colors to tick elements.
        /// </summary>
        internal void ApplyTicksDisabledColor()
        {
            // This sets a local Stroke on every tick line. That local value overrides styled
            // strokes until ClearTicksDisabledColor runs.
            this.ApplyMajorTicksDisabledColor();
            this.ApplyMinorTicksDisabledColor();
        }

        /// <summary>
        /// Clears the disabled colors to tick elements.
        /// </summary>
        internal void ClearTicksDisabledColor()
        {
            // ClearValue removes only the local Stroke, so each line's Stroke falls back to the
            // value from its Style.
            foreach (Line line in this.majorTicksRecycler)
            {
                line.ClearValue(Line.StrokeProperty);
            }

            foreach (Line line in this.minorTicksRecycler)
            {
                line.ClearValue(Line.StrokeProperty);
            }
        }

        /// <summary>
        /// Gets the strokedash array of a line.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns>The double collection.</returns>
        private static DoubleCollection GetStrokeDashArray(Line line)
        {
            // A new collection is built and filled value by value, so the result is a separate
            // instance from the source line's. A null line or null dash array yields an empty
            // collection.
            DoubleCollection dashArray = new DoubleCollection();
            if (line != null)
            {
                DoubleCollection strokeDashArray = line.StrokeDashArray;
                if (strokeDashArray != null)
                {
                    foreach (double val in strokeDashArray)
                    {
                        dashArray.Add(val);
                    }
                }
            }

            return dashArray;
        }

        /// <summary>
        /// Updates the ticks.
        /// </summary>
        /// <param name="linescount">The lines count.</param>
        /// <param name="lineRecycler">The line recycler.</param>
        /// <param name="isMajorTicks">Indicated major ticks state.</param>
        private void UpdateTicks(int linescount, UIElementsRecycler<Line> lineRecycler, bool isMajorTicks)
        {
            // The recycler is sized first, so the loop below walks exactly linescount lines.
            // Callers pass the matching label or point count.
            lineRecycler.GenerateElements(linescount);
            if (Slider != null)
            {
                // Major ticks read label values and minor ticks read MinorTickPoints, and
                // labels[i] pairs with the i-th line in enumeration order.
                double[] labels = Slider.VisibleLabels.Select(val => val.Value).ToArray();
                if (!isMajorTicks)
                {
                    labels = Slider.MinorTickPoints.Select(val => val).ToArray();
                }

                int i = 0;

                // These record the first line in this pass that took the active style and the
                // first that took the normal style. Later restyled lines copy their dash arrays
                // from these lines.
                int? activeindex = null, normalindex = null;

                Style activeStyle = isMajorTicks ? Slider.ActiveMajorTickStyle : Slider.ActiveMinorTickStyle;
                Style normalStyle = isMajorTicks ? Slider.MajorTickStyle : Slider.MinorTickStyle;

                foreach (Line line in lineRecycler)
                {
                    Style selectedStyle = normalStyle;
                    bool isActiveRange = false;

                    // Because && binds tighter than ||, this reads as (major with an active major
                    // style) or (minor with an active minor style). Without such a style, every
                    // line keeps normalStyle and counts as normal.
                    if (isMajorTicks && (Slider.ActiveMajorTickStyle != null) || !isMajorTicks && Slider.ActiveMinorTickStyle != null)
                    {
                        // This is the same inclusive ActiveRange test used for labels and
                        // dividers.
                        if (labels[i] <= Slider.ActiveRange[1] && labels[i] >= Slider.ActiveRange[0])
                        {
                            selectedStyle = activeStyle;
                            isActiveRange = true;
                        }
                    }

                    if (isActiveRange && activeindex == null)
                    {
                        activeindex = i;
                    }
                    else if (!isActiveRange && normalindex == null)
                    {
                        normalindex = i;
                    }

                    // Lines whose style is unchanged are left alone. A restyled line first loses
                    // its local Style and StrokeDashArray, so a dash array copied earlier does not
                    // survive a style switch.
                    if (line.Style != selectedStyle)
                    {
                        line.ClearValue(FrameworkElement.StyleProperty);
                        line.ClearValue(Line.StrokeDashArrayProperty);
                        line.Style = selectedStyle;

                        if (isActiveRange && activeindex != null && activeindex != i)
                        {
                            line.StrokeDashArray = GetStrokeDashArray(lineRecycler[(int)activeindex]);
                        }
                        else if (!isActiveRange && normalindex != null && normalindex != i)
                        {
                            line.StrokeDashArray = GetStrokeDashArray(lineRecycler[(int)normalindex]);
                        }
                    }

                    i++;
                }

                // While the slider is disabled, the disabled stroke is reapplied to every line of
                // this kind, including lines just generated or restyled.
                if (!Slider.IsEnabled)
                {
                    if (isMajorTicks)
                    {
                        this.ApplyMajorTicksDisabledColor();
                    }
                    else
                    {
                        this.ApplyMinorTicksDisabledColor();
                    }
                }
            }
        }

        /// <summary>
        /// Arranges the minor ticks.
        /// </summary>
        private void ArrangeMinorTicks()
        {
            if (Slider != null)
            {
                // The panel position must be recomputed from the current TrackPosition before any
                // line is placed.
                this.CalculateMinorTicksPanelPosition();
                double[] labels = Slider.MinorTickPoints.Select(val => val).ToArray();
                int index = 0;
                foreach (Line line in this.minorTicksRecycler)
                {
                    // Each minor tick is a segment perpendicular to the track (X1 equals X2),
                    // running from the panel's Y outward by MinorTickLength. Vertical orientation
                    // swaps the X and Y roles.
                    double value = Slider.GetPositionFromValue(labels[index]);
                    if (Slider.Orientation == Orientation.Horizontal)
                    {
                        line.X2 = line.X1 = this.minorTicksPanelPosition.X + value;
                        line.Y1 = this.minorTicksPanelPosition.Y;
                        line.Y2 = this.minorTicksPanelPosition.Y + Slider.MinorTickLength;
                    }
                    else
                    {
                        line.Y2 = line.Y1 = this.minorTicksPanelPosition.X + value;
                        line.X1 = this.minorTicksPanelPosition.Y;
                        line.X2 = this.minorTicksPanelPosition.Y + Slider.MinorTickLength;
                    }

                    index++;
                }
            }
        }

        /// <summary>
        /// Arranges the major ticks.
        /// </summary>
        private void ArrangeMajorTicks()
        {
            if (Slider != null)
            {
                // Major ticks use their own panel position, which can differ from the minor one in
                // the Before case.
                this.CalculateMajorTicksPanelPosition();
                double[] labels = Slider.VisibleLabels.Select(val => val.Value).ToArray();
                int index = 0;
                foreach (Line line in this.majorTicksRecycler)
                {
                    double strokeThickness;
                    // The end ticks move inward by half their stroke so the whole stroke stays
                    // within the track span. With StrokeThickness 2, the first tick shifts +1 and
                    // the last shifts -1.
                    if (index == 0)
                    {
                        strokeThickness = line.StrokeThickness / 2;
                    }
                    else if (index == this.majorTicksRecycler.Count - 1)
                    {
                        strokeThickness = -line.StrokeThickness / 2;
                    }
                    else
                    {
                        strokeThickness = 0;
                    }

                    // The sign flips for the same orientation and IsInversed combinations that
                    // move the end dividers to the other side of their points.
                    if ((Slider.Orientation == Orientation.Horizontal && Slider.IsInversed) || (Slider.Orientation == Orientation.Vertical && !Slider.IsInversed))
                    {
                        strokeThickness = strokeThickness * -1;
                    }

                    // For example, horizontal and not inversed, a first tick at position 0 with
                    // stroke 2 gets X1 = X2 = panel X + 1.
                    double value = Slider.GetPositionFromValue(labels[index]) + strokeThickness;
                    if (Slider.Orientation == Orientation.Horizontal)
                    {
                        // The line spans from the panel's Y outward by MajorTickLength. In
                        // vertical orientation, X and Y swap.
                        line.X2 = line.X1 = this.majorTicksPanelPosition.X + value;
                        line.Y1 = this.majorTicksPanelPosition.Y;
                        line.Y2 = this.majorTicksPanelPosition.Y + Slider.MajorTickLength;
                    }
                    else
                    {
                        line.Y2 = line.Y1 = this.majorTicksPanelPosition.X + value;
                        line.X1 = this.majorTicksPanelPosition.Y;
                        line.X2 = this.majorTicksPanelPosition.Y + Slider.MajorTickLength;
                    }

                    index++;
                }
            }
        }

        /// <summary>
        /// Calculates the inactive track position.
        /// </summary>
        private void CalculateInActiveTrackPosition()
        {
            if (Slider != null)
            {
                double actualMajorTickLength = Slider.GetActualMaxTickLength();
                double actualTickOffset = Slider.GetActualTickOffset();
                double labelMaxLength = Slider.GetLabelMaxLength();
                double firstLabelLength = Slider.GetFirstLabelLength();
                double actualLabelOffset = Slider.GetActualLabelOffset();
                // The track's start offset along the axis is the larger of half the first label's
                // length and the thumb extent. The thumb extent is half the thumb height
                // (horizontal) or width (vertical) when ThumbOverlayRadius is 0, and
                // ActualThumbOverlayRadius otherwise. A 30-wide first label and a 20-high thumb
                // with radius 0 give max(15, 10) = 15.
                double trackoffset = Math.Max(firstLabelLength / 2, Slider.ThumbOverlayRadius == 0 ? Slider.Orientation == Orientation.Horizontal ? Slider.ThumbHeight / 2 : Slider.ThumbWidth / 2 : Slider.ActualThumbOverlayRadius);
                double yPos = 0;
                double overlayHeight = 0, yOverlay = 0;
                Slider.GetOverlayHeight(ref overlayHeight, ref yOverlay);

                double dividerHeight = 0;
                double actualDividerOffset = 0;

                Slider.GetDividersHeight(ref dividerHeight, ref actualDividerOffset);

                // The track's cross-axis position is never less than the larger of the divider and
                // overlay heights, which leaves room for them before the track.
                double maxOffsetValue = Math.Max(dividerHeight, overlayHeight);

                // The track's Y is pushed past whatever is placed before it. For example, with
                // both ticks and labels Before, tick length 8, label length 16, tick offset 2 and
                // label offset 4 give Y = 30, unless maxOffsetValue is larger. Placement values
                // other than After and Before leave TrackPosition unchanged.
                switch (Slider.TickPlacement)
                {
                    case Placement.After:
                        switch (Slider.LabelPlacement)
                        {
                            case Placement.After:
                                // yPos is still 0 here, so the track sits at maxOffsetValue.
                                Slider.TrackPosition = new Point(trackoffset, yPos > maxOffsetValue ? yPos : maxOffsetValue);
                                break;
                            case Placement.Before:
                                yPos = labelMaxLength + actualLabelOffset;
                                Slider.TrackPosition = new Point(trackoffset, yPos > maxOffsetValue ? yPos : maxOffsetValue);
                                break;
                        }

                        break;
                    case Placement.Before:
                        switch (Slider.LabelPlacement)
                        {
                            case Placement.After:
                                yPos = actualMajorTickLength + actualTickOffset;
                                Slider.TrackPosition = new Point(trackoffset, yPos > maxOffsetValue ? yPos : maxOffsetValue);
                                break;
                            case Placement.Before:
                                yPos = actualMajorTickLength + labelMaxLength + actualTickOffset + actualLabelOffset;
                                Slider.TrackPosition = new Point(trackoffset, yPos > maxOffsetValue ? yPos : maxOffsetValue);
                                break;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Calculates the major ticks panel position.
        /// </summary>
        private void CalculateMajorTicksPanelPosition()
        {
            if (Slider != null)
            {
                double maxTrackSize = Slider.GetMaxTrackSize();
                double actualTickOffset = Slider.GetActualTickOffset();
                double x = Slider.TrackPosition.X;
                double y;
                double overlayHeight = 0, yOverlay = 0;
                Slider.GetOverlayHeight(ref overlayHeight, ref yOverlay);

                double dividerHeight = 0;
                double yDivider = 0;

                Slider.GetDividersHeight(ref dividerHeight, ref yDivider);

                double maxOffsetValue = Math.Max(dividerHeight, overlayHeight);

                // With ticks After, the ticks start tickOffset past the track's far edge. In the
                // After/After case, TrackPosition.Y equals maxOffsetValue, which is why that term
                // appears directly.
                switch (Slider.TickPlacement)
                {
                    case Placement.After:
                        switch (Slider.LabelPlacement)
                        {
                            case Placement.After:
                                y = maxTrackSize + actualTickOffset + maxOffsetValue;
                                this.majorTicksPanelPosition = new Point(x, y);
                                break;
                            case Placement.Before:
                                y = Slider.TrackPosition.Y + maxTrackSize + actualTickOffset;
                                this.majorTicksPanelPosition = new Point(x, y);
                                break;
                        }

                        break;
                    case Placement.Before:
                        // Ticks placed Before end tickOffset short of the track. Track Y 30,
                        // offset 2 and MajorTickLength 8 give a panel Y of 20.
                        y = Slider.TrackPosition.Y - (actualTickOffset + Slider.MajorTickLength);
                        this.majorTicksPanelPosition = new Point(x, y);
                        break;
                }
            }
        }

        /// <summary>
        /// Calculates the minor ticks panel position.
        /// </summary>
        private void CalculateMinorTicksPanelPosition()
        {
            if (Slider != null)
            {
                double maxTrackSize = Slider.GetMaxTrackSize();
                double actualTickOffset = Slider.GetActualTickOffset();
                double x = Slider.TrackPosition.X;
                double y;
                double overlayHeight = 0, yOverlay = 0;
                Slider.GetOverlayHeight(ref overlayHeight, ref yOverlay);

                double dividerHeight = 0;
                double yDivider = 0;

                Slider.GetDividersHeight(ref dividerHeight, ref yDivider);

                double maxOffsetValue = Math.Max(dividerHeight, overlayHeight);

                switch (Slider.TickPlacement)
                {
                    case Placement.After:
                        switch (Slider.LabelPlacement)
                        {
                            case Placement.After:
                                y = maxTrackSize + actualTickOffset + maxOffsetValue;
                                this.minorTicksPanelPosition = new Point(x, y);
                                break;
                            case Placement.Before:
                                y = Slider.TrackPosition.Y + maxTrackSize + actualTickOffset;
                                this.minorTicksPanelPosition = new Point(x, y);
                                break;
                        }

                        break;
                    case Placement.Before:
                        // This uses MinorTickLength, so the inner ends of the minor ticks line up
                        // with the major ones while their outer ends stop sooner.
                        y = Slider.TrackPosition.Y - (actualTickOffset + Slider.MinorTickLength);
                        this.minorTicksPanelPosition = new Point(x, y);
                        break;
                }
            }
        }

        /// <summary>
        /// Calculates the labels panel position.
        /// </summary>
        private void CalculateLabelsPanelPosition()
        {
            if (Slider != null)
            {
                double maxTrackSize = Slider.GetMaxTrackSize();
                double labelMaxLength = Slider.GetLabelMaxLength();
                double actualMajorTickLength = Slider.GetActualMaxTickLength();
                double actualLabelOffset = Slider.GetActualLabelOffset();
                double actualTickOffset = Slider.GetActualTickOffset();
                double x = Slider.TrackPosition.X;
                double y;
                double yOverlay = 0, overlayHeight = 0;
                Slider.GetOverlayHeight(ref overlayHeight, ref yOverlay);

                double yDivider = 0;
                double dividerHeight = 0;

                Slider.GetDividersHeight(ref dividerHeight, ref yDivider);

                double maxOffsetValue = Math.Max(dividerHeight, overlayHeight);

                // Labels sit beyond the ticks when both are on the same side, and next to the
                // track when they are on opposite sides.
                switch (Slider.TickPlacement)
                {
                    case Placement.After:
                        switch (Slider.LabelPlacement)
                        {
                            case Placement.After:
                                // This reads majorTicksPanelPosition, so it is only current after
                                // ArrangeTicks has run in the same layout pass.
                                y = this.majorTicksPanelPosition.Y + actualMajorTickLength + actualLabelOffset;
                                this.labelsPanelPosition = new Point(x, y);
                                break;
                            case Placement.Before:
                                // The Y is clamped at 0. With maxOffsetValue 12, label length 16
                                // and offset 4, y is -8, so it becomes 0. The track then sits at
                                // max(20, 12) = 20, leaving labels at 0..16 and a 4 gap.
                                y = maxOffsetValue - (labelMaxLength + actualLabelOffset);
                                y = y < 0 ? 0 : y;
                                this.labelsPanelPosition = new Point(x, y);
                                break;
                        }

                        break;
                    case Placement.Before:
                        switch (Slider.LabelPlacement)
                        {
                            case Placement.After:
                                // With ticks Before and labels After, nothing sits between the
                                // track's far edge and the labels except the label offset.
                                y = Slider.TrackPosition.Y + maxTrackSize + actualLabelOffset;
                                this.labelsPanelPosition = new Point(x, y);
                                break;
                            case Placement.Before:
                                // This is clamped the same way. The track's Y already reserves the
                                // label, label offset, tick length and tick offset, so the labels
                                // usually start at 0.
                                y = maxOffsetValue - labelMaxLength - actualLabelOffset - actualMajorTickLength - actualTickOffset;
                                y = y < 0 ? 0 : y;
                                this.labelsPanelPosition = new Point(x, y);
                                break;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Calculates the dividers panel position.
        /// </summary>
        private void CalculateDividersPanelPosition()
        {
            if (Slider != null)
            {
                double maxTrackSize = Slider.GetMaxTrackSize();

                // Dividers are centred on the track's midline across the axis, and ArrangeDividers
                // subtracts half of each divider's cross size.
                this.dividersPanelPosition = new Point(Slider.TrackPosition.X, Slider.TrackPosition.Y + (maxTrackSize / 2));
            }
        }

        /// <summary>
        /// Applies the color for disable state to the major ticks.
        /// </summary>
        private void ApplyMajorTicksDisabledColor()
        {
            if (Slider == null)
            {
                return;
            }

            // Each major tick gets Slider.DisabledBrush as a local Stroke, which takes precedence
            // over the stroke from its Style.
            foreach (var item in this.majorTicksRecycler)
            {
                item.Stroke = Slider.DisabledBrush;
            }
        }

        /// <summary>
        /// Applies the color for disable state to the minor ticks.
        /// </summary>
        private void ApplyMinorTicksDisabledColor()
        {
            if (Slider == null)
            {
                return;
            }

            // This is the same as the major case, applied to every minor tick line currently in
            // the recycler.
            foreach (var item in this.minorTicksRecycler)
            {
                item.Stroke = Slider.DisabledBrush;
            }
        }
    }
}
