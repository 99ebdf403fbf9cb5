/*
 * Lists the tokens of a drop-down editor as a ListView bound to its own observable collection. The
 * Owner decides which container type is created and which theme dictionary supplies the editable
 * token's template. Each prepared container is linked back to this list, and every items change
 * scrolls the last token into view. Dispose detaches the items and drops the references.
 */
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Concurrent;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// TokenContainer used to render the token item and its functions.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
    public class TokenContainer : ListView
    {
        #region Constructor

        /// <summary>
        /// Initialize a new instance of <see cref="TokenContainer"/> class.
        /// </summary>
        public TokenContainer()
        {
            DefaultStyleKey = typeof(TokenContainer);
            // ItemsSource is bound to this collection, so tokens are added and removed through
            // InnerItemsSource and not through Items.
            this.InnerItemsSource = new ObservableCollection<object>();
            this.ItemsSource = InnerItemsSource;
        }

        #endregion Constructor

        #region Internal Properties
        internal ObservableCollection<object> InnerItemsSource;
        internal DropDownListBase Owner { get; set; }

        #endregion Internal Properties

        #region Overrides

        /// <inheritdoc/>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // An SfAutoComplete owner gets AutoCompleteTokenItem containers, and any other owner,
            // or none, gets ComboBoxTokenItem.
            if(this.Owner is SfAutoComplete) 
                return new AutoCompleteTokenItem();
            else
                return new ComboBoxTokenItem();
        }

        /// <inheritdoc/>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is TokenItem tokenContainer)
            {
                if (tokenContainer.ShowEditableTextBox)
                {
                    // The editable token takes NewTokenItemTemplate from the owner's theme
                    // dictionary, loaded anew on each preparation, and is kept out of the tab
                    // order and system focus visuals.
                    var eResource = new ResourceDictionary() { Source = new Uri(this.Owner != null && this.Owner is SfAutoComplete ? "ms-appx:///Syncfusion.Editors.WinUI/Themes/autocomplete.xaml" : "ms-appx:///Syncfusion.Editors.WinUI/Themes/combobox.xaml", UriKind.RelativeOrAbsolute) };
                    tokenContainer.Template = eResource["NewTokenItemTemplate"] as ControlTemplate;
                    tokenContainer.IsTabStop = false;
                    tokenContainer.UseSystemFocusVisuals = false;
                }
                // Gives the token the back reference it uses for removal and keyboard navigation.
                tokenContainer.Owner = this;
            }
        }

        /// <inheritdoc/>
        protected override void OnItemsChanged(object e)
        {
            base.OnItemsChanged(e);
            if (Items.Count > 0)
            {
                // Keeps the newest token, the last one, in view after each add or remove.
                ScrollIntoView(Items[Items.Count - 1]);
            }
        }

        #endregion Overrides

        #region Internal Methods

        /// <summary>
        /// Disposes the instance of ComboBoxTokenItem while disposing
        /// </summary>
        internal void Dispose()
        {
            // Items are disposed and cleared only when no ItemsSource is bound; otherwise only the
            // references below are dropped.
            if (this.ItemsSource == null && this.Items != null && this.Items.Count > 0)
            {
                foreach (var item in this.Items)
                {
                    (item as TokenItem)?.Dispose();
                }
                this.Items.Clear();
            }
            this.InnerItemsSource = null;
            this.Owner = null;
        }

        #endregion Internal Methods
    }
}
