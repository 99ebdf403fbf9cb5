using System;
using Windows.ApplicationModel.Resources.Core;

namespace Syncfusion.UI.Xaml.Core
{
    /// <summary>
    /// Base class of the accessors that look up a library's localized strings.
    /// </summary>
    public abstract class LocalizationResourceAccessor
    {
        #region Properties

        /// <summary>
        /// Gets or sets the resource map shipped with the library.
        /// </summary>
        public ResourceMap DefaultResourceMap { get; set; }

        /// <summary>
        /// Gets or sets the resource map of the app, looked up before <see cref="DefaultResourceMap"/>.
        /// </summary>
        public ResourceMap CustomResourceMap { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the localized string of a key: the app's first, then the library's. It never throws.
        /// </summary>
        /// <param name="key">The resource key.</param>
        /// <returns>The string, or null when neither map holds the key.</returns>
        public string GetLocalizedStringResource(string key)
        {
            return GetString(this.CustomResourceMap, key) ?? GetString(this.DefaultResourceMap, key);
        }

        private static string GetString(ResourceMap map, string key)
        {
            try
            {
                return map?.GetValue(key)?.ValueAsString;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
