namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes a suggestion of a <see cref="SfAutoComplete"/> to UI automation.
    /// </summary>
    public class AutoCompleteItemAutomationPeer : ListViewItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The item.</param>
        public AutoCompleteItemAutomationPeer(SfAutoCompleteItem owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override string GetNameCore()
        {
            var name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                name = ((SfAutoCompleteItem)this.Owner).Content?.ToString() ?? string.Empty;
            }

            return name;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SfAutoCompleteItem);
        }
    }
}
