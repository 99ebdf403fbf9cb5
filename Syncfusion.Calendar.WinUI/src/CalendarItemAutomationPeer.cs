using Microsoft.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Calendar;

namespace Syncfusion.UI.Xaml.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="CalendarItem"/> (a day, month, year or decade cell) to automation clients.
    /// </summary>
    public class CalendarItemAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The calendar cell.</param>
        public CalendarItemAutomationPeer(CalendarItem owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.DataItem;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(CalendarItem);
        }

        /// <inheritdoc/>
        protected override string GetNameCore()
        {
            var info = (this.Owner as CalendarItem)?.DataContext as CalendarItemInfo;
            return info != null ? info.Date.ToString("D") : base.GetNameCore();
        }
    }
}
