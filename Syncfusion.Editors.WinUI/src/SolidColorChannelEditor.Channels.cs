using System;
using System.Globalization;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The channels of <see cref="SolidColorChannelEditor"/>: which color models it offers, the
    /// ranges and backgrounds of their sliders, and the round trip between inputs and color.
    /// </summary>
    public partial class SolidColorChannelEditor
    {
        #region Fields

        /// <summary>
        /// The resource keys of the color models, in the order of <see cref="ColorChannelOptions"/>'s
        /// flags and of the combo box items.
        /// </summary>
        private static readonly string[] ChannelKeys = { "RGB", "HSV", "HSL", "CMYK" };

        #endregion

        #region Properties

        /// <summary>
        /// Gets the selected color model: 0 RGB, 1 HSV, 2 HSL, 3 CMYK. No selection is RGB.
        /// </summary>
        private int SelectedModel
        {
            get
            {
                string item = this.colorChannels?.SelectedItem as string;
                return Math.Max(0, Array.FindIndex(ChannelKeys, key => EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource(key) == item));
            }
        }

        #endregion

        #region Methods

        static void OnColorChannelOptionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SolidColorChannelEditor).OnColorChannelOptionsChanged();
        }

        /// <summary>
        /// Keeps in the combo box only the models <see cref="ColorChannelOptions"/> allows, and keeps
        /// the selected model when it is still offered, else selects the first.
        /// </summary>
        void OnColorChannelOptionsChanged()
        {
            object selected = this.colorChannels?.SelectedItem;
            this.supportedChannels.Clear();
            for (int i = 0; i < ChannelKeys.Length; i++)
            {
                if (((int)this.ColorChannelOptions & (1 << i)) != 0)
                {
                    this.supportedChannels.Add(EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource(ChannelKeys[i]));
                }
            }

            if (this.colorChannels != null && this.supportedChannels.Count > 0)
            {
                this.colorChannels.SelectedIndex = Math.Max(0, this.supportedChannels.IndexOf(selected as string));
            }
        }

        /// <summary>
        /// Sets the sliders' ranges and backgrounds and the number boxes' ranges for the selected
        /// model, goes to its input states, and shows the color in it.
        /// </summary>
        void OnChannelChanged()
        {
            if (this.colorChannels == null)
            {
                return;
            }

            if (this.colorChannels.SelectedIndex < 0 && this.supportedChannels.Count > 0)
            {
                this.colorChannels.SelectedIndex = 0;
            }

            double[] maxima;
            Brush[] backgrounds;
            switch (this.SelectedModel)
            {
                case 1:
                    maxima = new double[] { 359, 100, 100, 100 };
                    backgrounds = new Brush[] { SliderBackgroundBrushes.HUE, SliderBackgroundBrushes.HSV_S(), SliderBackgroundBrushes.HSV_V(), null };
                    break;
                case 2:
                    maxima = new double[] { 359, 100, 100, 100 };
                    backgrounds = new Brush[] { SliderBackgroundBrushes.HUE, SliderBackgroundBrushes.HSL_S(), SliderBackgroundBrushes.HSL_L(), null };
                    break;
                case 3:
                    maxima = new double[] { 100, 100, 100, 100 };
                    backgrounds = new Brush[] { SliderBackgroundBrushes.CMYK_C(), SliderBackgroundBrushes.CMYK_M(), SliderBackgroundBrushes.CMYK_Y(), SliderBackgroundBrushes.CMYK_K() };
                    break;
                default:
                    maxima = new double[] { 255, 255, 255, 255 };
                    backgrounds = new Brush[] { SliderBackgroundBrushes.RGB_R(), SliderBackgroundBrushes.RGB_G(), SliderBackgroundBrushes.RGB_B(), null };
                    break;
            }

            // Narrowing a range can move a value, which must not be taken as input.
            this.viewUpdating = true;
            Slider[] sliders = { this.channelSlider1, this.channelSlider2, this.channelSlider3, this.channelSlider4, this.alphaChannelSlider };
            NumberBox[] inputs = { this.channelInput1, this.channelInput2, this.channelInput3, this.channelInput4, this.alphaChannelInput };
            for (int i = 0; i < sliders.Length; i++)
            {
                double maximum = i < 4 ? maxima[i] : 100;
                if (sliders[i] != null)
                {
                    sliders[i].Maximum = maximum;
                    sliders[i].Background = i < 4 ? backgrounds[i] : SliderBackgroundBrushes.RGB_A();
                }

                if (inputs[i] != null)
                {
                    inputs[i].Minimum = 0;
                    inputs[i].Maximum = maximum;
                }
            }

            this.viewUpdating = false;
            this.OnColorChannelInputOptionsChanged();
            this.UpdateView();
        }

        /// <summary>
        /// Replaces the one channel that was edited and writes the color to ColorInfo. Alpha is in
        /// percent; the other values are in the selected model's ranges. A NaN, which a cleared
        /// number box reports, leaves the color as it is.
        /// </summary>
        void UpdateTemp(double? alpha, double? value1, double? value2, double? value3, double? value4)
        {
            if (this.ColorInfo == null || double.IsNaN(alpha ?? value1 ?? value2 ?? value3 ?? value4 ?? 0))
            {
                return;
            }

            RGBColor rgb = this.ColorInfo.Color;
            switch (this.SelectedModel)
            {
                case 1:
                    HSVColor hsv = this.ColorInfo.HSVColor;
                    hsv.H = value1 ?? hsv.H;
                    hsv.S = value2 ?? hsv.S;
                    hsv.V = value3 ?? hsv.V;
                    hsv.A = alpha ?? hsv.A;
                    this.ColorInfo.HSVColor = hsv;
                    break;
                case 2:
                    // Written as HSV with the HSL hue, so a hue set on a gray is kept.
                    HSLColor hsl = ColorHelper.ToHsl(rgb);
                    hsl.H = value1 ?? this.ColorInfo.HSVColor.H;
                    hsl.S = value2 ?? hsl.S;
                    hsl.L = value3 ?? hsl.L;
                    hsl.A = alpha ?? hsl.A;
                    HSVColor fromHsl = ColorHelper.ToHsv(ColorHelper.FromHsl(hsl));
                    fromHsl.H = hsl.H;
                    this.ColorInfo.HSVColor = fromHsl;
                    break;
                case 3:
                    CMYKColor cmyk = ColorHelper.ToCmyk(rgb);
                    cmyk.C = value1 ?? cmyk.C;
                    cmyk.M = value2 ?? cmyk.M;
                    cmyk.Y = value3 ?? cmyk.Y;
                    cmyk.K = value4 ?? cmyk.K;
                    cmyk.A = alpha ?? cmyk.A;
                    this.ColorInfo.Color = ColorHelper.FromCmyk(cmyk);
                    break;
                default:
                    rgb.R = value1 ?? rgb.R;
                    rgb.G = value2 ?? rgb.G;
                    rgb.B = value3 ?? rgb.B;
                    rgb.A = alpha.HasValue ? alpha.Value * 2.55 : rgb.A;
                    this.ColorInfo.Color = rgb;
                    break;
            }
        }

        /// <summary>
        /// Shows ColorInfo's color in the sliders, number boxes and hex box of the selected model.
        /// The hex box is not rewritten while it has focus, so typing in it is not disturbed.
        /// </summary>
        void UpdateView()
        {
            if (this.ColorInfo == null)
            {
                return;
            }

            RGBColor rgb = this.ColorInfo.Color;
            HSVColor hsv = this.ColorInfo.HSVColor;
            double[] values;
            switch (this.SelectedModel)
            {
                case 1:
                    values = new[] { hsv.H, hsv.S, hsv.V, 0 };
                    break;
                case 2:
                    // HSL shares the hue with HSV, where it survives grays.
                    HSLColor hsl = ColorHelper.ToHsl(rgb);
                    values = new[] { hsv.H, hsl.S, hsl.L, 0 };
                    break;
                case 3:
                    CMYKColor cmyk = ColorHelper.ToCmyk(rgb);
                    values = new[] { cmyk.C, cmyk.M, cmyk.Y, cmyk.K };
                    break;
                default:
                    values = new[] { rgb.R, rgb.G, rgb.B, 0 };
                    break;
            }

            this.viewUpdating = true;
            Slider[] sliders = { this.channelSlider1, this.channelSlider2, this.channelSlider3, this.channelSlider4, this.alphaChannelSlider };
            NumberBox[] inputs = { this.channelInput1, this.channelInput2, this.channelInput3, this.channelInput4, this.alphaChannelInput };
            for (int i = 0; i < sliders.Length; i++)
            {
                double value = i < 4 ? values[i] : rgb.A / 2.55;
                if (sliders[i] != null)
                {
                    sliders[i].Value = value;
                }

                if (inputs[i] != null)
                {
                    inputs[i].Value = value;
                }
            }

            if (this.hexInput != null && this.hexInput.FocusState == FocusState.Unfocused)
            {
                Windows.UI.Color color = ColorHelper.ToSystemColor(rgb);
                this.hexInput.Text = string.Format(CultureInfo.InvariantCulture, color.A == 255 ? "#{1:X2}{2:X2}{3:X2}" : "#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
            }

            this.viewUpdating = false;
        }

        #endregion
    }
}
