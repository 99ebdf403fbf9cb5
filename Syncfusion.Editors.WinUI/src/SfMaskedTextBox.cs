using System;
using System.Globalization;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Windows.ApplicationModel.DataTransfer;
using Windows.System;
using Windows.UI.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents a text box that takes only the characters its mask allows, shows the mask's literals
    /// and a prompt character at each empty position, and gives the value in the chosen format.
    /// </summary>
    public class SfMaskedTextBox : Control
    {
        #region Dependency Properties

        /// <summary>
        /// The DependencyProperty backing the <see cref="Mask"/> property.
        /// </summary>
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(nameof(Mask), typeof(string), typeof(SfMaskedTextBox), new PropertyMetadata(string.Empty, OnMaskChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Culture"/> property.
        /// </summary>
        public static readonly DependencyProperty CultureProperty = DependencyProperty.Register(nameof(Culture), typeof(CultureInfo), typeof(SfMaskedTextBox), new PropertyMetadata(null, OnMaskChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="PromptChar"/> property.
        /// </summary>
        public static readonly DependencyProperty PromptCharProperty = DependencyProperty.Register(nameof(PromptChar), typeof(char), typeof(SfMaskedTextBox), new PropertyMetadata('_', OnMaskChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="MaskType"/> property.
        /// </summary>
        public static readonly DependencyProperty MaskTypeProperty = DependencyProperty.Register(nameof(MaskType), typeof(MaskedTextBoxMaskType), typeof(SfMaskedTextBox), new PropertyMetadata(MaskedTextBoxMaskType.Simple, OnMaskChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="ValueMaskFormat"/> property.
        /// </summary>
        public static readonly DependencyProperty ValueMaskFormatProperty = DependencyProperty.Register(nameof(ValueMaskFormat), typeof(MaskedTextBoxMaskFormat), typeof(SfMaskedTextBox), new PropertyMetadata(MaskedTextBoxMaskFormat.ExcludePromptAndLiterals, OnMaskChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Value"/> property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(object), typeof(SfMaskedTextBox), new PropertyMetadata(null, OnValueChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Header"/> property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(object), typeof(SfMaskedTextBox), new PropertyMetadata(null));

        /// <summary>
        /// The DependencyProperty backing the <see cref="HeaderTemplate"/> property.
        /// </summary>
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfMaskedTextBox), new PropertyMetadata(null));

        /// <summary>
        /// The DependencyProperty backing the <see cref="Description"/> property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(object), typeof(SfMaskedTextBox), new PropertyMetadata(null));

        /// <summary>
        /// The DependencyProperty backing the <see cref="ErrorType"/> property.
        /// </summary>
        public static readonly DependencyProperty ErrorTypeProperty = DependencyProperty.Register(nameof(ErrorType), typeof(ErrorType), typeof(SfMaskedTextBox), new PropertyMetadata(ErrorType.Default));

        /// <summary>
        /// The DependencyProperty backing the <see cref="ErrorContent"/> property.
        /// </summary>
        public static readonly DependencyProperty ErrorContentProperty = DependencyProperty.Register(nameof(ErrorContent), typeof(string), typeof(SfMaskedTextBox), new PropertyMetadata("Invalid input"));

        /// <summary>
        /// The DependencyProperty backing the <see cref="ErrorContentTemplate"/> property.
        /// </summary>
        public static readonly DependencyProperty ErrorContentTemplateProperty = DependencyProperty.Register(nameof(ErrorContentTemplate), typeof(DataTemplate), typeof(SfMaskedTextBox), new PropertyMetadata(null));

        /// <summary>
        /// The DependencyProperty backing the <see cref="CustomErrorIcon"/> property.
        /// </summary>
        public static readonly DependencyProperty CustomErrorIconProperty = DependencyProperty.Register(nameof(CustomErrorIcon), typeof(ImageSource), typeof(SfMaskedTextBox), new PropertyMetadata(null));

        /// <summary>
        /// The DependencyProperty backing the <see cref="CustomErrorBorderBrush"/> property.
        /// </summary>
        public static readonly DependencyProperty CustomErrorBorderBrushProperty = DependencyProperty.Register(nameof(CustomErrorBorderBrush), typeof(SolidColorBrush), typeof(SfMaskedTextBox), new PropertyMetadata(null));

        #endregion

        #region Fields

        /// <summary>
        /// The key tables that turn key codes into characters.
        /// </summary>
        private readonly NumbersAndSpecialCharactersList keyCharacters = new NumbersAndSpecialCharactersList();

        /// <summary>
        /// The mask rules and the current text.
        /// </summary>
        private MaskedEditHandler handler;

        /// <summary>
        /// The template's text box.
        /// </summary>
        private TextBoxExt textBox;

        /// <summary>
        /// Set while the control itself writes Value or the text box's text.
        /// </summary>
        private bool isUpdating;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfMaskedTextBox"/> class.
        /// </summary>
        public SfMaskedTextBox()
        {
            this.DefaultStyleKey = typeof(SfMaskedTextBox);
            this.handler = new MaskedEditHandler(this.Mask, this.MaskType, this.PromptChar, this.Culture);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs before the value changes by typing; the change is refused when the handler sets
        /// Cancel or clears IsValid.
        /// </summary>
        public event EventHandler<MaskedTextBoxValueChangingEventArgs> ValueChanging;

        /// <summary>
        /// Occurs when the value has changed.
        /// </summary>
        public event EventHandler<MaskedTextBoxValueChangedEventArgs> ValueChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the mask that the typed text must follow; an empty mask takes any text.
        /// </summary>
        public string Mask
        {
            get { return (string)this.GetValue(MaskProperty); }
            set { this.SetValue(MaskProperty, value); }
        }

        /// <summary>
        /// Gets or sets the culture that gives the mask's separators and currency symbol; null takes the
        /// current culture.
        /// </summary>
        public CultureInfo Culture
        {
            get { return (CultureInfo)this.GetValue(CultureProperty); }
            set { this.SetValue(CultureProperty, value); }
        }

        /// <summary>
        /// Gets or sets the character shown at each empty position of the mask.
        /// </summary>
        public char PromptChar
        {
            get { return (char)this.GetValue(PromptCharProperty); }
            set { this.SetValue(PromptCharProperty, value); }
        }

        /// <summary>
        /// Gets or sets how the mask is read: simple or regular expression.
        /// </summary>
        public MaskedTextBoxMaskType MaskType
        {
            get { return (MaskedTextBoxMaskType)this.GetValue(MaskTypeProperty); }
            set { this.SetValue(MaskTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the value holds the literals and prompt characters.
        /// </summary>
        public MaskedTextBoxMaskFormat ValueMaskFormat
        {
            get { return (MaskedTextBoxMaskFormat)this.GetValue(ValueMaskFormatProperty); }
            set { this.SetValue(ValueMaskFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value: the text in the <see cref="ValueMaskFormat"/>.
        /// </summary>
        public object Value
        {
            get { return this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Gets the text as shown, with literals and prompt characters (with no mask, the value's text).
        /// </summary>
        public string Text
        {
            get { return this.handler.MaskProperties.Count == 0 ? this.Value?.ToString() ?? string.Empty : this.handler.Text; }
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

        /// <summary>
        /// Gets or sets the kind of error the text box shows.
        /// </summary>
        public ErrorType ErrorType
        {
            get { return (ErrorType)this.GetValue(ErrorTypeProperty); }
            set { this.SetValue(ErrorTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the error text.
        /// </summary>
        public string ErrorContent
        {
            get { return (string)this.GetValue(ErrorContentProperty); }
            set { this.SetValue(ErrorContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the error text.
        /// </summary>
        public DataTemplate ErrorContentTemplate
        {
            get { return (DataTemplate)this.GetValue(ErrorContentTemplateProperty); }
            set { this.SetValue(ErrorContentTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the icon shown when <see cref="ErrorType"/> is Custom.
        /// </summary>
        public ImageSource CustomErrorIcon
        {
            get { return (ImageSource)this.GetValue(CustomErrorIconProperty); }
            set { this.SetValue(CustomErrorIconProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border brush used when <see cref="ErrorType"/> is Custom.
        /// </summary>
        public SolidColorBrush CustomErrorBorderBrush
        {
            get { return (SolidColorBrush)this.GetValue(CustomErrorBorderBrushProperty); }
            set { this.SetValue(CustomErrorBorderBrushProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes the template's text box and shows the text in it.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            if (this.textBox != null)
            {
                this.textBox.PreviewKeyDown -= this.OnTextBoxPreviewKeyDown;
                this.textBox.Paste -= this.OnTextBoxPaste;
                this.textBox.TextChanged -= this.OnTextBoxTextChanged;
            }

            base.OnApplyTemplate();
            this.textBox = this.GetTemplateChild("TextBox") as TextBoxExt;
            if (this.textBox != null)
            {
                this.textBox.PreviewKeyDown += this.OnTextBoxPreviewKeyDown;
                this.textBox.Paste += this.OnTextBoxPaste;
                this.textBox.TextChanged += this.OnTextBoxTextChanged;
                this.ShowText(0);
            }
        }

        private static void OnMaskChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfMaskedTextBox maskedTextBox = (SfMaskedTextBox)sender;
            maskedTextBox.handler = new MaskedEditHandler(maskedTextBox.Mask, maskedTextBox.MaskType, maskedTextBox.PromptChar, maskedTextBox.Culture);
            maskedTextBox.handler.SetValue(maskedTextBox.Value?.ToString());
            maskedTextBox.ShowText(0);
            maskedTextBox.UpdateValue(false);
        }

        private static void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfMaskedTextBox maskedTextBox = (SfMaskedTextBox)sender;
            if (maskedTextBox.isUpdating)
            {
                return;
            }

            maskedTextBox.handler.SetValue(args.NewValue?.ToString());
            maskedTextBox.ShowText(0);
            maskedTextBox.UpdateValue(false);
            maskedTextBox.ValueChanged?.Invoke(maskedTextBox, new MaskedTextBoxValueChangedEventArgs { OldValue = args.OldValue, NewValue = maskedTextBox.Value, IsMaskCompleted = maskedTextBox.handler.IsMaskCompleted });
        }

        /// <summary>
        /// Writes the text into the text box and puts the caret.
        /// </summary>
        private void ShowText(int caret)
        {
            if (this.textBox == null)
            {
                return;
            }

            this.isUpdating = true;
            this.textBox.Text = this.Text;
            this.textBox.SelectionStart = Math.Max(0, Math.Min(caret, this.textBox.Text.Length));
            this.isUpdating = false;
        }

        /// <summary>
        /// Sets Value from the text; when raised by an edit, the change goes through ValueChanging
        /// first and false is returned when it is refused.
        /// </summary>
        private bool UpdateValue(bool raiseEvents)
        {
            object oldValue = this.Value;
            object newValue = this.handler.MaskProperties.Count == 0 ? this.textBox?.Text ?? oldValue : this.handler.GetValue(this.ValueMaskFormat);
            if (Equals(oldValue, newValue))
            {
                return true;
            }

            if (raiseEvents)
            {
                MaskedTextBoxValueChangingEventArgs changing = new MaskedTextBoxValueChangingEventArgs { OldValue = oldValue, NewValue = newValue, IsValid = true };
                this.ValueChanging?.Invoke(this, changing);
                if (changing.Cancel || !changing.IsValid)
                {
                    return false;
                }
            }

            this.isUpdating = true;
            this.Value = newValue;
            this.isUpdating = false;
            if (raiseEvents)
            {
                this.ValueChanged?.Invoke(this, new MaskedTextBoxValueChangedEventArgs { OldValue = oldValue, NewValue = newValue, IsMaskCompleted = this.handler.IsMaskCompleted });
            }

            return true;
        }

        /// <summary>
        /// Ends an edit: updates the value and shows the text with the caret where the edit left it;
        /// a refused change puts back the text and caret from before the edit.
        /// </summary>
        private void EndEdit(int caret, int oldCaret, string oldText)
        {
            if (!this.UpdateValue(true))
            {
                this.handler.SetValue(oldText);
                caret = oldCaret;
            }

            this.ShowText(caret);
        }

        /// <summary>
        /// Types the characters at the caret, over the selection.
        /// </summary>
        private void TypeText(string value)
        {
            string oldText = this.handler.Text;
            int start = this.textBox.SelectionStart;
            int caret = start;
            if (this.textBox.SelectionLength > 0)
            {
                this.handler.Clear(start, this.textBox.SelectionLength);
            }

            foreach (char c in value)
            {
                int next = this.handler.Insert(caret, c);
                caret = next < 0 ? caret : next;
            }

            this.EndEdit(caret, start, oldText);
        }

        private void OnTextBoxPreviewKeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (this.handler.MaskProperties.Count == 0)
            {
                return;
            }

            int start = this.textBox.SelectionStart;
            if (e.Key == VirtualKey.Back || e.Key == VirtualKey.Delete)
            {
                string oldText = this.handler.Text;
                int caret = start;
                if (this.textBox.SelectionLength > 0)
                {
                    this.handler.Clear(start, this.textBox.SelectionLength);
                }
                else
                {
                    caret = e.Key == VirtualKey.Back ? this.handler.Back(start) : this.handler.Delete(start);
                }

                e.Handled = true;
                this.EndEdit(caret, start, oldText);
                return;
            }

            bool shift = IsKeyState(VirtualKey.Shift, CoreVirtualKeyStates.Down);
            bool capsLock = IsKeyState(VirtualKey.CapitalLock, CoreVirtualKeyStates.Locked);
            bool altOrControl = IsKeyState(VirtualKey.Control, CoreVirtualKeyStates.Down) || IsKeyState(VirtualKey.Menu, CoreVirtualKeyStates.Down);
            char? c = MaskedEditHandler.GetKeyChar(this.keyCharacters, (int)e.Key, shift, capsLock, altOrControl);
            if (c != null)
            {
                e.Handled = true;
                this.TypeText(c.Value.ToString());
            }
        }

        private async void OnTextBoxPaste(object sender, TextControlPasteEventArgs e)
        {
            if (this.handler.MaskProperties.Count == 0)
            {
                return;
            }

            e.Handled = true;
            DataPackageView content = Clipboard.GetContent();
            if (content.Contains(StandardDataFormats.Text))
            {
                this.TypeText(await content.GetTextAsync());
            }
        }

        /// <summary>
        /// Puts back the masked text after a change that did not come through the keys (cut, drop);
        /// with no mask, the text is the value.
        /// </summary>
        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.isUpdating)
            {
                return;
            }

            if (this.handler.MaskProperties.Count == 0)
            {
                if (!this.UpdateValue(true))
                {
                    this.ShowText(this.textBox.SelectionStart);
                }
            }
            else if (this.textBox.Text != this.handler.Text)
            {
                this.ShowText(this.textBox.SelectionStart);
            }
        }

        private static bool IsKeyState(VirtualKey key, CoreVirtualKeyStates state)
        {
            return (InputKeyboardSource.GetKeyStateForCurrentThread(key) & state) == state;
        }

        #endregion
    }
}
