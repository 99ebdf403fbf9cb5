using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Edits a solid, linear gradient or radial gradient brush with a color spectrum, color channels
    /// and gradient stops. The brush handed to <see cref="SelectedBrush"/> is never changed: the
    /// picker edits its own copy and gives out a new brush after each edit.
    /// </summary>
    public class SfColorPicker : Control, IDisposable
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="SelectedBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register(nameof(SelectedBrush), typeof(Brush), typeof(SfColorPicker), new PropertyMetadata(null, OnSelectedBrushChanged));

        /// <summary>
        /// Identifies the <see cref="BrushTypeOptions"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BrushTypeOptionsProperty =
            DependencyProperty.Register(nameof(BrushTypeOptions), typeof(BrushTypeOptions), typeof(SfColorPicker), new PropertyMetadata(BrushTypeOptions.All, OnBrushTypeOptionsChanged));

        /// <summary>
        /// Identifies the <see cref="ColorEditorsVisibilityMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorEditorsVisibilityModeProperty =
            DependencyProperty.Register(nameof(ColorEditorsVisibilityMode), typeof(ColorEditorsVisibilityMode), typeof(SfColorPicker), new PropertyMetadata(ColorEditorsVisibilityMode.Inline));

        /// <summary>
        /// Identifies the <see cref="ColorSpectrumComponents"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorSpectrumComponentsProperty =
            DependencyProperty.Register(nameof(ColorSpectrumComponents), typeof(ColorSpectrumComponents), typeof(SfColorPicker), new PropertyMetadata(ColorSpectrumComponents.HueSaturation));

        /// <summary>
        /// Identifies the <see cref="ColorSpectrumShape"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorSpectrumShapeProperty =
            DependencyProperty.Register(nameof(ColorSpectrumShape), typeof(ColorSpectrumShape), typeof(SfColorPicker), new PropertyMetadata(ColorSpectrumShape.Box));

        /// <summary>
        /// Identifies the <see cref="ColorChannelOptions"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorChannelOptionsProperty =
            DependencyProperty.Register(nameof(ColorChannelOptions), typeof(ColorChannelOptions), typeof(SfColorPicker), new PropertyMetadata(ColorChannelOptions.All));

        /// <summary>
        /// Identifies the <see cref="ColorChannelInputOptions"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorChannelInputOptionsProperty =
            DependencyProperty.Register(nameof(ColorChannelInputOptions), typeof(ColorInputOptions), typeof(SfColorPicker), new PropertyMetadata(ColorInputOptions.All));

        /// <summary>
        /// Identifies the <see cref="AlphaInputOptions"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AlphaInputOptionsProperty =
            DependencyProperty.Register(nameof(AlphaInputOptions), typeof(ColorInputOptions), typeof(SfColorPicker), new PropertyMetadata(ColorInputOptions.All));

        /// <summary>
        /// Identifies the <see cref="AxisInputOption"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AxisInputOptionProperty =
            DependencyProperty.Register(nameof(AxisInputOption), typeof(AxisInputOption), typeof(SfColorPicker), new PropertyMetadata(AxisInputOption.Simple));

        /// <summary>
        /// Identifies the <see cref="ColorInfo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorInfoProperty =
            DependencyProperty.Register(nameof(ColorInfo), typeof(ColorInfo), typeof(SfColorPicker), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="IsHexInputVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHexInputVisibleProperty =
            DependencyProperty.Register(nameof(IsHexInputVisible), typeof(bool), typeof(SfColorPicker), new PropertyMetadata(true));

        #endregion

        #region Fields

        /// <summary>
        /// The picker's own copy of the handed brush, which ColorInfo edits.
        /// </summary>
        private Brush workingBrush;

        /// <summary>
        /// True while the picker gives out a new brush, so OnSelectedBrushChanged does not copy it again.
        /// </summary>
        private bool publishing;

        /// <summary>
        /// True while the code sets the brush type selector, so its SelectionChanged is not taken as input.
        /// </summary>
        private bool selectorUpdating;

        /// <summary>
        /// The brush types offered, in the order of the selector's items.
        /// </summary>
        private List<BrushTypeOptions> brushTypes = new List<BrushTypeOptions>();

        /// <summary>
        /// The selected stop of a radial gradient, as the solid color editors edit it.
        /// </summary>
        private SolidColorInfo radialActiveStop = new SolidColorInfo(new SolidColorBrush());

        private ComboBox brushTypeSelector;
        private ComboBox radialDirectionSelector;
        private SolidColorSpectrumEditor solidColorSpectrumEditor;
        private SolidColorChannelEditor solidColorChannelEditor;
        private LinearGradientEditor linearGradientEditor;
        private GradientStopsEditor radialStopsEditor;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfColorPicker"/> class.
        /// </summary>
        public SfColorPicker()
        {
            this.DefaultStyleKey = typeof(SfColorPicker);
            this.SelectedBrush = new SolidColorBrush(Microsoft.UI.Colors.Black);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the brush. A brush set here is copied and left unchanged; every edit gives
        /// out a new brush here.
        /// </summary>
        public Brush SelectedBrush
        {
            get { return (Brush)this.GetValue(SelectedBrushProperty); }
            set { this.SetValue(SelectedBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the kinds of brush the user can choose.
        /// </summary>
        public BrushTypeOptions BrushTypeOptions
        {
            get { return (BrushTypeOptions)this.GetValue(BrushTypeOptionsProperty); }
            set { this.SetValue(BrushTypeOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets how the channel editors are shown.
        /// </summary>
        public ColorEditorsVisibilityMode ColorEditorsVisibilityMode
        {
            get { return (ColorEditorsVisibilityMode)this.GetValue(ColorEditorsVisibilityModeProperty); }
            set { this.SetValue(ColorEditorsVisibilityModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the two components the color spectrum shows.
        /// </summary>
        public ColorSpectrumComponents ColorSpectrumComponents
        {
            get { return (ColorSpectrumComponents)this.GetValue(ColorSpectrumComponentsProperty); }
            set { this.SetValue(ColorSpectrumComponentsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the shape of the color spectrum.
        /// </summary>
        public ColorSpectrumShape ColorSpectrumShape
        {
            get { return (ColorSpectrumShape)this.GetValue(ColorSpectrumShapeProperty); }
            set { this.SetValue(ColorSpectrumShapeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color models offered by the channel editor.
        /// </summary>
        public ColorChannelOptions ColorChannelOptions
        {
            get { return (ColorChannelOptions)this.GetValue(ColorChannelOptionsProperty); }
            set { this.SetValue(ColorChannelOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the inputs of the color channels.
        /// </summary>
        public ColorInputOptions ColorChannelInputOptions
        {
            get { return (ColorInputOptions)this.GetValue(ColorChannelInputOptionsProperty); }
            set { this.SetValue(ColorChannelInputOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the inputs of the alpha channel.
        /// </summary>
        public ColorInputOptions AlphaInputOptions
        {
            get { return (ColorInputOptions)this.GetValue(AlphaInputOptionsProperty); }
            set { this.SetValue(AlphaInputOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets how the direction of a linear gradient is entered.
        /// </summary>
        public AxisInputOption AxisInputOption
        {
            get { return (AxisInputOption)this.GetValue(AxisInputOptionProperty); }
            set { this.SetValue(AxisInputOptionProperty, value); }
        }

        /// <summary>
        /// Gets the information of the brush being edited: a <see cref="SolidColorInfo"/>,
        /// <see cref="LinearGradientInfo"/> or <see cref="RadialGradientInfo"/>.
        /// </summary>
        public ColorInfo ColorInfo
        {
            get { return (ColorInfo)this.GetValue(ColorInfoProperty); }
            private set { this.SetValue(ColorInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the hex input is shown.
        /// </summary>
        public bool IsHexInputVisible
        {
            get { return (bool)this.GetValue(IsHexInputVisibleProperty); }
            set { this.SetValue(IsHexInputVisibleProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the editors and subscriptions of this <see cref="SfColorPicker"/>.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the editors and subscriptions.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            this.UnHook();
            if (this.ColorInfo != null)
            {
                this.ColorInfo.PropertyChanged -= this.OnColorInfoPropertyChanged;
                this.ColorInfo = null;
            }

            this.solidColorSpectrumEditor?.Dispose();
            this.solidColorChannelEditor?.Dispose();
            this.linearGradientEditor?.Dispose();
            this.radialStopsEditor?.Dispose();
            this.solidColorSpectrumEditor = null;
            this.solidColorChannelEditor = null;
            this.linearGradientEditor = null;
            this.radialStopsEditor = null;
            this.brushTypeSelector = null;
            this.radialDirectionSelector = null;
            this.workingBrush = null;
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.UnHook();
            this.brushTypeSelector = this.GetTemplateChild("BrushTypeSelector") as ComboBox;
            this.radialDirectionSelector = this.GetTemplateChild("RadialDirectionSelector") as ComboBox;
            this.solidColorSpectrumEditor = this.GetTemplateChild("SolidColorSpectrumEditor") as SolidColorSpectrumEditor;
            this.solidColorChannelEditor = this.GetTemplateChild("SolidColorChannelEditor") as SolidColorChannelEditor;
            this.linearGradientEditor = this.GetTemplateChild("LinearGradientEditor") as LinearGradientEditor;
            this.radialStopsEditor = this.GetTemplateChild("RadialStopsEditor") as GradientStopsEditor;
            if (this.radialDirectionSelector != null)
            {
                // Each preset previews its direction with a black-to-white radial gradient.
                this.radialDirectionSelector.ItemsSource = Enum.GetValues<GradientDirection>().Select(direction =>
                {
                    RadialGradientBrush preview = new RadialGradientBrush();
                    preview.GradientStops.Add(new GradientStop { Color = Microsoft.UI.Colors.Black, Offset = 0 });
                    preview.GradientStops.Add(new GradientStop { Color = Microsoft.UI.Colors.White, Offset = 1 });
                    new RadialGradientInfo(preview).Direction = direction;
                    return new GradientPresetModel { Direction = direction, Background = preview };
                }).ToList();
            }

            this.Hook();
            this.UpdateBrushTypes();
            this.UpdateEditors();
        }

        private static void OnSelectedBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfColorPicker picker = d as SfColorPicker;
            if (!picker.publishing)
            {
                picker.Edit(e.NewValue as Brush);
            }
        }

        private static void OnBrushTypeOptionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SfColorPicker).UpdateBrushTypes();
        }

        /// <summary>
        /// Copies a solid, linear or radial brush; any other brush gives null.
        /// </summary>
        private static Brush Copy(Brush brush)
        {
            if (brush is SolidColorBrush solid)
            {
                return new SolidColorBrush(solid.Color) { Opacity = solid.Opacity };
            }

            Brush copy = null;
            if (brush is LinearGradientBrush linear)
            {
                copy = new LinearGradientBrush { StartPoint = linear.StartPoint, EndPoint = linear.EndPoint, SpreadMethod = linear.SpreadMethod, MappingMode = linear.MappingMode, Opacity = linear.Opacity };
            }
            else if (brush is RadialGradientBrush radial)
            {
                copy = new RadialGradientBrush { Center = radial.Center, GradientOrigin = radial.GradientOrigin, RadiusX = radial.RadiusX, RadiusY = radial.RadiusY, SpreadMethod = radial.SpreadMethod, MappingMode = radial.MappingMode, Opacity = radial.Opacity };
            }

            CopyStops(brush, copy);
            return copy;
        }

        /// <summary>
        /// Gives the stops of a linear or radial gradient, or null for any other brush.
        /// </summary>
        private static IList<GradientStop> StopsOf(Brush brush)
        {
            return (IList<GradientStop>)(brush as GradientBrush)?.GradientStops ?? (brush as RadialGradientBrush)?.GradientStops;
        }

        /// <summary>
        /// Adds copies of the source gradient's stops to the target gradient.
        /// </summary>
        private static void CopyStops(Brush source, Brush target)
        {
            IList<GradientStop> stops = StopsOf(source);
            if (stops != null && target != null)
            {
                foreach (GradientStop stop in stops)
                {
                    StopsOf(target).Add(new GradientStop { Color = stop.Color, Offset = stop.Offset });
                }
            }
        }

        /// <summary>
        /// Starts editing a copy of the brush, turned into the first allowed type when its own is not allowed.
        /// </summary>
        private void Edit(Brush brush)
        {
            if (this.ColorInfo != null)
            {
                this.ColorInfo.PropertyChanged -= this.OnColorInfoPropertyChanged;
            }

            this.workingBrush = Copy(brush);
            this.ColorInfo = this.workingBrush is SolidColorBrush solid ? new SolidColorInfo(solid)
                : this.workingBrush is LinearGradientBrush linear ? new LinearGradientInfo(linear)
                : this.workingBrush is RadialGradientBrush radial ? new RadialGradientInfo(radial)
                : null;
            if (this.ColorInfo != null)
            {
                this.ColorInfo.PropertyChanged += this.OnColorInfoPropertyChanged;
            }

            this.CheckBrushType();
        }

        /// <summary>
        /// Every edit of the brush gives out a new copy; selection changes are not edits.
        /// </summary>
        private void OnColorInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "SelectedStop" && e.PropertyName != "HSVColor" && e.PropertyName != "IsSelected")
            {
                this.publishing = true;
                this.SelectedBrush = Copy(this.workingBrush);
                this.publishing = false;
            }
        }

        /// <summary>
        /// Hands the brush information to the editor of its kind, shows that editor, and shows its
        /// kind in the selector.
        /// </summary>
        private void UpdateEditors()
        {
            RadialGradientInfo radial = this.ColorInfo as RadialGradientInfo;
            SolidColorInfo solid = radial != null ? this.radialActiveStop : this.ColorInfo as SolidColorInfo;
            if (this.solidColorSpectrumEditor != null)
            {
                this.solidColorSpectrumEditor.ColorInfo = solid;
            }

            if (this.solidColorChannelEditor != null)
            {
                this.solidColorChannelEditor.ColorInfo = solid;
            }

            if (this.linearGradientEditor != null)
            {
                this.linearGradientEditor.ColorInfo = this.ColorInfo as LinearGradientInfo;
            }

            if (this.radialStopsEditor != null)
            {
                this.radialStopsEditor.ActiveStop = this.radialActiveStop;
                this.radialStopsEditor.ColorInfo = radial;
            }

            if (this.radialDirectionSelector != null && radial != null)
            {
                this.radialDirectionSelector.SelectedIndex = (int)radial.Direction;
            }

            BrushTypeOptions type = this.ColorInfo is LinearGradientInfo ? BrushTypeOptions.LinearGradientBrush : radial != null ? BrushTypeOptions.RadialGradientBrush : BrushTypeOptions.SolidColorBrush;
            VisualStateManager.GoToState(this, type == BrushTypeOptions.LinearGradientBrush ? "Linear" : type == BrushTypeOptions.RadialGradientBrush ? "Radial" : "Solid", false);
            if (this.brushTypeSelector != null)
            {
                this.selectorUpdating = true;
                this.brushTypeSelector.SelectedIndex = this.brushTypes.IndexOf(type);
                this.selectorUpdating = false;
            }
        }

        /// <summary>
        /// Fills the selector with the brush types that <see cref="BrushTypeOptions"/> allows, hides it
        /// when there is no choice, and turns a brush of a type no longer allowed into the first one.
        /// </summary>
        private void UpdateBrushTypes()
        {
            this.brushTypes = new[] { BrushTypeOptions.SolidColorBrush, BrushTypeOptions.LinearGradientBrush, BrushTypeOptions.RadialGradientBrush }
                .Where(type => (this.BrushTypeOptions & type) == type).ToList();
            if (this.brushTypeSelector != null)
            {
                this.selectorUpdating = true;
                this.brushTypeSelector.ItemsSource = this.brushTypes.Select(type => EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource(
                    type == BrushTypeOptions.SolidColorBrush ? EditorsLocalizationResourceAccessor.Solid : type == BrushTypeOptions.LinearGradientBrush ? EditorsLocalizationResourceAccessor.Linear : EditorsLocalizationResourceAccessor.Radial)).ToList();
                this.selectorUpdating = false;
                this.brushTypeSelector.Visibility = this.brushTypes.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
                // The linear editor's layout follows the selector's visibility.
                this.linearGradientEditor?.UpdateAxisInputState();
            }

            this.CheckBrushType();
        }

        /// <summary>
        /// Turns a brush of a type that <see cref="BrushTypeOptions"/> does not allow into the first allowed
        /// one, else shows it in its editor.
        /// </summary>
        private void CheckBrushType()
        {
            BrushTypeOptions current = this.workingBrush is LinearGradientBrush ? BrushTypeOptions.LinearGradientBrush : this.workingBrush is RadialGradientBrush ? BrushTypeOptions.RadialGradientBrush : BrushTypeOptions.SolidColorBrush;
            if (this.brushTypes.Count > 0 && !this.brushTypes.Contains(current))
            {
                this.ChangeBrushType(this.brushTypes[0]);
            }
            else
            {
                this.UpdateEditors();
            }
        }

        private void OnBrushTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = this.brushTypeSelector.SelectedIndex;
            if (!this.selectorUpdating && index >= 0 && index < this.brushTypes.Count)
            {
                this.ChangeBrushType(this.brushTypes[index]);
            }
        }

        private void OnRadialDirectionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ColorInfo is RadialGradientInfo radial && this.radialDirectionSelector.SelectedItem is GradientPresetModel preset)
            {
                radial.Direction = preset.Direction;
            }
        }

        /// <summary>
        /// Gives out a brush of the type made from the current one: a gradient keeps its stops, a
        /// solid color becomes a gradient from that color to white, and a gradient becomes its
        /// selected stop's color.
        /// </summary>
        private void ChangeBrushType(BrushTypeOptions type)
        {
            Windows.UI.Color color = (this.workingBrush as SolidColorBrush)?.Color ?? Microsoft.UI.Colors.Black;
            GradientStopInfo selectedStop = (this.ColorInfo as GradientInfo)?.SelectedStop;
            if (selectedStop != null)
            {
                color = ColorHelper.ToSystemColor(selectedStop.Color);
            }

            if (type == BrushTypeOptions.SolidColorBrush)
            {
                this.SelectedBrush = new SolidColorBrush(color);
                return;
            }

            Brush brush = type == BrushTypeOptions.LinearGradientBrush ? new LinearGradientBrush { StartPoint = new Windows.Foundation.Point(0, 0.5), EndPoint = new Windows.Foundation.Point(1, 0.5) } : new RadialGradientBrush();
            CopyStops(this.workingBrush, brush);
            if (StopsOf(this.workingBrush) == null)
            {
                StopsOf(brush).Add(new GradientStop { Color = color, Offset = 0 });
                StopsOf(brush).Add(new GradientStop { Color = Microsoft.UI.Colors.White, Offset = 1 });
            }

            this.SelectedBrush = brush;
        }

        private void Hook()
        {
            if (this.brushTypeSelector != null)
            {
                this.brushTypeSelector.SelectionChanged += this.OnBrushTypeSelectionChanged;
            }

            if (this.radialDirectionSelector != null)
            {
                this.radialDirectionSelector.SelectionChanged += this.OnRadialDirectionSelectionChanged;
            }
        }

        private void UnHook()
        {
            if (this.brushTypeSelector != null)
            {
                this.brushTypeSelector.SelectionChanged -= this.OnBrushTypeSelectionChanged;
            }

            if (this.radialDirectionSelector != null)
            {
                this.radialDirectionSelector.SelectionChanged -= this.OnRadialDirectionSelectionChanged;
            }
        }

        #endregion
    }
}
