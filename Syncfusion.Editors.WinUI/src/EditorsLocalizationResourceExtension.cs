using Microsoft.UI.Xaml.Markup;
using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    ///  Provides the locale resources of the editor controls using markup syntax.
    ///   <list type="Bullet">
    ///     <item><term> The <see cref="EditorsLocalizationResourceExtension"/> extension is used to get an editors localization resource.  </term></item>
    /// 
    ///     <item><term> Set the <see cref="ResourceName"/> to the name of the resource whose localized string is required.
    ///      <code>
    ///          <![CDATA[
    ///             <Resources><editors:EditorsLocalizationResourceExtension x:Key="MyEditorsLocalizationResources" ResourceName="Solid" />
    ///              </Resources>
    ///          ]]></code>
    ///      </term>
    ///     </item>
    ///   </list> 
    /// </summary>
    [MarkupExtensionReturnType(ReturnType = typeof(string))]
    public class EditorsLocalizationResourceExtension : MarkupExtension
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the resource name of the localization resource.
        /// </summary>
        public string ResourceName { get; set; }
        #endregion

        #region Protected Methods
        /// <summary>
        ///  Returns the value of the resource for <see cref="EditorsLocalizationResourceExtension"/> for the specified ResourceName.
        /// </summary>
        /// <returns>The localized string of the resource.</returns>
        protected override object ProvideValue()
        {
            // Every lookup goes through the one shared accessor, so markup and code read the same
            // resource maps.
            return EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource(ResourceName);
        }
        #endregion
    }
}
