#pragma warning disable 108 // new keyword hiding
#pragma warning disable 169 // field is never used
#pragma warning disable 219 // variable assigned but never used
#pragma warning disable 649 // field never assigned

namespace Syncfusion.Editors.WinUI.Syncfusion_Editors_WinUI_Net60_XamlTypeInfo
{
    #pragma warning disable 1591

    internal partial class XamlTypeInfoProvider
    {
        private void set_235_SfDropDownColorPicker_SelectedBrush(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfDropDownColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfDropDownColorPicker)instance;
            that.SelectedBrush = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_236_SfMaskedTextBox_Mask(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.Mask;
        }
        private void set_236_SfMaskedTextBox_Mask(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.Mask = (global::System.String)Value;
        }
        private object get_237_SfMaskedTextBox_Culture(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.Culture;
        }
        private void set_237_SfMaskedTextBox_Culture(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.Culture = (global::System.Globalization.CultureInfo)Value;
        }
        private object get_238_SfMaskedTextBox_PromptChar(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.PromptChar;
        }
        private void set_238_SfMaskedTextBox_PromptChar(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.PromptChar = (global::System.Char)Value;
        }
        private object get_239_SfMaskedTextBox_Value(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.Value;
        }
        private void set_239_SfMaskedTextBox_Value(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.Value = (global::System.Object)Value;
        }
        private object get_240_SfMaskedTextBox_Text(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.Text;
        }
        private object get_241_SfMaskedTextBox_MaskType(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.MaskType;
        }
        private void set_241_SfMaskedTextBox_MaskType(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.MaskType = (global::Syncfusion.UI.Xaml.Editors.MaskedTextBoxMaskType)Value;
        }
        private object get_242_SfMaskedTextBox_ValueMaskFormat(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.ValueMaskFormat;
        }
        private void set_242_SfMaskedTextBox_ValueMaskFormat(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.ValueMaskFormat = (global::Syncfusion.UI.Xaml.Editors.MaskedTextBoxMaskFormat)Value;
        }
        private object get_243_SfMaskedTextBox_Header(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.Header;
        }
        private void set_243_SfMaskedTextBox_Header(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.Header = (global::System.Object)Value;
        }
        private object get_244_SfMaskedTextBox_HeaderTemplate(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.HeaderTemplate;
        }
        private void set_244_SfMaskedTextBox_HeaderTemplate(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_245_SfMaskedTextBox_Description(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.Description;
        }
        private void set_245_SfMaskedTextBox_Description(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.Description = (global::System.Object)Value;
        }
        private object get_246_SfMaskedTextBox_ErrorType(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.ErrorType;
        }
        private void set_246_SfMaskedTextBox_ErrorType(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.ErrorType = (global::Syncfusion.UI.Xaml.Editors.ErrorType)Value;
        }
        private object get_247_SfMaskedTextBox_ErrorContent(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.ErrorContent;
        }
        private void set_247_SfMaskedTextBox_ErrorContent(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.ErrorContent = (global::System.String)Value;
        }
        private object get_248_SfMaskedTextBox_ErrorContentTemplate(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.ErrorContentTemplate;
        }
        private void set_248_SfMaskedTextBox_ErrorContentTemplate(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.ErrorContentTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_249_SfMaskedTextBox_CustomErrorIcon(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.CustomErrorIcon;
        }
        private void set_249_SfMaskedTextBox_CustomErrorIcon(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.CustomErrorIcon = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        private object get_250_SfMaskedTextBox_CustomErrorBorderBrush(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            return that.CustomErrorBorderBrush;
        }
        private void set_250_SfMaskedTextBox_CustomErrorBorderBrush(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox that = (global::Syncfusion.UI.Xaml.Editors.SfMaskedTextBox)instance;
            that.CustomErrorBorderBrush = (global::Microsoft.UI.Xaml.Media.SolidColorBrush)Value;
        }
        private object get_251_TextBoxExt_ErrorType(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            return that.ErrorType;
        }
        private void set_251_TextBoxExt_ErrorType(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            that.ErrorType = (global::Syncfusion.UI.Xaml.Editors.ErrorType)Value;
        }
        private object get_252_TextBoxExt_ErrorContent(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            return that.ErrorContent;
        }
        private void set_252_TextBoxExt_ErrorContent(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            that.ErrorContent = (global::System.String)Value;
        }
        private object get_253_TextBoxExt_CustomErrorIcon(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            return that.CustomErrorIcon;
        }
        private void set_253_TextBoxExt_CustomErrorIcon(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            that.CustomErrorIcon = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        private object get_254_TextBoxExt_ErrorContentTemplate(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            return that.ErrorContentTemplate;
        }
        private void set_254_TextBoxExt_ErrorContentTemplate(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            that.ErrorContentTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_255_TextBoxExt_CustomErrorBorderBrush(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            return that.CustomErrorBorderBrush;
        }
        private void set_255_TextBoxExt_CustomErrorBorderBrush(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.TextBoxExt that = (global::Syncfusion.UI.Xaml.Editors.TextBoxExt)instance;
            that.CustomErrorBorderBrush = (global::Microsoft.UI.Xaml.Media.SolidColorBrush)Value;
        }
        private object get_256_SfNumberBox_Value(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.Value;
        }
        private void set_256_SfNumberBox_Value(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.Value = (global::System.Double?)Value;
        }
        private object get_257_SfNumberBox_Minimum(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.Minimum;
        }
        private void set_257_SfNumberBox_Minimum(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.Minimum = (global::System.Double)Value;
        }
        private object get_258_SfNumberBox_Culture(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.Culture;
        }
        private void set_258_SfNumberBox_Culture(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.Culture = (global::System.Globalization.CultureInfo)Value;
        }
        private object get_259_SfNumberBox_Maximum(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.Maximum;
        }
        private void set_259_SfNumberBox_Maximum(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.Maximum = (global::System.Double)Value;
        }
        private object get_260_SfNumberBox_SmallChange(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.SmallChange;
        }
        private void set_260_SfNumberBox_SmallChange(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.SmallChange = (global::System.Double)Value;
        }
        private object get_261_SfNumberBox_LargeChange(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.LargeChange;
        }
        private void set_261_SfNumberBox_LargeChange(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.LargeChange = (global::System.Double)Value;
        }
        private object get_262_SfNumberBox_NumberFormatter(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.NumberFormatter;
        }
        private void set_262_SfNumberBox_NumberFormatter(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.NumberFormatter = (global::Windows.Globalization.NumberFormatting.INumberFormatter)Value;
        }
        private object get_263_SfNumberBox_CustomFormat(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.CustomFormat;
        }
        private void set_263_SfNumberBox_CustomFormat(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.CustomFormat = (global::System.String)Value;
        }
        private object get_264_SfNumberBox_PlaceholderText(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.PlaceholderText;
        }
        private void set_264_SfNumberBox_PlaceholderText(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.PlaceholderText = (global::System.String)Value;
        }
        private object get_265_SfNumberBox_AllowNull(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.AllowNull;
        }
        private void set_265_SfNumberBox_AllowNull(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.AllowNull = (global::System.Boolean)Value;
        }
        private object get_266_SfNumberBox_IsEditable(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.IsEditable;
        }
        private void set_266_SfNumberBox_IsEditable(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.IsEditable = (global::System.Boolean)Value;
        }
        private object get_267_SfNumberBox_ShowClearButton(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.ShowClearButton;
        }
        private void set_267_SfNumberBox_ShowClearButton(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.ShowClearButton = (global::System.Boolean)Value;
        }
        private object get_268_SfNumberBox_TextBoxVisibility(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.TextBoxVisibility;
        }
        private void set_268_SfNumberBox_TextBoxVisibility(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.TextBoxVisibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }
        private object get_269_SfNumberBox_UpDownPlacementMode(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.UpDownPlacementMode;
        }
        private void set_269_SfNumberBox_UpDownPlacementMode(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.UpDownPlacementMode = (global::Syncfusion.UI.Xaml.Editors.NumberBoxUpDownPlacementMode)Value;
        }
        private object get_270_SfNumberBox_InputScope(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.InputScope;
        }
        private void set_270_SfNumberBox_InputScope(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.InputScope = (global::Microsoft.UI.Xaml.Input.InputScope)Value;
        }
        private object get_271_SfNumberBox_Header(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.Header;
        }
        private void set_271_SfNumberBox_Header(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.Header = (global::System.Object)Value;
        }
        private object get_272_SfNumberBox_HeaderTemplate(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.HeaderTemplate;
        }
        private void set_272_SfNumberBox_HeaderTemplate(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_273_SfNumberBox_Description(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            return that.Description;
        }
        private void set_273_SfNumberBox_Description(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfNumberBox that = (global::Syncfusion.UI.Xaml.Editors.SfNumberBox)instance;
            that.Description = (global::System.Object)Value;
        }
        private object get_274_GradientStopsEditor_ColorInfo(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopsEditor that = (global::Syncfusion.UI.Xaml.Editors.GradientStopsEditor)instance;
            return that.ColorInfo;
        }
        private void set_274_GradientStopsEditor_ColorInfo(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopsEditor that = (global::Syncfusion.UI.Xaml.Editors.GradientStopsEditor)instance;
            that.ColorInfo = (global::Syncfusion.UI.Xaml.Editors.GradientInfo)Value;
        }
        private object get_275_GradientStopsEditor_ActiveStop(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopsEditor that = (global::Syncfusion.UI.Xaml.Editors.GradientStopsEditor)instance;
            return that.ActiveStop;
        }
        private void set_275_GradientStopsEditor_ActiveStop(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopsEditor that = (global::Syncfusion.UI.Xaml.Editors.GradientStopsEditor)instance;
            that.ActiveStop = (global::Syncfusion.UI.Xaml.Editors.SolidColorInfo)Value;
        }
        private object get_276_GradientStopThumb_Offset(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopThumb that = (global::Syncfusion.UI.Xaml.Editors.GradientStopThumb)instance;
            return that.Offset;
        }
        private void set_276_GradientStopThumb_Offset(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopThumb that = (global::Syncfusion.UI.Xaml.Editors.GradientStopThumb)instance;
            that.Offset = (global::System.Double)Value;
        }
        private object get_277_GradientStopThumb_Color(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopThumb that = (global::Syncfusion.UI.Xaml.Editors.GradientStopThumb)instance;
            return that.Color;
        }
        private void set_277_GradientStopThumb_Color(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopThumb that = (global::Syncfusion.UI.Xaml.Editors.GradientStopThumb)instance;
            that.Color = (global::Windows.UI.Color)Value;
        }
        private object get_278_GradientStopThumb_IsSelected(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopThumb that = (global::Syncfusion.UI.Xaml.Editors.GradientStopThumb)instance;
            return that.IsSelected;
        }
        private void set_278_GradientStopThumb_IsSelected(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.GradientStopThumb that = (global::Syncfusion.UI.Xaml.Editors.GradientStopThumb)instance;
            that.IsSelected = (global::System.Boolean)Value;
        }
        private object get_279_NumberBox_Maximum(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Maximum;
        }
        private void set_279_NumberBox_Maximum(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Maximum = (global::System.Double)Value;
        }
        private object get_280_NumberBox_Minimum(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Minimum;
        }
        private void set_280_NumberBox_Minimum(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Minimum = (global::System.Double)Value;
        }
        private object get_281_NumberBox_Value(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Value;
        }
        private void set_281_NumberBox_Value(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Value = (global::System.Double)Value;
        }
        private object get_282_NumberBox_SmallChange(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.SmallChange;
        }
        private void set_282_NumberBox_SmallChange(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.SmallChange = (global::System.Double)Value;
        }
        private object get_283_NumberBox_LargeChange(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.LargeChange;
        }
        private void set_283_NumberBox_LargeChange(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.LargeChange = (global::System.Double)Value;
        }
        private object get_284_NumberBox_AcceptsExpression(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.AcceptsExpression;
        }
        private void set_284_NumberBox_AcceptsExpression(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.AcceptsExpression = (global::System.Boolean)Value;
        }
        private object get_285_NumberBox_Description(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Description;
        }
        private void set_285_NumberBox_Description(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Description = (global::System.Object)Value;
        }
        private object get_286_NumberBox_Header(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Header;
        }
        private void set_286_NumberBox_Header(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Header = (global::System.Object)Value;
        }
        private object get_287_NumberBox_HeaderTemplate(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.HeaderTemplate;
        }
        private void set_287_NumberBox_HeaderTemplate(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_288_NumberBox_IsWrapEnabled(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.IsWrapEnabled;
        }
        private void set_288_NumberBox_IsWrapEnabled(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.IsWrapEnabled = (global::System.Boolean)Value;
        }
        private object get_289_NumberBox_NumberFormatter(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.NumberFormatter;
        }
        private void set_289_NumberBox_NumberFormatter(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.NumberFormatter = (global::Windows.Globalization.NumberFormatting.INumberFormatter2)Value;
        }
        private object get_290_NumberBox_PlaceholderText(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.PlaceholderText;
        }
        private void set_290_NumberBox_PlaceholderText(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.PlaceholderText = (global::System.String)Value;
        }
        private object get_291_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.PreventKeyboardDisplayOnProgrammaticFocus;
        }
        private void set_291_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.PreventKeyboardDisplayOnProgrammaticFocus = (global::System.Boolean)Value;
        }
        private object get_292_NumberBox_SelectionFlyout(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.SelectionFlyout;
        }
        private void set_292_NumberBox_SelectionFlyout(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.SelectionFlyout = (global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase)Value;
        }
        private object get_293_NumberBox_SelectionHighlightColor(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.NumberBox that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.SelectionHighlightColor;
        }
    }
    #pragma warning restore 1591
}

#pragma warning restore 108
#pragma warning restore 169
#pragma warning restore 219
#pragma warning restore 649
