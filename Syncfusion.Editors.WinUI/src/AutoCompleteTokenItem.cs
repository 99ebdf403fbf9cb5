using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Windows.Foundation;
using Windows.UI.Input;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the content of the Token item.
    /// </summary>
    public class AutoCompleteTokenItem : TokenItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteTokenItem"/> class.
        /// </summary>
        public AutoCompleteTokenItem()
        {
            // Points the control at its own default style, so the template and look come from the
            // AutoCompleteTokenItem style rather than the one for the TokenItem base.
            this.DefaultStyleKey = typeof(AutoCompleteTokenItem);
        }
    }
}
