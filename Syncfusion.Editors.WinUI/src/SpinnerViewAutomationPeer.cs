namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes <see cref="SpinnerView"/> to UI automation.
    /// </summary>
    public class SpinnerViewAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// The value last reported, sent as the old value of the next change.
        /// </summary>
        private string value;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerViewAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The control the peer exposes.</param>
        public SpinnerViewAutomationPeer(SpinnerView owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Raises a value change of the owner to automation clients.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        internal void RaiseSelectionChangedEvent(string newValue)
        {
            this.RaisePropertyChangedEvent(ValuePatternIdentifiers.ValueProperty, this.value?.ToString(), newValue?.ToString());
            this.value = newValue;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SpinnerView);
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }
    }
}
