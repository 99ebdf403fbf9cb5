using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Automation.Provider;
using Syncfusion.UI.Xaml.Notifications;
using System.Linq;

namespace Syncfusion.UI.Xaml.Automation.Peers
{
    /// <summary>
    /// <para>Automation Peer for the SfBusyIndicator.</para>
    /// <para>UIAutomation is a Microsoft Windows framework that provides programmatic access to most user interface (UI) elements on the desktop. Automation peers are core to UIAutomation. UIAutomation clients use automation peers to access and manipulate UI elements.</para>
    /// <para>Every UI element should create an automation peer class that encapsulates the UI automation semantics of the specific control. It should also export a mapping from an element to its corresponding peer. The automation peer also provides a place to implement member functions that are control-specific.</para>
    /// </summary>
    public partial class BusyIndicatorAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="BusyIndicatorAutomationPeer"/>. 
        /// </summary>
        /// <param name="owner">Related SfBusyIndicator control for which the peer has to be created</param>
        public BusyIndicatorAutomationPeer(SfBusyIndicator owner)
            : base(owner)
        {
        }

        #region Overriding Methods

        /// <summary>
        /// Gets the control type for the element associated with the UI Automation peer. 
        /// </summary>
        /// <returns>The control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom is reported because no built-in control type fits a busy indicator.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the name of the control types that this instance of BusyIndicatorAutomationPeer associates with.
        /// </summary>
        /// <returns>Control Name</returns>
        protected override string GetClassNameCore()
        {
            // The class name reported to automation clients; it stays fixed even for derived
            // controls.
            return "SfBusyIndicator";
        }

        /// <summary>
        /// Returns the object that supports the specified control pattern of the element that is associated with this UI Automation peer. Here IInvokeProvider interface is implemented to execute the performing action.
        /// </summary>
        /// <param name="patternInterface">An enumeration value that specifies the control pattern.</param>
        /// <returns>
        /// The current object, if <paramref name="patternInterface" /> is <see cref="F:System.Windows.Automation.Peers.PatternInterface.Invoke" />, or null otherwise.
        /// </returns>
        protected override object GetPatternCore(PatternInterface patternInterface)
        {
            // Only the Invoke pattern is reported; for every other pattern this returns null.
            if (patternInterface == PatternInterface.Invoke)
            {
                // The peer itself implements IInvokeProvider, so it is returned as the pattern
                // provider.
                return this;
            }
            return null;
        }

        /// <summary>
        /// When implemented, causes the element to invoke or activate in some way only one action. This method corresponds to a user invoking the element with the mouse or keyboard. This is only applicable for the controls that need invoking like button for example.
        /// </summary>
        public void Invoke()
        {
        }

        #endregion
    }

}
