namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes an <see cref="SfDropDownColorPicker"/> to UI automation as a button that opens and closes its
    /// drop-down.
    /// </summary>
    public class DropDownColorPickerAutomationPeer : DropDownColorPaletteAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownColorPickerAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The drop-down color picker.</param>
        public DropDownColorPickerAutomationPeer(SfDropDownColorPicker owner)
            : base(owner)
        {
        }
    }
}
