#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Syncfusion.Editors.WinUI.Syncfusion_Editors_WinUI_Net60_XamlTypeInfo {
    internal partial class XamlTypeInfoProvider{
        private void set_55_ColorPalette_Model(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorPalette that = (global::Syncfusion.UI.Xaml.Editors.ColorPalette)instance;
            that.Model = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)Value;
        }
        private object get_56_SfColorPalette_SelectedBrush(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.SelectedBrush;
        }
        private void set_56_SfColorPalette_SelectedBrush(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            that.SelectedBrush = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_57_SfColorPalette_PaletteColors(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.PaletteColors;
        }
        private void set_57_SfColorPalette_PaletteColors(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            that.PaletteColors = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)Value;
        }
        private object get_58_SfColorPalette_StandardColors(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.StandardColors;
        }
        private void set_58_SfColorPalette_StandardColors(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            that.StandardColors = (global::Syncfusion.UI.Xaml.Editors.StandardPaletteModel)Value;
        }
        private object get_59_SfColorPalette_RecentColors(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.RecentColors;
        }
        private object get_60_ColorModel_Color(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorModel that = (global::Syncfusion.UI.Xaml.Editors.ColorModel)instance;
            return that.Color;
        }
        private void set_60_ColorModel_Color(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorModel that = (global::Syncfusion.UI.Xaml.Editors.ColorModel)instance;
            that.Color = (global::Windows.UI.Color)Value;
        }
        private object get_61_ColorModel_Tooltip(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorModel that = (global::Syncfusion.UI.Xaml.Editors.ColorModel)instance;
            return that.Tooltip;
        }
        private void set_61_ColorModel_Tooltip(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorModel that = (global::Syncfusion.UI.Xaml.Editors.ColorModel)instance;
            that.Tooltip = (string)Value;
        }
        private object get_62_SfColorPalette_ShowMoreColorsButton(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.ShowMoreColorsButton;
        }
        private void set_62_SfColorPalette_ShowMoreColorsButton(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            that.ShowMoreColorsButton = (bool)Value;
        }
        private object get_63_SfColorPalette_ShowDefaultColorButton(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.ShowDefaultColorButton;
        }
        private void set_63_SfColorPalette_ShowDefaultColorButton(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            that.ShowDefaultColorButton = (bool)Value;
        }
        private object get_64_SfColorPalette_ShowNoColorButton(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.ShowNoColorButton;
        }
        private void set_64_SfColorPalette_ShowNoColorButton(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            that.ShowNoColorButton = (bool)Value;
        }
        private object get_65_SfColorPalette_DefaultBrush(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.DefaultBrush;
        }
        private void set_65_SfColorPalette_DefaultBrush(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            that.DefaultBrush = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_66_SfColorPalette_ActivePalette(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            return that.ActivePalette;
        }
        private void set_66_SfColorPalette_ActivePalette(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPalette that = (global::Syncfusion.UI.Xaml.Editors.SfColorPalette)instance;
            that.ActivePalette = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteNames)Value;
        }
        private object get_67_EditorsLocalizationResourceExtension_ResourceName(object instance) {
            global::Syncfusion.UI.Xaml.Editors.EditorsLocalizationResourceExtension that = (global::Syncfusion.UI.Xaml.Editors.EditorsLocalizationResourceExtension)instance;
            return that.ResourceName;
        }
        private void set_67_EditorsLocalizationResourceExtension_ResourceName(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.EditorsLocalizationResourceExtension that = (global::Syncfusion.UI.Xaml.Editors.EditorsLocalizationResourceExtension)instance;
            that.ResourceName = (string)Value;
        }
        private object get_68_ColorPaletteModel_ColorShadesSpacing(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            return that.ColorShadesSpacing;
        }
        private void set_68_ColorPaletteModel_ColorShadesSpacing(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            that.ColorShadesSpacing = (double)Value;
        }
        private object get_69_ColorPaletteModel_Colors(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            return that.Colors;
        }
        private void set_69_ColorPaletteModel_Colors(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            that.Colors = (global::Syncfusion.UI.Xaml.Editors.ColorCollection)Value;
        }
        private object get_70_ColorPaletteModel_ShowColors(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            return that.ShowColors;
        }
        private void set_70_ColorPaletteModel_ShowColors(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            that.ShowColors = (bool)Value;
        }
        private object get_71_ColorPaletteModel_ShowColorShades(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            return that.ShowColorShades;
        }
        private void set_71_ColorPaletteModel_ShowColorShades(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            that.ShowColorShades = (bool)Value;
        }
        private object get_72_ColorPaletteModel_Header(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            return that.Header;
        }
        private void set_72_ColorPaletteModel_Header(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            that.Header = Value;
        }
        private object get_73_ColorPaletteModel_HeaderTemplate(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            return that.HeaderTemplate;
        }
        private void set_73_ColorPaletteModel_HeaderTemplate(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            that.HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_74_ColorPaletteModel_ShowHeader(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            return that.ShowHeader;
        }
        private void set_74_ColorPaletteModel_ShowHeader(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel that = (global::Syncfusion.UI.Xaml.Editors.ColorPaletteModel)instance;
            that.ShowHeader = (bool)Value;
        }
        private object get_75_ItemsRepeater_ItemTemplate(object instance) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.ItemTemplate;
        }
        private void set_75_ItemsRepeater_ItemTemplate(object instance, object Value) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.ItemTemplate = Value;
        }
        private object get_76_ItemsRepeater_Layout(object instance) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.Layout;
        }
        private void set_76_ItemsRepeater_Layout(object instance, object Value) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.Layout = (global::Microsoft.UI.Xaml.Controls.Layout)Value;
        }
        private object get_77_ItemsRepeater_Background(object instance) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.Background;
        }
        private void set_77_ItemsRepeater_Background(object instance, object Value) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.Background = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_78_ItemsRepeater_HorizontalCacheLength(object instance) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.HorizontalCacheLength;
        }
        private void set_78_ItemsRepeater_HorizontalCacheLength(object instance, object Value) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.HorizontalCacheLength = (double)Value;
        }
        private object get_79_ItemsRepeater_ItemsSource(object instance) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.ItemsSource;
        }
        private void set_79_ItemsRepeater_ItemsSource(object instance, object Value) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.ItemsSource = Value;
        }
        private object get_80_ItemsRepeater_ItemsSourceView(object instance) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.ItemsSourceView;
        }
        private object get_81_ItemsRepeater_VerticalCacheLength(object instance) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.VerticalCacheLength;
        }
        private void set_81_ItemsRepeater_VerticalCacheLength(object instance, object Value) {
            global::Microsoft.UI.Xaml.Controls.ItemsRepeater that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.VerticalCacheLength = (double)Value;
        }
        private object get_82_ColorGrid_ColorShadesSpacing(object instance) {
            global::Syncfusion.UI.Xaml.Editors.ColorGrid that = (global::Syncfusion.UI.Xaml.Editors.ColorGrid)instance;
            return that.ColorShadesSpacing;
        }
        private void set_82_ColorGrid_ColorShadesSpacing(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.ColorGrid that = (global::Syncfusion.UI.Xaml.Editors.ColorGrid)instance;
            that.ColorShadesSpacing = (double)Value;
        }
        private object get_83_SfColorPicker_BrushTypeOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.BrushTypeOptions;
        }
        private void set_83_SfColorPicker_BrushTypeOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.BrushTypeOptions = (global::Syncfusion.UI.Xaml.Editors.BrushTypeOptions)Value;
        }
        private object get_84_SfColorPicker_ColorEditorsVisibilityMode(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.ColorEditorsVisibilityMode;
        }
        private void set_84_SfColorPicker_ColorEditorsVisibilityMode(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.ColorEditorsVisibilityMode = (global::Syncfusion.UI.Xaml.Editors.ColorEditorsVisibilityMode)Value;
        }
        private object get_85_SfColorPicker_SelectedBrush(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.SelectedBrush;
        }
        private void set_85_SfColorPicker_SelectedBrush(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.SelectedBrush = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_86_SfColorPicker_ColorSpectrumComponents(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.ColorSpectrumComponents;
        }
        private void set_86_SfColorPicker_ColorSpectrumComponents(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.ColorSpectrumComponents = (global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents)Value;
        }
        private object get_87_SfColorPicker_ColorSpectrumShape(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.ColorSpectrumShape;
        }
        private void set_87_SfColorPicker_ColorSpectrumShape(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.ColorSpectrumShape = (global::Microsoft.UI.Xaml.Controls.ColorSpectrumShape)Value;
        }
        private object get_88_SfColorPicker_ColorChannelOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.ColorChannelOptions;
        }
        private void set_88_SfColorPicker_ColorChannelOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.ColorChannelOptions = (global::Syncfusion.UI.Xaml.Editors.ColorChannelOptions)Value;
        }
        private object get_89_SfColorPicker_ColorChannelInputOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.ColorChannelInputOptions;
        }
        private void set_89_SfColorPicker_ColorChannelInputOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.ColorChannelInputOptions = (global::Syncfusion.UI.Xaml.Editors.ColorInputOptions)Value;
        }
        private object get_90_SfColorPicker_AlphaInputOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.AlphaInputOptions;
        }
        private void set_90_SfColorPicker_AlphaInputOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.AlphaInputOptions = (global::Syncfusion.UI.Xaml.Editors.ColorInputOptions)Value;
        }
        private object get_91_SfColorPicker_AxisInputOption(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.AxisInputOption;
        }
        private void set_91_SfColorPicker_AxisInputOption(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.AxisInputOption = (global::Syncfusion.UI.Xaml.Editors.AxisInputOption)Value;
        }
        private object get_92_SfColorPicker_ColorInfo(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.ColorInfo;
        }
        private object get_93_SfColorPicker_IsHexInputVisible(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            return that.IsHexInputVisible;
        }
        private void set_93_SfColorPicker_IsHexInputVisible(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SfColorPicker that = (global::Syncfusion.UI.Xaml.Editors.SfColorPicker)instance;
            that.IsHexInputVisible = (bool)Value;
        }
        private object get_94_SolidColorSpectrumEditor_ColorSpectrumComponents(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor)instance;
            return that.ColorSpectrumComponents;
        }
        private void set_94_SolidColorSpectrumEditor_ColorSpectrumComponents(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor)instance;
            that.ColorSpectrumComponents = (global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents)Value;
        }
        private object get_95_SolidColorSpectrumEditor_AlphaInputOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor)instance;
            return that.AlphaInputOptions;
        }
        private void set_95_SolidColorSpectrumEditor_AlphaInputOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor)instance;
            that.AlphaInputOptions = (global::Syncfusion.UI.Xaml.Editors.ColorInputOptions)Value;
        }
        private object get_96_SolidColorSpectrumEditor_ColorSpectrumShape(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor)instance;
            return that.ColorSpectrumShape;
        }
        private void set_96_SolidColorSpectrumEditor_ColorSpectrumShape(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor)instance;
            that.ColorSpectrumShape = (global::Microsoft.UI.Xaml.Controls.ColorSpectrumShape)Value;
        }
        private object get_97_SolidColorSpectrumEditor_ColorInfo(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor)instance;
            return that.ColorInfo;
        }
        private void set_97_SolidColorSpectrumEditor_ColorInfo(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorSpectrumEditor)instance;
            that.ColorInfo = (global::Syncfusion.UI.Xaml.Editors.SolidColorInfo)Value;
        }
        private object get_98_SolidColorChannelEditor_IsHexInputVisible(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            return that.IsHexInputVisible;
        }
        private void set_98_SolidColorChannelEditor_IsHexInputVisible(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            that.IsHexInputVisible = (bool)Value;
        }
        private object get_99_SolidColorChannelEditor_ColorChannelOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            return that.ColorChannelOptions;
        }
        private void set_99_SolidColorChannelEditor_ColorChannelOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            that.ColorChannelOptions = (global::Syncfusion.UI.Xaml.Editors.ColorChannelOptions)Value;
        }
        private object get_100_SolidColorChannelEditor_ColorChannelInputOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            return that.ColorChannelInputOptions;
        }
        private void set_100_SolidColorChannelEditor_ColorChannelInputOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            that.ColorChannelInputOptions = (global::Syncfusion.UI.Xaml.Editors.ColorInputOptions)Value;
        }
        private object get_101_SolidColorChannelEditor_AlphaInputOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            return that.AlphaInputOptions;
        }
        private void set_101_SolidColorChannelEditor_AlphaInputOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            that.AlphaInputOptions = (global::Syncfusion.UI.Xaml.Editors.ColorInputOptions)Value;
        }
        private object get_102_SolidColorChannelEditor_ColorEditorsVisibilityMode(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            return that.ColorEditorsVisibilityMode;
        }
        private void set_102_SolidColorChannelEditor_ColorEditorsVisibilityMode(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            that.ColorEditorsVisibilityMode = (global::Syncfusion.UI.Xaml.Editors.ColorEditorsVisibilityMode)Value;
        }
        private object get_103_SolidColorChannelEditor_ColorInfo(object instance) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            return that.ColorInfo;
        }
        private void set_103_SolidColorChannelEditor_ColorInfo(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor that = (global::Syncfusion.UI.Xaml.Editors.SolidColorChannelEditor)instance;
            that.ColorInfo = (global::Syncfusion.UI.Xaml.Editors.SolidColorInfo)Value;
        }
        private object get_104_LinearGradientEditor_ColorSpectrumComponents(object instance) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            return that.ColorSpectrumComponents;
        }
        private void set_104_LinearGradientEditor_ColorSpectrumComponents(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            that.ColorSpectrumComponents = (global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents)Value;
        }
        private object get_105_LinearGradientEditor_AlphaInputOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            return that.AlphaInputOptions;
        }
        private void set_105_LinearGradientEditor_AlphaInputOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            that.AlphaInputOptions = (global::Syncfusion.UI.Xaml.Editors.ColorInputOptions)Value;
        }
        private object get_106_LinearGradientEditor_AxisInputOption(object instance) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            return that.AxisInputOption;
        }
        private void set_106_LinearGradientEditor_AxisInputOption(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            that.AxisInputOption = (global::Syncfusion.UI.Xaml.Editors.AxisInputOption)Value;
        }
        private object get_107_LinearGradientEditor_ColorSpectrumShape(object instance) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            return that.ColorSpectrumShape;
        }
        private void set_107_LinearGradientEditor_ColorSpectrumShape(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            that.ColorSpectrumShape = (global::Microsoft.UI.Xaml.Controls.ColorSpectrumShape)Value;
        }
        private object get_108_LinearGradientEditor_ColorChannelInputOptions(object instance) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            return that.ColorChannelInputOptions;
        }
        private void set_108_LinearGradientEditor_ColorChannelInputOptions(object instance, object Value) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            that.ColorChannelInputOptions = (global::Syncfusion.UI.Xaml.Editors.ColorInputOptions)Value;
        }
        private object get_109_LinearGradientEditor_ColorInfo(object instance) {
            global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor that = (global::Syncfusion.UI.Xaml.Editors.LinearGradientEditor)instance;
            return that.ColorInfo;
        }
    }
}
