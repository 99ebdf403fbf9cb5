namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Automation.Provider;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes an <see cref="SfDropDownColorPalette"/> to UI automation as a button that opens and closes its
    /// drop-down.
    /// </summary>
    public class DropDownColorPaletteAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownColorPaletteAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The drop-down color palette, or another colour drop-down.</param>
        public DropDownColorPaletteAutomationPeer(SfDropDownBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the state of the drop-down.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get { return ((SfDropDownBase)this.Owner).IsOpen ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed; }
        }

        /// <summary>
        /// Opens the drop-down.
        /// </summary>
        public void Expand()
        {
            ((SfDropDownBase)this.Owner).IsOpen = true;
        }

        /// <summary>
        /// Closes the drop-down.
        /// </summary>
        public void Collapse()
        {
            ((SfDropDownBase)this.Owner).IsOpen = false;
        }

        /// <inheritdoc/>
        protected override object GetPatternCore(PatternInterface patternInterface)
        {
            return patternInterface == PatternInterface.ExpandCollapse ? this : base.GetPatternCore(patternInterface);
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.SplitButton;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }
    }
}
