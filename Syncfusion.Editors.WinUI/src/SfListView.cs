/*
 * Serves as the drop-down list for an owner control, which is either a combo box or an
 * autocomplete box. It makes item containers that match the owner type. It restyles each item's
 * text so the owner's entered text stands out, and it gives the highlighted item in a multi-select
 * combo box a border or focus. A private item list is kept in step with Items, either as an
 * observable mirror or as a snapshot of ItemsSource. Every IListWrapper member is forwarded to the
 * matching ListView member. Owner, the private list and the two callback tokens are shared by
 * these paths, and Dispose releases them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Syncfusion.UI.Xaml.Core;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml;
using Microsoft.UI.Text;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// It provides DropDown functionality for ComboBox and AutoComplete.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)] 
    public class SfListView : ListView, IListWrapper
    {
        #region Fields

        /// <summary>
        /// Internal copy of the items exposed through IListWrapper.Items. While ItemsSource is null
        /// it is an observable collection, and changes to it are
        /// mirrored into Items. Once ItemsSource is set it becomes a plain list snapshot of that
        /// source.
        /// </summary>
        private IList<object> items;
        /// <summary>
        /// Token from RegisterPropertyChangedCallback for SelectedItem; Dispose needs it to
        /// unregister the callback.
        /// </summary>
        private long selectedItemProperty;
        /// <summary>
        /// Token for the ItemsSource callback, kept for the same unregistration in Dispose.
        /// </summary>
        private long itemsSourceProperty;
        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfListView"/> class.
        /// </summary>
        public SfListView()
        {
            DefaultStyleKey = typeof(SfListView);
            // The list starts out observable and already hooked, so items added before any
            // ItemsSource is set are copied into Items.
            ObservableCollection<object> itemsCollection = new ObservableCollection<object>();
            itemsCollection.CollectionChanged += OnItemsCollectionChanged;
            items = itemsCollection;
            // The callbacks are registered in the constructor so that selection scrolling and the
            // ItemsSource snapshot work from the first change on.
            selectedItemProperty = RegisterPropertyChangedCallback(Selector.SelectedItemProperty, OnSelectedItemPropertyChanged);
            itemsSourceProperty = RegisterPropertyChangedCallback(ItemsControl.ItemsSourceProperty, OnItemsSourcePropertyChanged);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the private list rather than ListView.Items, so callers get the mirror or
        /// snapshot described on the field.
        /// </summary>
        IList<object> IListWrapper.Items
        {
            get { return items; }
        }

        /// <summary>
        /// Gets or sets owner control for this class
        /// </summary>
        internal DropDownListBase Owner { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides GetContainerForItemOverride Method
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // An SfAutoComplete owner gets SfAutoCompleteItem containers; any other owner,
            // including a null one, gets SfComboBoxItem.
            return !(Owner is SfAutoComplete) ? new SfComboBoxItem() : new SfAutoCompleteItem();
        }

        /// <summary>
        /// Calls before the KeyDown event occurs.
        /// </summary>
        /// <param name="e">Provides state information and event data for the KeyDown event.</param>

        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            base.OnKeyDown(e);
            // Acts only in single selection, and only when DateTimeHandler.GetVirtualKeyStates
            // reports the Up or Down key as down, so arrow navigation selects the item that now
            // has focus.
            if (SelectionMode == ListViewSelectionMode.Single && (DateTimeHandler.GetVirtualKeyStates(VirtualKey.Up).HasFlag(CoreVirtualKeyStates.Down) || DateTimeHandler.GetVirtualKeyStates(VirtualKey.Down).HasFlag(CoreVirtualKeyStates.Down)))
            {
                // Only a focused SfComboBoxItem is handled; any other focused element is left as
                // it is.
                var element = FocusManager.GetFocusedElement(XamlRoot) as SfComboBoxItem;
                if (element != null && !element.IsSelected)
                {
                    element.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Overrides ClearContainerForItemOverride Method
        /// </summary>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            // Detaches the handlers that PrepareContainerForItemOverride and OnListViewItemLoaded
            // attached, so a reused container doesn't pile up duplicate handlers.
            base.ClearContainerForItemOverride(element, item);
            var comboBoxItem = element as ListViewItem;
            if (comboBoxItem != null)
            {
                comboBoxItem.Loaded -= OnListViewItemLoaded;
                // Uses the same first-TextBlock lookup as OnListViewItemLoaded, so the handlers
                // come off the TextBlock they were added to.
                TextBlock textBlock = VisualTree.FindDescendant(comboBoxItem, typeof(TextBlock)) as TextBlock;
                if (textBlock != null)
                {
                    textBlock.Loaded -= OnTextBlockLoaded;
                    textBlock.DataContextChanged -= OnTextBlockDataContextChanged;
                }
            }
        }
        /// <summary>
        /// Overrides PrepareContainerForItemOverride Method
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var listViewItem = element as ListViewItem;
            if (listViewItem != null)
            {
                // Highlight hooks are added later in OnListViewItemLoaded, once the container's
                // template, and so its TextBlock, exists.
                listViewItem.Loaded += OnListViewItemLoaded;
            }

            var comboBox = Owner as SfComboBox;
            // The focus and border handling below applies only to an SfComboBox whose drop-down is
            // open; autocomplete owners stop here.
            if (comboBox == null || !comboBox.IsDropDownOpen)
                return;

            var comboBoxItem = element as SfComboBoxItem;
            if (comboBoxItem == null)
            {
                return;
            }

            // Items can't take focus on interaction only in editable multi-select Token mode; in
            // every other mode they can.
            comboBoxItem.AllowFocusOnInteraction = (comboBox.SelectionMode == ComboBoxSelectionMode.Multiple && comboBox.IsEditable && comboBox.MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token ? false : true);

            var index = IndexFromContainer(comboBoxItem);
            // Only the container whose index equals the combo box's HighlightedItemIndex is
            // handled, and only while that index lies within Items.
            if (comboBox.SelectionMode == ComboBoxSelectionMode.Multiple && index == comboBox.HighlightedItemIndex &&
                 comboBox.HighlightedItemIndex >= 0 && comboBox.HighlightedItemIndex < Items.Count)
            {
                if (comboBox.IsEditable && comboBox.MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                {
                    // In Token mode the highlight is drawn as a border: BorderBrush is bound to
                    // the item's own HighlightBorderBrush, so a style or caller sets the colour
                    // there.
                    var _highlighter = new Binding();
                    _highlighter.Path = new PropertyPath("HighlightBorderBrush");
                    _highlighter.Source = comboBoxItem;
                    comboBoxItem.SetBinding(SfComboBoxItem.BorderBrushProperty, _highlighter);
                    comboBoxItem.BorderThickness = new Thickness(1);
                    // The left padding drops by the new 1-pixel border width; for example a left
                    // padding of 12 becomes 11, so with the border the content still starts 12
                    // pixels in.
                    comboBoxItem.Padding = new Thickness(comboBoxItem.Padding.Left - 1, comboBoxItem.Padding.Top, comboBoxItem.Padding.Right, comboBoxItem.Padding.Bottom);
                }
                else
                {
                    // In other modes the highlighted item is shown by moving focus to it, and only
                    // when it isn't already focused.
                    if (comboBoxItem.FocusState == FocusState.Unfocused)
                        comboBoxItem.Focus(FocusState.Programmatic);
                }
            }
        }  

        
        #endregion  

        #region private methods

        private void OnListViewItemLoaded(object sender, RoutedEventArgs e)
        {           
            // The TextBlock hooks are added only when the owner's highlight mode isn't None, so
            // unhighlighted lists keep their plain text.
            if (((this.Owner as SfAutoComplete) != null && ((this.Owner as SfAutoComplete).TextHighlightMode != AutoCompleteTextHighlightMode.None)) ||
                ((this.Owner as SfComboBox) != null && ((this.Owner as SfComboBox).TextHighlightMode != ComboBoxTextHighlightMode.None)))
            {
                // Takes the first TextBlock found in the container's visual tree, which is the one
                // whose text gets rewritten into Runs.
                TextBlock textBlock = VisualTree.FindDescendant((sender as ListViewItem), typeof(TextBlock)) as TextBlock;
                if (textBlock != null)
                {
                    textBlock.Loaded += OnTextBlockLoaded;
                    textBlock.DataContextChanged += OnTextBlockDataContextChanged;
                }
            }
        }

        /// <summary>
        /// Case-insensitive search under the current culture from startIndex; returns -1 when
        /// there's no further match.
        /// </summary>
        private int GetIndexOf(string searchText, string text, int startIndex)
        {
            return text.IndexOf(searchText, startIndex, System.StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Reused containers get new data through DataContext, so the highlight is rebuilt from the
        /// new text.
        /// </summary>
        private void OnTextBlockDataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
        {
            var currentTextBlock = sender as TextBlock;
            if (currentTextBlock != null)
            {
                HighlightMatchedCharacters(currentTextBlock);
            }
        }

        /// <summary>
        /// Highlights once the TextBlock is loaded and its Text is available.
        /// </summary>
        private void OnTextBlockLoaded(object sender, RoutedEventArgs e)
        {
            var currentTextBlock = sender as TextBlock;
            if (currentTextBlock != null)
            {
                HighlightMatchedCharacters(currentTextBlock);
            }
        }

        /// <summary>
        /// Routes to the StartsWith or Contains highlighter by the owner's search mode. isMatched
        /// true styles the matching characters; false styles all the others instead. A combo box is
        /// handled only when it's editable, and only in single selection or Token display; in any
        /// other case the text is left untouched.
        /// </summary>
        internal void HighlightMatchedCharacters(TextBlock textBlock)
        {
            bool isMatched;

            if (Owner is SfAutoComplete)
            {
                isMatched = (Owner as SfAutoComplete).TextHighlightMode == AutoCompleteTextHighlightMode.Matched;
                if ((Owner as SfAutoComplete).TextSearchMode == AutoCompleteTextSearchMode.StartsWith)
                {
                    HighlightStartingCharacters(textBlock, isMatched);
                }
                else if ((Owner as SfAutoComplete).TextSearchMode == AutoCompleteTextSearchMode.Contains)
                {
                    HighlightContainsCharacters(textBlock, isMatched);
                }
            }
            else
            {
                if (Owner is SfComboBox && (Owner as SfComboBox).IsEditable)
                {
                    var comboBox = Owner as SfComboBox;

                    if (comboBox.SelectionMode == Editors.ComboBoxSelectionMode.Single || comboBox.MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                    {
                        isMatched = comboBox.TextHighlightMode == ComboBoxTextHighlightMode.Matched;
                        if (comboBox.TextSearchMode == ComboBoxTextSearchMode.StartsWith)
                        {
                            HighlightStartingCharacters(textBlock, isMatched);
                        }
                        else if (comboBox.TextSearchMode == ComboBoxTextSearchMode.Contains)
                        {
                            HighlightContainsCharacters(textBlock, isMatched);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the text at the length of the entered text when the text starts with it, ignoring
        /// case. For example, "Apple" with "ap" entered and isMatched gives a styled "Ap" and a
        /// plain "ple"; without isMatched, the "Ap" is plain and the "ple" is styled.
        /// </summary>
        private void HighlightStartingCharacters(TextBlock textBlock, bool isMatched)
        {
            var stringText = textBlock.Text;
            if (string.IsNullOrEmpty(stringText))
            {
                return;
            }

            // First resets to a single plain Run, so text that no longer matches loses any earlier
            // styling.
            textBlock.Inlines.Clear();
            textBlock.Inlines.Add(new Run { Text = stringText });
            if (this.Owner != null && !string.IsNullOrEmpty(this.Owner.enteredText) && stringText.StartsWith(this.Owner.enteredText.Substring(0), System.StringComparison.CurrentCultureIgnoreCase))
            {
                textBlock.Inlines.Clear();
                var highlightedRun = GetHighlightingFormat();
                if (isMatched)
                {
                    // The slices come from the item text and not from the entered text, so the
                    // item keeps its own letter case.
                    highlightedRun.Text = stringText.Substring(0, Owner.enteredText.Length);
                    textBlock.Inlines.Add(highlightedRun);
                    textBlock.Inlines.Add(new Run { Text = stringText.Substring(Owner.enteredText.Length) });
                }
                else
                {
                    highlightedRun.Text = stringText.Substring(Owner.enteredText.Length);
                    textBlock.Inlines.Add(new Run { Text = stringText.Substring(0, Owner.enteredText.Length) });
                    textBlock.Inlines.Add(highlightedRun);
                }
            }
        }

        /// <summary>
        /// Finds every occurrence of the entered text, ignoring case, and rebuilds the text one Run
        /// per character, styled or plain by whether that character lies inside a match.
        /// </summary>
        private void HighlightContainsCharacters(TextBlock textBlock, bool isMatched)
        {
            var stringText = textBlock.Text;
            if (string.IsNullOrEmpty(stringText))
            {
                return;
            }

            // Holds the index of each character covered by a match; repeated indexes do no harm
            // because the list is only tested with Contains.
            var matchedChars = new List<int>();
            textBlock.Inlines.Clear();
            textBlock.Inlines.Add(new Run { Text = stringText });
            if (this.Owner != null && !string.IsNullOrEmpty(Owner.enteredText))
            {
                textBlock.Inlines.Clear();
                // The next search starts one past the last match, so overlapping matches count
                // too. For "banana" with "an" entered, matches at 1 and 3 give the covered indexes
                // 1, 2, 3 and 4.
                for (var index = GetIndexOf(Owner.enteredText, stringText, 0); index > -1; index = GetIndexOf(Owner.enteredText, stringText, index + 1))
                {
                    matchedChars.Add(index);
                    // Adds the rest of the match's indexes one after another, counting up from the
                    // index just added.
                    for (int i = 1; i < Owner.enteredText.Length; i++)
                    {
                        matchedChars.Add(matchedChars[matchedChars.Count - 1] + 1);
                    }
                }

                // Each character gets its own Run, so a text of length n ends up as n inlines.
                for (var j = 0; j < stringText.Length; j++)
                {
                    if (matchedChars.Contains(j))
                    {
                        if (isMatched)
                        {
                            var highlighter = GetHighlightingFormat();
                            highlighter.Text = stringText.Substring(j, 1);
                            textBlock.Inlines.Add(highlighter);
                        }
                        else
                        {

                            textBlock.Inlines.Add(new Run { Text = stringText.Substring(j, 1) });
                        }

                    }
                    else
                    {
                        if (isMatched)
                        {
                            textBlock.Inlines.Add(new Run { Text = stringText.Substring(j, 1) });
                        }
                        else
                        {
                            var highlighter = GetHighlightingFormat();
                            highlighter.Text = stringText.Substring(j, 1);
                            textBlock.Inlines.Add(highlighter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Run with only the owner's highlight settings that are set: a non-null
        /// foreground, a weight other than Normal, and a style or size that has a value. Anything
        /// not set is inherited from the TextBlock.
        /// </summary>
        private Run GetHighlightingFormat()
        {
            var highlighter = new Run();

            if (this.Owner != null)
            {
                if (Owner.HighlightedTextForeground != null)
                {
                    highlighter.Foreground = Owner.HighlightedTextForeground;
                }
                if (Owner.HighlightedTextFontWeight != FontWeights.Normal)
                {
                    highlighter.FontWeight = Owner.HighlightedTextFontWeight;
                }
                if (Owner.HighlightedTextFontStyle != null)
                {
                    highlighter.FontStyle = (Windows.UI.Text.FontStyle)Owner.HighlightedTextFontStyle;
                }
                if (Owner.HighlightedTextFontSize != null)
                {
                    highlighter.FontSize = (double)Owner.HighlightedTextFontSize;
                }
            }
            return highlighter;
        }

     /// <summary>
     /// Unhooks the collection handler before clearing, so clearing the private list doesn't also
     /// clear Items through the mirror. It then releases both callback tokens and the owner.
     /// </summary>
     internal void Dispose()
        {
            if (items != null)
            {
                var itemsCollection = items as INotifyCollectionChanged;
                if (itemsCollection != null)
                {
                    itemsCollection.CollectionChanged -= OnItemsCollectionChanged;
                }

                if (items.Any())
                {
                    items.Clear();
                }

                items = null;               
            }
            UnregisterPropertyChangedCallback(Selector.SelectedItemProperty, selectedItemProperty);
            UnregisterPropertyChangedCallback(ItemsControl.ItemsSourceProperty, itemsSourceProperty);
            Owner = null;
        }

        private void OnSelectedItemPropertyChanged(DependencyObject sender, DependencyProperty dp)
        {
            // In single selection, a new selected item is scrolled into view so it shows when the
            // list opens or the selection moves.
            if (this.SelectedItem != null && this.SelectionMode == ListViewSelectionMode.Single)
            {
                this.ScrollIntoView(this.SelectedItem);
            }
        }

        /// <summary>
        /// Copies changes in the private observable list into ListView.Items, but only while no
        /// ItemsSource is set. Add, Remove and Reset are applied, and only the first item of each
        /// change is used.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.ItemsSource != null)
                return;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null && e.NewItems.Count > 0)
                {
                    // An insert position inside Items is kept; anything past the end is appended,
                    // with a null item appended as an empty string.
                    if (Items.Count > e.NewStartingIndex)
                    {
                        Items.Insert(e.NewStartingIndex, e.NewItems[0]);
                    }
                    else
                    {
                        Items.Add(e.NewItems[0] != null ? e.NewItems[0] : string.Empty);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Removes by position when the event gives one, and otherwise by the first removed
                // item.
                if (e.OldStartingIndex != -1)
                {
                    Items.RemoveAt(e.OldStartingIndex);
                }
                else if (e.OldItems != null && e.OldItems.Count > 0)
                {
                    Items.Remove(e.OldItems[0]);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (Items.Any())
                {
                    Items.Clear();
                }
            }
        }

        /// <summary>
        /// Rebuilds the private list whenever ItemsSource changes. With ItemsSource null and Items
        /// not empty, the list is refilled from Items. Otherwise it becomes a list snapshot of the
        /// CollectionViewSource view or of the source, or an empty list when the source isn't
        /// enumerable.
        /// </summary>
        private void OnItemsSourcePropertyChanged(DependencyObject sender, DependencyProperty dp)
        {
            INotifyCollectionChanged source = null;

            if (items is INotifyCollectionChanged)
            {
                source = items as INotifyCollectionChanged;
                if (source != null)
                {
                    // Unhooked first, so the Clear and Add calls below don't raise mirrored
                    // changes back into Items.
                    source.CollectionChanged -= OnItemsCollectionChanged;
                }
            }

            if (this.ItemsSource == null && items != null && Items.Any())
            {
                items.Clear();
                foreach (var item in Items)
                {
                    items.Add(item);
                }
            }

            else
            {
                IEnumerable source1 = (this.ItemsSource is CollectionViewSource ? (this.ItemsSource as CollectionViewSource).View : this.ItemsSource) as IEnumerable ??
                    Enumerable.Empty<object>();
                if (source1 != null)
                {
                    // A snapshot is a copy taken at this moment; later changes to the source don't
                    // reach it.
                    items = source1.Cast<object>().ToList();

                }
            }

            // Without an ItemsSource the list must be observable for mirroring, so a plain
            // snapshot is wrapped in a new ObservableCollection that gets hooked below.
            if (this.ItemsSource == null && items != null && !(items is INotifyCollectionChanged))
            {
                var itemsCollection = new ObservableCollection<object>(items);
                items = itemsCollection;
                source = itemsCollection;
            }

            if (source != null)
            {
                // Hooks whichever collection is held in source at this point: the new wrapper, or
                // the list unhooked at the top.
                source.CollectionChanged += OnItemsCollectionChanged;
            }
        }		
	
        #endregion

        #region Forwarding Members

        /// <summary>
        /// Each IListWrapper member here reads or writes the ListView member of the same name, so
        /// owners can drive the list through the interface alone.
        /// </summary>
        string IListWrapper.DisplayMemberPath
		{
			get { return this.DisplayMemberPath; }
			set { this.DisplayMemberPath = value; }
		}

		object IListWrapper.ItemsSource
		{
			get { return this.ItemsSource; }
			set { this.ItemsSource = value; }
		}
		
		DataTemplate IListWrapper.ItemTemplate
		{
			get { return this.ItemTemplate; }
			set { this.ItemTemplate = value; }
		}
		
		Style IListWrapper.ItemContainerStyle
		{
			get { return this.ItemContainerStyle; }
			set { this.ItemContainerStyle = value; }
		}

		DataTemplateSelector IListWrapper.ItemTemplateSelector
		{
			get { return this.ItemTemplateSelector; }
			set { this.ItemTemplateSelector = value; }
		}

		StyleSelector IListWrapper.ItemContainerStyleSelector
		{
			get { return this.ItemContainerStyleSelector; }
			set { this.ItemContainerStyleSelector = value; }
		}

		IObservableVector<GroupStyle> IListWrapper.GroupStyle
		{
			get { return this.GroupStyle;}
		}

		object IListWrapper.SelectedValue
		{
			get { return this.SelectedValue; }
			set { this.SelectedValue = value; }
		}

		string IListWrapper.SelectedValuePath
		{
			get { return this.SelectedValuePath; }
			set { this.SelectedValuePath = value; }
		}
		
		ListViewSelectionMode IListWrapper.SelectionMode
		{
			get { return this.SelectionMode; }
			set { this.SelectionMode = value; }
		}

		object IListWrapper.SelectedItem
		{
			get { return this.SelectedItem; }
			set { this.SelectedItem = value; }
		}

		/// <summary>
		/// Returns ListView's own SelectedItems collection, so changes to it act on the live
		/// selection.
		/// </summary>
		IList<object> IListWrapper.SelectedItems
		{
			get { return this.SelectedItems; }
		}
		
		int IListWrapper.SelectedIndex
		{
			get { return this.SelectedIndex; }
			set { this.SelectedIndex = value; }
		}

	   /// <summary>
	   /// Forwards the ListView setting for showing check boxes in multi-selection.
	   /// </summary>
	   bool IListWrapper.IsMultiSelectCheckBoxEnabled
        {
            get { return this.IsMultiSelectCheckBoxEnabled; }
            set { this.IsMultiSelectCheckBoxEnabled = value; }
        }

        /// <summary>
        /// These methods call straight into the matching ListView methods.
        /// </summary>
        void IListWrapper.ScrollIntoView(object item) => this.ScrollIntoView(item);
        DependencyObject IListWrapper.ContainerFromItem(object item) => this.ContainerFromItem(item);
        object IListWrapper.ItemFromContainer(DependencyObject container) => this.ItemFromContainer(container);
        DependencyObject IListWrapper.ContainerFromIndex(int index) => this.ContainerFromIndex(index);

		/// <summary>
		/// Handlers are added to and removed from ListView.SelectionChanged directly, so a handler
		/// added through the interface can be removed through it as well.
		/// </summary>
		event SelectionChangedEventHandler IListWrapper.SelectionChanged
		{
			add { this.SelectionChanged += value; }
			remove { this.SelectionChanged -= value; }
        }
        #endregion
    }
}
