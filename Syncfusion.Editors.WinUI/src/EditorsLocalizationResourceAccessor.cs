using Syncfusion.UI.Xaml.Core;
using Windows.ApplicationModel.Resources.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents DefaultResource Accessor for <see cref="Syncfusion.UI.Xaml.Localization"/>
    /// </summary>
    public sealed class EditorsLocalizationResourceAccessor : LocalizationResourceAccessor
    {
        #region Fields
        /// <summary>
        ///  Represents the Solid string.
        /// </summary>
        internal const string Solid = "Solid";

        /// <summary>
        /// Represents the Linear string.
        /// </summary>
        internal const string Linear = "Linear";

        /// <summary>
        /// Represents the Radial string.
        /// </summary>
        internal const string Radial = "Radial";

        /// <summary>
        /// Represents the RGB string.
        /// </summary>
        internal const string RGB = "RGB";

        /// <summary>
        /// Represents the HSL string.
        /// </summary>
        internal const string HSL = "HSL";

        /// <summary>
        /// Represents the HSV string.
        /// </summary>
        internal const string HSV = "HSV";

        /// <summary>
        /// Represents the CMYK string.
        /// </summary>
        internal const string CMYK = "CMYK";

        #endregion
        #region Public Static Properties
        /// <summary>
        /// Represents default resource accessor for <see cref="EditorsLocalizationResourceAccessor"/>.
        /// </summary>
        public static readonly EditorsLocalizationResourceAccessor Instance = new EditorsLocalizationResourceAccessor();

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes an instance for <see cref="EditorsLocalizationResourceAccessor"/>
        /// </summary>
        private EditorsLocalizationResourceAccessor()
        {
            // The default map points at the resources bundled with the library, and the custom map
            // at the app's own subtree of the same name, so an app can supply its own localized
            // strings under that name.
            DefaultResourceMap = ResourceManager.Current.MainResourceMap.GetSubtree("Syncfusion.Editors.WinUI/Syncfusion.Editors.WinUI");
            CustomResourceMap = ResourceManager.Current.MainResourceMap.GetSubtree("Syncfusion.Editors.WinUI");
        }
        #endregion
    }
}
