namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Automation.Provider;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes an <see cref="SfSegmentedControl"/> to UI automation as a single-selection list.
    /// </summary>
    public class SegmentedControlAutomationPeer : FrameworkElementAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentedControlAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The segmented control.</param>
        public SegmentedControlAutomationPeer(SfSegmentedControl owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets a value indicating whether more than one segment can be selected: never.
        /// </summary>
        public bool CanSelectMultiple => false;

        /// <summary>
        /// Gets a value indicating whether a segment must be selected: no.
        /// </summary>
        public bool IsSelectionRequired => false;

        /// <summary>
        /// Gets the provider of the selected segment, if it has a container.
        /// </summary>
        /// <returns>The selected segment's provider, or an empty array.</returns>
        public IRawElementProviderSimple[] GetSelection()
        {
            var owner = (SfSegmentedControl)this.Owner;
            var selected = owner.SelectedItem;
            var item = selected == null ? null : selected as SfSegmentedItem ?? owner.GetSegmentedItem(selected);
            var peer = item != null ? FromElement(item) ?? CreatePeerForElement(item) : null;
            return peer != null ? new[] { this.ProviderFromPeer(peer) } : new IRawElementProviderSimple[0];
        }

        /// <inheritdoc/>
        protected override object GetPatternCore(PatternInterface patternInterface)
        {
            return patternInterface == PatternInterface.Selection ? this : base.GetPatternCore(patternInterface);
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SfSegmentedControl);
        }
    }
}
