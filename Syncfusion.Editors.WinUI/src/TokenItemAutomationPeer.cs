namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes a token of a combo box or auto-complete control to UI automation.
    /// </summary>
    public class TokenItemAutomationPeer : ListViewItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The token.</param>
        public TokenItemAutomationPeer(TokenItem owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Tells automation clients that the token was picked.
        /// </summary>
        internal void OnTokenItemSelectionEvent()
        {
            this.RaiseAutomationEvent(AutomationEvents.SelectionItemPatternOnElementSelected);
        }

        /// <inheritdoc/>
        protected override string GetNameCore()
        {
            var name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                var token = (TokenItem)this.Owner;
                name = token.SelectedItem?.Text ?? token.Content?.ToString() ?? string.Empty;
            }

            return name;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(TokenItem);
        }
    }
}
