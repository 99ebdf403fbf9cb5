/*
 * Gives a text box a validation look, where setting ErrorType shows or hides an error border and
 * an icon that live in template parts. OnApplyTemplate finds the border and the icon presenter,
 * saves the border's original brush and replays the current ErrorType. The ErrorType and
 * CustomErrorBorderBrush change callbacks redraw through the same instance methods. Before the
 * template is applied, those methods change nothing because the parts are still null.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    internal class TextBoxExt : TextBox
    {
        private Border? errorBorder;

        private ContentPresenter? contentPresenter;

        /// <summary>
        /// Loaded from the selected icon template; its Foreground becomes the border brush for the
        /// built-in error types.
        /// </summary>
        private PathIcon? iconPath;

        /// <summary>
        /// The border brush from the template, restored when ErrorType goes back to Default.
        /// </summary>
        private Brush? defaultBorderBrush;

        /// <summary>
        /// Created once in OnApplyTemplate and used to show CustomErrorIcon when ErrorType is
        /// Custom.
        /// </summary>
        private Image? image;

        public ErrorType ErrorType
        {
            get { return (ErrorType)GetValue(ErrorTypeProperty); }
            set { SetValue(ErrorTypeProperty, value); }
        }

        public string ErrorContent
        {
            get { return (string)GetValue(ErrorContentProperty); }
            set { SetValue(ErrorContentProperty, value); }
        }

        public DataTemplate ErrorContentTemplate
        {
            get { return (DataTemplate)GetValue(ErrorContentTemplateProperty); }
            set { SetValue(ErrorContentTemplateProperty, value); }
        }

        public ImageSource CustomErrorIcon
        {
            get { return (ImageSource)GetValue(CustomErrorIconProperty); }
            set { SetValue(CustomErrorIconProperty, value); }
        }

        public SolidColorBrush? CustomErrorBorderBrush
        {
            get { return (SolidColorBrush)GetValue(CustomErrorBorderBrushProperty); }
            set { SetValue(CustomErrorBorderBrushProperty, value); }
        }

        /// <summary>
        /// Default is the initial value, so once the template applies the border shows at its
        /// template brush and the icon stays collapsed.
        /// </summary>
        public static readonly DependencyProperty ErrorTypeProperty = DependencyProperty.Register("ErrorType", typeof(ErrorType), typeof(TextBoxExt), new PropertyMetadata(ErrorType.Default, OnErrorTypeChanged));

        public static readonly DependencyProperty ErrorContentProperty = DependencyProperty.Register("ErrorContent", typeof(string), typeof(TextBoxExt), new PropertyMetadata("Invalid input"));

        public static readonly DependencyProperty ErrorContentTemplateProperty = DependencyProperty.Register("ErrorContentTemplate", typeof(DataTemplate), typeof(TextBoxExt), new PropertyMetadata(null));

        public static readonly DependencyProperty CustomErrorIconProperty = DependencyProperty.Register("CustomErrorIcon", typeof(ImageSource), typeof(TextBoxExt), new PropertyMetadata(null));

        /// <summary>
        /// Its callback changes the border only while ErrorType is Custom.
        /// </summary>
        public static readonly DependencyProperty CustomErrorBorderBrushProperty = DependencyProperty.Register("CustomErrorBorderBrush", typeof(SolidColorBrush), typeof(TextBoxExt), new PropertyMetadata(null, OnCustomErrorBorderBrushChanged));

        public TextBoxExt()
        {
            DefaultStyleKey = typeof(TextBoxExt);
        }

        /// <summary>
        /// Template parts are looked up here, and any ErrorType set before this runs is then
        /// applied to them.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            errorBorder = GetTemplateChild("ErrorBorder") as Border;
            contentPresenter = GetTemplateChild("IconContentPresenter") as ContentPresenter;
            // The instance is kept when the template is applied again, so it is not replaced by a
            // new image.
            if(image is null)
                image = new Image();
            if (errorBorder is not null)
                defaultBorderBrush = errorBorder.BorderBrush;
            OnErrorTypeChanged();
        }

        internal void OnErrorTypeChanged()
        {
             // None, or a template with no icon presenter yet, goes to the else branch, which
             // hides the border and icon only when both parts exist.
             if(contentPresenter is not null && ErrorType is not ErrorType.None)
            {
                if(ErrorType is ErrorType.Custom)
                {
                    // Custom puts the image in the presenter directly, so the template is cleared
                    // first to keep it from templating the image, and the border brush then comes
                    // from CustomErrorBorderBrush.
                    image!.Source = CustomErrorIcon;
                    contentPresenter.ContentTemplate =  null;
                    contentPresenter.Content = image;
                    contentPresenter.Visibility = Visibility.Visible;
                    OnCustomErrorBorderBrushChanged();
                }
                else
                {
                    if (ErrorType is not ErrorType.Default)
                    {
                        // The presenter's selector gets this control as the item, so it can choose
                        // by ErrorType; the chosen template is loaded once more here only to read
                        // the icon's Foreground.
                        contentPresenter.ContentTemplate = contentPresenter.ContentTemplateSelector!.SelectTemplate(this);
                        if(contentPresenter.ContentTemplate is not null)
                        {
                            DataTemplate _datatemplate = contentPresenter.ContentTemplate;
                            var item = _datatemplate.LoadContent();
                            iconPath = item as PathIcon;
                        }
                    }
                    errorBorder!.Opacity = 1;
                    // For Warning, say, the border takes the warning icon's Foreground; for
                    // Default it returns to the brush saved in OnApplyTemplate.
                    errorBorder!.BorderBrush = ErrorType is not ErrorType.Default ? iconPath!.Foreground : defaultBorderBrush;
                    contentPresenter.Visibility = ErrorType is not ErrorType.Default ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else
            {
                if(errorBorder is not null && contentPresenter is not null)
                {
                    // Opacity 0 hides the border while it still takes its layout space, so the
                    // text box does not shift.
                    errorBorder!.Opacity = 0;
                    contentPresenter!.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void OnCustomErrorBorderBrushChanged()
        {
             // Other types skip this so that a brush set early does not override the built-in
             // colours; OnErrorTypeChanged calls it again when the type becomes Custom.
             if(errorBorder is not null && ErrorType is ErrorType.Custom)
            {
                errorBorder.BorderBrush = CustomErrorBorderBrush;
                errorBorder.Opacity = 1;
            }
        }

        /// <summary>
        /// Registered in the ErrorTypeProperty metadata; it forwards each change to the instance
        /// method.
        /// </summary>
        private static void OnErrorTypeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            TextBoxExt textBoxExt = (TextBoxExt)sender;
            textBoxExt.OnErrorTypeChanged();
        }

        private static void OnCustomErrorBorderBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            TextBoxExt textBoxExt = (TextBoxExt)sender;
            textBoxExt.OnCustomErrorBorderBrushChanged();
        }
    }
}
