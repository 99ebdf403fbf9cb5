namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes <see cref="SpinnerColumnView"/> to UI automation.
    /// </summary>
    public class SpinnerColumnViewAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerColumnViewAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The control the peer exposes.</param>
        public SpinnerColumnViewAutomationPeer(SpinnerColumnView owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SpinnerColumnView);
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }
    }
}
