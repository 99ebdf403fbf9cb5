using Microsoft.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Calendar;

namespace Syncfusion.UI.Xaml.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="SfCalendarDatePicker"/> to automation clients. It is a <see cref="CalendarAutomationPeer"/>,
    /// so the picker reports selected-date changes through it.
    /// </summary>
    public class CalendarDatePickerAutomationPeer : CalendarAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarDatePickerAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The date picker.</param>
        public CalendarDatePickerAutomationPeer(SfCalendarDatePicker owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ComboBox;
        }
    }
}
