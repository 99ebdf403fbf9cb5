namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Automation.Provider;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes a <see cref="SfAutoComplete"/> to UI automation: its text and its suggestions.
    /// </summary>
    public class AutoCompleteAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider, IValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The auto-complete control.</param>
        public AutoCompleteAutomationPeer(SfAutoComplete owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the state of the suggestion drop-down.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get { return this.AutoComplete.IsDropDownOpen ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed; }
        }

        /// <summary>
        /// Gets the text of the control.
        /// </summary>
        public string Value
        {
            get { return this.AutoComplete.Text; }
        }

        /// <summary>
        /// Gets a value indicating whether the text cannot be edited; always false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the owning control.
        /// </summary>
        private SfAutoComplete AutoComplete
        {
            get { return (SfAutoComplete)this.Owner; }
        }

        /// <summary>
        /// Opens the suggestion drop-down.
        /// </summary>
        public void Expand()
        {
            this.AutoComplete.IsDropDownOpen = true;
        }

        /// <summary>
        /// Closes the suggestion drop-down.
        /// </summary>
        public void Collapse()
        {
            this.AutoComplete.IsDropDownOpen = false;
        }

        /// <summary>
        /// Sets the text of the control.
        /// </summary>
        /// <param name="value">The text.</param>
        public void SetValue(string value)
        {
            this.AutoComplete.Text = value;
        }

        /// <summary>
        /// Tells automation clients that a suggestion was picked by a click.
        /// </summary>
        internal void OnClickSelectedItemChangedEvent()
        {
            this.RaiseAutomationEvent(AutomationEvents.SelectionPatternOnInvalidated);
        }

        /// <summary>
        /// Tells automation clients that the selected item, and so the text, changed.
        /// </summary>
        internal void RaiseSelectedItemChangedEvent()
        {
            this.RaisePropertyChangedEvent(ValuePatternIdentifiers.ValueProperty, string.Empty, this.Value ?? string.Empty);
        }

        /// <summary>
        /// Tells automation clients that the suggestions are shown.
        /// </summary>
        internal void RaiseSuggestionEvent()
        {
            this.RaisePropertyChangedEvent(ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty, ExpandCollapseState.Collapsed, this.ExpandCollapseState);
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
            return nameof(SfAutoComplete);
        }
    }
}
