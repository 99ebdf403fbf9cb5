namespace Syncfusion.UI.Xaml.Editors
{
    using Microsoft.UI.Text;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Controls.Primitives;
    using Microsoft.UI.Xaml.Input;
    using Microsoft.UI.Xaml.Media;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using System.Numerics;
    using System.Reflection;
    using System.Text;
    using Syncfusion.UI.Xaml.Core;
    using Windows.Foundation;
    using Windows.Foundation.Collections;
    using Windows.System;
    using Windows.UI.Core;
    using Windows.UI.Text;

    #region DROPDOWNLISTBASE

    /// <summary>
    /// Displays a list of selectable items in a drop-down list.
    /// </summary>
    public abstract class DropDownListBase : Control
    {
        #region Fields

        /// <summary>
        /// The starts with search mode
        /// </summary>
        internal const string StartsWith = "StartsWith";

        /// <summary>
        /// The contains search mode
        /// </summary>
        internal const string Contains = "Contains";

        /// <summary>
        /// The normal state
        /// </summary>
        internal const string NormalState = "Normal";

        /// <summary>
        /// The pointer over state
        /// </summary>
        internal const string PointerOverState = "PointerOver";

        /// <summary>
        /// The disabled state
        /// </summary>
        private const string DisabledState = "Disabled";

        /// <summary>
        /// The header content presenter
        /// </summary>
        private const string HeaderContentPresenter = "HeaderContentPresenter";

        /// <summary>
        /// The border element
        /// </summary>
        private const string BorderElement = "BorderElement";

        /// <summary>
        /// The edittable textbox
        /// </summary>
        private const string EditableTextBox = "EditableTextBox";

        /// <summary>
        /// The selection box token container
        /// </summary>
        private const string SelectionBoxTokenContainer = "TokenContainer";

        /// <summary>
        /// The token textbox
        /// </summary>
        private const string TokenTextBox = "TokenTextBox";

        /// <summary>
        /// The drop down popup
        /// </summary>
        private const string DropDownPopup = "DropDownPopup";

        /// <summary>
        /// The drop down popup grid
        /// </summary>
        private const string DropDownPopupGrid = "DropDownPopupGrid";

        /// <summary>
        /// The drop down content presenter
        /// </summary>
        private const string DropDownContentPresenter = "DropDownContentPresenter";

        /// <summary>
        /// Height of the header presenter below.
        /// </summary>
        private const double HeaderPresenterBelowMargin = 4;

        /// <summary>
        /// Height of the item presenter margin.
        /// </summary>
        private const double PopupMarginForNonEditableMode = 1.0;

        /// <summary>
        /// drop down opened height
        /// </summary>
        private const double DropDownOpenedHeight = 280.0;
        private const double DropDownClosedHeight = 32.0;

        /// <summary>
        /// The single selection suggestion textBlock
        /// </summary>
        private const string SingleSelectionSuggestionTextBlock = "SingleSelectionSuggestionTextBlock";

        /// <summary>
        /// The multi selection suggestion textBlock
        /// </summary>
        private const string MultiSelectionSuggestionTextBlock = "MultiSelectionSuggestionTextBlock";

        /// <summary>
        /// The no result found content presenter
        /// </summary>
        private const string NoResultFoundContentPresenter = "NoResultFoundContentPresenter";

        /// <summary>
        /// The border element
        /// </summary>
        private Border borderElement;

        /// <summary>
        /// The submitted text used to update searching string when entering text
        /// </summary>
        private string submittedText = string.Empty;

        /// <summary>
        /// Identifies the <see cref="Text" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(DropDownListBase),
            new PropertyMetadata(string.Empty, OnTextChanged));

        /// <summary>
        /// Identifies the <see cref="TextMemberPath" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextMemberPathProperty =
            DependencyProperty.Register(
            "TextMemberPath",
            typeof(string),
            typeof(DropDownListBase),
            new PropertyMetadata(string.Empty, OnTextMemberPathChanged));

        /// <summary>
        /// Identifies the <see cref="TextBoxStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextBoxStyleProperty =
            DependencyProperty.Register(
                nameof(TextBoxStyle),
                typeof(Style),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnTextBoxStyleChanged));

        /// <summary>
        /// Identifies the <see cref="PlaceholderText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextProperty =
            DependencyProperty.Register(
                nameof(PlaceholderText),
                typeof(string),
                typeof(DropDownListBase),
                new PropertyMetadata(string.Empty, OnPlaceholderTextChanged));

        /// <summary>
        /// Identifies the <see cref="PlaceholderForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderForegroundProperty =
            DependencyProperty.Register(
                nameof(PlaceholderForeground),
                typeof(Brush),
                typeof(DropDownListBase),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Header" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(
                nameof(Header),
                typeof(object),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnHeaderChanged));

        /// <summary>
        /// Identifies the <see cref="HeaderTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register(
                nameof(HeaderTemplate),
                typeof(DataTemplate),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnHeaderChanged));

        /// <summary>
        /// Identifies the <see cref="Description"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register(
                nameof(Description),
                typeof(object),
                typeof(DropDownListBase),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                nameof(ItemsSource),
                typeof(object),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnItemsSourceChanged));

        /// <summary>
        /// Identifies the <see cref="ItemTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register(
                nameof(ItemTemplate),
                typeof(DataTemplate),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnItemTemplateChanged));

        /// <summary>
        /// Identifies the <see cref="ItemTemplateSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateSelectorProperty =
            DependencyProperty.Register(
                nameof(ItemTemplateSelector), typeof(DataTemplateSelector),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnItemTemplateChanged));

        /// <summary>
        /// Identifies the <see cref="DisplayMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register(
                nameof(DisplayMemberPath),
                typeof(string),
                typeof(DropDownListBase),
                new PropertyMetadata(string.Empty, OnDisplayMemberPathChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedItem"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                nameof(SelectedItem),
                typeof(object),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnSelectedItemChanged));

        /// <summary>
        /// Identifies the <see cref="IsDropDownOpen"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register(
                nameof(IsDropDownOpen),
                typeof(bool),
                typeof(DropDownListBase),
                new PropertyMetadata(false, OnIsDropDownOpenChanged));

        /// <summary>
        /// Identifies the <see cref="MaxDropDownHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDropDownHeightProperty =
            DependencyProperty.Register(
                nameof(MaxDropDownHeight),
                typeof(double),
                typeof(DropDownListBase),
                new PropertyMetadata(double.NaN));

        /// <summary>
        /// Identifies the <see cref="TokenItemTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TokenItemTemplateProperty =
            DependencyProperty.Register(
                nameof(TokenItemTemplate),
                typeof(DataTemplate),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnTokenItemTemplateChanged));

        /// <summary>
        /// Identifies the <see cref="TokenItemTemplateSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TokenItemTemplateSelectorProperty =
            DependencyProperty.Register(
                nameof(TokenItemTemplateSelector),
                typeof(DataTemplateSelector),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnTokenItemTemplateChanged));

        /// <summary>
        /// Identifies the <see cref="TokenItemStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TokenItemStyleProperty =
            DependencyProperty.Register(
                nameof(TokenItemStyle),
                typeof(Style),
                typeof(DropDownListBase),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="TokenItemStyleSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TokenItemStyleSelectorProperty =
            DependencyProperty.Register(
                nameof(TokenItemStyleSelector),
                typeof(StyleSelector),
                typeof(DropDownListBase),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="SelectedValuePath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedValuePathProperty =
            DependencyProperty.Register(
                nameof(SelectedValuePath),
                typeof(string),
                typeof(DropDownListBase),
                new PropertyMetadata(string.Empty, OnSelectedValuePathChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(
                nameof(SelectedValue),
                typeof(object),
                typeof(DropDownListBase),
                new PropertyMetadata(null, OnSelectedValueChanged));

        /// <summary>
        /// Identifies the <see cref="LeadingView"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LeadingViewProperty =
           DependencyProperty.Register(
               nameof(LeadingView),
               typeof(object),
               typeof(DropDownListBase),
               new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="TrailingView"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TrailingViewProperty =
            DependencyProperty.Register(
                nameof(TrailingView),
                typeof(object),
                typeof(DropDownListBase),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="HighlightedTextForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighlightedTextForegroundProperty =
            DependencyProperty.Register(
                nameof(HighlightedTextForeground),
                typeof(Brush),
                typeof(DropDownListBase),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="HighlightedTextFontWeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighlightedTextFontWeightProperty =
            DependencyProperty.Register(
                nameof(HighlightedTextFontWeight),
                typeof(FontWeight),
                typeof(DropDownListBase),
                new PropertyMetadata(FontWeights.Bold));

        /// <summary>
        /// Identifies the <see cref="HighlightedTextFontStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighlightedTextFontStyleProperty =
            DependencyProperty.Register(
                nameof(HighlightedTextFontStyle),
                typeof(FontStyle?),
                typeof(DropDownListBase),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="HighlightedTextFontSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighlightedTextFontSizeProperty =
            DependencyProperty.Register(
                nameof(HighlightedTextFontSize),
                typeof(double?),
                typeof(DropDownListBase),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="NoResultsFoundContent"/> property.
        /// </summary>
        public static readonly DependencyProperty NoResultsFoundContentProperty =
               DependencyProperty.Register(nameof(NoResultsFoundContent), typeof(object), typeof(DropDownListBase), new PropertyMetadata(EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("NoResultsFound")));


        /// <summary>
        /// Identifies the <see cref="NoResultsFoundTemplate"/> property.
        /// </summary>
        public static readonly DependencyProperty NoResultsFoundTemplateProperty =
                DependencyProperty.Register(nameof(NoResultsFoundTemplate), typeof(DataTemplate), typeof(DropDownListBase), new PropertyMetadata(default(DataTemplate)));

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownListBase" /> class.
        /// </summary>
        public DropDownListBase()
        {
            // SelectedItems is observed from construction on, so changes made before the template
            // is applied still raise selection events.
            ObservableCollection<object> Items = new ObservableCollection<object>();
            Items.CollectionChanged += this.OnSelectedItemsCollectionChanged;
            this.SelectedItems = Items;
            this.ListView = new SfListView();
            this.ListView.Owner = this;
            this.GroupStyle = this.ListView.GroupStyle;
        }
        #endregion

        #region Internal Abstract Methods

        /// <summary>
        /// Updates the value on Selected Item Text Changes
        /// </summary>
        internal abstract void UpdateSelectedItemText();

        /// <summary>
        /// Invokes the input submitted event
        /// </summary>
        /// <returns>
        /// The event 
        /// </returns>
        internal abstract object[] InvokeInputSubmittedEvent();

        /// <summary>
        /// Updates the highlighted item.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        /// <param name="previousSearchText">The previous search text.</param>
        internal abstract void UpdateHighlightedItem(string searchText, string previousSearchText);

        /// <summary>
        /// Invokes the selection changed event
        /// </summary>
        /// <param name="removedItems">The old value</param>
        /// <param name="addedItems">The new value</param>
        internal abstract void InvokeSelectionChangedEvent(List<object> removedItems, List<object> addedItems);

        #endregion
        #region Internal Properties
        /// <summary>
        /// Gets the search mode.
        /// </summary>
        internal abstract string SearchMode { get; }

        /// <summary>
        /// Gets a value indicating whether [is editable mode].
        /// </summary>
        internal abstract bool IsEditableMode { get; }

        /// <summary>
        /// Gets a value indicating whether [is single selection mode].
        /// </summary>
        internal abstract bool IsSingleSelectionMode { get; }

        /// <summary>
        /// Gets the drop down highlight item.
        /// </summary>
        internal abstract object DropDownHighlightItem { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is token mode.
        /// </summary>
        internal abstract bool IsTokenMode { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is text with selection append mode.
        /// </summary>            
        internal abstract bool IsTextWithSelectionAppendMode { get; }

        /// <summary>
        /// Gets a value indicating whether this instance can accept null value.
        /// </summary>
        internal abstract bool CanAcceptNullValue { get; }
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets or sets the header presenter.
        /// </summary>
        private ContentPresenter headerPresenter { get; set; }

        /// <summary>
        /// Gets or sets the drop down presenter.
        /// </summary>
        /// <value>
        /// The drop down presenter.
        /// </value>
        internal ContentPresenter dropDownPresenter { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the text to searching.
        /// </summary>
        /// <value>The text to searching.</value>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the TextMemberPath to searching.
        /// </summary>
        public string TextMemberPath
        {
            get { return (string)this.GetValue(TextMemberPathProperty); }
            set { this.SetValue(TextMemberPathProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text box style.
        /// </summary>
        public Style TextBoxStyle
        {
            get { return (Style)this.GetValue(TextBoxStyleProperty); }
            set { this.SetValue(TextBoxStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text to be displayed when the text box has no text content.
        /// </summary>
        public string PlaceholderText
        {
            get { return (string)this.GetValue(PlaceholderTextProperty); }
            set { this.SetValue(PlaceholderTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a brush that describes the foreground color.
        /// </summary>
        public Brush PlaceholderForeground
        {
            get { return (Brush)this.GetValue(PlaceholderForegroundProperty); }
            set { this.SetValue(PlaceholderForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DropDownListBase header.
        /// </summary>
        /// <value>The header.</value>
        public object Header
        {
            get { return this.GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DropDownListBase header template.
        /// </summary>
        /// <value>The header template.</value>
        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)this.GetValue(HeaderTemplateProperty); }
            set { this.SetValue(HeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DropDownListBase Description content
        /// </summary>
        public object Description
        {
            get { return this.GetValue(DescriptionProperty); }
            set { this.SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items source.
        /// </summary>
        /// <value>The items source.</value>
        public object ItemsSource
        {
            get { return this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the item template.
        /// </summary>
        /// <value>The item template.</value>
        public DataTemplate ItemTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ItemTemplateProperty);
            }

            set
            {
                this.SetValue(ItemTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the item template selector.
        /// </summary>
        /// <value>The item template selector.</value>
        public DataTemplateSelector ItemTemplateSelector
        {
            get
            {
                return (DataTemplateSelector)this.GetValue(ItemTemplateSelectorProperty);
            }

            set
            {
                this.SetValue(ItemTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the display member path.
        /// </summary>
        /// <value>The display member path.</value>
        public string DisplayMemberPath
        {
            get { return (string)this.GetValue(DisplayMemberPathProperty); }
            set { this.SetValue(DisplayMemberPathProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets a collection of the selected items.
        /// </summary>
        public IList<object> SelectedItems { get; internal set; }

        /// <summary>
        /// Gets or sets the group style.
        /// </summary>
        public IObservableVector<GroupStyle> GroupStyle { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether the drop-down portion of 
        /// the control is open or closed.
        /// </summary>
        /// <value><c>true</c> if this instance is drop down open; otherwise, <c>false</c>.</value>
        public bool IsDropDownOpen
        {
            get { return (bool)this.GetValue(IsDropDownOpenProperty); }
            set { this.SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates the maximum height of the drop-down container 
        /// of the control.
        /// </summary>
        public double MaxDropDownHeight
        {
            get { return (double)GetValue(MaxDropDownHeightProperty); }
            set { SetValue(MaxDropDownHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the token item template.
        /// </summary>
        public DataTemplate TokenItemTemplate
        {
            get { return (DataTemplate)this.GetValue(TokenItemTemplateProperty); }
            set { this.SetValue(TokenItemTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the token item template selector.
        /// </summary>
        public DataTemplateSelector TokenItemTemplateSelector
        {
            get { return (DataTemplateSelector)this.GetValue(TokenItemTemplateSelectorProperty); }
            set { this.SetValue(TokenItemTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the token item style.
        /// </summary>
        public Style TokenItemStyle
        {
            get { return (Style)this.GetValue(TokenItemStyleProperty); }
            set { this.SetValue(TokenItemStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the token item style selector.
        /// </summary>
        public StyleSelector TokenItemStyleSelector
        {
            get { return (StyleSelector)this.GetValue(TokenItemStyleSelectorProperty); }
            set { this.SetValue(TokenItemStyleSelectorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property path that is used to get the object value, when an object is selected in popup. 
        /// </summary>
        public string SelectedValuePath
        {
            get { return (string)this.GetValue(SelectedValuePathProperty); }
            set { this.SetValue(SelectedValuePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that represents the value of the selected item. 
        /// </summary>
        public object SelectedValue
        {
            get { return this.GetValue(SelectedValueProperty); }
            set { this.SetValue(SelectedValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets an content that can be shown in the left side of the editor. 
        /// </summary>
        public object LeadingView
        {
            get { return this.GetValue(LeadingViewProperty); }
            set { this.SetValue(LeadingViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets an content that can be shown in the right side of the editor.
        /// </summary>
        public object TrailingView
        {
            get { return this.GetValue(TrailingViewProperty); }
            set { this.SetValue(TrailingViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the search text displayed in the drop-down list that includes text searching by the end-user.
        /// </summary>
        public Brush HighlightedTextForeground
        {
            get { return (Brush)this.GetValue(HighlightedTextForegroundProperty); }
            set { this.SetValue(HighlightedTextForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font weight of the searching text, which refers to text weight in the drop-down list when you enter the text in editor.
        /// </summary>
        public FontWeight HighlightedTextFontWeight
        {
            get { return (FontWeight)this.GetValue(HighlightedTextFontWeightProperty); }
            set { this.SetValue(HighlightedTextFontWeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font style of the search text displayed in the drop-down list that includes text searching when you enter the text in the text box.
        /// </summary>
        public FontStyle? HighlightedTextFontStyle
        {
            get { return (FontStyle?)this.GetValue(HighlightedTextFontStyleProperty); }
            set { this.SetValue(HighlightedTextFontStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size of the search text displayed in the drop-down list that includes text searching when you enter the text in the text box.
        /// </summary>
        public double? HighlightedTextFontSize
        {
            get { return (double?)this.GetValue(HighlightedTextFontSizeProperty); }
            set { this.SetValue(HighlightedTextFontSizeProperty, value); }
        }
        /// <summary>
        /// Gets or sets the content to be displayed in the Popup when no results are found during searching. 
        /// </summary>
        public object NoResultsFoundContent
        {
            get { return this.GetValue(NoResultsFoundContentProperty); }
            set { this.SetValue(NoResultsFoundContentProperty, value); }
        }



        /// <summary>
        /// Gets or sets the template to use when no results are found during searching. 
        /// </summary>
        public DataTemplate NoResultsFoundTemplate
        {
            get { return (DataTemplate)this.GetValue(NoResultsFoundTemplateProperty); }
            set { this.SetValue(NoResultsFoundTemplateProperty, value); }
        }
        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets or sets the edit text box.
        /// </summary>
        /// <value>The edit text box.</value>
        internal TextBox EditTextBox { get; set; }

        /// <summary>
        /// Gets or sets the drop down list.
        /// </summary>
        /// <value>The drop down list.</value>
        internal IListWrapper DropDownListHost { get; set; }

        /// <summary>
        /// Gets or sets the drop down popup.
        /// </summary>
        /// <value>The drop down popup.</value>
        internal Popup DropdownPopup { get; set; }

        /// <summary>
        /// Gets or sets the ListView.
        /// </summary>
        internal SfListView ListView { get; set; }

        /// <summary>
        /// Gets or sets the drop down popup grid.
        /// </summary>
        /// <value>The drop down popup grid.</value>
        internal Grid DropdownPopupGrid { get; set; }

        /// <summary>
        /// Gets or sets the token container.
        /// </summary>
        internal TokenContainer TokenContainer { get; set; }

        /// <summary>
        /// Gets or sets the token textbox.
        /// </summary>
        internal TextBox TokenEditTextBox { get; set; }

        /// <summary>
        /// Gets or sets the flag value that indicates whether the selection updated or not.
        /// </summary>
        /// <value><c>true</c> if this instance is selection updated internally; otherwise, <c>false</c>.</value>
        internal bool IsSelectionUpdatedInternally { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is filtering.
        /// </summary>
        /// <value><c>true</c> if this instance is filtering; otherwise, <c>false</c>.</value>
        internal bool IsFiltering { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is drop down selection updated internally.
        /// </summary>
        /// <value><c>true</c> if this instance is drop down selection updated internally; otherwise, <c>false</c>.</value>
        internal bool IsDropDownSelectionUpdatedInternally { get; set; }

        /// <summary>
        /// Gets or sets the entered text.
        /// </summary>
        /// <value>The entered text.</value>
        internal string enteredText { get; set; }

        /// <summary>
        /// Gets or sets the single selection Suggestion TextBlock.
        /// </summary>
        /// <value>The single selection Suggestion Textblock.</value>
        public TextBlock singleSelectionSuggestionTextBlock { get; set; }

        /// <summary>
        /// Gets or sets the multi selection Suggestion TextBlock.
        /// </summary>
        /// <value>The multi selection Suggestion Textblock.</value>
        public TextBlock multiSelectionSuggestionTextBlock { get; set; }

        /// <summary>
        /// Gets or sets the no result found content presenter
        /// </summary>
        internal ContentPresenter noResultPresenter { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:Microsoft.UI.Xaml.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            this.borderElement = this.GetTemplateChild(BorderElement) as Border;
            this.headerPresenter = this.GetTemplateChild(HeaderContentPresenter) as ContentPresenter;
            this.EditTextBox = this.GetTemplateChild(EditableTextBox) as TextBox;
            this.DropdownPopup = this.GetTemplateChild(DropDownPopup) as Popup;
            this.DropdownPopupGrid = this.GetTemplateChild(DropDownPopupGrid) as Grid;
            // The Z translation raises the popup grid so that a drop shadow can render beneath it.
            this.DropdownPopupGrid.Translation += new Vector3(0, 0, 32);
            this.dropDownPresenter = this.GetTemplateChild(DropDownContentPresenter) as ContentPresenter;
            this.TokenContainer = this.GetTemplateChild(SelectionBoxTokenContainer) as TokenContainer;
            this.singleSelectionSuggestionTextBlock = this.GetTemplateChild(SingleSelectionSuggestionTextBlock) as TextBlock;
            this.noResultPresenter = this.GetTemplateChild(NoResultFoundContentPresenter) as ContentPresenter;
            // This assumes the template provides a TokenContainer, a popup grid and a drop-down
            // presenter; each is dereferenced without a check.
            this.TokenContainer.Owner = this;
            // A host set by a subclass before the template is applied is kept. Otherwise the
            // default list view is used.
            if (DropDownListHost == null)
            {
                this.DropDownListHost = this.ListView;
            }
            this.dropDownPresenter.Content = this.DropDownListHost;
            this.HookEvents();
            this.InitializeValues();
            base.OnApplyTemplate();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Focusing a closed, editable single-selection box selects all its text, so typing
            // replaces it.
            if (EditTextBox != null && this.IsEditableMode && this.IsSingleSelectionMode && !IsDropDownOpen)
            {
                this.EditTextBox.SelectAll();
            }

            base.OnGotFocus(e);
        }


        /// <summary>
        /// Called before the <see cref="E:LostFocus" /> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            if (this.IsEditableMode)
            {
                if (this.EditTextBox != null && this.IsSingleSelectionMode)
                {
                    // Unchanged text only refreshes the display. Edited text goes through the full
                    // matching and commit path.
                    if (this.submittedText == this.EditTextBox.Text)
                    {
                        this.UpdateSelectedItemText();
                    }
                    else
                    {
                        this.UpdateSelectedItemFromText();
                    }
                }
                else if (this.TokenEditTextBox != null && !this.IsSingleSelectionMode && this.IsTokenMode)
                {
                    // Tab, or a closed drop-down, commits the typed token text on focus loss.
                    // Clicking into the open popup keeps the text but does not add it.
                    var isTabPressed = DateTimeHandler.GetVirtualKeyStates(VirtualKey.Tab).HasFlag(CoreVirtualKeyStates.Down) || !this.IsDropDownOpen;
                    UpdateSelectedItemsFromText(isTabPressed);
                }
            }


            // ClosePopup runs after the commit, so the committed item is settled before the
            // drop-down closes.
            this.ClosePopup();

            if (!this.IsDropDownOpen)
            {
                VisualStateManager.GoToState(this, NormalState, true);
            }

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Invoked whenever an unhandled <see cref="E:Microsoft.UI.Xaml.UIElement.KeyUp" /> event reaches this class in its route. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnKeyUp(KeyRoutedEventArgs e)
        {
            // Any key release ends the filtering window opened by a key press.
            this.IsFiltering = false;
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Invoked before the <see cref="E:PointerEntered" /> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnPointerEntered(PointerRoutedEventArgs e)
        {
            base.OnPointerEntered(e);
            // Hover states are skipped while open or focused, so they do not override the focused
            // or open visuals.
            if (!IsDropDownOpen && !this.IsKeyboardFocusWithInControl())
            {
                VisualStateManager.GoToState(this, PointerOverState, true);
            }
        }

        protected override void OnPointerExited(PointerRoutedEventArgs e)
        {
            base.OnPointerExited(e);
            if (!IsDropDownOpen && !this.IsKeyboardFocusWithInControl())
            {
                VisualStateManager.GoToState(this, NormalState, true);
            }
        }

        /// <summary>
        /// Clean up the member values.
        /// </summary>
        public virtual void Dispose()
        {
            this.UnhookEvents();
            this.submittedText = null;
            this.Text = null;
            this.SelectedItem = null;
            if (this.GroupStyle != null)
            {
                // Dispose clears the shared collections before dropping them, so listeners see the
                // removals.
                if (this.GroupStyle.Any<GroupStyle>())
                {
                    this.GroupStyle.Clear();
                }

                this.GroupStyle = null;
            }

            if (this.SelectedItems != null)
            {
                if (this.SelectedItems.Any<object>())
                {
                    this.SelectedItems.Clear();
                }

                this.SelectedItems = null;
            }

            this.TokenEditTextBox = null;
            if (this.TokenContainer != null)
            {
                this.TokenContainer.Dispose();
                this.TokenContainer = null;
            }

            this.borderElement = null;
            this.headerPresenter = null;
            this.DropDownListHost = null;
            this.DropdownPopup = null;
            this.DropdownPopupGrid = null;
            this.EditTextBox = null;
            if (this.ListView != null)
            {
                this.ListView.Dispose();
                this.ListView = null;
            }

            if (this.dropDownPresenter != null)
            {
                if (this.dropDownPresenter.Content != null)
                {
                    (this.dropDownPresenter.Content as SfListView)?.Dispose();
                    this.dropDownPresenter.Content = null;
                }

                this.dropDownPresenter = null;
            }
        }
        #endregion

        #region Private Props
        private static void OnTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = (DropDownListBase)sender;
            dropDown.UpdateText();
        }

        private static void OnTextBoxStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = (DropDownListBase)sender;
            dropDown.UpdateTextBoxStyle();
        }

        private static void OnHeaderChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = (DropDownListBase)sender;
            dropDown.UpdateHeaderPresenterState();
        }

        private static void OnPlaceholderTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = sender as DropDownListBase;

            if (dropDown != null && dropDown.TokenEditTextBox != null)
            {
                dropDown.TokenEditTextBox.PlaceholderText = dropDown.PlaceholderText;
            }
        }

        private static void OnDisplayMemberPathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = sender as DropDownListBase;
            if (dropDown != null && dropDown.DropDownListHost != null)
            {
                dropDown.DropDownListHost.DisplayMemberPath = dropDown.DisplayMemberPath;
                if (string.IsNullOrEmpty(dropDown.TextMemberPath))
                {
                    dropDown.UpdateTokenContainerDisplayMember();
                    dropDown.UpdateSelectedItemText();
                }
            }

        }

        private static void OnTextMemberPathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = sender as DropDownListBase;
            if (dropDown != null && dropDown.DropDownListHost != null)
            {
                dropDown.UpdateTokenContainerDisplayMember();
                dropDown.UpdateSelectedItemText();
            }
        }

        private static void OnItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = sender as DropDownListBase;
            if (dropDown != null)
            {
                // The subclass hook runs before the host receives the new source, so it still sees
                // the host's old items.
                dropDown.ItemsSourceChanged(sender, args);
                if (dropDown.DropDownListHost != null)
                {
                    dropDown.UpdateTokenContainerDisplayMember();
                    // If the host itemsSource and current ItemSource is same, only Displaymemberpath is assigned.
                    if (dropDown.DropDownListHost.ItemsSource != dropDown.ItemsSource)
                    {
                        dropDown.DropDownListHost.ItemsSource = dropDown.ItemsSource;
                    }
                    // Reset SelectedItem if being set for a previously assigned items source
                    dropDown.SelectedItem = null;
                    dropDown.DropDownListHost.SelectedItem = null;
                }
            }
        }

        private static void OnItemTemplateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = sender as DropDownListBase;
            if (dropDown != null && dropDown.DropDownListHost != null)
            {
                dropDown.DropDownListHost.ItemTemplate = dropDown.ItemTemplate;
                dropDown.DropDownListHost.ItemTemplateSelector = dropDown.ItemTemplateSelector;
            }
        }

        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = sender as DropDownListBase;
            if (dropDown != null && dropDown.DropDownListHost != null)
            {
                // Only a non-null item is pushed to the host. Clearing SelectedItem leaves the
                // host's selection untouched here; the host is cleared separately, for example
                // when ItemsSource changes.
                if (dropDown.SelectedItem != null && dropDown.DropDownListHost.SelectedItem != dropDown.SelectedItem)
                {
                    dropDown.DropDownListHost.SelectedItem = dropDown.SelectedItem;
                }

                dropDown.UpdateValueOnSelectedItemChanged(args);
            }
        }

        internal void UpdateValueOnSelectedItemChanged(DependencyPropertyChangedEventArgs args)
        {
            List<object> newValue = new List<object>();
            List<object> oldValue = new List<object>();

            // In this path the previous selection is taken from SelectedItems when it is
            // non-empty. Otherwise it falls back to the property's old value. For example,
            // multi-selection {A, B} followed by setting SelectedItem = C reports removed {A, B}
            // and added {C}.
            if (this.SelectedItems != null && this.SelectedItems.Any<object>())
            {
                foreach (var item in this.SelectedItems)
                {
                    oldValue.Add(item);
                }

                this.IsSelectionUpdatedInternally = true;
                this.SelectedItems.Clear();
                this.IsSelectionUpdatedInternally = false;
            }
            else if (args?.OldValue != null)
            {
                oldValue.Add(args.OldValue);
            }

            if (args?.NewValue != null)
            {
                newValue.Add(args.NewValue);
            }

            // The flag stops OnSelectedValueChanged from writing the value back into the host and
            // re-entering SelectedItem while SelectedValue is derived here.
            this.IsSelectionUpdatedInternally = true;
            if (this.DropDownListHost?.Items != null)
            {
                // An item that is not in the host list, such as free text accepted from the
                // editor, cannot be given a value through the host. With no SelectedValuePath the
                // item itself becomes the value; with a path the value is null.
                if (this.SelectedItem != null && !this.DropDownListHost.Items.Contains(this.SelectedItem))
                {
                    this.SelectedValue = string.IsNullOrEmpty(this.SelectedValuePath) ? this.SelectedItem : null;
                }
                else if (this.DropDownListHost.SelectedValue != this.SelectedValue)
                {
                    this.SelectedValue = this.DropDownListHost.SelectedValue;
                }
            }

            this.UpdateSelectedIndex(false);
            this.IsSelectionUpdatedInternally = false;
            // Need to call UpdateSelectedItemText, because here the sender we will get is drop down list, in that case the TextChanged will be skipped. 
            this.UpdateSelectedItemText();
            this.InvokeSelectionChangedEvent(oldValue, newValue);
        }

        private void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.TokenEditTextBox != null && this.multiSelectionSuggestionTextBlock != null
                && this.SelectedItems != null)
            {
                // The padding switches between the control padding when nothing is selected and a
                // fixed 3-pixel left inset when chips are present. This keeps the text box and the
                // suggestion overlay aligned with each other.
                this.TokenEditTextBox.Padding = this.multiSelectionSuggestionTextBlock.Padding =
                    this.SelectedItems.Count == 0 ? this.Padding : new Thickness(3, 0, 0, 0.5);
            }

            // The padding update above runs for every change, including internal ones. Everything
            // below is skipped while SelectedItems is rewritten internally, because
            // UpdateValueOnSelectedItemChanged clears it and must not echo the clear back into the
            // host list.
            if (this.IsSelectionUpdatedInternally || this.DropDownListHost == null)
            {
                return;
            }

            //// Cloned object is taken since the passing object 
            //// will get lost when the changes happens
            var newValue = new List<object>();
            var oldValue = new List<object>();
            if (e.NewItems != null && this.DropDownListHost.Items != null
                && e.Action == NotifyCollectionChangedAction.Add && e.NewItems.Count > 0)
            {
                // In Multiple mode, this only pushes the item into the host's SelectedItems. No
                // selection-changed event is raised from this branch. The event is expected to
                // come from the host's own selection change, which goes through
                // UpdateSelectedItems.
                if (this.DropDownListHost.SelectionMode == Microsoft.UI.Xaml.Controls.ListViewSelectionMode.Multiple
                    && this.DropDownListHost.Items.Contains(e.NewItems[0]))
                {
                    // This keeps the host's multi-selection in the same order as SelectedItems.
                    // Items are inserted at the same starting index while that index is within
                    // range. If the host list is shorter, for example 2 host selections and a
                    // starting index of 5, the item is appended instead.
                    if (this.DropDownListHost.SelectedItems.Count > e.NewStartingIndex)
                    {
                        this.DropDownListHost.SelectedItems.Insert(e.NewStartingIndex, e.NewItems[0]);
                    }
                    else
                    {
                        this.DropDownListHost.SelectedItems.Add(e.NewItems[0]);
                    }
                }
                else
                {
                    newValue.Add(e.NewItems[0]);
                    // No matching host item exists here, so the addition is only reported. For
                    // example, text typed in token mode that matched no list item still raises the
                    // selection-changed event with a one-element added list and an empty removed
                    // list.
                    InvokeSelectionChangedEvent(oldValue, newValue);
                }
            }
            else if (e.OldItems != null && e.Action == NotifyCollectionChangedAction.Remove
                && e.OldItems.Count > 0)
            {
                if (this.DropDownListHost.Items != null
                    && this.DropDownListHost.SelectionMode == Microsoft.UI.Xaml.Controls.ListViewSelectionMode.Multiple
                    && this.DropDownListHost.Items.Contains(e.OldItems[0]) && this.DropDownListHost.SelectedItems.Contains(e.OldItems[0]))
                {
                    // The removal position is taken from SelectedItems and applied to the host
                    // list, so both lists are assumed to be in the same order. If the index is -1
                    // or past the host count, the code falls back to removing by value.
                    if (e.OldStartingIndex != -1 && e.OldStartingIndex < this.DropDownListHost.SelectedItems.Count)
                    {
                        this.DropDownListHost.SelectedItems.RemoveAt(e.OldStartingIndex);
                    }
                    else
                    {
                        this.DropDownListHost.SelectedItems.Remove(e.OldItems[0]);
                    }
                }
                else
                {
                    oldValue.Add(e.OldItems[0]);
                    InvokeSelectionChangedEvent(oldValue, newValue);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // During a Reset, this flag is set for the whole block so the host's own selection
                // handling can tell the clear came from here. It is cleared only after the event
                // and the text refresh have run.
                this.IsDropDownSelectionUpdatedInternally = true;
                oldValue = this.DropDownListHost.SelectedItems.ToList();

                // If editable token item contains, need to add in oldItems
                if (this.TokenContainer != null && this.TokenContainer.Visibility == Visibility.Visible
                    && this.TokenContainer.Items.Any<object>())
                {
                    // If the token container is visible and holds tokens, its item list replaces
                    // the host's selection as the removed set, because in token mode the visible
                    // chips are what the user sees as selected.
                    oldValue = this.TokenContainer.Items.ToList();
                }

                if (oldValue.Any<object>())
                {
                    // The last token may be the editable text-box token rather than a real
                    // selection. It is dropped so the selection-changed event never reports the
                    // input box as a removed item.
                    TokenItem tokenItem = oldValue[oldValue.Count - 1] as TokenItem;
                    if (tokenItem != null && tokenItem.ShowEditableTextBox)
                    {
                        oldValue.Remove(tokenItem);
                    }
                }

                if ((this.DropDownListHost.SelectionMode == Microsoft.UI.Xaml.Controls.ListViewSelectionMode.Multiple) && this.DropDownListHost.SelectedItems.Any<object>())
                {
                    this.DropDownListHost.SelectedItems.Clear();
                }

                this.InvokeSelectionChangedEvent(oldValue, newValue);
                this.UpdateSelectedItemText();
                this.IsDropDownSelectionUpdatedInternally = false;
            }
        }

        private static void OnIsDropDownOpenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var dropDown = sender as DropDownListBase;
            if (dropDown != null && dropDown.DropdownPopup != null)
            {
                // Opening the drop-down from code takes focus first. Without focus, the lost-focus
                // handling in ClosePopup would close the popup again right away.
                if (!dropDown.IsKeyboardFocusWithInControl() && dropDown.IsDropDownOpen)
                {
                    dropDown.Focus(FocusState.Programmatic);
                }

                // Size limits are applied before IsOpen is set, so the popup's first layout
                // already uses the open or closed MaxHeight.
                if (dropDown.IsDropDownOpen)
                {
                    dropDown.OpenDropDown();
                }
                else
                {
                    dropDown.CloseDropDown();
                }

                dropDown.DropdownPopup.IsOpen = dropDown.IsDropDownOpen;
            }
        }

        private static void OnTokenItemTemplateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = (DropDownListBase)sender;
            dropDown.UpdateTokenContainerDisplayMember();
        }

        private static void OnSelectedValuePathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = sender as DropDownListBase;
            if (dropDown != null && dropDown.DropDownListHost != null)
            {
                dropDown.DropDownListHost.SelectedValuePath = dropDown.SelectedValuePath;
                // After the path changes, the host may resolve a different selected item.
                // SelectedItem is aligned to the host rather than the other way round.
                if (dropDown.DropDownListHost.SelectedItem != dropDown.SelectedItem)
                {
                    dropDown.SelectedItem = dropDown.DropDownListHost.SelectedItem;
                }
            }
        }

        private static void OnSelectedValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dropDown = sender as DropDownListBase;
            // The value is applied only when the change comes from outside. The host resolves the
            // item for that value, and SelectedItem then follows the host. An unknown value
            // therefore yields whatever the host selects for it.
            if (dropDown != null && dropDown.DropDownListHost != null && !dropDown.IsSelectionUpdatedInternally)
            {
                if (dropDown.DropDownListHost.SelectedValue != dropDown.SelectedValue)
                {
                    dropDown.DropDownListHost.SelectedValue = dropDown.SelectedValue;
                }

                if (dropDown.DropDownListHost.SelectedItem != dropDown.SelectedItem)
                {
                    dropDown.SelectedItem = dropDown.DropDownListHost.SelectedItem;
                }
            }
        }


        internal virtual void UpdateSelectedIndex(bool canUpdateDropDownIndex)
        {
        }

        internal virtual void ItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Gets the text value from given item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The member value.</returns>
        internal virtual string GetMemberValue(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            // Plain strings, and any item without ItemsSource, use ToString, so member paths apply
            // only to bound sources.
            if (item is string || this.ItemsSource == null)
            {
                return item.ToString();
            }

            var memberValue = item.ToString();
            var selectionMemberPath = !string.IsNullOrEmpty(this.TextMemberPath) ? this.TextMemberPath : this.DisplayMemberPath;

            if (!string.IsNullOrEmpty(selectionMemberPath))
            {
                // A path without a dot is one reflected property. A dotted path goes through
                // GetNestedPropertyValue. A missing property gives an empty string, not
                // item.ToString().
                memberValue = !selectionMemberPath.Contains('.') ?
                    item.GetType()?.GetRuntimeProperty(selectionMemberPath)?.GetValue(item)?.ToString() : GetNestedPropertyValue(selectionMemberPath, item);
            }

            return memberValue != null ? memberValue.ToString() : string.Empty;
        }

        private string GetNestedPropertyValue(string selectionMemberPath, object item)
        {
            // Only the first two segments are read. For example, "Address.City" reads
            // item.Address.City. A single-segment path returns empty, because only the second
            // level is returned.
            var paths = selectionMemberPath.Split('.');
            if (paths.Count() == 0)
                return string.Empty;
            var propertyValue = item?.GetType()?.GetProperty(paths[0])?.GetValue(item, null);
            string secondLevelPropertyValue = string.Empty;
            if (paths.Count() > 1)
                secondLevelPropertyValue = propertyValue?.GetType()?.GetProperty(paths[1])?.GetValue(propertyValue, null)?.ToString();
            return string.IsNullOrEmpty(secondLevelPropertyValue) ? string.Empty : secondLevelPropertyValue;
        }
        /// <summary>
        /// Gets the valid item. 
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The validated object pope.</returns>
        internal object GetValidItem(string text)
        {
            // Matching ignores diacritics on both sides and uses current-culture case-insensitive
            // comparison. For example, "cafe" matches an item whose text is "Café". The first
            // match in list order wins, and the result is null when the host has no items.
            text = GetUndiacriticsString(text);
            var selectionMemberPath = !string.IsNullOrEmpty(this.TextMemberPath) ? this.TextMemberPath : this.DisplayMemberPath;
            return this.DropDownListHost?.Items
                     .Cast<object>()
                     .Where(item => item != null)
                     .Select(item => new { item, filterItem = GetStringFromMemberPath(item, selectionMemberPath) })
                     .Where(a => a.filterItem.Equals(text, StringComparison.CurrentCultureIgnoreCase))
                     .Select(a => a.item)
                     .FirstOrDefault();
        }

        internal virtual string GetStringFromMemberPath(object item, string path)
        {
            if (item == null)
                return string.Empty;

            var stringitem = item.ToString();

            if (!(item is string) && ItemsSource != null && !string.IsNullOrEmpty(path))
            {
                stringitem = !path.Contains('.') ? item.GetType()?.GetRuntimeProperty(path)?.GetValue(item)?.ToString() : GetNestedPropertyValue(path, item);
            }
            // Leading spaces are trimmed before comparison, so " Apple" matches "apple". Trailing
            // spaces are kept.
            return stringitem != null ? GetUndiacriticsString(stringitem.TrimStart()) : string.Empty;
        }

        internal static string GetUndiacriticsString(string text)
        {
            // FormD splits accented letters into a base letter plus combining marks. The marks are
            // dropped and the rest is recomposed; for example, "é" becomes "e". A null input
            // yields an empty string.
            return string.Concat((text?.Normalize(NormalizationForm.FormD)
                         .Where(charc => CharUnicodeInfo.GetUnicodeCategory(charc) != UnicodeCategory.NonSpacingMark)))
                         .Normalize(NormalizationForm.FormC);
        }


        /// <summary>
        /// Hooks the events handlers.
        /// </summary>
        internal virtual void HookEvents()
        {
            //// This method should not leaking if same method call hook and unhook. so this method having unhook method.
            this.UnhookEvents();

            //// Disabled state related events.
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(this.OnEnabledChanged);

            this.SizeChanged += new SizeChangedEventHandler(OnSizeChanged);
            //// Edit box related events.
            if (this.EditTextBox != null)
            {
                this.EditTextBox.TextChanging += new TypedEventHandler<TextBox, TextBoxTextChangingEventArgs>(this.OnTextBoxTextChanging);
                this.EditTextBox.TextChanged += new TextChangedEventHandler(this.OnTextBoxTextChanged);
                //// Hide context menu
                this.EditTextBox.ContextMenuOpening += new ContextMenuOpeningEventHandler(this.OnTextBoxContextMenuOpening);
            }

            //// drop down popup grid related events.
            if (this.DropdownPopupGrid != null)
            {
                this.DropdownPopupGrid.Loaded += new RoutedEventHandler(this.OnPopupGridLoaded);
                this.DropdownPopupGrid.SizeChanged += new SizeChangedEventHandler(this.OnPopupGridSizeChanged);
                this.DropdownPopupGrid.LostFocus += new RoutedEventHandler(this.OnPopupElementLostFocus);
            }
        }

        /// <summary>
        /// Unhooks the events handlers.
        /// </summary>
        internal virtual void UnhookEvents()
        {
            //// Disabled state related events.
            this.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(this.OnEnabledChanged);

            this.SizeChanged -= new SizeChangedEventHandler(OnSizeChanged);
            //// Edit box related events.
            if (this.EditTextBox != null)
            {
                this.EditTextBox.TextChanging -= new TypedEventHandler<TextBox, TextBoxTextChangingEventArgs>(this.OnTextBoxTextChanging);
                this.EditTextBox.TextChanged -= new TextChangedEventHandler(this.OnTextBoxTextChanged);
                //// Hide context menu
                this.EditTextBox.ContextMenuOpening -= new ContextMenuOpeningEventHandler(this.OnTextBoxContextMenuOpening);
            }

            //// drop down popup grid related events.
            if (this.DropdownPopupGrid != null)
            {
                this.DropdownPopupGrid.Loaded -= new RoutedEventHandler(this.OnPopupGridLoaded);
                this.DropdownPopupGrid.SizeChanged -= new SizeChangedEventHandler(this.OnPopupGridSizeChanged);
                this.DropdownPopupGrid.LostFocus -= new RoutedEventHandler(this.OnPopupElementLostFocus);
            }
        }

        /// <summary>
        /// Initializes the values to template parts.
        /// </summary>
        internal virtual void InitializeValues()
        {
            this.UpdateTokenContainerDisplayMember();

            if (this.DropDownListHost != null)
            {
                if (DropDownListHost.SelectedValuePath != SelectedValuePath)
                {
                    DropDownListHost.SelectedValuePath = SelectedValuePath;
                }

                this.DropDownListHost.DisplayMemberPath = this.DisplayMemberPath ;
                this.DropDownListHost.ItemTemplate = this.ItemTemplate;
                this.DropDownListHost.ItemTemplateSelector = this.ItemTemplateSelector;
                this.DropDownListHost.ItemsSource = this.ItemsSource;

                if (this.IsSingleSelectionMode)
                {
                    if (this.SelectedValue != null)
                    {
                        // The value is applied before the item so that SelectedItem, when set,
                        // takes priority. Both are then read back from the host so all three
                        // agree.
                        this.DropDownListHost.SelectedValue = this.SelectedValue;
                    }

                    this.UpdateSelectedIndex(true);

                    if (this.SelectedItem != null)
                    {
                        this.DropDownListHost.SelectedItem = this.SelectedItem;
                    }

                    if (SelectedItem != this.DropDownListHost.SelectedItem)
                    {
                        this.SelectedItem = this.DropDownListHost.SelectedItem;
                    }

                    if (this.SelectedValue != this.DropDownListHost.SelectedValue)
                    {
                        this.SelectedValue = this.DropDownListHost.SelectedValue;
                    }
                }
            }

            this.UpdateHeaderPresenterState();
            this.UpdateVisualState();
            this.UpdateText();
            this.UpdateTextBoxStyle();
        }

        internal virtual bool IsKeyboardFocusWithInControl()
        {
            if (this.FocusState != FocusState.Unfocused || (this.EditTextBox != null && this.EditTextBox.FocusState != FocusState.Unfocused))
            {
                return true;
            }


            if (this.TokenContainer != null && this.TokenContainer.Visibility == Visibility.Visible)
            {
                var focusedElement = FocusManager.GetFocusedElement(this.XamlRoot) as DependencyObject;

                if (focusedElement != null)
                {
                    if (focusedElement.FindAscendants().Contains(this.TokenContainer))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Updates the edit text from selected item.
        /// </summary>
        internal void UpdateEditTextFromSelectedItem()
        {
            if (this.EditTextBox == null)
                return;
            // While the user is typing in the focused control, the box is not overwritten.
            // Instead, the committed text follows what was typed.
            var canUpdateText = !this.IsFiltering || !this.IsKeyboardFocusWithInControl();
            if (canUpdateText)
            {
                this.submittedText = this.SelectedItem == null ? string.Empty : this.GetMemberValue(this.SelectedItem);
                // The text is rewritten even when equal, if the control has no focus, so that
                // SelectAll resets the caret and the full text is shown.
                if (this.EditTextBox.Text != this.submittedText || !this.IsKeyboardFocusWithInControl())
                {
                    this.EditTextBox.Text = this.submittedText;
                    //text should be selected when focus is at control otherwise text should be displayed completely
                    this.EditTextBox.SelectAll();

                }
            }
            else if (this.EditTextBox.Text != this.submittedText)
            {
                this.submittedText = this.EditTextBox.Text;
            }
        }

        /// <summary>
        /// Appends suggested text to the editor for each key input in the EditableTextBox
        /// </summary>
        /// <param name="firstFilterItem">first item from filtered items</param>
        /// <param name="searchText">Already searched text</param>
        internal void AppendSuggestedText(object firstFilterItem, string searchText)
        {
            var selectionMemberPath = !string.IsNullOrEmpty(this.TextMemberPath) ? this.TextMemberPath : this.DisplayMemberPath;
            //// To get the entire text from the first filter item
            var firstFilterItemText = firstFilterItem != null ? GetStringFromMemberPath(firstFilterItem, selectionMemberPath) : string.Empty;
            searchText = GetUndiacriticsString(searchText);
            // Display the suggested text when enteredText matches with firstFilterItems
            if (!firstFilterItemText.StartsWith(searchText, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            TextBox edittextBox = (this.IsEditableMode && !this.IsSingleSelectionMode && this.IsTokenMode)
                ? this.TokenEditTextBox
                : this.EditTextBox;
            if (edittextBox != null)
            {
                // Stores the entered text position in the EditableTextBox
                var enteredTextLength = edittextBox.Text.Length;
                edittextBox.Text = this.GetMemberValue(firstFilterItem);
                if (edittextBox.Text != null)
                {
                    // Position to display the suggestion in the EditableTextBox after the entered text
                    if (enteredTextLength != edittextBox.Text.Length)
                    {
                        //// Selects the text(expect entered text) displayed in EditableTextBox
                        edittextBox.Select(enteredTextLength, edittextBox.Text.Length);
                    }
                    else
                    {
                        //// fixing the position of the cursor to the last character
                        edittextBox.SelectionStart = edittextBox.Text.Length;
                    }
                }
            }
        }

        /// <summary>
        /// gets the text of the selected item
        /// </summary>
        /// <param name="delimiterText">character which will be used to delimit the items</param>
        /// <returns>String value of the items</returns>
        internal string GetSelectedItemsText(string delimiterText)
        {
            var displayText = new StringBuilder();
            // The last item is found by reference, so only the last entry is written without the
            // delimiter. For example, A, B and C with "," give "A, B, C".
            var lasItem = this.SelectedItems != null && this.SelectedItems.Any() ? this.SelectedItems[this.SelectedItems.Count - 1] : null;
            if (this.SelectedItems != null)
            {
                foreach (var item in this.SelectedItems)
                {
                    if (lasItem == item)
                    {
                        displayText.Append(this.GetMemberValue(item));
                    }
                    else
                    {
                        displayText.Append(this.GetMemberValue(item));
                        displayText.Append(delimiterText);
                        displayText.Append(" ");
                    }
                }
            }

            return displayText.ToString();
        }

        internal void UpdateSelectedItems(IList<object> addedItems, IList<object> removedItems)
        {
            // Removals are applied after additions. This way an item present in both lists ends up
            // removed.
            if (addedItems.Any<object>() || removedItems.Any<object>())
            {
                foreach (var item in addedItems)
                {
                    if (this.SelectedItems != null && !this.SelectedItems.Contains(item))
                    {
                        this.SelectedItems.Add(item);
                    }
                }

                foreach (var item in removedItems)
                {
                    if (this.SelectedItems != null && this.SelectedItems.Contains(item))
                    {
                        this.SelectedItems.Remove(item);
                    }
                }

                if (this.TokenEditTextBox != null && this.IsTokenMode && this.IsEditableMode)
                {
                    this.TokenEditTextBox.Text = string.Empty;
                }

                // The event lists are copied, so handlers that change the selection do not alter
                // the lists being reported.
                this.InvokeSelectionChangedEvent(removedItems.ToList<object>(), addedItems.ToList<object>());
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the selected item from text.
        /// </summary>
        private void UpdateSelectedItemFromText()
        {
            // Nothing is committed when the text already equals the committed text, or when focus
            // left while the drop-down is still open (for example, focus moved into the popup).
            if (this.EditTextBox != null && (this.EditTextBox.Text == submittedText || (!this.IsKeyboardFocusWithInControl() && this.IsDropDownOpen == true)))
            {
                return;
            }

            this.Text = this.EditTextBox?.Text;

            object validItem = null;
            if (EditTextBox != null)
            {
                // In selection-append mode the box already holds the full suggested text. In the
                // other mode, the gray suggestion block holds the completion, so its text is moved
                // into the box before matching.
                if (this.IsTextWithSelectionAppendMode)
                {
                    validItem = this.GetValidItem(this.EditTextBox.Text);
                }
                else if (singleSelectionSuggestionTextBlock != null)
                {
                    EditTextBox.Text = singleSelectionSuggestionTextBlock.Text;
                    singleSelectionSuggestionTextBlock.Text = string.Empty;
                    validItem = this.GetValidItem(this.EditTextBox.Text);
                }
            }


            if (validItem != null)
            {
                this.SelectedItem = validItem;
            }
            else if (this.EditTextBox != null && string.IsNullOrEmpty(this.EditTextBox.Text) && this.CanAcceptNullValue)
            {
                this.SelectedItem = null;
            }
            else
            {
                // Unmatched text is offered to the input-submitted handler. The handler returns a
                // flag to ignore the text, and optionally an item to select in place of the raw
                // text.
                var eventData = this.InvokeInputSubmittedEvent();
                bool ignoreNewValue = false;
                object itemToSelect = null;
                if (eventData != null)
                {
                    ignoreNewValue = (bool)eventData[0];
                    itemToSelect = eventData[1];
                }

                // The previous text is restored when the handler rejects the input, or when the
                // text is empty and null is not allowed.
                if (this.EditTextBox != null && (ignoreNewValue || (string.IsNullOrEmpty(this.Text) && this.submittedText != null)))
                {
                    this.EditTextBox.Text = this.submittedText;
                    this.EditTextBox.SelectAll();
                    return;
                }

                // With no item supplied, the raw text string itself becomes SelectedItem. This is
                // how free text is accepted.
                this.SelectedItem = itemToSelect != null ? itemToSelect : this.Text;
                this.submittedText = itemToSelect != null ? this.GetMemberValue(itemToSelect) : this.Text;
            }

            // A full selection left from auto-complete is collapsed to a caret at the end once the
            // drop-down is closed.
            if (!this.IsDropDownOpen && this.EditTextBox != null && this.EditTextBox.SelectionLength == this.EditTextBox.Text.Length)
            {
                this.EditTextBox.SelectionStart = this.EditTextBox.Text.Length;
            }
        }

        /// <summary>
        /// Updates the text.
        /// </summary>
        private void UpdateText()
        {
            // The edit box takes priority when visible. The token box is updated only when the
            // token container is shown.
            if (this.EditTextBox != null && this.EditTextBox.Visibility == Visibility.Visible && this.EditTextBox.Text != this.Text)
            {
                this.EditTextBox.Text = this.Text;
            }
            else if (this.TokenEditTextBox != null && this.TokenContainer != null && this.TokenContainer.Visibility == Visibility.Visible && this.TokenEditTextBox.Text != this.Text)
            {
                this.TokenEditTextBox.Text = this.Text;
            }
        }

        /// <summary>
        /// Updates the text box style
        /// </summary>
        private void UpdateTextBoxStyle()
        {
            if (this.TokenEditTextBox != null && this.TextBoxStyle != null && this.TokenEditTextBox.Style != this.TextBoxStyle)
            {
                this.TokenEditTextBox.Style = this.TextBoxStyle;
            }
        }

        /// <summary>
        /// Handles the home end key.
        /// </summary>
        /// <param name="e">The <see cref="KeyRoutedEventArgs" /> instance containing the event data.</param>
        /// <param name="itemsCollection">The items collection.</param>
        internal void HandleHomeEndKey(KeyRoutedEventArgs e, IList<object> itemsCollection)
        {
            if (itemsCollection != null && this.DropDownListHost != null && itemsCollection.Any<object>())
            {
                // Home selects index 0 and End selects the last index. Nothing happens, and the
                // key is not handled, when the list is empty.
                this.DropDownListHost.SelectedIndex = e.Key == VirtualKey.Home ? 0 : itemsCollection.Count - 1;
                // With the drop-down closed, the key commits the item at once. When it is open,
                // only the box text previews the item until Enter.
                if (!this.IsDropDownOpen)
                {
                    this.SelectedItem = this.DropDownListHost.SelectedItem;
                }
                else if (this.IsSingleSelectionMode && this.EditTextBox != null)
                {
                    this.EditTextBox.Text = this.GetMemberValue(this.DropDownListHost.SelectedItem);
                    this.EditTextBox.SelectAll();
                }
                else if (this.IsTokenMode && this.TokenEditTextBox != null)
                {
                    this.TokenEditTextBox.Text = this.GetMemberValue(this.DropDownListHost.SelectedItem);
                    this.TokenEditTextBox.SelectAll();
                }

                this.DropDownListHost.ScrollIntoView(this.DropDownListHost.SelectedItem);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the escape key.
        /// </summary>
        internal void HandleEscapeKey()
        {
            if (this.IsEditableMode)
            {
                // Escape rolls back uncommitted single-selection text. In token mode it discards
                // the partly typed token.
                if (this.IsSingleSelectionMode && this.EditTextBox != null && this.submittedText != this.EditTextBox.Text)
                {
                    this.UpdateSelectedItemText();
                }
                else if (this.TokenEditTextBox != null && !this.IsSingleSelectionMode && this.IsTokenMode)
                {
                    this.TokenEditTextBox.Text = string.Empty;
                }
            }

            this.IsDropDownOpen = false;
        }

        /// <summary>
        /// Handles the enter key.
        /// </summary>
        internal void HandleEnterKey(bool isTextSearchEnabled)
        {
            if (this.IsEditableMode && this.IsSingleSelectionMode)
            {
                if (this.IsDropDownOpen && this.DropDownListHost != null && this.DropDownListHost.SelectedItem != null)
                {
                    // Enter commits the highlighted host item when it differs. When it is already
                    // selected, the typed text is either restored (text search) or committed as
                    // typed.
                    if (this.SelectedItem != this.DropDownListHost.SelectedItem)
                    {
                        this.SelectedItem = this.DropDownListHost.SelectedItem;
                    }
                    else if (isTextSearchEnabled)
                    {
                        this.UpdateSelectedItemText();
                    }
                    else
                    {
                        this.UpdateSelectedItemFromText();
                    }
                }
                else
                {
                    this.UpdateSelectedItemFromText();
                }

                if (this.IsDropDownOpen && this.EditTextBox != null)
                {
                    this.EditTextBox.SelectAll();
                }

                this.IsDropDownOpen = false;
            }
            else if (!this.IsSingleSelectionMode && this.IsTokenMode && this.IsEditableMode)
            {
                // Filtering is switched off during the commit so clearing the token text does not
                // start a new search. It is switched back on afterwards.
                this.IsFiltering = false;
                this.UpdateSelectedItemsFromText(true);
                // Focus moves to the last token, which holds the input box, so typing can
                // continue.
                this.TokenContainerFocus(FocusState.Keyboard);
                //// Drop-down opened while List selection when TokenList is Focused
                if (this.IsDropDownOpen == true)
                {
                    this.IsDropDownOpen = false;
                }
                this.IsFiltering = true;
            }
        }

        /// <summary>
        /// Opens the drop down process.
        /// </summary>
        internal virtual void OpenDropDown()
        {
            if (this.DropdownPopupGrid == null)
                return;

            this.DropdownPopupGrid.RequestedTheme = this.ActualTheme;
            // The 2 extra pixels in editable or multi-selection mode let the popup cover the
            // field's border width. Non-editable single mode matches the field exactly.
            this.DropdownPopupGrid.MinWidth = this.IsEditableMode || !this.IsSingleSelectionMode ? this.ActualWidth + 2.0 : this.ActualWidth;
            if (dropDownPresenter != null)
                this.DropdownPopupGrid.MaxHeight = double.IsNaN(this.MaxDropDownHeight) ? DropDownOpenedHeight + dropDownPresenter.Margin.Top + dropDownPresenter.Margin.Bottom : this.MaxDropDownHeight;
        }

        /// <summary>
        /// Closes the drop down process.
        /// </summary>
        internal virtual void CloseDropDown()
        {
            if (this.DropdownPopupGrid == null)
                return;

            // Collapsing to 32 while closed, and forcing a layout, makes the next open start
            // measuring from a small height. The open path then sets the real limit.
            this.DropdownPopupGrid.MaxHeight = DropDownClosedHeight;
            this.DropdownPopupGrid.UpdateLayout();
            // Escape or F4 being held down marks the close as a user cancel. Only in that case is
            // the restored text selected.
            bool isEscape = DateTimeHandler.GetVirtualKeyStates(VirtualKey.Escape).HasFlag(CoreVirtualKeyStates.Down) || DateTimeHandler.GetVirtualKeyStates(VirtualKey.F4).HasFlag(CoreVirtualKeyStates.Down);
            // Text typed but never committed is rolled back to the last committed text on close.
            // This is skipped while filtering, so a close caused by typing does not erase the
            // input.
            if (this.EditTextBox != null && !this.IsFiltering && this.IsSingleSelectionMode && this.IsEditableMode && this.submittedText != this.EditTextBox.Text)
            {
                this.EditTextBox.Text = this.submittedText;
                if (isEscape)
                {
                    this.EditTextBox.SelectAll();
                }
            }
        }

        /// <summary>
        /// Updates the selection from pointer click on drop down item.
        /// </summary>
        internal virtual void UpdateSelectionOnItemPointerClick(ListViewItem item)
        {
            if (this.IsSingleSelectionMode && this.DropDownListHost != null)
            {
                this.SelectedItem = this.DropDownListHost.SelectedItem;
            }

            this.IsDropDownOpen = false;
            if (this.IsSingleSelectionMode)
            {
                if (this.IsEditableMode && this.EditTextBox != null)
                {
                    this.EditTextBox.SelectAll();
                }

                this.Focus(FocusState.Pointer);
            }
            else
            {
                if (TokenEditTextBox != null)
                {
                    TokenEditTextBox.Text = null;
                    TokenContainerFocus(FocusState.Pointer);
                }
            }
        }

        /// <summary>
        /// Called when size of the owner control is changed.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(this.IsDropDownOpen)
            {
                this.UpdatePopupPosition();
            }
        }

        /// <summary>
        /// Called when drop down popup is loaded.
        /// </summary>
        private void OnPopupGridLoaded(object sender, RoutedEventArgs e)
        {
            this.UpdatePopupPosition();
        }

        /// <summary>
        /// Called when drop down popup is sized changed.
        /// </summary>
        private void OnPopupGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.IsDropDownOpen)
            {
                // MinWidth only grows to the widest size measured while open. This prevents the
                // popup from shrinking and jittering as filtered items change width.
                if (this.DropdownPopupGrid != null && this.DropdownPopupGrid.ActualWidth > this.DropdownPopupGrid.MinWidth)
                {
                    this.DropdownPopupGrid.MinWidth = this.DropdownPopupGrid.ActualWidth;
                }

                this.UpdatePopupPosition();
            }
        }

        /// <summary>
        /// Called when drop down popup element is lost focus.
        /// </summary>
        private void OnPopupElementLostFocus(object sender, RoutedEventArgs e)
        {
            this.ClosePopup();
        }

        /// <summary>
        /// Updates the position of the drop down popup.
        /// </summary>
        private void UpdatePopupPosition()
        {
            // This requires XamlRoot and borderElement. It is reached only from template-part
            // events and size changes after the template has been applied.
            var rootSize = this.XamlRoot.Size;
            var transform = this.borderElement.TransformToVisual(null);
            var point = transform.TransformPoint(new Point(0, 0));

            double headerHeight = this.headerPresenter != null && this.headerPresenter.Visibility == Visibility.Visible ?
                this.headerPresenter.ActualHeight + HeaderPresenterBelowMargin : 0.0;

            // The height excludes the header and its 4-pixel gap, because the point comes from
            // borderElement, which sits below the header.
            var groupbounds = new Rect(point.X, point.Y, this.ActualWidth, headerHeight > 0 ? this.ActualHeight - headerHeight : this.ActualHeight);

            // The popup is limited to the window height, so a MaxDropDownHeight larger than the
            // window cannot push the popup off screen. The layout is then refreshed so that
            // ActualHeight below reflects the new limit.
            if (this.DropdownPopupGrid != null && this.DropdownPopupGrid.MaxHeight > rootSize.Height)
            {
                this.DropdownPopupGrid.MaxHeight = rootSize.Height;
                this.DropdownPopupGrid.UpdateLayout();
            }

            if (this.DropdownPopup != null)
            {
                // The popup flips above the field only when two things are true: the space below
                // is less than the popup's extra height, and the space above can hold the whole
                // popup. Otherwise it stays below, even if it gets clipped. For example, with a
                // window height of 800, a field bottom of 700, a field height of 32 and a popup
                // height of 280: 100 is less than 248, so if the field top is 280 or more, the
                // popup opens upward.
                if (this.DropdownPopupGrid != null && rootSize.Height - groupbounds.Bottom < (this.DropdownPopupGrid.ActualHeight - groupbounds.Height) && groupbounds.Y >= this.DropdownPopupGrid.ActualHeight)
                {
                    // In non-editable single mode, the popup overlaps the field and its bottom
                    // edge lines up with the field's bottom. In the other modes it sits fully
                    // above the field.
                    this.DropdownPopup.VerticalOffset = this.IsEditableMode || !this.IsSingleSelectionMode ? (-this.DropdownPopupGrid.ActualHeight) : (-this.DropdownPopupGrid.ActualHeight + this.borderElement.ActualHeight);
                }
                else
                {
                    // The negative offset pulls the popup up over the field in non-editable single
                    // mode. A visible header changes the pull from 1 to 4 pixels.
                    var top = headerHeight > 0 ? -HeaderPresenterBelowMargin : -PopupMarginForNonEditableMode;
                    this.DropdownPopup.VerticalOffset = this.IsEditableMode || !this.IsSingleSelectionMode ? this.borderElement.ActualHeight : top;
                }
            }
        }

        /// <summary>
        /// Closes the drop down popup.
        /// </summary>
        private void ClosePopup()
        {
			// The popup is kept open while focus stays in the control or anywhere inside the
			// popup's child tree. Focus moving elsewhere, or no focused element at all, closes it.
			// If the child cannot be cast during the ancestor check, the drop-down is closed.
			try
			{
				if (this.IsKeyboardFocusWithInControl())
				{
					return;
				}

				var focusedElement = FocusManager.GetFocusedElement(this.XamlRoot) as DependencyObject;
				if (focusedElement == null || (focusedElement != null && this.DropdownPopup?.Child != focusedElement && focusedElement.FindAscendants().Contains(this.DropdownPopup?.Child) == false))
				{
					this.IsDropDownOpen = false;
				}
			}
			catch (InvalidCastException)
			{
				this.IsDropDownOpen = false;
			}
        }

        /// <summary>
        /// Called when editor's IsEnabled property is changed.
        /// </summary>
        private void OnEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UpdateVisualState();
        }

        /// <summary>
        /// Updates the disabled state of the control.
        /// </summary>
        private void UpdateVisualState()
        {
            VisualStateManager.GoToState(this, this.IsEnabled ? NormalState : DisabledState, true);
        }

        /// <summary>
        /// Updates the state of the header presenter.
        /// </summary>
        private void UpdateHeaderPresenterState()
        {
            if (this.headerPresenter != null)
            {
                // A header counts as present with a template, or with a non-empty value. An empty
                // string hides the presenter, which also removes its height from popup placement.
                var heading = this.HeaderTemplate != null || (this.Header != null && !(this.Header is string && string.IsNullOrEmpty(this.Header.ToString())));
                this.headerPresenter.Visibility = heading ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Called when Textbox.TextChanging event is triggered.
        /// </summary>
        private void OnTextBoxTextChanging(object sender, TextBoxTextChangingEventArgs e)
        {
            // Only text changes typed by the user while focused (IsFiltering set) drive
            // highlighting. The flag is reset on every change, so programmatic updates never
            // filter.
            if (this.IsFiltering && this.IsKeyboardFocusWithInControl())
            {
                this.enteredText = ((TextBox)sender).Text;
                this.UpdateHighlightedItem(this.enteredText, string.Empty);
            }

            this.IsFiltering = false;
        }

        /// <summary>
        /// Called when text box text is changed.
        /// </summary>
        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Text is mirrored only when it differs, because setting Text calls UpdateText, which
            // writes it back to the box.
            if (textBox != null && this.Text != textBox.Text)
            {
                this.Text = textBox.Text;
            }
        }

        /// <summary>
        /// Called when TextBox context menu is opened.
        /// </summary>
        private void OnTextBoxContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Handling the event suppresses the text box's context menu.
            e.Handled = true;
        }

        internal virtual TokenItem GetTokenItem(object item)
        {
            return null;
        }

        internal void TokenContainerFocus(FocusState focusState)
        {
            // Update the editable item after the token item creation 
            // to get focus to the editable token item.
            if (this.TokenEditTextBox != null && this.TokenContainer != null && this.IsEditableMode)
            {
                // The last item in the container is assumed to be the editable token. An empty
                // container would make this index -1.
                TokenItem tokenItem = this.TokenContainer.Items[this.TokenContainer.Items.Count - 1] as TokenItem;
                if (tokenItem != null)
                {
                    this.TokenContainer.ScrollIntoView(tokenItem);
                    tokenItem.Focus(focusState);
                }
            }

        }

        internal void UpdateTokenContainerSourceOnSelectedItemsChanged(List<object> removedItems, List<object> addedItems)
        {
            if (this.TokenContainer != null)
            {
                foreach (var item in addedItems)
                {
                    this.CreateTokenItem(item, false);
                }

                foreach (var item in removedItems)
                {
                    this.RemoveTokenItem(item);
                }
            }
        }

        /// <summary>
        /// Creates the token item by appending to the token container.
        /// </summary>
        /// <param name="item">The selected item</param>
        internal void CreateTokenItem(object item, bool isEditableTokenItem)
        {
            var tokenItem = item;
            // Without ItemsSource, selected items are wrapped by the subclass into a TokenItem.
            // Items from a bound source are added as they are.
            if (!isEditableTokenItem && this.ItemsSource == null)
            {
                tokenItem = this.GetTokenItem(item);
            }

            if (this.ItemsSource != null)
            {
                this.UpdateTokenContainerItemsSource(item, tokenItem);
            }
            else
            {
                this.UpdateTokenContainerItems(item, tokenItem);
            }
        }

        /// <summary>
        /// Remove the token item from the token container.
        /// </summary>
        /// <param name="item">The deselected item</param>
        internal void RemoveTokenItem(object item)
        {
            var tokenItem = item;
            if (this.TokenContainer != null)
            {
                // Without a bound source, tokens are TokenItem wrappers, so the wrapper whose
                // DataContext equals the item is looked up. If none matches, the raw item is used.
                if (this.TokenContainer.ItemsSource == null)
                {
                    foreach (var token in this.TokenContainer.Items)
                    {
                        var existingTokenItem = token as TokenItem;
                        if (existingTokenItem != null && Equals(existingTokenItem.DataContext, item))
                        {
                            tokenItem = existingTokenItem;
                        }
                    }
                }

                if (tokenItem != null)
                {
                    if (this.TokenContainer.ItemsSource != null && this.TokenContainer.InnerItemsSource != null)
                    {
                        this.TokenContainer.InnerItemsSource.Remove(tokenItem);
                    }
                    else
                    {
                        this.TokenContainer.Items.Remove(tokenItem);
                    }
                }
            }
        }

        /// <summary>
        /// gets the token editable textbox item and also hooks the events
        /// </summary>
        /// <param name="tokenItem">token item</param>
        internal void GetEditableTokenItem(TokenItem tokenItem)
        {
            // The token input box exists only inside the editable token's template. It is looked
            // up again each time a new editable token is created, and its events are rehooked.
            this.TokenEditTextBox = VisualTree.FindDescendantByName(tokenItem, TokenTextBox) as TextBox;
            this.multiSelectionSuggestionTextBlock = VisualTree.FindDescendantByName(tokenItem, MultiSelectionSuggestionTextBlock) as TextBlock;
            if (TokenEditTextBox != null && this.multiSelectionSuggestionTextBlock != null
                && this.SelectedItems != null)
            {
                this.TokenEditTextBox.Padding = this.multiSelectionSuggestionTextBlock.Padding =
                    this.SelectedItems.Count == 0 ? this.Padding : new Thickness(3, 0, 0, 0);
                this.TokenEditTextBox.PlaceholderText = this.PlaceholderText;
                this.TokenEditTextBox.PlaceholderForeground = this.PlaceholderForeground;
                this.UpdateTextBoxStyle();
                this.HookTokenTextBoxEvent();
            }
        }

        private void HookTokenTextBoxEvent()
        {
            // Unhooking first avoids duplicate handlers when the same box is hooked again.
            this.UnHookTokenTextBoxEvent();
            if (this.TokenEditTextBox != null)
            {
                //// Edit box related events.
                this.TokenEditTextBox.TextChanging += new TypedEventHandler<TextBox, TextBoxTextChangingEventArgs>(this.OnTextBoxTextChanging);
                this.TokenEditTextBox.TextChanged += new TextChangedEventHandler(this.OnTextBoxTextChanged);
                //// Hide context menu
                this.TokenEditTextBox.ContextMenuOpening += new ContextMenuOpeningEventHandler(this.OnTextBoxContextMenuOpening);
            }
        }

        private void UnHookTokenTextBoxEvent()
        {
            if (this.TokenEditTextBox != null)
            {
                this.TokenEditTextBox.TextChanging -= new TypedEventHandler<TextBox, TextBoxTextChangingEventArgs>(this.OnTextBoxTextChanging);
                this.TokenEditTextBox.TextChanged -= new TextChangedEventHandler(this.OnTextBoxTextChanged);
                this.TokenEditTextBox.ContextMenuOpening -= new ContextMenuOpeningEventHandler(this.OnTextBoxContextMenuOpening);
            }
        }

        /// <summary>
        /// Updates the token container display member.
        /// </summary>
        private void UpdateTokenContainerDisplayMember()
        {
            if (this.TokenContainer != null
                && this.TokenItemTemplate == null && this.TokenItemTemplateSelector == null)
            {
                this.TokenContainer.DisplayMemberPath = !string.IsNullOrEmpty(this.TextMemberPath) ? this.TextMemberPath : this.DisplayMemberPath;
            }
        }

        /// <summary>
        /// Updates the token container when ItemsSource is not null.
        /// </summary>
        /// <param name="item">The token container.</param>
        /// <param name="tokenItem">The token item.</param>
        private void UpdateTokenContainerItemsSource(object item, object tokenItem)
        {
            if (this.TokenContainer != null && this.TokenContainer.ItemsSource == null)
            {
                // An owned collection is created once and used as the source, so tokens can be
                // added and removed while ItemsSource is set.
                this.TokenContainer.InnerItemsSource = new ObservableCollection<object>();
                this.TokenContainer.ItemsSource = this.TokenContainer.InnerItemsSource;
            }

            if (this.TokenContainer != null && this.TokenContainer.InnerItemsSource != null)
            {
                if (this.IsEditableMode && this.IsTokenMode)
                {
                    // The editable input token goes at the end. Every other token is inserted
                    // before the last position, so the input box always stays last. For example,
                    // with tokens [A, input], B is inserted at index 1, giving [A, B, input].
                    if (item != null && item is TokenItem && (item as TokenItem).ShowEditableTextBox)
                    {
                        this.TokenContainer.InnerItemsSource.Insert(this.TokenContainer.Items.Count > 0 ? this.TokenContainer.Items.Count : 0, tokenItem);
                    }
                    else
                    {
                        this.TokenContainer.InnerItemsSource.Insert(this.TokenContainer.Items.Count > 0 ? this.TokenContainer.Items.Count - 1 : 0, tokenItem);
                    }
                }
                else
                {
                    this.TokenContainer.InnerItemsSource.Add(tokenItem);
                }
            }
        }

        /// <summary>
        /// Updates the token container when ItemsSource is null.
        /// </summary>
        /// <param name="item">The token container.</param>
        /// <param name="tokenItem">The token item.</param>
        private void UpdateTokenContainerItems(object item, object tokenItem)
        {
            if (this.TokenContainer == null)
            {
                return;
            }

            if (this.TokenContainer.ItemsSource != null)
            {
                // Switching to the unbound path drops the owned collection, because the control's
                // Items cannot be changed while ItemsSource is set.
                this.TokenContainer.InnerItemsSource = null;
                this.TokenContainer.ItemsSource = null;
            }

            if (this.IsEditableMode && this.IsTokenMode)
            {
                if (item != null && item is TokenItem && (item as TokenItem).ShowEditableTextBox)
                {

                    this.TokenContainer.Items.Insert(this.TokenContainer.Items.Count > 0 ? this.TokenContainer.Items.Count : 0, tokenItem);
                }
                else
                {
                    this.TokenContainer.Items.Insert(this.TokenContainer.Items.Count > 0 ? this.TokenContainer.Items.Count - 1 : 0, tokenItem);
                }
            }
            else
            {
                this.TokenContainer.Items.Add(tokenItem);
            }

        }

        /// <summary>
        /// Update selected items from text.
        /// </summary>
        /// <param name="considerValidItem">The flag value to determine whether the valid item should be considered or not.</param>
        private void UpdateSelectedItemsFromText(bool considerValidItem)
        {
            if (this.TokenEditTextBox == null || string.IsNullOrEmpty(this.TokenEditTextBox.Text))
            {
                return;
            }

            // While the drop-down is open, the highlighted list item takes priority over a text
            // match. Otherwise the typed text must equal an item's member text exactly, ignoring
            // case and diacritics.
            var validItem = this.IsDropDownOpen && this.DropDownHighlightItem != null
                ? this.DropDownHighlightItem : this.GetValidItem(this.TokenEditTextBox.Text);
            // An item that is already selected is not added a second time. The typed text is still
            // cleared below.
            if (validItem != null && this.SelectedItems != null && !this.SelectedItems.Contains(validItem) && considerValidItem)
            {
                this.SelectedItems.Add(validItem);
            }
            else if (validItem == null && !string.IsNullOrEmpty(this.TokenEditTextBox.Text) && this.submittedText != this.TokenEditTextBox.Text)
            {
                this.Text = this.TokenEditTextBox.Text;
                var eventData = this.InvokeInputSubmittedEvent();
                if (eventData != null)
                {
                    bool isValueUpdated = (bool)eventData[0];
                    object selected = eventData[1];
                    // Here the flag means the handler took care of the input itself. Only when it
                    // is false is the returned item added.
                    if (!isValueUpdated && selected != null && this.SelectedItems != null)
                    {
                        this.SelectedItems.Add(selected);
                    }
                }
            }

            // The token input box and the suggestion are always cleared after an attempt, whether
            // or not anything was added.
            this.TokenEditTextBox.Text = string.Empty;
            this.submittedText = string.Empty;
            if (this.multiSelectionSuggestionTextBlock != null)
            {
                this.multiSelectionSuggestionTextBlock.Text = string.Empty;
            }
        }
        #endregion
    }

    #endregion
}
