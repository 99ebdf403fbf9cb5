namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Automation.Provider;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes an <see cref="SfComboBox"/> to UI automation: its text and its drop-down.
    /// </summary>
    public class ComboBoxAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider, IValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The combo box.</param>
        public ComboBoxAutomationPeer(SfComboBox owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the state of the drop-down.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get { return this.ComboBox.IsDropDownOpen ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed; }
        }

        /// <summary>
        /// Gets the text of the combo box.
        /// </summary>
        public string Value
        {
            get { return this.ComboBox.Text; }
        }

        /// <summary>
        /// Gets a value indicating whether the text cannot be edited.
        /// </summary>
        public bool IsReadOnly
        {
            get { return !this.ComboBox.IsEditable; }
        }

        /// <summary>
        /// Gets the owning combo box.
        /// </summary>
        private SfComboBox ComboBox
        {
            get { return (SfComboBox)this.Owner; }
        }

        /// <summary>
        /// Opens the drop-down.
        /// </summary>
        public void Expand()
        {
            this.ComboBox.IsDropDownOpen = true;
        }

        /// <summary>
        /// Closes the drop-down.
        /// </summary>
        public void Collapse()
        {
            this.ComboBox.IsDropDownOpen = false;
        }

        /// <summary>
        /// Sets the text of the combo box.
        /// </summary>
        /// <param name="value">The text.</param>
        public void SetValue(string value)
        {
            this.ComboBox.Text = value;
        }

        /// <summary>
        /// Tells automation clients that the selected item, and so the text, changed.
        /// </summary>
        internal void RaiseSelectedItemChangedEvent()
        {
            this.RaisePropertyChangedEvent(ValuePatternIdentifiers.ValueProperty, string.Empty, this.Value ?? string.Empty);
            this.RaiseAutomationEvent(AutomationEvents.SelectionPatternOnInvalidated);
        }

        /// <summary>
        /// Tells automation clients that the drop-down opened or closed.
        /// </summary>
        internal void RaiseExpandCollpaseEvent()
        {
            var state = this.ExpandCollapseState;
            var oldState = state == ExpandCollapseState.Expanded ? ExpandCollapseState.Collapsed : ExpandCollapseState.Expanded;
            this.RaisePropertyChangedEvent(ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty, oldState, state);
        }

        /// <inheritdoc/>
        protected override object GetPatternCore(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.ExpandCollapse || patternInterface == PatternInterface.Value)
            {
                return this;
            }

            return base.GetPatternCore(patternInterface);
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ComboBox;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SfComboBox);
        }
    }
}
