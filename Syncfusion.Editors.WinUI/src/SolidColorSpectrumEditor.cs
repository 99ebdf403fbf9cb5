/*
 * Keeps a ColorSpectrum, a slider for the one HSV channel the spectrum does not show, and an alpha
 * slider in step with a SolidColorInfo. The working color lives in tempColor in the spectrum's own
 * vector form. A new ColorInfo, or an HSVColor change on it, rewrites tempColor and calls
 * Invalidate, which pushes the color into the controls and writes ColorInfo.Color. User input goes
 * the other way: the controls are read back into a vector, which becomes tempColor before the same
 * push runs. The viewChanging flag mutes the input handlers while code sets control values, so a
 * push does not feed back into itself.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using System.ComponentModel;
using System.Numerics;
using Syncfusion.UI.Xaml.Core;
using System.Globalization;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// A control for editing solid colors through color spectrum.
    /// </summary>
    public class SolidColorSpectrumEditor : Control, IDisposable
    {
        /// <summary>
        /// Loaded and Unloaded attach and detach the part handlers, so the editor only listens to
        /// its parts while it is in the tree.
        /// </summary>
        public SolidColorSpectrumEditor()
        {
            this.DefaultStyleKey = typeof(SolidColorSpectrumEditor);
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #region Fields
        /// <summary>
        /// The property backing for the <see cref="AlphaInputOptions"/> property.
        /// </summary>
        public static readonly DependencyProperty AlphaInputOptionsProperty = DependencyProperty.Register("AlphaInputOptions", typeof(ColorInputOptions), typeof(SolidColorSpectrumEditor), new PropertyMetadata(ColorInputOptions.All, OnAlphaInputOptionsChanged));

        /// <summary>
        /// The property backing for the <see cref="ColorInfo"/> property.
        /// </summary>
        public static readonly DependencyProperty ColorInfoProperty = DependencyProperty.Register("ColorInfo", typeof(SolidColorInfo), typeof(SolidColorSpectrumEditor), new PropertyMetadata(null, OnColorInfoChanged));

        /// <summary>
        /// The property backing for the <see cref="ColorSpectrumComponents"/> property.
        /// </summary>
        public static readonly DependencyProperty ColorSpectrumComponentsProperty = DependencyProperty.Register("ColorSpectrumComponents", typeof(ColorSpectrumComponents), typeof(SolidColorSpectrumEditor), new PropertyMetadata(ColorSpectrumComponents.HueSaturation, OnColorSpectrumComponentsChanged));
        /// <summary>
        /// The property backing for the <see cref="ColorSpectrumShape"/> property.
        /// </summary>
        public static readonly DependencyProperty ColorSpectrumShapeProperty = DependencyProperty.Register("ColorSpectrumShape", typeof(ColorSpectrumShape), typeof(SolidColorSpectrumEditor), new PropertyMetadata(ColorSpectrumShape.Box));

        /// <summary>
        /// Template part "Spectrum". Its HsvColor is the starting point of every user edit and
        /// receives tempColor on every push. It is null until a template is applied.
        /// </summary>
        private ColorSpectrum spectrum;

        /// <summary>
        /// Its meaning follows sliderComponent: a percentage with Maximum 100 for saturation or
        /// value, or degrees with Maximum 359 for hue.
        /// </summary>
        private Slider spectrumSlider;

        /// <summary>
        /// Alpha as a percentage, 0 to 100, turned into the vector's W fraction by dividing by 100.
        /// </summary>
        private Slider spectrumAlpha;

        /// <summary>
        /// The HSV channel the spectrumSlider drives. The default, Value, matches the default
        /// HueSaturation spectrum.
        /// </summary>
        private ColorPickerHsvChannel sliderComponent = ColorPickerHsvChannel.Value;

        /// <summary>
        /// X is hue in degrees, while Y, Z and W are saturation, value and alpha as 0 to 1
        /// fractions. For example, hue 200, 50% saturation, 80% value and full alpha is (200, 0.5,
        /// 0.8, 1).
        /// </summary>
        private Vector4 tempColor;

        /// <summary>
        /// True while OnChannelChanged or OnApplyColor set control values. OnSpectrumInputChanged
        /// ignores events raised in that window.
        /// </summary>
        private bool viewChanging;

        /// <summary>
        /// Taken from the thumbs named "HorizontalThumb". They stay null if no such thumb or
        /// tooltip is found, and each use checks for that.
        /// </summary>
        private ToolTip sliderTooltip, alphaTooltip;
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the info of the color being editted.
        /// </summary>
        public SolidColorInfo ColorInfo
        {
            get { return (SolidColorInfo)GetValue(ColorInfoProperty); }
            set { SetValue(ColorInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets current color input options for alpha in <see cref="SolidColorSpectrumEditor"/>.
        /// </summary>
        /// <value>
        /// The default value is <see cref="ColorInputOptions.All"/>
        /// </value>
        public ColorInputOptions AlphaInputOptions
        {
            get { return (ColorInputOptions)GetValue(AlphaInputOptionsProperty); }
            set { SetValue(AlphaInputOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets which color spectrum will be shown in this <see cref="SolidColorSpectrumEditor"/>.
        /// </summary>
        /// <value>
        /// The default value is <see cref="ColorSpectrumComponents.HueSaturation"/>
        /// </value>
        public ColorSpectrumComponents ColorSpectrumComponents
        {
            get { return (ColorSpectrumComponents)GetValue(ColorSpectrumComponentsProperty); }
            set { SetValue(ColorSpectrumComponentsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the shape of this <see cref="SolidColorSpectrumEditor"/>.
        /// </summary>
        /// <value>
        /// The default value is <see cref="ColorSpectrumShape.Box"/>
        /// </value>
        public ColorSpectrumShape ColorSpectrumShape
        {
            get { return (ColorSpectrumShape)GetValue(ColorSpectrumShapeProperty); }
            set { SetValue(ColorSpectrumShapeProperty, value); }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Releases all the unmanaged resources of this <see cref="SolidColorSpectrumEditor"/>.
        /// </summary>
        /// <remarks>
        /// This method suppresses the Finalization only when it is overriden
        /// by derived types that implements <see cref="Microsoft.UI.Xaml.DependencyObject"/>.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Performs all the clean up actions.
        /// </summary>
        /// <param name="disposing"> If true, calls the virtual method.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Handlers are unhooked before the part references are dropped, because a control that
            // is dropped would otherwise stay subscribed. Setting ColorInfo to null runs
            // OnColorInfoChanged, which detaches from the old instance's PropertyChanged.
            UnHook();
            this.spectrum = null;
            this.spectrumSlider = null;
            this.spectrumAlpha = null;
            this.sliderTooltip = null;
            this.alphaTooltip = null;
            ColorInfo = null;

            Loaded -= OnLoaded;
            Unloaded -= OnUnloaded;
        }

        /// <summary>
        /// Builds the visual tree for <see cref="SolidColorSpectrumEditor"/>.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The lookup runs before the part fields are reassigned. On the first template it
            // therefore finds nothing, and the tooltips are picked up later in OnLoaded.
            GetThumbsTooltip();
            // Detaches from the previous template's parts before the fields are overwritten with
            // the new ones.
            UnHook();
            spectrum = GetTemplateChild("Spectrum") as ColorSpectrum;
            spectrumSlider = GetTemplateChild("SpectrumSlider") as Slider;
            spectrumAlpha = GetTemplateChild("SpectrumAlpha") as Slider;
            SliderBackgroundBrushes.UpdateCheckeredBackgroundBrush(spectrumAlpha);
            Hook();
            UpdateAlphaSlider();
            // Sets the slider's Maximum and background for the current channel on the parts just
            // found.
            OnChannelChanged();
        }

        /// <summary>
        /// Updates the data of the <see cref="ColorInfo"/> based on the user inputs.
        /// </summary>
        protected override Windows.Foundation.Size ArrangeOverride(Windows.Foundation.Size finalSize)
        {
            // Each arrange pushes tempColor into the controls and ColorInfo. This also syncs a
            // color that was set before the template parts existed.
            OnApplyColor();
            return base.ArrangeOverride(finalSize);
        }

        #endregion

        #region Static Methods
        /// <summary>
        /// Scales the 0 to 1 fractions to 0 to 100 and keeps hue as is. For example, (200, 0.5,
        /// 0.8, 1) becomes H 200, S 50, V 80, A 100.
        /// </summary>
        static private HSVColor ToHSV(Vector4 vector)
        {
            return new HSVColor
            {
                H = vector.X,
                S = vector.Y * 100d,
                V = vector.Z * 100d,
                A = vector.W * 100d,
            };
        }

        /// <summary>
        /// Inverse of ToHSV: it casts to float and divides the percentages by 100, so S 50 becomes
        /// Y 0.5.
        /// </summary>
        static private Vector4 FromHSV(HSVColor hsv)
        {
            return new Vector4
            {
                X = (float)hsv.H,
                Y = (float)hsv.S / 100f,
                Z = (float)hsv.V / 100f,
                W = (float)hsv.A / 100f,
            };
        }


        static private void OnColorSpectrumComponentsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SolidColorSpectrumEditor editor = sender as SolidColorSpectrumEditor;
            // A different spectrum pairing changes which channel the slider edits, so the slider
            // is set up again.
            editor.OnChannelChanged();
        }

        static private void OnAlphaInputOptionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SolidColorSpectrumEditor editor = sender as SolidColorSpectrumEditor;
            editor.UpdateAlphaSlider();
        }

        /// <summary>
        /// Detaches from the old ColorInfo so it no longer drives this editor. It then seeds
        /// tempColor from the new instance's Color and subscribes to its changes.
        /// </summary>
        static private void OnColorInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SolidColorSpectrumEditor editor = d as SolidColorSpectrumEditor;
            ColorInfo old = e.OldValue as ColorInfo;
            if (old != null)
            {
                old.PropertyChanged -= editor.OnColorInfoPropertyChanged;
            }
            if (editor.ColorInfo != null)
            {
                editor.tempColor = FromHSV(ColorHelper.ToHsv(editor.ColorInfo.Color));
                editor.ColorInfo.PropertyChanged += editor.OnColorInfoPropertyChanged;
                editor.Invalidate();
            }
        }

        /// <summary>
        /// Only the "HSVColor" property name refreshes the editor. Other property changes are
        /// ignored here.
        /// </summary>
        private void OnColorInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HSVColor")
            {
                tempColor = FromHSV(ColorInfo.HSVColor);
                Invalidate();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tests the SliderInput flag in AlphaInputOptions. If it is set the "Normal" visual state
        /// is used, otherwise "TextInput", without transitions.
        /// </summary>
        private void UpdateAlphaSlider()
        {
            if ((AlphaInputOptions & ColorInputOptions.SliderInput) == ColorInputOptions.SliderInput)
            {
                VisualStateManager.GoToState(this, "Normal", false);
            }
            else
            {
                VisualStateManager.GoToState(this, "TextInput", false);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            UnHook();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            GetThumbsTooltip();
            Hook();
        }

        private void GetThumbsTooltip()
        {
            // The alpha thumb is searched only when spectrumSlider exists, because both are looked
            // up together after the template is in place.
            if (spectrumSlider != null)
            {
                FrameworkElement element = VisualTree.FindDescendantByName(spectrumSlider, "HorizontalThumb");
                if (element != null)
                {
                    sliderTooltip = ToolTipService.GetToolTip(element) as ToolTip;
                }
                element = VisualTree.FindDescendantByName(spectrumAlpha, "HorizontalThumb");
                if (element != null)
                {
                    alphaTooltip = ToolTipService.GetToolTip(element) as ToolTip;
                }
            }
        }

        private void UnHook()
        {
            if (spectrum != null)
            {
                spectrum.ColorChanged -= OnSpectrumInputChanged;
            }

            if (spectrumSlider != null)
            {
                spectrumSlider.ValueChanged -= OnSpectrunInputChanged;
            }

            if (spectrumAlpha != null)
            {
                spectrumAlpha.ValueChanged -= OnSpectrunInputChanged;
            }
        }

        private void Hook()
        {
            // Unhooking first means repeated calls from OnApplyTemplate and OnLoaded never attach
            // the same handler twice.
            UnHook();
            if (spectrum != null)
            {
                spectrum.ColorChanged += OnSpectrumInputChanged;
            }

            if (spectrumSlider != null)
            {
                spectrumSlider.ValueChanged += OnSpectrunInputChanged;
            }

            if (spectrumAlpha != null)
            {
                spectrumAlpha.ValueChanged += OnSpectrunInputChanged;
            }
        }

        /// <summary>
        /// viewChanging is raised because changing Maximum can move the slider's Value, which
        /// raises ValueChanged. That change must not be taken as user input.
        /// </summary>
        private void OnChannelChanged()
        {
            viewChanging = true;
            switch (ColorSpectrumComponents)
            {
                case ColorSpectrumComponents.HueSaturation:
                case ColorSpectrumComponents.SaturationHue:
                    // The spectrum shows hue and saturation, so the slider edits value.
                    sliderComponent = ColorPickerHsvChannel.Value;
                    if (spectrumSlider != null)
                    {
                        spectrumSlider.Maximum = 100;
                        spectrumSlider.Background = SliderBackgroundBrushes.HSV_V();
                    }
                    break;
                case ColorSpectrumComponents.HueValue:
                case ColorSpectrumComponents.ValueHue:
                    // The spectrum shows hue and value, so the slider edits saturation.
                    sliderComponent = ColorPickerHsvChannel.Saturation;
                    if (spectrumSlider != null)
                    {
                        spectrumSlider.Maximum = 100;
                        spectrumSlider.Background = SliderBackgroundBrushes.HSV_S();
                    }
                    break;
                case ColorSpectrumComponents.SaturationValue:
                case ColorSpectrumComponents.ValueSaturation:
                    // The spectrum shows saturation and value, so the slider edits hue.
                    sliderComponent = ColorPickerHsvChannel.Hue;
                    if (spectrumSlider != null)
                    {
                        spectrumSlider.Maximum = 359;
                        spectrumSlider.Background = SliderBackgroundBrushes.HUE;
                    }
                    break;
            }
            viewChanging = false;
        }

        /// <summary>
        /// Pushes tempColor into the slider, the alpha slider and the spectrum, then writes it to
        /// ColorInfo.Color. It does nothing until both ColorInfo and the slider part exist.
        /// </summary>
        private void OnApplyColor()
        {
            if (ColorInfo != null && spectrumSlider != null)
            {
                viewChanging = true;
                HSVColor hsv = ToHSV(tempColor);
                switch (sliderComponent)
                {
                    case ColorPickerHsvChannel.Hue:
                        // Hue is assigned only when it differs. Saturation and value are assigned
                        // unconditionally.
                        if (spectrumSlider.Value != hsv.H)
                        {
                            spectrumSlider.Value = hsv.H;
                        }
                        break;
                    case ColorPickerHsvChannel.Saturation:
                        spectrumSlider.Value = hsv.S;
                        break;
                    case ColorPickerHsvChannel.Value:
                        spectrumSlider.Value = hsv.V;
                        break;
                }
                spectrumAlpha.Value = hsv.A;
                // The spectrum is updated only when its color differs from tempColor.
                if (spectrum.HsvColor != tempColor)
                {
                    spectrum.HsvColor = tempColor;
                }
                // ColorInfo.Color is built from the same HSV values, including alpha. For example,
                // A 100 gives a fully opaque color.
                ColorInfo.Color = ColorHelper.FromHsv(hsv);
                viewChanging = false;
            }
        }

        /// <summary>
        /// Adapts a slider ValueChanged event to the shared input handler.
        /// </summary>
        private void OnSpectrunInputChanged(object sender, RangeBaseValueChangedEventArgs e)
        {
            OnSpectrumInputChanged();
        }

        /// <summary>
        /// Adapts the spectrum's ColorChanged event to the shared input handler.
        /// </summary>
        private void OnSpectrumInputChanged(ColorSpectrum sender, ColorChangedEventArgs args)
        {
            OnSpectrumInputChanged();
        }

        /// <summary>
        /// Rebuilds the color from the controls. It starts from the spectrum's vector, replaces W
        /// with alpha/100, then replaces the slider's channel. For example, with the slider on
        /// Value at 80 and alpha at 50, Z becomes 0.8 and W becomes 0.5.
        /// </summary>
        private void OnSpectrumInputChanged()
        {
            if (!viewChanging)
            {
                var vector = spectrum.HsvColor;
                vector.W = (float)spectrumAlpha.Value / 100f;
                switch (sliderComponent)
                {
                    case ColorPickerHsvChannel.Hue:
                        // Hue is stored in degrees, unscaled, as ToHSV expects.
                        vector.X = (float)spectrumSlider.Value;
                        break;
                    case ColorPickerHsvChannel.Saturation:
                        vector.Y = (float)spectrumSlider.Value / 100f;
                        break;
                    case ColorPickerHsvChannel.Value:
                        vector.Z = (float)spectrumSlider.Value / 100f;
                        break;
                }

                var rgb = ColorHelper.FromHsv(ToHSV(vector));
                // Alpha is forced to opaque (255) so the color text in the slider tooltip ignores
                // opacity, which has its own tooltip.
                rgb.A = 255;
                var WebColor = ColorHelper.GetColorName(ColorHelper.ToSystemColor(rgb));
                var name = sliderComponent.ToString();
                // The slider value is truncated to an integer for display, so 80.7 shows as "Value
                // 80 (name)".
                var value = (int)spectrumSlider.Value;
                if (sliderTooltip != null)
                {
                    sliderTooltip.Content = string.Format(CultureInfo.InvariantCulture, "{0} {1} ({2})", name, value, WebColor);
                }

                if (alphaTooltip != null)
                {
                    alphaTooltip.Content = string.Format(CultureInfo.InvariantCulture, "{0}% opacity", (int)spectrumAlpha.Value);

                }

                // Only a real change updates tempColor and pushes it to ColorInfo. Events that
                // leave the color the same cause no further work.
                if (tempColor != vector)
                {
                    tempColor = vector;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Single refresh entry point used by both ColorInfo changes and user input.
        /// </summary>
        private void Invalidate()
        {
            OnApplyColor();
        }


        #endregion
    }
}
