namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Automation.Provider;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes an <see cref="SfSegmentedItem"/> to UI automation as a selectable list item.
    /// </summary>
    public class SegmentedItemAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentedItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The segment.</param>
        public SegmentedItemAutomationPeer(SfSegmentedItem owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the segment is selected.
        /// </summary>
        public bool IsSelected => ((SfSegmentedItem)this.Owner).IsSelected;

        /// <summary>
        /// Gets the provider of the segmented control that holds the segment.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            get
            {
                var parent = ((SfSegmentedItem)this.Owner).ParentControl;
                var peer = parent != null ? FromElement(parent) ?? CreatePeerForElement(parent) : null;
                return peer != null ? this.ProviderFromPeer(peer) : null;
            }
        }

        /// <summary>
        /// Selects the segment.
        /// </summary>
        public void Select()
        {
            ((SfSegmentedItem)this.Owner).IsSelected = true;
        }

        /// <summary>
        /// Selects the segment, as only one can be selected.
        /// </summary>
        public void AddToSelection()
        {
            this.Select();
        }

        /// <summary>
        /// Does nothing: a segment is deselected by selecting another.
        /// </summary>
        public void RemoveFromSelection()
        {
        }

        /// <inheritdoc/>
        protected override object GetPatternCore(PatternInterface patternInterface)
        {
            return patternInterface == PatternInterface.SelectionItem ? this : base.GetPatternCore(patternInterface);
        }

        /// <inheritdoc/>
        protected override string GetNameCore()
        {
            var name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                name = ((SfSegmentedItem)this.Owner).Content?.ToString() ?? string.Empty;
            }

            return name;
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SfSegmentedItem);
        }
    }
}
