using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Syncfusion.UI.Xaml.Notifications;



namespace Syncfusion.UI.Xaml.Automation.Peers
{
    /// <summary>
    /// Accessibility peer for SfBusyIndicator, which clients see as an Edit control named after its
    /// busy content.
    /// </summary>
    public class BusyIndicatorAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BusyIndicatorAutomationPeer"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        public BusyIndicatorAutomationPeer(SfBusyIndicator control) : base(control)
        {
        }

        /// <summary>
        /// Gets the control automation type.
        /// </summary>
        /// <returns></returns>
        protected override Microsoft.UI.Xaml.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return Microsoft.UI.Xaml.Automation.Peers.AutomationControlType.Edit;
        }

        /// <summary>
        /// Gets the instance of SfBusyIndicator.
        /// </summary>
        private SfBusyIndicator BusyIndicator
        {
            // The constructor only accepts an SfBusyIndicator, so this cast yields the owner
            // rather than null.
            get => Owner as SfBusyIndicator;
        }

        /// <summary>
        /// Gets the class name of the SfBusyIndicator concatenated with its content.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            if (BusyIndicator.BusyContent == null)
            {
                return "SfBusyIndicator";
            }
            else
            {
                // The content text is joined with no separator, so "Loading" gives
                // "LoadingSfBusyIndicator".
                return BusyIndicator.BusyContent.ToString() + "SfBusyIndicator";
            }
        }
    }
}
