using Microsoft.UI.Xaml;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the one of the token-item in <see cref="SfComboBox"/> multiple selection.
    /// </summary>
    public class ComboBoxTokenItem : TokenItem
    {
        /// <summary>
        /// Initializes new instance of <see cref="ComboBoxTokenItem"/> class.
        /// </summary>
        public ComboBoxTokenItem() 
        {
            // Its own style key lets a ComboBoxTokenItem style apply instead of the base TokenItem
            // style.
            this.DefaultStyleKey = typeof(ComboBoxTokenItem);
        }
    }
}
