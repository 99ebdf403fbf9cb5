// Stand-in for the licence check. The real check is a service of the maker that cannot be had
// here; this stand-in always refuses. There is no key and no way to register one.
using Microsoft.UI.Xaml;

namespace Syncfusion.Core.WinUI
{
    /// <summary>
    /// Stand-in for the licence check: it always refuses.
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// Validates the licence of a control. This stand-in always returns false.
        /// </summary>
        /// <param name="xamlRoot">The XamlRoot of the control being checked.</param>
        /// <param name="option">The flag that its callers pass; unused.</param>
        /// <returns>Always false.</returns>
        public static bool ValidateLicense(XamlRoot xamlRoot, bool option)
        {
            return false;
        }
    }
}
