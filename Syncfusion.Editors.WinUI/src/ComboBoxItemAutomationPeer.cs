namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes an item of an <see cref="SfComboBox"/> to UI automation.
    /// </summary>
    public class ComboBoxItemAutomationPeer : ListViewItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The item.</param>
        public ComboBoxItemAutomationPeer(SfComboBoxItem owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override string GetNameCore()
        {
            var name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                name = ((SfComboBoxItem)this.Owner).Content?.ToString() ?? string.Empty;
            }

            return name;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SfComboBoxItem);
        }
    }
}
