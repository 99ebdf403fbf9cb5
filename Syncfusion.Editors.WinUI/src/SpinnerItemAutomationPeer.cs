namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes <see cref="SpinnerItem"/> to UI automation.
    /// </summary>
    public class SpinnerItemAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The control the peer exposes.</param>
        public SpinnerItemAutomationPeer(SpinnerItem owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SpinnerItem);
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }
    }
}
