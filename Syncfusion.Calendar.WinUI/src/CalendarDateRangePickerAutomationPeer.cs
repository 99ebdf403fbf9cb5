using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Calendar;

namespace Syncfusion.UI.Xaml.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="SfCalendarDateRangePicker"/> to automation clients, and tells them of range changes.
    /// </summary>
    public class CalendarDateRangePickerAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Fields

        /// <summary>
        /// The range last reported, passed as the old value of the next change.
        /// </summary>
        private string range = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarDateRangePickerAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The date-range picker.</param>
        public CalendarDateRangePickerAutomationPeer(SfCalendarDateRangePicker owner)
            : base(owner)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tells automation clients that the selected range changed.
        /// </summary>
        /// <param name="newValue">The new range.</param>
        public void RaiseSelectedRangeChangedEvent(DateTimeOffsetRange newValue)
        {
            var text = newValue == null ? string.Empty : newValue.StartDate?.ToString("d") + " - " + newValue.EndDate?.ToString("d");
            this.RaisePropertyChangedEvent(ValuePatternIdentifiers.ValueProperty, this.range, text);
            this.range = text;
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ComboBox;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SfCalendarDateRangePicker);
        }

        #endregion
    }
}
