namespace Syncfusion.Core.WinUI.Syncfusion_Core_WinUI_Net60_XamlTypeInfo
{
    /// <summary>
    /// Gives XAML the public types of the core library (its converters, markup extension and controls).
    /// </summary>
    public sealed class XamlMetaDataProvider : XamlReflectionProvider
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XamlMetaDataProvider"/> class.
        /// </summary>
        public XamlMetaDataProvider()
            : base(typeof(XamlMetaDataProvider).Assembly)
        {
        }

        #endregion
    }
}
