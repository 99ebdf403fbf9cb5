/*
 * Base for the containers in the token list. Each token wires its close button to remove the
 * matching entry from the owning editor's SelectedItems, and it handles Delete and Backspace by
 * removing itself and moving keyboard focus to a neighbour. The editable token, flagged by
 * ShowEditableTextBox, is not removed by key presses and is handed to the editor when its template
 * applies. TokenContainer sets Owner when it prepares the container, and Dispose clears it.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Automation.Peers;
using Windows.System;
using Syncfusion.UI.Xaml.Automation.Peers;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the token item class.
    /// </summary>
    public abstract class TokenItem : ListViewItem
    {
        const string TokenCloseButton = nameof(TokenCloseButton);
        const string TokenTextBox = nameof(TokenTextBox);
        Button? tokenCloseButton;

        #region Constructor

        #endregion Constructor

        #region Public Properties

        internal TokenContainer? Owner { get; set; }

        /// <summary>
        /// Marks the token that hosts the text box; TokenContainer gives it a different template,
        /// and key presses never remove it.
        /// </summary>
        internal bool ShowEditableTextBox { get; set; }

        /// <summary>
        /// Set on each tap from the tap's original source, and null when the tap did not land on a
        /// TextBlock.
        /// </summary>
        internal TextBlock? SelectedItem { get; set; }

        #endregion Public Properties
        #region Overrides

        /// <inheritdoc/>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TokenItemAutomationPeer(this);
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            tokenCloseButton = GetTemplateChild(TokenCloseButton) as Button;
            if (tokenCloseButton != null)
            {
                // Unsubscribing first stops a template that is applied again from attaching the
                // handler twice.
                tokenCloseButton.Click -= OnTokenCloseButtonClick;
                tokenCloseButton.Click += OnTokenCloseButtonClick;
            }
            if(Owner != null && Owner.Owner != null && ShowEditableTextBox)
            {
                // Hands the editable token to the editor once its template parts exist.
                Owner.Owner.GetEditableTokenItem(this);
            }
            base.OnApplyTemplate();
        }

        /// <inheritdoc/>
        protected override void OnPreviewKeyDown(KeyRoutedEventArgs e)
        {
            if (e != null && Owner != null && (e.Key == VirtualKey.Delete || e.Key == VirtualKey.Back))
            {
                // Read before removal, because removing the entry changes the container indices.
                int SelectedTokenIndex = Owner.IndexFromContainer(this);
                if (!ShowEditableTextBox)
                {
                    RemoveTokenItem();
                }
                else
                {
                    TextBox? TokenTextBox = GetTemplateChild(nameof(TokenTextBox)) as TextBox;
                    // In the editable token, Delete does nothing and Backspace only moves focus,
                    // and then only when the text box is empty.
                    if (TokenTextBox != null && (!string.IsNullOrEmpty(TokenTextBox.Text) || e.Key == VirtualKey.Delete))
                    {
                        return;
                    }
                }
                // Focus moves to the previous token, so Backspace on index 3 selects index 2; for
                // index 0, selection becomes 0 outside editable mode or the last token in editable
                // mode.
                if (SelectedTokenIndex - 1 >= 0)
                {
                    Owner.SelectedIndex = SelectedTokenIndex - 1;
                }
                else if (Owner.Owner != null && Owner.Items.Count > 0)
                {
                    Owner.SelectedIndex = !Owner.Owner.IsEditableMode ? 0 : Owner.Items.Count - 1;
                }
                // When no token is left, the editor itself takes keyboard focus.
                if (Owner.SelectedIndex >= 0)
                {
                    if (Owner.ContainerFromIndex(Owner.SelectedIndex) is TokenItem item)
                        item.Focus(FocusState.Keyboard);
                }
                else if (Owner.Owner != null && Owner.Items.Count == 0)
                {
                    Owner.Owner.Focus(FocusState.Keyboard);
                }
            }
        }

        /// <inheritdoc/>
        protected override void OnTapped(TappedRoutedEventArgs e)
        {
            SelectedItem = e.OriginalSource as TextBlock;
            // The automation peer is notified only when some client listens for property changes.
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                var automationPeer = FrameworkElementAutomationPeer.FromElement(this) as TokenItemAutomationPeer;
                automationPeer?.OnTokenItemSelectionEvent();
            }
            base.OnTapped(e);
        }
        #endregion Overrides
        #region Internal Methods

        /// <summary>
        /// Detaches the close handler and the owner, so the token keeps no links after the
        /// container disposes it.
        /// </summary>
        internal void Dispose()
        {
            Owner = null;
            if (tokenCloseButton != null)
            {
                tokenCloseButton.Click -= OnTokenCloseButtonClick;
                tokenCloseButton = null;
            }
        }
        #endregion Internal Methods

        #region Private Methods
        void OnTokenCloseButtonClick(object sender, RoutedEventArgs e)
        {
            RemoveTokenItem();
        }

        void RemoveTokenItem()
        {
            if (Owner is null)
                return;
            var index = Owner.IndexFromContainer(this);
            // The container index is taken as the SelectedItems index, so the token at position 2
            // removes SelectedItems[2]; an index outside the list is ignored.
            if (Owner?.Owner?.SelectedItems is not null && Owner.Owner.SelectedItems.Count > 0 && index >= 0 && index < Owner.Owner.SelectedItems.Count)
            {
                Owner.Owner.SelectedItems.RemoveAt(index);
            }
        }
        #endregion Private Methods
    }
}
