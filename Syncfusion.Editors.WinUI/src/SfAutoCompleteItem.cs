using Syncfusion.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// SfAutoCompleteItem represent an item for SfAutoComplete.
    /// </summary>
    /// <exclude/>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class SfAutoCompleteItem : ListViewItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UI.Xaml.Editors.SfAutoCompleteItem"/> class.
        /// </summary>
        public SfAutoCompleteItem()
        {
            // Setting the style key to this type makes the item use its own default style instead
            // of the one for ListViewItem.
            DefaultStyleKey = typeof(SfAutoCompleteItem);
        }        

        /// <summary>
        /// A custom peer lets UI Automation describe this item as an auto-complete entry.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new AutoCompleteItemAutomationPeer(this);
        }
    }
}
