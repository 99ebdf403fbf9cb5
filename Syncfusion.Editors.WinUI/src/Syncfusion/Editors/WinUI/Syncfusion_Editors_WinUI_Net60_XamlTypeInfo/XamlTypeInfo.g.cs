#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Syncfusion.Editors.WinUI.Syncfusion_Editors_WinUI_Net60_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if(_otherProviders  is null)
                {
                    _otherProviders = new global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider del = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    _otherProviders.Add(del);
                    del = new global::Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(del);
                }
                return _otherProviders;
            }
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_nonConstructible = null;
            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider provider in OtherProviders)
            {
                xamlType = provider.GetXamlType(typeName);
                if(xamlType is not null)
                {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    xamlType_nonConstructible = xamlType;
                }
            }
            return xamlType_nonConstructible;
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_nonConstructible = null;
            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider provider in OtherProviders)
            {
                xamlType = provider.GetXamlType(type);
                if(xamlType is not null)
                {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    xamlType_nonConstructible = xamlType;
                }
            }
            return xamlType_nonConstructible;
        }

        private object get_0_Thickness_Left(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Thickness)instance).Left;
        }

        private void set_0_Thickness_Left(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Left = (double)Value;
        }

        private object get_1_Thickness_Top(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Thickness)instance).Top;
        }

        private void set_1_Thickness_Top(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Top = (double)Value;
        }

        private object get_2_Thickness_Right(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Thickness)instance).Right;
        }

        private void set_2_Thickness_Right(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Right = (double)Value;
        }

        private object get_3_Thickness_Bottom(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Thickness)instance).Bottom;
        }

        private void set_3_Thickness_Bottom(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Bottom = (double)Value;
        }

        private object get_4_EmptyObjectToObjectConverter_NotEmptyValue(object instance)
        {
            global::Syncfusion.UI.Xaml.Core.EmptyObjectToObjectConverter that = (global::Syncfusion.UI.Xaml.Core.EmptyObjectToObjectConverter)instance;
            return that.NotEmptyValue;
        }

        private void set_4_EmptyObjectToObjectConverter_NotEmptyValue(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Core.EmptyObjectToObjectConverter that = (global::Syncfusion.UI.Xaml.Core.EmptyObjectToObjectConverter)instance;
            that.NotEmptyValue = Value;
        }

        private object get_5_EmptyObjectToObjectConverter_EmptyValue(object instance)
        {
            global::Syncfusion.UI.Xaml.Core.EmptyObjectToObjectConverter that = (global::Syncfusion.UI.Xaml.Core.EmptyObjectToObjectConverter)instance;
            return that.EmptyValue;
        }

        private void set_5_EmptyObjectToObjectConverter_EmptyValue(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Core.EmptyObjectToObjectConverter that = (global::Syncfusion.UI.Xaml.Core.EmptyObjectToObjectConverter)instance;
            that.EmptyValue = Value;
        }

        private object get_6_CornerRadius_TopLeft(object instance)
        {
            return ((global::Microsoft.UI.Xaml.CornerRadius)instance).TopLeft;
        }

        private void set_6_CornerRadius_TopLeft(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.CornerRadius that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            that.TopLeft = (double)Value;
        }

        private object get_7_CornerRadius_TopRight(object instance)
        {
            return ((global::Microsoft.UI.Xaml.CornerRadius)instance).TopRight;
        }

        private void set_7_CornerRadius_TopRight(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.CornerRadius that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            that.TopRight = (double)Value;
        }

        private object get_8_CornerRadius_BottomRight(object instance)
        {
            return ((global::Microsoft.UI.Xaml.CornerRadius)instance).BottomRight;
        }

        private void set_8_CornerRadius_BottomRight(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.CornerRadius that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            that.BottomRight = (double)Value;
        }

        private object get_9_CornerRadius_BottomLeft(object instance)
        {
            return ((global::Microsoft.UI.Xaml.CornerRadius)instance).BottomLeft;
        }

        private void set_9_CornerRadius_BottomLeft(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.CornerRadius that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            that.BottomLeft = (double)Value;
        }

        private object get_10_DropDownListBase_TextBoxStyle(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.TextBoxStyle;
        }

        private void set_10_DropDownListBase_TextBoxStyle(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.TextBoxStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }

        private object get_11_SfAutoComplete_TextSearchMode(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            return that.TextSearchMode;
        }

        private void set_11_SfAutoComplete_TextSearchMode(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            that.TextSearchMode = (global::Syncfusion.UI.Xaml.Editors.AutoCompleteTextSearchMode)Value;
        }

        private object get_12_SfAutoComplete_SelectionMode(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            return that.SelectionMode;
        }

        private void set_12_SfAutoComplete_SelectionMode(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            that.SelectionMode = (global::Syncfusion.UI.Xaml.Editors.AutoCompleteSelectionMode)Value;
        }

        private object get_13_SfAutoComplete_FilterBehavior(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            return that.FilterBehavior;
        }

        private void set_13_SfAutoComplete_FilterBehavior(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            that.FilterBehavior = (global::Syncfusion.UI.Xaml.Editors.IAutoCompleteFilterBehavior)Value;
        }

        private object get_14_SfAutoComplete_SearchBehavior(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            return that.SearchBehavior;
        }

        private void set_14_SfAutoComplete_SearchBehavior(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            that.SearchBehavior = (global::Syncfusion.UI.Xaml.Editors.IAutoCompleteSearchBehavior)Value;
        }

        private object get_15_SfAutoComplete_ShowClearButton(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            return that.ShowClearButton;
        }

        private void set_15_SfAutoComplete_ShowClearButton(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            that.ShowClearButton = (bool)Value;
        }

        private object get_16_SfAutoComplete_TextHighlightMode(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            return that.TextHighlightMode;
        }

        private void set_16_SfAutoComplete_TextHighlightMode(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            that.TextHighlightMode = (global::Syncfusion.UI.Xaml.Editors.AutoCompleteTextHighlightMode)Value;
        }

        private object get_17_SfAutoComplete_AppendType(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            return that.AppendType;
        }

        private void set_17_SfAutoComplete_AppendType(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.SfAutoComplete that = (global::Syncfusion.UI.Xaml.Editors.SfAutoComplete)instance;
            that.AppendType = (global::Syncfusion.UI.Xaml.Editors.AutoCompleteAutoAppendType)Value;
        }

        private object get_18_DropDownListBase_Text(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.Text;
        }

        private void set_18_DropDownListBase_Text(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.Text = (string)Value;
        }

        private object get_19_DropDownListBase_TextMemberPath(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.TextMemberPath;
        }

        private void set_19_DropDownListBase_TextMemberPath(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.TextMemberPath = (string)Value;
        }

        private object get_20_DropDownListBase_PlaceholderText(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.PlaceholderText;
        }

        private void set_20_DropDownListBase_PlaceholderText(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.PlaceholderText = (string)Value;
        }

        private object get_21_DropDownListBase_PlaceholderForeground(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.PlaceholderForeground;
        }

        private void set_21_DropDownListBase_PlaceholderForeground(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.PlaceholderForeground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }

        private object get_22_DropDownListBase_Header(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.Header;
        }

        private void set_22_DropDownListBase_Header(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.Header = Value;
        }

        private object get_23_DropDownListBase_HeaderTemplate(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.HeaderTemplate;
        }

        private void set_23_DropDownListBase_HeaderTemplate(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        private object get_24_DropDownListBase_Description(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.Description;
        }

        private void set_24_DropDownListBase_Description(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.Description = Value;
        }

        private object get_25_DropDownListBase_ItemsSource(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.ItemsSource;
        }

        private void set_25_DropDownListBase_ItemsSource(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.ItemsSource = Value;
        }

        private object get_26_DropDownListBase_ItemTemplate(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.ItemTemplate;
        }

        private void set_26_DropDownListBase_ItemTemplate(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.ItemTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        private object get_27_DropDownListBase_ItemTemplateSelector(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.ItemTemplateSelector;
        }

        private void set_27_DropDownListBase_ItemTemplateSelector(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.ItemTemplateSelector = (global::Microsoft.UI.Xaml.Controls.DataTemplateSelector)Value;
        }

        private object get_28_DropDownListBase_DisplayMemberPath(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.DisplayMemberPath;
        }

        private void set_28_DropDownListBase_DisplayMemberPath(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.DisplayMemberPath = (string)Value;
        }

        private object get_29_DropDownListBase_SelectedItem(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.SelectedItem;
        }

        private void set_29_DropDownListBase_SelectedItem(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.SelectedItem = Value;
        }

        private object get_30_DropDownListBase_SelectedItems(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.SelectedItems;
        }

        private object get_31_DropDownListBase_GroupStyle(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.GroupStyle;
        }

        private object get_32_DropDownListBase_IsDropDownOpen(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.IsDropDownOpen;
        }

        private void set_32_DropDownListBase_IsDropDownOpen(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.IsDropDownOpen = (bool)Value;
        }

        private object get_33_DropDownListBase_MaxDropDownHeight(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.MaxDropDownHeight;
        }

        private void set_33_DropDownListBase_MaxDropDownHeight(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.MaxDropDownHeight = (double)Value;
        }

        private object get_34_DropDownListBase_TokenItemTemplate(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.TokenItemTemplate;
        }

        private void set_34_DropDownListBase_TokenItemTemplate(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.TokenItemTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        private object get_35_DropDownListBase_TokenItemTemplateSelector(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.TokenItemTemplateSelector;
        }

        private void set_35_DropDownListBase_TokenItemTemplateSelector(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.TokenItemTemplateSelector = (global::Microsoft.UI.Xaml.Controls.DataTemplateSelector)Value;
        }

        private object get_36_DropDownListBase_TokenItemStyle(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.TokenItemStyle;
        }

        private void set_36_DropDownListBase_TokenItemStyle(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.TokenItemStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }

        private object get_37_DropDownListBase_TokenItemStyleSelector(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.TokenItemStyleSelector;
        }

        private void set_37_DropDownListBase_TokenItemStyleSelector(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.TokenItemStyleSelector = (global::Microsoft.UI.Xaml.Controls.StyleSelector)Value;
        }

        private object get_38_DropDownListBase_SelectedValuePath(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.SelectedValuePath;
        }

        private void set_38_DropDownListBase_SelectedValuePath(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.SelectedValuePath = (string)Value;
        }

        private object get_39_DropDownListBase_SelectedValue(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.SelectedValue;
        }

        private void set_39_DropDownListBase_SelectedValue(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.SelectedValue = Value;
        }

        private object get_40_DropDownListBase_LeadingView(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.LeadingView;
        }

        private void set_40_DropDownListBase_LeadingView(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.LeadingView = Value;
        }

        private object get_41_DropDownListBase_TrailingView(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.TrailingView;
        }

        private void set_41_DropDownListBase_TrailingView(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.TrailingView = Value;
        }

        private object get_42_DropDownListBase_HighlightedTextForeground(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.HighlightedTextForeground;
        }

        private void set_42_DropDownListBase_HighlightedTextForeground(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.HighlightedTextForeground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }

        private object get_43_DropDownListBase_HighlightedTextFontWeight(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.HighlightedTextFontWeight;
        }

        private void set_43_DropDownListBase_HighlightedTextFontWeight(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.HighlightedTextFontWeight = (global::Windows.UI.Text.FontWeight)Value;
        }

        private object get_44_DropDownListBase_HighlightedTextFontStyle(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.HighlightedTextFontStyle;
        }

        private void set_44_DropDownListBase_HighlightedTextFontStyle(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.HighlightedTextFontStyle = (global::Windows.UI.Text.FontStyle?)Value;
        }

        private object get_45_DropDownListBase_HighlightedTextFontSize(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.HighlightedTextFontSize;
        }

        private void set_45_DropDownListBase_HighlightedTextFontSize(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.HighlightedTextFontSize = (double?)Value;
        }

        private object get_46_DropDownListBase_NoResultsFoundContent(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.NoResultsFoundContent;
        }

        private void set_46_DropDownListBase_NoResultsFoundContent(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.NoResultsFoundContent = Value;
        }

        private object get_47_DropDownListBase_NoResultsFoundTemplate(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.NoResultsFoundTemplate;
        }

        private void set_47_DropDownListBase_NoResultsFoundTemplate(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.NoResultsFoundTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        private object get_48_DropDownListBase_singleSelectionSuggestionTextBlock(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.singleSelectionSuggestionTextBlock;
        }

        private void set_48_DropDownListBase_singleSelectionSuggestionTextBlock(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.singleSelectionSuggestionTextBlock = (global::Microsoft.UI.Xaml.Controls.TextBlock)Value;
        }

        private object get_49_DropDownListBase_multiSelectionSuggestionTextBlock(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            return that.multiSelectionSuggestionTextBlock;
        }

        private void set_49_DropDownListBase_multiSelectionSuggestionTextBlock(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.DropDownListBase that = (global::Syncfusion.UI.Xaml.Editors.DropDownListBase)instance;
            that.multiSelectionSuggestionTextBlock = (global::Microsoft.UI.Xaml.Controls.TextBlock)Value;
        }

        private object get_50_BoolToObjectConverter_TrueValue(object instance)
        {
            global::Syncfusion.UI.Xaml.Core.BoolToObjectConverter that = (global::Syncfusion.UI.Xaml.Core.BoolToObjectConverter)instance;
            return that.TrueValue;
        }

        private void set_50_BoolToObjectConverter_TrueValue(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Core.BoolToObjectConverter that = (global::Syncfusion.UI.Xaml.Core.BoolToObjectConverter)instance;
            that.TrueValue = Value;
        }

        private object get_51_BoolToObjectConverter_FalseValue(object instance)
        {
            global::Syncfusion.UI.Xaml.Core.BoolToObjectConverter that = (global::Syncfusion.UI.Xaml.Core.BoolToObjectConverter)instance;
            return that.FalseValue;
        }

        private void set_51_BoolToObjectConverter_FalseValue(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Core.BoolToObjectConverter that = (global::Syncfusion.UI.Xaml.Core.BoolToObjectConverter)instance;
            that.FalseValue = Value;
        }

        private object get_52_MoreColorsView_CurrentBrush(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.MoreColorsView that = (global::Syncfusion.UI.Xaml.Editors.MoreColorsView)instance;
            return that.CurrentBrush;
        }

        private void set_52_MoreColorsView_CurrentBrush(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.MoreColorsView that = (global::Syncfusion.UI.Xaml.Editors.MoreColorsView)instance;
            that.CurrentBrush = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }

        private object get_53_MoreColorsView_NewBrush(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.MoreColorsView that = (global::Syncfusion.UI.Xaml.Editors.MoreColorsView)instance;
            return that.NewBrush;
        }

        private void set_53_MoreColorsView_NewBrush(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.MoreColorsView that = (global::Syncfusion.UI.Xaml.Editors.MoreColorsView)instance;
            that.NewBrush = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }

        private object get_54_ColorItem_IsSelected(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.ColorItem that = (global::Syncfusion.UI.Xaml.Editors.ColorItem)instance;
            return that.IsSelected;
        }

        private void set_54_ColorItem_IsSelected(object instance, object Value)
        {
            global::Syncfusion.UI.Xaml.Editors.ColorItem that = (global::Syncfusion.UI.Xaml.Editors.ColorItem)instance;
            that.IsSelected = (bool)Value;
        }

        private object get_55_ColorPalette_Model(object instance)
        {
            global::Syncfusion.UI.Xaml.Editors.ColorPalette that = (global::Syncfusion.UI.Xaml.Editors.ColorPalette)instance;
            return that.Model;
        }
    }
}
