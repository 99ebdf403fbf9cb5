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
    /// Accessibility peer for SfBusyIndicator, named after its busy content.
    /// </summary>
    public partial class BusyIndicatorAutomationPeer : FrameworkElementAutomationPeer
    {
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
                // The content text is joined with a separator, so "Loading" gives
                // "Loading SfBusyIndicator".
                return BusyIndicator.BusyContent.ToString() + " SfBusyIndicator";
            }
        }
    }
}
