/*
 * Edits a color through channel inputs: four number boxes and four sliders for the selected color
 * model, a separate alpha box and slider, a hex text box, a combo box of localized model names,
 * and a toggle that expands the editors. OnApplyTemplate fetches these template parts and
 * HookEvents attaches their events; Loaded repeats that attachment, while Unloaded and Dispose
 * undo it. A slider or box change is passed to UpdateTemp as one of five nullable values and is
 * then followed by UpdateView. A hex edit is checked with ColorHelper.FromHex before it is
 * accepted and is then written to ColorInfo.Color. Changes to ColorInfo's Color call UpdateView,
 * and the dependency properties pick the visual states for input mode, alpha, hex and expander
 * visibility.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Syncfusion.UI.Xaml.Core;
using Windows.Globalization.NumberFormatting;
using Windows.UI;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents SolidColorChannelEditor.
    /// </summary>
    public partial class SolidColorChannelEditor : Control, IDisposable
    {
        /// <summary>
        /// Channel inputs 1 to 4 pair with sliders 1 to 4 by number. The value handlers pass
        /// channel n's value as argument n+1 of UpdateTemp, and alpha as the first argument. All of
        /// these template parts stay null until OnApplyTemplate runs.
        /// </summary>
        NumberBox channelInput1;
        NumberBox channelInput2;
        NumberBox channelInput3;
        NumberBox channelInput4;
        TextBox hexInput;
        Slider channelSlider1;
        Slider channelSlider2;
        Slider channelSlider3;
        Slider channelSlider4;
        NumberBox alphaChannelInput;
        Slider alphaChannelSlider;
        ComboBox colorChannels;
        ToggleButton moreButton;
        /// <summary>
        /// While this is true, both value handlers return at once, so slider and box changes made
        /// during that window are not passed to UpdateTemp or UpdateView.
        /// </summary>
        bool viewUpdating;
        /// <summary>
        /// Localized names in the order RGB, HSV, HSL, CMYK, given to the combo box as its
        /// ItemsSource in OnApplyTemplate.
        /// </summary>
        ObservableCollection<string> supportedChannels = new ObservableCollection<string>()
        {
            EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("RGB"),
            EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("HSV"),
            EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("HSL"),
            EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("CMYK")
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidColorChannelEditor"/> class.
        /// </summary>
        public SolidColorChannelEditor()
        {
            // Makes the control use the default style keyed on this type, which supplies the
            // template whose named parts OnApplyTemplate looks up.
            DefaultStyleKey = typeof(SolidColorChannelEditor);
            // Loaded re-attaches part events and Unloaded removes them, so a control taken out of
            // the tree and put back keeps responding; Dispose removes both subscriptions.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #region properties 

        /// <summary>
        /// Gets or sets a value indicating the color info.
        /// </summary>
        public SolidColorInfo ColorInfo
        {
            // Setting this runs OnColorInfoChanged, which moves the PropertyChanged subscription
            // from the old object to the new one and refreshes the view.
            get { return (SolidColorInfo)GetValue(ColorInfoProperty); }
            set { SetValue(ColorInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the color channels.
        /// </summary>
        public ColorChannelOptions ColorChannelOptions
        {
            // Defaults to ColorChannelOptions.All; a change runs OnColorChannelOptionsChanged.
            get { return (ColorChannelOptions)GetValue(ColorChannelOptionsProperty); }
            set { SetValue(ColorChannelOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the color channels input options.
        /// </summary>
        public ColorInputOptions ColorChannelInputOptions
        {
            // Defaults to ColorInputOptions.All, which selects the state showing both boxes and
            // sliders; a change re-picks the input visual state and then the alpha state.
            get { return (ColorInputOptions)GetValue(ColorChannelInputOptionsProperty); }
            set { SetValue(ColorChannelInputOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the alpha input options.
        /// </summary>
        public ColorInputOptions AlphaInputOptions
        {
            // Defaults to ColorInputOptions.All; only its TextInput flag is tested, so a value
            // without that flag collapses the alpha row.
            get { return (ColorInputOptions)GetValue(AlphaInputOptionsProperty); }
            set { SetValue(AlphaInputOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the color editors visibility mode.
        /// </summary>
        public ColorEditorsVisibilityMode ColorEditorsVisibilityMode
        {
            // Defaults to Inline; a change re-runs UpdateExpanderVisibility.
            get { return (ColorEditorsVisibilityMode)GetValue(ColorEditorsVisibilityModeProperty); }
            set { SetValue(ColorEditorsVisibilityModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether hexinput has to be visible
        /// </summary>
        public bool IsHexInputVisible
        {
            // Defaults to true; a change moves the control between the HexInputNormal and
            // HexInputCollapse visual states.
            get { return (bool)GetValue(IsHexInputVisibleProperty); }
            set { SetValue(IsHexInputVisibleProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ColorChannelOptions"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorChannelOptionsProperty =
            DependencyProperty.Register("ColorChannelOptions", typeof(ColorChannelOptions), typeof(SolidColorChannelEditor), new PropertyMetadata(ColorChannelOptions.All, OnColorChannelOptionsChanged));

        /// <summary>
        /// Identifies the <see cref="ColorEditorsVisibilityMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorEditorsVisibilityModeProperty =
           DependencyProperty.Register("ColorEditorsVisibilityMode", typeof(ColorEditorsVisibilityMode), typeof(SolidColorChannelEditor), new PropertyMetadata(ColorEditorsVisibilityMode.Inline, OnColorEditorsVisibilityModeChanged));

        /// <summary>
        /// Identifies the <see cref="AlphaInputOptions"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AlphaInputOptionsProperty =
          DependencyProperty.Register("AlphaInputOptions", typeof(ColorInputOptions), typeof(SolidColorChannelEditor), new PropertyMetadata(ColorInputOptions.All, OnAlphaInputOptionsChanged));

        /// <summary>
        /// Represents the color channel input options
        /// </summary>
        public static readonly DependencyProperty ColorChannelInputOptionsProperty =
            DependencyProperty.Register("ColorChannelInputOptions", typeof(ColorInputOptions), typeof(SolidColorChannelEditor), new PropertyMetadata(ColorInputOptions.All, OnColorChannelInputOptionsChanged));

        /// <summary>
        /// Identifies the <see cref="ColorInfo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorInfoProperty =
          DependencyProperty.Register("ColorInfo", typeof(SolidColorInfo), typeof(SolidColorChannelEditor), new PropertyMetadata(null, OnColorInfoChanged));

		/// <summary>
		/// Identifies if the hex input is to be visible.
		/// </summary>
		public static readonly DependencyProperty IsHexInputVisibleProperty =
			DependencyProperty.Register("IsHexInputVisible", typeof(bool), typeof(SolidColorChannelEditor), new PropertyMetadata(true, OnHexInputVisibleChanged));
        #endregion
        #region Public Method

        /// <summary>
        /// To dispose the control.
        /// </summary>
        public void Dispose()
        {
            // Runs the shared cleanup, then stops the finalizer from running for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// To dispose the control.
        /// </summary>
        /// <param name="disposing">Returns if true.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Events are detached before the fields are cleared, because UnHookEvents skips any
            // part that is already null and would leave its handlers attached.
            UnHookEvents();
            colorChannels = null;
            hexInput = null;
            moreButton = null;
            channelSlider1 = null;
            channelSlider2 = null;
            channelSlider3 = null;
            channelSlider4 = null;
            alphaChannelSlider = null;
            channelInput1 = null;
            channelInput2 = null;
            channelInput3 = null;
            channelInput4 = null;
            alphaChannelInput = null;
            // Once these handlers are removed, a later Loaded no longer calls HookEvents, so the
            // cleared parts stay unhooked.
            Loaded -= OnLoaded;
            Unloaded -= OnUnloaded;
        }
        #endregion
        #region override

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Detaches handlers from the previous template's parts before their fields are
            // overwritten below; otherwise those old parts would keep calling into this control.
            UnHookEvents();
            // One formatter is shared by all five number boxes; rounding to an increment of 1 with
            // zero fraction digits makes them display channel values as whole numbers.
            var decimalFormatter = new DecimalFormatter
            {
                NumberRounder = new IncrementNumberRounder { Increment = 1 },
                FractionDigits = 0,
            };
            // Parts are looked up by name, and the as-casts yield null when a part is missing or
            // has a different type.
            channelInput1 = GetTemplateChild("ChannelInput1") as NumberBox;
            channelInput2 = GetTemplateChild("ChannelInput2") as NumberBox;
            channelInput3 = GetTemplateChild("ChannelInput3") as NumberBox;
            channelInput4 = GetTemplateChild("ChannelInput4") as NumberBox;
            alphaChannelInput = GetTemplateChild("AlphaChannelInput") as NumberBox;
            // These assignments have no null check, so the template must contain all five
            // NumberBox parts or a NullReferenceException is thrown here.
            channelInput1.NumberFormatter = decimalFormatter;
            channelInput2.NumberFormatter = decimalFormatter;
            channelInput3.NumberFormatter = decimalFormatter;
            channelInput4.NumberFormatter = decimalFormatter;
            alphaChannelInput.NumberFormatter = decimalFormatter;
            channelSlider1 = GetTemplateChild("ChannelSlider1") as Slider;
            channelSlider2 = GetTemplateChild("ChannelSlider2") as Slider;
            channelSlider3 = GetTemplateChild("ChannelSlider3") as Slider;
            channelSlider4 = GetTemplateChild("ChannelSlider4") as Slider;
            alphaChannelSlider = GetTemplateChild("AlphaChannelSlider") as Slider;
            if(alphaChannelSlider != null)
            {
                Border checkerBackgroundBorder = VisualTree.FindDescendantByName(alphaChannelSlider, "CheckerBackgroundBorder") as Border;
                // Gives the alpha slider its checkered background through SliderBackgroundBrushes,
                // and only when that slider part exists.
                SliderBackgroundBrushes.UpdateCheckeredBackgroundBrush(alphaChannelSlider);
            }
            moreButton = GetTemplateChild("MoreButton") as ToggleButton;
            colorChannels = GetTemplateChild("ColorChannels") as ComboBox;
            // The combo box part is also required here, since ItemsSource is set without a null
            // check.
            colorChannels.ItemsSource = supportedChannels;
            hexInput = GetTemplateChild("HexInput") as TextBox;
            // Events are attached only after every part field is set, because HookEvents skips
            // parts that are still null.
            HookEvents();
            // Re-applies the channel model and every visual state so a new template reflects the
            // current property values; OnColorChannelInputOptionsChanged also re-picks the alpha
            // state.
            OnChannelChanged();
            UpdateExpanderVisibility();
            OnHexInputVisibleChanged();
            OnColorChannelInputOptionsChanged();
        }
        #endregion
        #region DP CallBacks 

        /// <summary>
        /// Called when the color editors visibility mode changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        static void OnColorEditorsVisibilityModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var colorChannelEditor = sender as SolidColorChannelEditor;
            colorChannelEditor.UpdateExpanderVisibility();
        }

        /// <summary>
        /// Called when the alpha input options changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        static void OnAlphaInputOptionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var colorChannelEditor = sender as SolidColorChannelEditor;
            colorChannelEditor.UpdateAlphaVisbility();
        }

        /// <summary>
        /// Called when the hex visibility changed
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        static void OnHexInputVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var channelEditor = d as SolidColorChannelEditor;
            channelEditor.OnHexInputVisibleChanged();
        }

        /// <summary>
        /// Called when the channelinput options changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        static void OnColorChannelInputOptionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var colorChannelEditor = sender as SolidColorChannelEditor;
            colorChannelEditor.OnColorChannelInputOptionsChanged();
        }

        /// <summary>
        /// Called when the color info changed.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        static void OnColorInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as SolidColorChannelEditor;
            // Unsubscribing the old value first means an info object that is no longer assigned
            // stops triggering UpdateView on this editor.
            var oldInfo = e.OldValue as ColorInfo;
            if (oldInfo != null)
            {
                oldInfo.PropertyChanged -= editor.OnColorInfoPropertyChanged;
            }

            // When the new value is null, nothing is attached and the view is not refreshed, so
            // the controls keep showing whatever they last displayed.
            if (editor.ColorInfo != null)
            {
                editor.ColorInfo.PropertyChanged += editor.OnColorInfoPropertyChanged;
                editor.UpdateView();
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Picks the input-mode visual state from ColorChannelInputOptions, using the CMYK variant
        /// when the combo box's selected item text equals "CMYK". All flags set gives InputNormal.
        /// A value without TextInput gives SliderInput, even if SliderInput is also absent. A value
        /// with TextInput but without SliderInput gives TextInput. If no branch applies, the input
        /// state is left as it was.
        /// </summary>
        void OnColorChannelInputOptionsChanged()
        {
            if ((ColorChannelInputOptions & ColorInputOptions.All) == ColorInputOptions.All)
            {
                if(this.colorChannels != null && this.colorChannels.SelectedItem != null && this.colorChannels.SelectedItem.ToString() == "CMYK")
                { VisualStateManager.GoToState(this, "InputNormalCMYK", false); }
                else
                { VisualStateManager.GoToState(this, "InputNormal", false); }
            }
            else if ((ColorChannelInputOptions & ColorInputOptions.TextInput) != ColorInputOptions.TextInput)
            {
                if (this.colorChannels != null && this.colorChannels.SelectedItem != null && this.colorChannels.SelectedItem.ToString() == "CMYK")
                { VisualStateManager.GoToState(this, "SliderInputCMYK", false); }
                else
                { VisualStateManager.GoToState(this, "SliderInput", false); }
            }
            else if ((ColorChannelInputOptions & ColorInputOptions.SliderInput) != ColorInputOptions.SliderInput)
            {
                if (this.colorChannels != null && this.colorChannels.SelectedItem != null && this.colorChannels.SelectedItem.ToString() == "CMYK")
                { VisualStateManager.GoToState(this, "TextInputCMYK", false); }
                else
                { VisualStateManager.GoToState(this, "TextInput", false); }
            }

            // The alpha state also depends on ColorChannelInputOptions, so it is re-picked after
            // every input-mode change.
            UpdateAlphaVisbility();
        }

        void OnHexInputVisibleChanged()
        {
            if (IsHexInputVisible)
            {
                VisualStateManager.GoToState(this, "HexInputNormal", false);
            }
            else
            {
                VisualStateManager.GoToState(this, "HexInputCollapse", false);
            }
        }

        /// <summary>
        /// Shows alpha only when AlphaInputOptions includes TextInput, and then matches the channel
        /// layout: All gives AlphaNormal, otherwise TextInput gives AlphaInputNormal, otherwise
        /// SliderInput gives AlphaSliderNormal. For example, AlphaInputOptions set to SliderInput
        /// alone lacks TextInput, so it gives AlphaCollapsed.
        /// </summary>
        void UpdateAlphaVisbility()
        {
            if ((AlphaInputOptions & ColorInputOptions.TextInput) == ColorInputOptions.TextInput)
            {
                if ((ColorChannelInputOptions & ColorInputOptions.All) == ColorInputOptions.All)
                { VisualStateManager.GoToState(this, "AlphaNormal", false); }
                else if ((ColorChannelInputOptions & ColorInputOptions.TextInput) == ColorInputOptions.TextInput)
                { VisualStateManager.GoToState(this, "AlphaInputNormal", false); }
                else if ((ColorChannelInputOptions & ColorInputOptions.SliderInput) == ColorInputOptions.SliderInput)
                { VisualStateManager.GoToState(this, "AlphaSliderNormal", false); }
            }
            else
            {
                VisualStateManager.GoToState(this, "AlphaCollapsed", false);
            }
        }

        /// <summary>
        /// Each part is checked for null, so this can run before a template is applied or after
        /// Dispose; removing a handler that was never added has no effect.
        /// </summary>
        void UnHookEvents()
        {
            if (channelInput1 != null)
            {
                channelInput1.ValueChanged -= OnTextInputChanged;
            }

            if (channelInput2 != null)
            {
                channelInput2.ValueChanged -= OnTextInputChanged;
            }

            if (channelInput3 != null)
            {
                channelInput3.ValueChanged -= OnTextInputChanged;
            }

            if (channelInput4 != null)
            {
                channelInput4.ValueChanged -= OnTextInputChanged;
            }

            if (alphaChannelInput != null)
            {
                alphaChannelInput.ValueChanged -= OnTextInputChanged;
            }

            if (channelSlider1 != null)
            {
                channelSlider1.ValueChanged -= OnSliderInputChanged;
            }

            if (channelSlider2 != null)
            {
                channelSlider2.ValueChanged -= OnSliderInputChanged;
            }

            if (channelSlider3 != null)
            {
                channelSlider3.ValueChanged -= OnSliderInputChanged;
            }

            if (channelSlider4 != null)
            {
                channelSlider4.ValueChanged -= OnSliderInputChanged;
            }

            if (alphaChannelSlider != null)
            {
                alphaChannelSlider.ValueChanged -= OnSliderInputChanged;
            }

            if (moreButton != null)
            {
                moreButton.Click -= OnMoreButtonClick;
            }

            if (colorChannels != null)
            {
                colorChannels.SelectionChanged -= OnSelectedChannelChanged;
            }

            if (hexInput != null)
            {
                hexInput.BeforeTextChanging -= OnHexValueChanging;
            }

            if (hexInput != null)
            {
                hexInput.TextChanged -= OnHexValueChanged;
            }
        }

        void HookEvents()
        {
            // Removing first means repeated calls, as from OnLoaded and OnApplyTemplate, never
            // attach a handler twice and so never run it twice for one change.
            UnHookEvents();
            if (channelInput1 != null)
            {
                channelInput1.ValueChanged += OnTextInputChanged;
            }

            if (channelInput2 != null)
            {
                channelInput2.ValueChanged += OnTextInputChanged;
            }

            if (channelInput3 != null)
            {
                channelInput3.ValueChanged += OnTextInputChanged;
            }

            if (channelInput4 != null)
            {
                channelInput4.ValueChanged += OnTextInputChanged;
            }

            if (alphaChannelInput != null)
            {
                alphaChannelInput.ValueChanged += OnTextInputChanged;
            }

            if (channelSlider1 != null)
            {
                channelSlider1.ValueChanged += OnSliderInputChanged;
            }

            if (channelSlider2 != null)
            {
                channelSlider2.ValueChanged += OnSliderInputChanged;
            }

            if (channelSlider3 != null)
            {
                channelSlider3.ValueChanged += OnSliderInputChanged;
            }

            if (channelSlider4 != null)
            {
                channelSlider4.ValueChanged += OnSliderInputChanged;
            }

            if (alphaChannelSlider != null)
            {
                alphaChannelSlider.ValueChanged += OnSliderInputChanged;
            }

            if (moreButton != null)
            {
                moreButton.Click += OnMoreButtonClick;
            }

            if (colorChannels != null)
            {
                colorChannels.SelectionChanged += OnSelectedChannelChanged;
            }

            if (hexInput != null)
            {
                hexInput.BeforeTextChanging += OnHexValueChanging;
            }

            if (hexInput != null)
            {
                hexInput.TextChanged += OnHexValueChanged;
            }
        }

        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // With its handlers dropped while out of the tree, the control no longer reacts to
            // part events until it loads again.
            UnHookEvents();
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Re-attaches the handlers that OnUnloaded removed.
            UnHookEvents();
            HookEvents();
        }

        void OnColorInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the Color property refreshes the view; other property changes on the info
            // object are ignored here.
            if (e.PropertyName == nameof(Editors.SolidColorInfo.Color))
            {
                UpdateView();
            }
        }

        /// <summary>
        /// Maps ColorEditorsVisibilityMode to a visual state. In Expandable mode, the toggle's
        /// checked state chooses EditorExpanded or EditorExpandable, and if there is no toggle
        /// part, no state is set.
        /// </summary>
        void UpdateExpanderVisibility()
        {
            if (this.ColorEditorsVisibilityMode == ColorEditorsVisibilityMode.Inline)
            {
                VisualStateManager.GoToState(this, "Normal", false);
            }
            else if (this.ColorEditorsVisibilityMode == ColorEditorsVisibilityMode.Collapsed)
            {
                VisualStateManager.GoToState(this, "EditorCollapsed", false);
            }
            else if (this.ColorEditorsVisibilityMode == ColorEditorsVisibilityMode.Expandable)
            {
                if (moreButton != null)
                {
                    if (moreButton.IsChecked == true)
                    {
                        VisualStateManager.GoToState(this, "EditorExpanded", false);
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "EditorExpandable", false);
                    }
                }
            }
        }

        void OnMoreButtonClick(object sender, RoutedEventArgs e)
        {
            // Each click re-reads IsChecked, so in Expandable mode toggling switches between the
            // expanded and expandable states; in other modes the click re-applies the same state.
            UpdateExpanderVisibility();
        }

        void OnHexValueChanged(object sender, TextChangedEventArgs e)
        {
            // The write to ColorInfo.Color happens only while the box has focus, so text set while
            // the box is unfocused does not push a color back into ColorInfo.
            var color = ColorHelper.FromHex(hexInput.Text);
            if (hexInput.FocusState != FocusState.Unfocused)
            { this.ColorInfo.Color = color; }
        }

        void OnHexValueChanging(TextBox sender, TextBoxBeforeTextChangingEventArgs args)
        {
            // The parsed color is discarded, because the call only tests the text. An edit that
            // FromHex rejects with FormatException or ArgumentException is cancelled, and the box
            // keeps its previous text.
            var data = args.NewText;
            try
            {
                var color = ColorHelper.FromHex(data);
            }
            catch (FormatException)
            {
                args.Cancel = true;
            }
            catch (ArgumentException)
            {
                args.Cancel = true;
            }
        }

        void OnSelectedChannelChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-runs channel setup each time the user picks a different color model in the combo
            // box.
            OnChannelChanged();
        }

        void OnSliderInputChanged(object sender, RangeBaseValueChangedEventArgs e)
        {
            if (viewUpdating)
            {
                return;
            }

            // Before the template is applied the combo box is null, so the change is ignored.
            if (colorChannels == null)
            {
                return;
            }

            // At most one of these is set, chosen by the sender: alpha goes in the first, and
            // slider n goes in position n+1. An unknown sender leaves all five null. For example,
            // moving channelSlider3 to 120 calls UpdateTemp(null, null, null, 120, null).
            double? inputVal1 = null;
            double? inputVal2 = null;
            double? inputVal3 = null;
            double? inputVal4 = null;
            double? inputVal5 = null;

            if (sender == this.alphaChannelSlider)
            {
                inputVal1 = this.alphaChannelSlider.Value;
            }
            else if (sender == this.channelSlider1)
            {
                inputVal2 = this.channelSlider1.Value;
            }
            else if (sender == this.channelSlider2)
            {
                inputVal3 = this.channelSlider2.Value;
            }
            else if (sender == this.channelSlider3)
            {
                inputVal4 = this.channelSlider3.Value;
            }
            else if (sender == this.channelSlider4)
            {
                inputVal5 = this.channelSlider4.Value;
            }

            UpdateTemp(inputVal1, inputVal2, inputVal3, inputVal4, inputVal5);

            // The view is refreshed after each accepted slider change.
            UpdateView();
        }

        void OnTextInputChanged(NumberBox sender, NumberBoxValueChangedEventArgs args)
        {
            if (viewUpdating)
            {
                return;
            }

            if (colorChannels == null)
            {
                return;
            }

            // Uses the same mapping as the slider handler. NumberBox.Value is NaN when a box is
            // cleared, and that NaN is passed to UpdateTemp unchanged.
            double? inputVal1 = null;
            double? inputVal2 = null;
            double? inputVal3 = null;
            double? inputVal4 = null;
            double? inputVal5 = null;

            if (sender == this.alphaChannelInput)
                inputVal1 = this.alphaChannelInput.Value;
            else if (sender == this.channelInput1)
                inputVal2 = this.channelInput1.Value;
            else if (sender == this.channelInput2)
                inputVal3 = this.channelInput2.Value;
            else if (sender == this.channelInput3)
                inputVal4 = this.channelInput3.Value;
            else if (sender == this.channelInput4)
                inputVal5 = this.channelInput4.Value;

            UpdateTemp(inputVal1, inputVal2, inputVal3, inputVal4, inputVal5);
            UpdateView();
        }
        #endregion

    }
}
