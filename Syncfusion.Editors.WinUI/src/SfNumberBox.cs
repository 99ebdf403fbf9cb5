using System.Globalization;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Windows.Globalization.NumberFormatting;
using Windows.System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents a text box for a number within a range, with up and down buttons, keys that step the
    /// number, and a clear button.
    /// </summary>
    public class SfNumberBox : Control
    {
        #region Dependency Properties

        /// <summary>
        /// The DependencyProperty backing the <see cref="Value"/> property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double?), typeof(SfNumberBox), new PropertyMetadata(null, OnValueChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Minimum"/> property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(SfNumberBox), new PropertyMetadata(double.MinValue, OnRangeChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Maximum"/> property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(SfNumberBox), new PropertyMetadata(double.MaxValue, OnRangeChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="AllowNull"/> property.
        /// </summary>
        public static readonly DependencyProperty AllowNullProperty = DependencyProperty.Register(nameof(AllowNull), typeof(bool), typeof(SfNumberBox), new PropertyMetadata(true, OnRangeChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="SmallChange"/> property.
        /// </summary>
        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register(nameof(SmallChange), typeof(double), typeof(SfNumberBox), new PropertyMetadata(1d));

        /// <summary>
        /// The DependencyProperty backing the <see cref="LargeChange"/> property.
        /// </summary>
        public static readonly DependencyProperty LargeChangeProperty = DependencyProperty.Register(nameof(LargeChange), typeof(double), typeof(SfNumberBox), new PropertyMetadata(10d));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Culture"/> property.
        /// </summary>
        public static readonly DependencyProperty CultureProperty = DependencyProperty.Register(nameof(Culture), typeof(CultureInfo), typeof(SfNumberBox), new PropertyMetadata(null, OnDisplayChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="NumberFormatter"/> property.
        /// </summary>
        public static readonly DependencyProperty NumberFormatterProperty = DependencyProperty.Register(nameof(NumberFormatter), typeof(INumberFormatter), typeof(SfNumberBox), new PropertyMetadata(null, OnDisplayChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="CustomFormat"/> property.
        /// </summary>
        public static readonly DependencyProperty CustomFormatProperty = DependencyProperty.Register(nameof(CustomFormat), typeof(string), typeof(SfNumberBox), new PropertyMetadata(null, OnDisplayChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="PlaceholderText"/> property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextProperty = DependencyProperty.Register(nameof(PlaceholderText), typeof(string), typeof(SfNumberBox), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The DependencyProperty backing the <see cref="IsEditable"/> property.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register(nameof(IsEditable), typeof(bool), typeof(SfNumberBox), new PropertyMetadata(true, OnDisplayChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="ShowClearButton"/> property.
        /// </summary>
        public static readonly DependencyProperty ShowClearButtonProperty = DependencyProperty.Register(nameof(ShowClearButton), typeof(bool), typeof(SfNumberBox), new PropertyMetadata(true, OnDisplayChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="TextBoxVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty TextBoxVisibilityProperty = DependencyProperty.Register(nameof(TextBoxVisibility), typeof(Visibility), typeof(SfNumberBox), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// The DependencyProperty backing the <see cref="UpDownPlacementMode"/> property.
        /// </summary>
        public static readonly DependencyProperty UpDownPlacementModeProperty = DependencyProperty.Register(nameof(UpDownPlacementMode), typeof(NumberBoxUpDownPlacementMode), typeof(SfNumberBox), new PropertyMetadata(NumberBoxUpDownPlacementMode.Inline, OnDisplayChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="InputScope"/> property.
        /// </summary>
        public static readonly DependencyProperty InputScopeProperty = DependencyProperty.Register(nameof(InputScope), typeof(InputScope), typeof(SfNumberBox), new PropertyMetadata(null));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Header"/> property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(object), typeof(SfNumberBox), new PropertyMetadata(null));

        /// <summary>
        /// The DependencyProperty backing the <see cref="HeaderTemplate"/> property.
        /// </summary>
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfNumberBox), new PropertyMetadata(null));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Description"/> property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(object), typeof(SfNumberBox), new PropertyMetadata(null));

        #endregion

        #region Fields

        private TextBox textBox;

        private ButtonBase upButton;

        private ButtonBase downButton;

        private ButtonBase clearButton;

        /// <summary>
        /// Whether the pointer is over the control, for the compact placement of the buttons.
        /// </summary>
        private bool isPointerOver;

        /// <summary>
        /// The text last shown for the value; while the box still shows it, Commit leaves the value as it is.
        /// </summary>
        private string shownText;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfNumberBox"/> class.
        /// </summary>
        public SfNumberBox()
        {
            this.DefaultStyleKey = typeof(SfNumberBox);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the number, kept within <see cref="Minimum"/> and <see cref="Maximum"/>; null
        /// only when <see cref="AllowNull"/> is true.
        /// </summary>
        public double? Value
        {
            get { return (double?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the smallest value.
        /// </summary>
        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the largest value.
        /// </summary>
        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value may be null (an empty text).
        /// </summary>
        public bool AllowNull
        {
            get { return (bool)this.GetValue(AllowNullProperty); }
            set { this.SetValue(AllowNullProperty, value); }
        }

        /// <summary>
        /// Gets or sets the step of the up and down buttons and keys.
        /// </summary>
        public double SmallChange
        {
            get { return (double)this.GetValue(SmallChangeProperty); }
            set { this.SetValue(SmallChangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the step of the PageUp and PageDown keys.
        /// </summary>
        public double LargeChange
        {
            get { return (double)this.GetValue(LargeChangeProperty); }
            set { this.SetValue(LargeChangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the culture used with <see cref="CustomFormat"/> and for parsing; null takes the
        /// current culture.
        /// </summary>
        public CultureInfo Culture
        {
            get { return (CultureInfo)this.GetValue(CultureProperty); }
            set { this.SetValue(CultureProperty, value); }
        }

        /// <summary>
        /// Gets or sets the formatter of the value; when set, it is used before <see cref="CustomFormat"/>.
        /// </summary>
        public INumberFormatter NumberFormatter
        {
            get { return (INumberFormatter)this.GetValue(NumberFormatterProperty); }
            set { this.SetValue(NumberFormatterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the .NET numeric format string of the value.
        /// </summary>
        public string CustomFormat
        {
            get { return (string)this.GetValue(CustomFormatProperty); }
            set { this.SetValue(CustomFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text shown when there is no value.
        /// </summary>
        public string PlaceholderText
        {
            get { return (string)this.GetValue(PlaceholderTextProperty); }
            set { this.SetValue(PlaceholderTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the number can be typed.
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)this.GetValue(IsEditableProperty); }
            set { this.SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the clear button is shown.
        /// </summary>
        public bool ShowClearButton
        {
            get { return (bool)this.GetValue(ShowClearButtonProperty); }
            set { this.SetValue(ShowClearButtonProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the text box.
        /// </summary>
        public Visibility TextBoxVisibility
        {
            get { return (Visibility)this.GetValue(TextBoxVisibilityProperty); }
            set { this.SetValue(TextBoxVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets where the up and down buttons are shown.
        /// </summary>
        public NumberBoxUpDownPlacementMode UpDownPlacementMode
        {
            get { return (NumberBoxUpDownPlacementMode)this.GetValue(UpDownPlacementModeProperty); }
            set { this.SetValue(UpDownPlacementModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the input scope of the text box.
        /// </summary>
        public InputScope InputScope
        {
            get { return (InputScope)this.GetValue(InputScopeProperty); }
            set { this.SetValue(InputScopeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header content.
        /// </summary>
        public object Header
        {
            get { return this.GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the header.
        /// </summary>
        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)this.GetValue(HeaderTemplateProperty); }
            set { this.SetValue(HeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content shown below the text box.
        /// </summary>
        public object Description
        {
            get { return this.GetValue(DescriptionProperty); }
            set { this.SetValue(DescriptionProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes the template's text box and buttons.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            if (this.textBox != null)
            {
                this.textBox.PreviewKeyDown -= this.OnTextBoxPreviewKeyDown;
                this.textBox.LostFocus -= this.OnTextBoxLostFocus;
            }

            if (this.upButton != null)
            {
                this.upButton.Click -= this.OnUpButtonClick;
            }

            if (this.downButton != null)
            {
                this.downButton.Click -= this.OnDownButtonClick;
            }

            if (this.clearButton != null)
            {
                this.clearButton.Click -= this.OnClearButtonClick;
            }

            base.OnApplyTemplate();
            this.textBox = this.GetTemplateChild("TextBox") as TextBox;
            this.upButton = this.GetTemplateChild("UpButton") as ButtonBase;
            this.downButton = this.GetTemplateChild("DownButton") as ButtonBase;
            this.clearButton = this.GetTemplateChild("ClearButton") as ButtonBase;
            if (this.textBox != null)
            {
                this.textBox.PreviewKeyDown += this.OnTextBoxPreviewKeyDown;
                this.textBox.LostFocus += this.OnTextBoxLostFocus;
            }

            if (this.upButton != null)
            {
                this.upButton.Click += this.OnUpButtonClick;
            }

            if (this.downButton != null)
            {
                this.downButton.Click += this.OnDownButtonClick;
            }

            if (this.clearButton != null)
            {
                this.clearButton.Click += this.OnClearButtonClick;
            }

            this.UpdateDisplay();
        }

        /// <summary>
        /// Shows the up and down buttons in compact placement while the pointer is over the control.
        /// </summary>
        protected override void OnPointerEntered(PointerRoutedEventArgs e)
        {
            base.OnPointerEntered(e);
            this.isPointerOver = true;
            this.UpdateButtons();
        }

        /// <summary>
        /// Hides the up and down buttons in compact placement when the pointer leaves.
        /// </summary>
        protected override void OnPointerExited(PointerRoutedEventArgs e)
        {
            base.OnPointerExited(e);
            this.isPointerOver = false;
            this.UpdateButtons();
        }

        /// <summary>
        /// Shows the up and down buttons in compact placement while the control has focus.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.UpdateButtons();
        }

        private static void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfNumberBox numberBox = (SfNumberBox)sender;
            double? value = NumberBoxHelper.Coerce(numberBox.Value, (double?)args.OldValue, numberBox.Minimum, numberBox.Maximum, numberBox.AllowNull);
            if (value != numberBox.Value)
            {
                numberBox.Value = value;
                return;
            }

            numberBox.UpdateDisplay();
        }

        private static void OnRangeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfNumberBox numberBox = (SfNumberBox)sender;
            numberBox.Value = NumberBoxHelper.Coerce(numberBox.Value, null, numberBox.Minimum, numberBox.Maximum, numberBox.AllowNull);
        }

        private static void OnDisplayChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SfNumberBox)sender).UpdateDisplay();
        }

        /// <summary>
        /// Shows the formatted value and the buttons.
        /// </summary>
        private void UpdateDisplay()
        {
            if (this.textBox != null)
            {
                this.textBox.Text = this.shownText = NumberBoxHelper.Format(this.Value, this.NumberFormatter, this.CustomFormat, this.Culture);
                this.textBox.IsReadOnly = !this.IsEditable;
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Shows the clear button and the up and down buttons as the properties place them.
        /// </summary>
        private void UpdateButtons()
        {
            if (this.clearButton != null)
            {
                this.clearButton.Visibility = this.ShowClearButton && this.IsEditable && this.Value != null ? Visibility.Visible : Visibility.Collapsed;
            }

            bool hasFocus = this.textBox != null && this.textBox.FocusState != FocusState.Unfocused;
            Visibility upDown = this.UpDownPlacementMode == NumberBoxUpDownPlacementMode.Inline || (this.UpDownPlacementMode == NumberBoxUpDownPlacementMode.Compact && (this.isPointerOver || hasFocus)) ? Visibility.Visible : Visibility.Collapsed;
            if (this.upButton != null && this.downButton != null)
            {
                this.upButton.Visibility = this.downButton.Visibility = upDown;
            }
        }

        /// <summary>
        /// Takes the typed text as the value; the text still shown leaves the value as it is, and text
        /// that is not a number puts back the last value.
        /// </summary>
        private void Commit()
        {
            if (this.textBox != null && this.IsEditable && NumberBoxHelper.TryParse(this.textBox.Text, this.NumberFormatter, this.Culture, out double? value, this.shownText))
            {
                this.Value = NumberBoxHelper.Coerce(value, this.Value, this.Minimum, this.Maximum, this.AllowNull);
            }

            this.UpdateDisplay();
        }

        /// <summary>
        /// Takes the typed text, then moves the value by the change.
        /// </summary>
        private void Step(double change)
        {
            this.Commit();
            this.Value = NumberBoxHelper.Step(this.Value, change, this.Minimum, this.Maximum);
        }

        private void OnTextBoxPreviewKeyDown(object sender, KeyRoutedEventArgs e)
        {
            switch (e.Key)
            {
                case VirtualKey.Enter:
                    this.Commit();
                    break;
                case VirtualKey.Up:
                    this.Step(this.SmallChange);
                    break;
                case VirtualKey.Down:
                    this.Step(-this.SmallChange);
                    break;
                case VirtualKey.PageUp:
                    this.Step(this.LargeChange);
                    break;
                case VirtualKey.PageDown:
                    this.Step(-this.LargeChange);
                    break;
                default:
                    return;
            }

            e.Handled = true;
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            this.Commit();
        }

        private void OnUpButtonClick(object sender, RoutedEventArgs e)
        {
            this.Step(this.SmallChange);
        }

        private void OnDownButtonClick(object sender, RoutedEventArgs e)
        {
            this.Step(-this.SmallChange);
        }

        private void OnClearButtonClick(object sender, RoutedEventArgs e)
        {
            this.Value = NumberBoxHelper.Coerce(null, 0, this.Minimum, this.Maximum, this.AllowNull);
        }

        #endregion
    }
}
