using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Calendar;

namespace Syncfusion.UI.Xaml.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="SfCalendar"/> to automation clients as a calendar, and tells them of selection changes.
    /// </summary>
    public class CalendarAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Fields

        /// <summary>
        /// The selection last reported, passed as the old value of the next change.
        /// </summary>
        private string selection = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The calendar (or the date picker) that owns the peer.</param>
        public CalendarAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tells automation clients that the selected date changed.
        /// </summary>
        /// <param name="newValue">The new selected date.</param>
        public void RaiseSelectedDateChangedEvent(DateTimeOffset? newValue)
        {
            this.RaiseSelectionChanged(newValue.HasValue ? newValue.Value.ToString("d") : string.Empty);
        }

        /// <summary>
        /// Tells automation clients that the selected dates changed.
        /// </summary>
        /// <param name="newValue">The dates now selected.</param>
        public void RaiseSelectedDatesChangedEvent(List<DateTimeOffset> newValue)
        {
            this.RaiseSelectionChanged(newValue == null ? string.Empty : string.Join(", ", newValue.Select(date => date.ToString("d"))));
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Calendar;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Raises the value-changed event with the old and new selection texts.
        /// </summary>
        private void RaiseSelectionChanged(string newSelection)
        {
            this.RaisePropertyChangedEvent(ValuePatternIdentifiers.ValueProperty, this.selection, newSelection);
            this.selection = newSelection;
        }

        #endregion
    }
}
