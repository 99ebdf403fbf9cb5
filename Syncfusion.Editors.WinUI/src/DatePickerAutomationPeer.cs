namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using System;
    using Microsoft.UI.Xaml.Automation;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes <see cref="SfDatePicker"/> to UI automation.
    /// </summary>
    public class DatePickerAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// The value last reported, sent as the old value of the next change.
        /// </summary>
        private DateTimeOffset? value;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatePickerAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The control the peer exposes.</param>
        public DatePickerAutomationPeer(SfDatePicker owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Raises a value change of the owner to automation clients.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        internal void RaiseDateChangedEvent(DateTimeOffset? newValue)
        {
            this.RaisePropertyChangedEvent(ValuePatternIdentifiers.ValueProperty, this.value?.ToString(), newValue?.ToString());
            this.value = newValue;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SfDatePicker);
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }
    }
}
