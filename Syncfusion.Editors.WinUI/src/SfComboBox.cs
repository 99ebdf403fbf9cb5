/*
 * Implements a drop-down selection control that can be editable or non-editable, single or
 * multiple, and can show multiple selections as delimited text or as tokens. Items live in an
 * ObservableCollection whose changes are mirrored into the drop-down list host, and a bound
 * ItemsSource is copied into Items, so the chain runs source, Items, host. On Loaded the control
 * validates its license, hooks template-part events and pushes its settings into the host.
 * Keyboard and pointer handlers then toggle IsDropDownOpen, move HighlightedItemIndex and feed
 * typed characters through UpdateHighlightedItem, which filters the host's ItemsSource and then
 * lets UpdateAppendText choose a match and show or append the suggestion. The flags
 * IsSelectionUpdatedInternally and IsDropDownSelectionUpdatedInternally are set around internal
 * updates so that changes between the control's selection and the host's selection do not feed
 * back into each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Windows.System;
using Windows.UI.Core;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Syncfusion.UI.Xaml.Core;
using Syncfusion.Core.WinUI;
using ComboBoxAutomationPeer = Syncfusion.UI.Xaml.Automation.Peers.ComboBoxAutomationPeer;
namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents a selection control that allows editing.
    /// </summary>
    [Microsoft.UI.Xaml.Markup.ContentProperty(Name = "Items")]
    public class SfComboBox : DropDownListBase
    {
        #region private consts

        /// <summary>
        /// Template part names looked up in OnApplyTemplate; if the template lacks a part, its
        /// field stays null and the update methods that need it return early.
        /// </summary>
        private const string NonEditableContentPresenter = "NonEditableContentPresenter";
        private const string NonEditablePlaceholderTextBlock = "NonEditablePlaceholderTextBlock";
        private const string DropDownGlyphOverlay = "DropDownGlyphOverlay";
        /// <summary>
        /// Visual state names passed to VisualStateManager.GoToState; they must match states
        /// defined in the control template, since GoToState does nothing visible for an unknown
        /// name.
        /// </summary>
        private const string TextBoxOverlayPointerOverState = "TextBoxOverlayPointerOver";
        private const string TextBoxOverlayPressedState = "TextBoxOverlayPressed";
        private const string TextBoxFocusedOverlayPointerOverState = "TextBoxFocusedOverlayPointerOver";
        private const string TextBoxFocusedOverlayPressedState = "TextBoxFocusedOverlayPressed";
        private const string TextBoxUnfocusedState = "TextBoxUnfocused";
        private const string PressedState = "Pressed";
        private const string NonEditableSingleModeFocusedState = "NonEditableSingleModeFocused";
        private const string NonEditableMultipleModeFocusedState = "NonEditableMultipleModeFocused";
        private const string EditableFocusedState = "EditableFocused";
        private const string UnfocusedState = "Unfocused";
        #endregion end

        #region internal Properties

        /// <summary>
        /// Index of the keyboard-highlighted row, counted in the host's items while the popup is
        /// open and in Items while it is closed (see GetCurrentHighlightedItem); -1 means no
        /// highlight, and OnPopupClosed resets it to -1.
        /// </summary>
        internal int HighlightedItemIndex { get; set; }

        #endregion end

        #region private Fields

        /// <summary>
        /// Shows the selection in the non-editable box; UpdateContentPresenterContent swaps its
        /// content between the placeholder, the item text, a templated item and the delimiter text
        /// block.
        /// </summary>
        private ContentPresenter contentPresenter;
        private TextBlock placeholderTextBlock;
        /// <summary>
        /// Built in code rather than taken from the template, and placed into contentPresenter only
        /// in multiple selection mode with delimiter display.
        /// </summary>
        private TextBlock delimiterTextBlock;
        private Border dropDownOverlay;
        /// <summary>
        /// Turns a virtual key into a typed character for type-ahead search; Dispose sets it to
        /// null, after which GetCharacterBasedOnKeyPress returns null and no search runs.
        /// </summary>
        private DateTimeHandler keyHandler;

        /// <summary>
        /// Bounds a half-second window in which typed characters accumulate in enteredText; each
        /// further key restarts the window and the tick clears the text.
        /// </summary>
        private DispatcherTimer searchTimer = new DispatcherTimer();

        #endregion

        /// <summary>
        /// Initializes a new instance of class <see cref="SfComboBox"/>.
        /// </summary>
        public SfComboBox()
        {
            // Points the control at its default style, which supplies the template parts read in
            // OnApplyTemplate.
            DefaultStyleKey = typeof(SfComboBox);
            // No row is highlighted until a key, a search or the popup sets one.
            HighlightedItemIndex = -1;
            keyHandler = new DateTimeHandler();
            // An observable collection is used so that OnItemsCollectionChanged can mirror every
            // add, remove and reset into the host; Dispose removes this handler again.
            ObservableCollection<object> items = new ObservableCollection<object>();
            items.CollectionChanged += OnItemsCollectionChanged;
            Items = items;
            // Events are hooked and values initialized on Loaded rather than here, because the
            // template parts and the list host exist only once the template has been applied.
            Loaded += OnLoaded;
        }

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="IsEditable"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(SfComboBox),
            new PropertyMetadata(false, OnIsEditableChanged));

        /// <summary>
        /// Identifies the <see cref="IsTextSearchEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTextSearchEnabledProperty =
            DependencyProperty.Register("IsTextSearchEnabled", typeof(bool), typeof(SfComboBox),
            new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="IsFilteringEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsFilteringEnabledProperty =
            DependencyProperty.Register("IsFilteringEnabled", typeof(bool), typeof(SfComboBox),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="ComboBoxSelectionChangeTrigger"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionChangeTriggerProperty =
            DependencyProperty.Register("SelectionChangeTrigger", typeof(ComboBoxSelectionChangeTrigger), typeof(SfComboBox),
            new PropertyMetadata(ComboBoxSelectionChangeTrigger.Committed));

        /// <summary>
        /// Identifies the <see cref="SelectedIndex"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(SfComboBox),
            new PropertyMetadata(-1, OnSelectedIndexChanged));

        /// <summary>
        /// Identifies the <see cref="TextSearchMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextSearchModeProperty =
            DependencyProperty.Register("TextSearchMode", typeof(ComboBoxTextSearchMode), typeof(SfComboBox),
            new PropertyMetadata(ComboBoxTextSearchMode.StartsWith));

        /// <summary>
        /// Identifies the <see cref="SelectionBoxItemTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionBoxItemTemplateProperty =
            DependencyProperty.Register("SelectionBoxItemTemplate", typeof(DataTemplate), typeof(SfComboBox),
            new PropertyMetadata(null, OnSelectionBoxItemTemplateChanged));

        /// <summary>
        /// Identifies the <see cref="MultiSelectionDisplayModeProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MultiSelectionDisplayModeProperty =
            DependencyProperty.Register("MultiSelectionDisplayMode", typeof(ComboBoxMultiSelectionDisplayMode), typeof(DropDownListBase),
            new PropertyMetadata(ComboBoxMultiSelectionDisplayMode.Delimiter, OnMultiSelectionModeChanged));

        /// <summary>
        /// Identifies the <see cref="SelectionMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty =
           DependencyProperty.Register("SelectionMode", typeof(ComboBoxSelectionMode), typeof(SfComboBox),
           new PropertyMetadata(ComboBoxSelectionMode.Single, OnSelectionModeChanged));

        /// <summary>
        /// Identifies the <see cref="DelimiterText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DelimiterTextProperty =
            DependencyProperty.Register("DelimiterText", typeof(string), typeof(DropDownListBase),
            new PropertyMetadata(",", OnDelimiterChanged));

        /// <summary>
        /// Identifies the <see cref="IsMultiSelectCheckBoxEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMultiSelectCheckBoxEnabledProperty =
            DependencyProperty.Register("IsMultiSelectCheckBoxEnabled", typeof(bool), typeof(DropDownListBase),
            new PropertyMetadata(true, OnIsMultiSelectCheckBoxEnabledChanged));

        /// <summary>
        /// Identifies the <see cref="ItemContainerStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register("ItemContainerStyle", typeof(Microsoft.UI.Xaml.Style), typeof(SfComboBox),
            new PropertyMetadata(defaultValue: null, OnItemContainerStyleChanged));

        /// <summary>
        /// Identifies the <see cref="ItemContainerStyleSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleSelectorProperty =
            DependencyProperty.Register("ItemContainerStyleSelector", typeof(StyleSelector), typeof(SfComboBox),
            new PropertyMetadata(defaultValue: null, OnItemContainerStyleChanged));

        /// <summary>
        /// Identifies the <see cref="FilterBehaviorProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilterBehaviorProperty =
            DependencyProperty.Register("FilterBehavior", typeof(IComboBoxFilterBehavior), typeof(SfComboBox),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="SearchBehaviorProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SearchBehaviorProperty =
            DependencyProperty.Register("SearchBehavior", typeof(IComboBoxSearchBehavior), typeof(SfComboBox),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="TextHighlightMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextHighlightModeProperty =
            DependencyProperty.Register("TextHighlightMode", typeof(ComboBoxTextHighlightMode), typeof(SfComboBox),
            new PropertyMetadata(ComboBoxTextHighlightMode.None));

        /// <summary>
        /// Identifies the <see cref="AutoAppendType"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoAppendTypeProperty =
            DependencyProperty.Register("AutoAppendType", typeof(ComboBoxAutoAppendType), typeof(SfComboBox),
            new PropertyMetadata(ComboBoxAutoAppendType.TextWithSelection));

        /// <summary>
        /// Gets or sets a value indicating whether the text of the <see cref="SfComboBox"/> can be edited.
        /// This is a dependency property.
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            // Changing this runs OnIsEditableChanged, which switches the visible template parts
            // and resets Text to match the new mode.
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether character key inputs should text match values. 
        /// This is a dependency property.
        /// </summary>
        public bool IsTextSearchEnabled
        {
            get { return (bool)GetValue(IsTextSearchEnabledProperty); }
            // Defaults to true; when false, UpdateHighlightedItem stops before any suggestion is
            // appended and DropDownHighlightItem returns null.
            set { SetValue(IsTextSearchEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value of Boolean type whether the It can filter items whose text matches user's character key inputs. 
        /// This is a dependency property.
        /// </summary>
        public bool IsFilteringEnabled
        {
            get { return (bool)GetValue(IsFilteringEnabledProperty); }
            // Defaults to false; filtering only takes effect in UpdateHighlightedItem when the
            // control is also editable and in single selection or token display, and no grouping
            // is active.
            set { SetValue(IsFilteringEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the input should be committed while the text changing.
        /// </summary>
        public ComboBoxSelectionChangeTrigger SelectionChangeTrigger
        {
            get { return (ComboBoxSelectionChangeTrigger)GetValue(SelectionChangeTriggerProperty); }
            // Defaults to Committed; with Always, a matching item becomes SelectedItem while the
            // user types or while the popup is open, instead of waiting for a commit.
            set { SetValue(SelectionChangeTriggerProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the index of the selected item. It has the default value -1.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            // Defaults to -1; a change runs OnSelectedIndexChanged, which maps the index onto
            // Items to set SelectedItem in single selection mode.
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the "Items" that match a underlying string entered in the TextBox.
        /// </summary>
        public ComboBoxTextSearchMode TextSearchMode
        {
            get { return (ComboBoxTextSearchMode)GetValue(TextSearchModeProperty); }
            // StartsWith or Contains; besides the search itself, suggestion text is appended into
            // the box only in StartsWith mode.
            set { SetValue(TextSearchModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DataTemplate used to render the content of the selection box when an item is selected.
        /// </summary>
        public DataTemplate SelectionBoxItemTemplate
        {
            get { return (DataTemplate)GetValue(SelectionBoxItemTemplateProperty); }
            // When set, UpdateContentPresenterContent renders SelectedItem with this template in
            // the non-editable box instead of plain member text.
            set { SetValue(SelectionBoxItemTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates how the item is displayed in a collection of selected items. 
        /// </summary>
        public ComboBoxMultiSelectionDisplayMode MultiSelectionDisplayMode
        {
            get { return (ComboBoxMultiSelectionDisplayMode)GetValue(MultiSelectionDisplayModeProperty); }
            // A change runs OnMultiSelectionModeChanged, which only acts while SelectionMode is
            // Multiple.
            set { SetValue(MultiSelectionDisplayModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the user can select multiple items.
        /// </summary>
        public ComboBoxSelectionMode SelectionMode
        {
            get { return (ComboBoxSelectionMode)GetValue(SelectionModeProperty); }
            // A change runs OnSelectionModeChanged, which clears the current selection and
            // switches the host's ListViewSelectionMode.
            set { SetValue(SelectionModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the delimiter text to be used when multiple items are selected.
        /// </summary>
        public string DelimiterText
        {
            get { return (string)GetValue(DelimiterTextProperty); }
            // Defaults to a comma; a change refreshes the delimiter text block immediately through
            // OnDelimiterChanged.
            set { SetValue(DelimiterTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the check box is visible on multi selection mode.
        /// </summary>
        public bool IsMultiSelectCheckBoxEnabled
        {
            get { return (bool)GetValue(IsMultiSelectCheckBoxEnabledProperty); }
            // Defaults to true and is copied to the host both in InitializeValues and on every
            // change.
            set { SetValue(IsMultiSelectCheckBoxEnabledProperty, value); }
        }

        /// <summary>
        /// Gets the collection of items that contained in a <see cref="SfComboBox"/>.
        /// </summary>
        public IList<object> Items { get; internal set; }

        /// <summary>
        /// Gets or sets the style to apply in its containing <see cref="SfComboBox"/> item.
        /// </summary>
        public Microsoft.UI.Xaml.Style ItemContainerStyle
        {
            get { return (Microsoft.UI.Xaml.Style)GetValue(ItemContainerStyleProperty); }
            // Forwarded to the host together with ItemContainerStyleSelector whenever either of
            // them changes.
            set { SetValue(ItemContainerStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style selector for the grid item.
        /// </summary>
        public StyleSelector ItemContainerStyleSelector
        {
            get { return (StyleSelector)GetValue(ItemContainerStyleSelectorProperty); }
            // Shares OnItemContainerStyleChanged with ItemContainerStyle, so both values are
            // pushed to the host as a pair.
            set { SetValue(ItemContainerStyleSelectorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the customized filter behavior for <see cref="SfComboBox"/>.
        /// </summary>
        public IComboBoxFilterBehavior FilterBehavior
        {
            get { return (IComboBoxFilterBehavior)GetValue(FilterBehaviorProperty); }
            // When null, UpdateHighlightedItem creates a fresh ComboBoxFilterBehavior on every
            // call to compute the matching indexes.
            set { SetValue(FilterBehaviorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the customized search behavior for <see cref="SfComboBox"/>.
        /// </summary>
        public IComboBoxSearchBehavior SearchBehavior
        {
            get { return (IComboBoxSearchBehavior)GetValue(SearchBehaviorProperty); }
            // When null, UpdateAppendText uses a fresh ComboBoxSearchBehavior; a custom behavior
            // that does not derive from it is asked through GetHighlightIndex instead.
            set { SetValue(SearchBehaviorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value representing the <see cref="ComboBoxTextHighlightMode"/>.
        /// </summary>
        public ComboBoxTextHighlightMode TextHighlightMode
        {
            get { return (ComboBoxTextHighlightMode)GetValue(TextHighlightModeProperty); }
            // Any value other than None makes UpdateAppendText highlight matched characters in
            // each realized item of an editable control.
            set { SetValue(TextHighlightModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the auto append type used for highlight the text for <see cref="SfComboBox"/>.
        /// </summary>
        public ComboBoxAutoAppendType AutoAppendType
        {
            get { return (ComboBoxAutoAppendType)GetValue(AutoAppendTypeProperty); }
            // Defaults to TextWithSelection, which appends the rest of a match as selected text;
            // other values show the remainder in a separate suggestion text block.
            set { SetValue(AutoAppendTypeProperty, value); }
        }

        #endregion

        #region events

        /// <summary>
        /// Occurs when the user submits manually or on <see cref="TextSearchMode"/> property value set as EndsWith/Contains.
        /// </summary>
        public event EventHandler<ComboBoxInputSubmittedEventArgs> InputSubmitted;

        /// <summary>
        /// Occurs when the selection state of the SfComboBox has changed.
        /// </summary>
        public event EventHandler<ComboBoxSelectionChangedEventArgs> SelectionChanged;

        #endregion

        #region protected Overridden Methods

        /// <summary>
        /// Creates a new instance of <see cref="ComboBoxAutomationPeer"/> class.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // InvokeSelectionChangedEvent and RaiseIsDropDownOpenChangedEvent later fetch this
            // peer back by casting, so it must stay of this type.
            return new ComboBoxAutomationPeer(this);
        }

        /// <summary>
        /// Called whenever unhandled <see cref="DropDownListBase.GotFocus"/> event reaches the element in the
        /// class derived from the <see cref="DropDownListBase"/> class.
        /// </summary>
        /// <param name="e">Provides data for the event.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // The focus visual is chosen after the base handler has run, based on the current
            // FocusState, editability and popup state.
            UpdateFocusVisualState();
        }

        /// <summary>
        /// Called whenever unhandled <see cref="DropDownListBase.LostFocus"/>  event reaches the element
        /// in the class derived from <see cref="DropDownListBase"/> class.
        /// </summary>
        /// <param name="e">Provides data for the event.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Losing focus always shows the Unfocused state, whatever the mode.
            VisualStateManager.GoToState(this, UnfocusedState, true);
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) 
        /// calls <see cref="Control.ApplyTemplate"/>. In simplest terms, this means the method is 
        /// called just before a UI element displays in an application. For more information, 
        /// see Remarks in FrameworkElement.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            // The as-casts leave the fields null when a part is missing or of another type, which
            // the update methods check before use.
            contentPresenter = GetTemplateChild(NonEditableContentPresenter) as ContentPresenter;
            placeholderTextBlock = GetTemplateChild(NonEditablePlaceholderTextBlock) as TextBlock;
            dropDownOverlay = GetTemplateChild(DropDownGlyphOverlay) as Border;

            // Single line, trimmed with an ellipsis, so a long delimiter-joined list of selected
            // items stays one row high.
            delimiterTextBlock = new TextBlock()
            {
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                TextTrimming = TextTrimming.CharacterEllipsis,
                MaxLines = 1
            };

            // The text block is created in code and is not in the template tree, so FlowDirection
            // is bound to the control explicitly to follow right-to-left layouts.
            Binding flowDirection = new Binding();
            flowDirection.Path = new PropertyPath("FlowDirection");
            flowDirection.Source = this;
            delimiterTextBlock.SetBinding(FlowDirectionProperty, flowDirection);
            // The base call comes after the fields above are assigned.
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Called whenever the mouse is pressed on the <see cref="SfComboBox"/> control.
        /// </summary>
        /// <param name="e">Event information sent through the event.</param>
        protected override void OnPointerPressed(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // The pressed look is used only where the whole field acts as a button: non-editable,
            // or multiple selection with delimiter display; since && binds tighter than ||, the
            // second part is one combined condition.
            if (!IsEditable || SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter)
            {
                VisualStateManager.GoToState(this, PressedState, true);
            }

            base.OnPointerPressed(e);
        }

        /// <summary>
        /// Called before the <see cref="UIElement.PointerEntered"/> event occurs.
        /// </summary>
        /// <param name="e">Provides data for <see cref="Microsoft.UI.Xaml.Input.PointerRoutedEventArgs"/> event.</param>
        protected override void OnPointerEntered(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // The hover state is skipped while the popup is open and while an editable field has
            // keyboard focus, except in delimiter multi-selection, where the field is never a text
            // box.
            if (!IsDropDownOpen && (!(IsKeyboardFocusWithInControl() && IsEditable) || SelectionMode == ComboBoxSelectionMode.Multiple
                && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter))
            {
                VisualStateManager.GoToState(this, PointerOverState, true);
            }
        }

        /// <summary>
        /// Called before the <see cref="UIElement.PointerExited"/> event occurs.
        /// </summary>
        /// <param name="e">Provides data for <see cref="Microsoft.UI.Xaml.Input.PointerRoutedEventArgs"/> event.</param>
        protected override void OnPointerExited(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            if (!IsDropDownOpen && (!(IsKeyboardFocusWithInControl() && IsEditable) || SelectionMode == ComboBoxSelectionMode.Multiple
                && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter))
            {
                // Uses the same condition as OnPointerEntered so every hover state set there is
                // cleared here.
                VisualStateManager.GoToState(this, NormalState, true);
            }
        }

        /// <summary>
        /// Called before <see cref="UIElement.PointerReleased"/> event occurs.
        /// </summary>
        /// <param name="e">Provides data for the event.</param>
        protected override void OnPointerReleased(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // A null argument is ignored and the base handler is not called.
            if (e == null)
            {
                return;
            }

            // A release opens the popup only in non-editable or multiple selection modes and only
            // while it is closed; editable single mode opens through the drop-down overlay
            // instead.
            if ((!IsEditable || SelectionMode == ComboBoxSelectionMode.Multiple) && !IsDropDownOpen)
            {
                // In editable multiple mode the popup opens only when the token container is not
                // visible, that is in delimiter display; in token display the click only focuses
                // the token container.
                if (!IsEditable || (TokenContainer != null && (TokenContainer.Visibility != Visibility.Visible)))
                {
                    IsDropDownOpen = true;
                }

                if (IsEditable && SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                {
                    TokenContainerFocus(FocusState.Pointer);
                }
                else
                {
                    Focus(FocusState.Pointer);
                }

                // Marking the event handled keeps the same release from being processed again
                // further up the tree.
                e.Handled = true;
            }

            base.OnPointerReleased(e);
        }

        /// <summary>
        /// Called before the MouseWheel event occurs.
        /// </summary>
        /// <param name="e">Provides data for <see cref="Microsoft.UI.Xaml.Input.PointerRoutedEventArgs"/> event.</param>
        protected override void OnPointerWheelChanged(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // The wheel changes the selection only when focus is inside the control, the popup is
            // closed and single selection is active.
            if (e == null || !IsKeyboardFocusWithInControl() || IsDropDownOpen || SelectionMode == ComboBoxSelectionMode.Multiple)
            {
                return;
            }

            // A positive wheel delta counts as Up and moves to the previous item, a negative one
            // to the next.
            HandleArrowKey(e.GetCurrentPoint(this).Properties.MouseWheelDelta > 0);
        }

        /// <summary>
        /// Called before the <see cref="UIElement.PreviewKeyDown"/> event occurs.
        /// </summary>
        /// <param name="e">Provides data for <see cref="Microsoft.UI.Xaml.Input.KeyRoutedEventArgs"/> event.</param>
        protected override void OnPreviewKeyDown(Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // IsFiltering is cleared first and set again only in the final branch, so
            // UpdateContentPresenterVisibility at the end runs for navigation keys and skips
            // character keys, whose filtering sets the presenters itself.
            IsFiltering = false;

            // F4 always toggles the popup; Alt with Up or Down toggles it only in non-editable or
            // multiple selection modes, where those arrows are not used for text editing.
            if (e.Key == Windows.System.VirtualKey.F4
                || ((!IsEditable || (SelectionMode == ComboBoxSelectionMode.Multiple)) && e.KeyStatus.IsMenuKeyDown && (e.Key == Windows.System.VirtualKey.Down || e.Key == Windows.System.VirtualKey.Up)))
            {
                IsDropDownOpen = !IsDropDownOpen;
            }
            else if (e.Key == VirtualKey.Up || e.Key == VirtualKey.Down)
            {
                // In editable single or token mode the first arrow press opens the popup instead
                // of moving the selection.
                if (IsEditable && ((SelectionMode == ComboBoxSelectionMode.Single) || MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token) && !IsDropDownOpen)
                {
                    IsDropDownOpen = true;
                }
                else if (DropDownListHost != null && IsDropDownOpen && e.Key == VirtualKey.Down && (!IsEditable ||
                    (SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter)))
                {
                    // With the popup open in non-editable or delimiter mode, Down moves keyboard
                    // focus onto the first container so the list handles further keys; single mode
                    // also selects that item.
                    SfComboBoxItem firstItem = DropDownListHost.ContainerFromIndex(0) as SfComboBoxItem;
                    if (firstItem != null)
                    {
                        if (SelectionMode == ComboBoxSelectionMode.Single)
                        {
                            firstItem.SetValue(SelectorItem.IsSelectedProperty, true);
                        }

                        firstItem.Focus(FocusState.Keyboard);
                    }
                }
                else
                {
                    // Every other arrow case moves the highlight or selection by one through
                    // HandleArrowKey, with Up meaning backwards.
                    HandleArrowKey(e.Key == VirtualKey.Up);
                }

                // Arrow keys are always marked handled here so the text box caret and the default
                // list navigation do not also react.
                e.Handled = true;
            }
            else if (IsDropDownOpen && IsEditable && (e.Key == Windows.System.VirtualKey.Home || e.Key == Windows.System.VirtualKey.End))
            {
                // Home and End are taken over only while the popup is open on an editable control;
                // single mode uses the shared HandleHomeEndKey, token mode uses HandleHomeKey,
                // which handles both keys.
                if (DropDownListHost?.Items != null && SelectionMode == ComboBoxSelectionMode.Single)
                {
                    HandleHomeEndKey(e, DropDownListHost.Items);
                }
                else if (MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                {
                    HandleHomeKey(e);
                }
            }
            else if (e.Key == Windows.System.VirtualKey.Enter ||
                (e.Key == Windows.System.VirtualKey.Tab && IsEditable && SelectionMode == ComboBoxSelectionMode.Single))
            {
                // Enter, and Tab in editable single mode, reach this branch; in non-editable or
                // delimiter mode the key toggles the popup like a button.
                if (!IsEditable || (MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter && SelectionMode == ComboBoxSelectionMode.Multiple))
                {
                    IsDropDownOpen = !IsDropDownOpen;
                }

                // In open token mode Enter toggles the highlighted item's selection, which adds or
                // removes its token, and returns focus to the token container.
                if (IsDropDownOpen && IsEditable && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token && SelectionMode == ComboBoxSelectionMode.Multiple)
                {
                    SfComboBoxItem item = GetCurrentHighlightedItem();
                    if (item != null)
                    {
                        item.IsSelected = !item.IsSelected;
                    }

                    TokenContainerFocus(FocusState.Keyboard);
                }
                else
                {
                    // All other cases commit through the base HandleEnterKey, which is told
                    // whether text search is on.
                    HandleEnterKey(IsTextSearchEnabled);
                }
            }
            else if (e.Key == Windows.System.VirtualKey.Escape)
            {
                // Escape is left entirely to HandleEscapeKey.
                HandleEscapeKey();
            }
            else
            {
                // Type-ahead is done here only where no text box takes the keystrokes:
                // non-editable, or an open popup in delimiter multi-selection.
                if ((!IsEditable || (IsDropDownOpen && SelectionMode == ComboBoxSelectionMode.Multiple
                    && (!IsEditable || MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter))) && IsTextSearchEnabled)
                {
                    string newCharacter = GetCharacterBasedOnKeyPress(e);
                    if (DropDownListHost != null && !string.IsNullOrEmpty(newCharacter))
                    {
                        UpdateHighlightedItemBasedOnSearchText(newCharacter);
                        // After a match in the open popup, focus moves into the popup grid so the
                        // following keys arrive through OnPopupGridPreviewKeyDown.
                        if (DropdownPopupGrid != null && IsDropDownOpen && DropDownListHost.SelectedItem != null)
                        {
                            DropdownPopupGrid.Focus(FocusState.Keyboard);
                        }
                    }
                }

                // Backspace shows the suggestion text block again, since arrow navigation in
                // HandleArrowKey collapses it.
                if (e.Key == VirtualKey.Back)
                {
                    if (singleSelectionSuggestionTextBlock != null && SelectionMode == ComboBoxSelectionMode.Single)
                    {
                        singleSelectionSuggestionTextBlock.Visibility = Visibility.Visible;
                    }
                    else if (multiSelectionSuggestionTextBlock != null)
                    {
                        multiSelectionSuggestionTextBlock.Visibility = Visibility.Visible;
                    }
                }

                // Marks that character input is being processed, so the presenter visibility is
                // left to the filtering code.
                IsFiltering = true;
            }

            // Runs for every key; it returns early while IsFiltering is set.
            UpdateContentPresenterVisibility();
        }
        #endregion

        #region  Dispose
        /// <summary>
        /// Releases all the resources used by the current instance of the SfComboBox class.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // Events are unhooked before the fields they use are set to null below.
            UnhookEvents();
            this.Loaded -= OnLoaded;
            if (Items != null)
            {
                if (Items.Any())
                {
                    // Clearing while still subscribed raises a Reset, so OnItemsCollectionChanged
                    // also empties the host's items before the handler is removed.
                    Items.Clear();
                }

                if (Items is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged)Items).CollectionChanged -= OnItemsCollectionChanged;
                }

                // Items is null after this, and OnItemsSourceCollectionChanged returns early on a
                // null Items.
                Items = null;
            }

            // Detaches the handler that ItemsSourceChanged attached to the bound collection.
            if (ItemsSource != null && (ItemsSource as INotifyCollectionChanged) != null)
            {
                (ItemsSource as INotifyCollectionChanged).CollectionChanged -= OnItemsSourceCollectionChanged;
            }

            // Setting the event fields to null drops every subscriber of SelectionChanged and
            // InputSubmitted.
            SelectionChanged = null;
            // UpdateHighlightedItemBasedOnSearchText and OnTimeTickCompleted both check
            // searchTimer for null, so typing after disposal no longer starts a timer.
            searchTimer = null;
            enteredText = null;
            keyHandler = null;
            FilterBehavior = null;
            SearchBehavior = null;
            InputSubmitted = null;
            placeholderTextBlock = null;
            delimiterTextBlock = null;
            dropDownOverlay = null;
            // The presenter's content is cleared before the reference is dropped, which releases
            // the placeholder or delimiter block it was showing.
            if (contentPresenter != null)
            {
                contentPresenter.Content = null;
                contentPresenter = null;
            }
        }

        #endregion
        #region Internal Overridden Methods

        /// <summary>
        /// Used to hook the events for the control.
        /// </summary>
        internal override void HookEvents()
        {
            // Called from OnLoaded; each subscription added here has a matching removal in
            // UnhookEvents.
            base.HookEvents();
            if (dropDownOverlay != null)
            {
                // The overlay sits over the drop-down glyph in editable layouts; its four handlers
                // drive the overlay visual states and toggle the popup.
                dropDownOverlay.PointerEntered += OnDropDownOverlayPointerEntered;
                dropDownOverlay.PointerPressed += OnDropDownOverlayPointerPressed;
                dropDownOverlay.PointerReleased += OnDropDownOverlayPointerReleased;
                dropDownOverlay.PointerExited += OnDropDownOverlayPointerExited;
            }

            if (DropdownPopup != null)
            {
                DropdownPopup.Opened += OnPopupOpened;
                DropdownPopup.Closed += OnPopupClosed;
            }

            if (DropdownPopupGrid != null)
            {
                DropdownPopupGrid.PreviewKeyDown += OnPopupGridPreviewKeyDown;
                // handledEventsToo lets OnPopupGridKeyDown see Enter and Escape even after the
                // list items have handled them.
                DropdownPopupGrid.AddHandler(Microsoft.UI.Xaml.UIElement.KeyDownEvent, new Microsoft.UI.Xaml.Input.KeyEventHandler(OnPopupGridKeyDown), handledEventsToo: true);
                // Likewise, pointer releases on items that the list marks handled still reach
                // OnPopupGridPointerReleased.
                DropdownPopupGrid.AddHandler(Microsoft.UI.Xaml.UIElement.PointerReleasedEvent, new Microsoft.UI.Xaml.Input.PointerEventHandler(OnPopupGridPointerReleased), handledEventsToo: true);
            }

            if (DropDownListHost != null)
            {
                // Selection made inside the list flows back into the control through
                // OnDropDownHostSelectedItemsChanged.
                DropDownListHost.SelectionChanged += OnDropDownHostSelectedItemsChanged;
            }
        }

        /// <summary>
        /// Initializes the values to DropDownListBox based on ComboBox properties.
        /// </summary>
        internal override void InitializeValues()
        {
            // Template parts are ready by now, so the visible parts are switched to match the
            // current mode first.
            UpdateSelectionBoxUIElementVisibility();
            if (DropDownListHost != null)
            {
                // Properties set before the template existed were not forwarded by their change
                // callbacks, so they are copied into the host here.
                DropDownListHost.IsMultiSelectCheckBoxEnabled = IsMultiSelectCheckBoxEnabled;
                DropDownListHost.SelectionMode = SelectionMode == ComboBoxSelectionMode.Single ?
                    ListViewSelectionMode.Single : ListViewSelectionMode.Multiple;
                DropDownListHost.ItemContainerStyle = ItemContainerStyle;
                DropDownListHost.ItemContainerStyleSelector = ItemContainerStyleSelector;
                // Items are copied only into an empty host, so a repeated Loaded does not
                // duplicate them.
                if (Items != null && DropDownListHost.Items != null && !DropDownListHost.Items.Any() && Items.Any())
                {
                    foreach (object item in Items)
                    {
                        DropDownListHost.Items.Add(item);
                    }
                }
            }

            // The base initialization runs after the host has been filled.
            base.InitializeValues();
            // Restores an existing multi-selection into the host when the host has nothing
            // selected yet, for example when SelectedItems was set before loading.
            if (DropDownListHost != null && SelectionMode == ComboBoxSelectionMode.Multiple && SelectedItems != null
                && SelectedItems.Any() && !DropDownListHost.SelectedItems.Any())
            {
                foreach (object item in SelectedItems)
                {
                    DropDownListHost.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Used to unhook the events for the control.
        /// </summary>
        internal override void UnhookEvents()
        {
            // RemoveHandler works with new delegate instances because delegates compare equal when
            // their target and method are the same.
            base.UnhookEvents();
            if (dropDownOverlay != null)
            {
                dropDownOverlay.PointerEntered -= OnDropDownOverlayPointerEntered;
                dropDownOverlay.PointerPressed -= OnDropDownOverlayPointerPressed;
                dropDownOverlay.PointerReleased -= OnDropDownOverlayPointerReleased;
                dropDownOverlay.PointerExited -= OnDropDownOverlayPointerExited;
            }

            if (DropdownPopup != null)
            {
                DropdownPopup.Opened -= OnPopupOpened;
                DropdownPopup.Closed -= OnPopupClosed;
            }

            if (DropdownPopupGrid != null)
            {
                DropdownPopupGrid.PreviewKeyDown -= OnPopupGridPreviewKeyDown;
                DropdownPopupGrid.RemoveHandler(Microsoft.UI.Xaml.UIElement.KeyDownEvent, new Microsoft.UI.Xaml.Input.KeyEventHandler(OnPopupGridKeyDown));
                DropdownPopupGrid.RemoveHandler(Microsoft.UI.Xaml.UIElement.PointerReleasedEvent, new Microsoft.UI.Xaml.Input.PointerEventHandler(OnPopupGridPointerReleased));
            }

            if (DropDownListHost != null)
            {
                DropDownListHost.SelectionChanged -= OnDropDownHostSelectedItemsChanged;
            }
        }

        /// <summary>
        /// Default method to UPdate SelectedItemText
        /// </summary>
        internal override void UpdateSelectedItemText()
        {
            // In non-editable or multiple mode the selection is shown by the content presenter;
            // only editable single mode writes it into the edit text box.
            if (!IsEditable || SelectionMode == ComboBoxSelectionMode.Multiple)
            {
                UpdateContentPresenterContent();
            }
            else
            {
                UpdateEditTextFromSelectedItem();
            }
        }

        /// <summary>
        /// Default method to update SelectedIndex.
        /// </summary>
        /// <param name="canUpdateDropDownIndex">true if <see cref="SelectedIndex"/> of drop down list box 
        /// is updated accordingly with <see cref="SfComboBox"/>; otherwise, false.</param>
        internal override void UpdateSelectedIndex(bool canUpdateDropDownIndex)
        {
            // true pushes the control's index into the host, negative values excepted; false
            // recomputes SelectedIndex from where SelectedItem sits in Items.
            if (canUpdateDropDownIndex)
            {
                if (DropDownListHost != null && SelectedIndex >= 0)
                {
                    DropDownListHost.SelectedIndex = SelectedIndex;
                }
            }
            else
            {
                if (SelectedItem == null)
                {
                    // Nothing to derive without a selected item, so SelectedIndex keeps its value.
                    return;
                }

                // A selected item that is not in Items gives -1; for example, with Items A, B, C
                // and SelectedItem C the index becomes 2.
                if (Items == null || !Items.Contains(SelectedItem))
                {
                    SelectedIndex = -1;
                    return;
                }

                int index = Items.IndexOf(SelectedItem);
                SelectedIndex = index;
            }
        }

        /// <summary>
        /// Default method to Open drop down list.
        /// </summary>
        internal override void OpenDropDown()
        {
            // Order: presenter visibility, the automation expand event, the base open and then the
            // focus visual, which depends on IsDropDownOpen being set.
            UpdateContentPresenterVisibility();
            RaiseIsDropDownOpenChangedEvent();
            base.OpenDropDown();
            UpdateFocusVisualState();
            // Skipped while filtering, because then the host is showing the filtered list and its
            // selection is managed by UpdateHighlightedItem.
            if (SelectionMode == ComboBoxSelectionMode.Single && IsEditable && !IsFiltering)
            {
                // With text search in StartsWith mode or a Committed trigger, the host selection
                // follows the typed text; otherwise it is aligned with the committed SelectedItem.
                if (DropDownListHost != null && IsTextSearchEnabled && (TextSearchMode == ComboBoxTextSearchMode.StartsWith ||
                     SelectionChangeTrigger == ComboBoxSelectionChangeTrigger.Committed))
                {
                    if (!string.IsNullOrEmpty(EditTextBox.Text))
                    {
                        // GetValidItem returns the item matching the text, or null, which clears
                        // the host selection.
                        DropDownListHost.SelectedItem = GetValidItem(EditTextBox.Text);
                    }
                    else if (SelectedIndex >= 0)
                    {
                        DropDownListHost.SelectedIndex = SelectedIndex;
                    }
                }
                else if (DropDownListHost != null && SelectedItem != null && DropDownListHost.SelectedItem != SelectedItem)
                {
                    // A selected item with no valid index is not shown as selected in the list.
                    DropDownListHost.SelectedItem = SelectedIndex >= 0 ? SelectedItem : null;
                }
            }
            else if (DropDownListHost?.Items != null && Items != null && SelectionMode == ComboBoxSelectionMode.Multiple && Items.Any())
            {
                // In token mode without filtering, the item matching the token text box is
                // highlighted and scrolled into view; otherwise the list is scrolled to its first
                // item.
                if (TokenEditTextBox != null && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token && IsEditable && IsTextSearchEnabled && IsFilteringEnabled == false)
                {
                    object item = GetValidItem(TokenEditTextBox.Text);
                    if (item != null)
                    {
                        // The highlight index is counted in the host's items, which is the list
                        // GetCurrentHighlightedItem reads while the popup is open.
                        HighlightedItemIndex = DropDownListHost.Items.IndexOf(item);
                    }

                    if (item != null && HighlightedItemIndex >= 0)
                    {
                        DropDownListHost.ScrollIntoView(item);
                        UpdateHighlightItem(true);
                    }
                    else
                    {
                        // No match scrolls back to the first item of Items.
                        DropDownListHost.ScrollIntoView(Items.FirstOrDefault());
                    }
                }
                else
                {
                    DropDownListHost.ScrollIntoView(Items.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Default method to close drop down list.
        /// </summary>
        internal override void CloseDropDown()
        {
            // Mirrors OpenDropDown: presenter visibility and the automation event before the base
            // closes the popup.
            UpdateContentPresenterVisibility();
            RaiseIsDropDownOpenChangedEvent();
            base.CloseDropDown();
        }

        /// <summary>
        /// Default method to invoke Selection Changed Event
        /// </summary>
        /// <param name="removedItems">Collection of removed items.</param>
        /// <param name="addedItems">Collection of added items.</param>
        internal override void InvokeSelectionChangedEvent(List<object> removedItems, List<object> addedItems)
        {
            // A change with no added or removed items raises nothing.
            if ((addedItems == null && removedItems == null) || (addedItems != null && !addedItems.Any() && !removedItems.Any()))
            {
                return;
            }
            // Tokens are updated before the event is raised, so handlers already see the new token
            // list.
            UpdateTokenContainerSourceOnSelectedItemsChanged(removedItems, addedItems);
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new ComboBoxSelectionChangedEventArgs() { RemovedItems = removedItems, AddedItems = addedItems });
            }

            // The automation selected-item event is raised only while the popup is closed in
            // single mode and a client is listening.
            if (!IsDropDownOpen && SelectionMode == ComboBoxSelectionMode.Single &&
                AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                ComboBoxAutomationPeer sPeer = FrameworkElementAutomationPeer.FromElement(this) as ComboBoxAutomationPeer;
                if (sPeer != null)
                {
                    sPeer.RaiseSelectedItemChangedEvent();
                }
            }
        }

        /// <summary>
        /// Used to get value based on selected item
        /// </summary>
        internal string? GetValueBasedOnSelectedItem()
        {
            // In single mode with a selection the result is the item's member text; in every other
            // case it is the text of all selected items joined with DelimiterText.
            string? value = null;

            if (SelectedItem != null && SelectionMode == ComboBoxSelectionMode.Single)
            {
                value = GetMemberValue(SelectedItem);
            }
            else
            {
                value = GetSelectedItemsText(DelimiterText);
            }

            return value;
        }

        /// <summary>
        /// Default method to Invoke InputSubmitted Event
        /// </summary>
        internal override object?[]? InvokeInputSubmittedEvent()
        {
            // Returns null when nobody subscribes; otherwise a two-element array of the handler's
            // Handled flag and Item, for the base class to act on.
            ComboBoxInputSubmittedEventArgs? args = null;
            if (InputSubmitted != null)
            {
                args = new ComboBoxInputSubmittedEventArgs()
                {
                    Text = Text,
                    Item = null,
                    Handled = false,
                };
                InputSubmitted(this, args);
                return new object?[] { args.Handled, args.Item };
            }

            return null;
        }

        /// <summary>
        /// StartsWith maps to the base StartsWith constant and every other mode to Contains.
        /// </summary>
        internal override string SearchMode
        {
            get
            {
                return TextSearchMode == ComboBoxTextSearchMode.StartsWith ? StartsWith : Contains;
            }
        }

        /// <summary>
        /// Null when text search is off or the index lies outside the host's items; for example,
        /// HighlightedItemIndex 3 with three items gives null.
        /// </summary>
        internal override object? DropDownHighlightItem
        {
            get
            {

                return (IsTextSearchEnabled && DropDownListHost?.Items != null && HighlightedItemIndex >= 0 && HighlightedItemIndex < DropDownListHost.Items.Count)
                    ? DropDownListHost.Items[HighlightedItemIndex]
                    : null;
            }
        }

        /// <summary>
        /// The token shows the item's member text and keeps the data item as DataContext so it can
        /// be matched back to its selection.
        /// </summary>
        internal override TokenItem GetTokenItem(object item)
        {
            ComboBoxTokenItem tokenItem = new ComboBoxTokenItem()
            {
                Content = GetMemberValue(item),
                DataContext = item
            };
            return tokenItem;
        }

        internal override bool IsEditableMode { get { return IsEditable; } }

        internal override bool IsSingleSelectionMode { get { return SelectionMode == ComboBoxSelectionMode.Single; } }

        internal override bool IsTokenMode { get { return MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token; } }

        internal override bool IsTextWithSelectionAppendMode { get { return AutoAppendType == ComboBoxAutoAppendType.TextWithSelection; } }

        /// <summary>
        /// This control never treats a null value as a valid selection.
        /// </summary>
        internal override bool CanAcceptNullValue { get { return false; } }

        /// <summary>
        /// Container items such as ListViewItem or other ContentControl use their Content's
        /// ToString; data objects go to the base member-path lookup; null gives an empty string.
        /// </summary>
        internal override string GetMemberValue(object item)
        {
            if (item == null) return string.Empty;
            ListViewItem? listItem = item as ListViewItem;
            if (listItem != null)
            {
                return listItem.Content != null ? listItem.Content.ToString() : string.Empty;
            }
            ContentControl? content = item as ContentControl;
            if (content != null)
            {
                return content.Content != null ? content.Content.ToString() : string.Empty;
            }
            return base.GetMemberValue(item);
        }

        /// <summary>
        /// For containers the path is ignored and the content text is trimmed at the start and
        /// passed through GetUndiacriticsString, the same step FilterSuggestion applies to the
        /// search text, so both sides are compared in one form.
        /// </summary>
        internal override string GetStringFromMemberPath(object item, string path)
        {
            if (item == null) return string.Empty;
            if (item is ListViewItem || item is ContentControl)
            {
                string? contentText = (item as ListViewItem != null) ? (item as ListViewItem).Content != null ? (item as ListViewItem).Content.ToString() :
                                  string.Empty : (item as ContentControl).Content != null ? (item as ContentControl).Content.ToString() : string.Empty;
                return contentText != null ? GetUndiacriticsString(contentText.TrimStart()) : string.Empty;
            }
            return base.GetStringFromMemberPath(item, path);
        }
        #endregion

        /// <summary>
        /// An empty search returns the Items collection itself rather than a copy; any other search
        /// builds a new list.
        /// </summary>
        internal IList<object> FilterSuggestion(string searchText)
        {
            if (Items != null && string.IsNullOrEmpty(searchText))
            {
                return Items;
            }
            else
            {
                var list = new List<object>();
                // TextMemberPath takes precedence over DisplayMemberPath when set.
                var searchPath = !string.IsNullOrEmpty(TextMemberPath) ? TextMemberPath :
                                    DisplayMemberPath;

                // With the popup open in non-editable or delimiter mode, matching is done on the
                // displayed text, which is what the user sees in the list.
                if (IsDropDownOpen && (!IsEditableMode || (!IsSingleSelectionMode && !IsTokenMode)))
                {
                    searchPath = DisplayMemberPath;
                }

                searchText = GetUndiacriticsString(searchText);
                if (Items != null)
                {
                    if (TextSearchMode == ComboBoxTextSearchMode.Contains)
                    {
                        // Culture-aware, case-insensitive match; for Items Apple and Pineapple and
                        // search "app", Contains keeps both, while StartsWith below keeps only
                        // Apple. Null items are skipped.
                        list.AddRange(Items.Cast<object>().Where(item => item != null).Select(item => new { item, filterItem = GetStringFromMemberPath(item, searchPath) }).Where(a => a.filterItem.Contains(searchText, StringComparison.CurrentCultureIgnoreCase)).Select(a => a.item));
                    }
                    else
                    {
                        list.AddRange(Items.Cast<object>().Where(item => item != null).Select(item => new { item, filterItem = GetStringFromMemberPath(item, searchPath) }).Where(a => a.filterItem.StartsWith(searchText, StringComparison.CurrentCultureIgnoreCase)).Select(a => a.item));
                    }
                }

                return list;
            }
        }

        #region private Methods

        #region private Static Event Handlers

        /// <summary>
        /// Called whenever the IsEditable property is changed.
        /// </summary>
        /// <param name="sender">Current SfComboBox object.</param>
        /// <param name="args">Arguments of the Dependency property changed.</param>
        private static void OnIsEditableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // A non-SfComboBox sender is ignored.
            SfComboBox? comboBox = sender as SfComboBox;
            if (comboBox != null)
            {
                // Switches the text box, presenter, token container and overlay for the new mode.
                comboBox.UpdateSelectionBoxUIElementVisibility();
                if (comboBox.SelectionMode == ComboBoxSelectionMode.Single)
                {
                    // A selected item that has no index in Items is dropped when the mode changes.
                    if (comboBox.SelectedItem != null && comboBox.SelectedIndex == -1)
                    {
                        comboBox.SelectedItem = null;
                    }
                    // Non-editable mode shows the selection in the presenter and keeps Text empty;
                    // editable mode puts the item's member text into Text.
                    comboBox.Text = !comboBox.IsEditable ? string.Empty : comboBox.GetMemberValue(comboBox.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Called whenever the SelectionBoxItemTemplate property is changed.
        /// </summary>
        /// <param name="sender">Current SfComboBox object.</param>
        /// <param name="args">Arguments of the Dependency property changed.</param>
        private static void OnSelectionBoxItemTemplateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as SfComboBox)?.UpdateSelectionBoxUIElementVisibility();
        }

        /// <summary>
        /// Called whenever the SelectedIndex property is changed.
        /// </summary>
        /// <param name="sender">Current SfComboBox object.</param>
        /// <param name="args">Arguments of the Dependency property changed.</param>
        private static void OnSelectedIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Ignored in multiple mode, before the host exists and while the selection is being
            // set internally, which prevents a loop with OnDropDownHostSelectedItemsChanged.
            SfComboBox? comboBox = sender as SfComboBox;
            if (comboBox != null && comboBox.SelectionMode == ComboBoxSelectionMode.Single &&
                comboBox.DropDownListHost != null && !comboBox.IsSelectionUpdatedInternally)
            {
                // A non-negative index selects the item at that position in Items; a negative one
                // clears SelectedItem.
                comboBox.SelectedItem = (comboBox.SelectedIndex >= 0 && comboBox.Items != null) ? comboBox.SelectedItem = comboBox.Items[comboBox.SelectedIndex] : null;
            }
        }

        /// <summary>
        /// Called whenever the Delimiter property is changed.
        /// </summary>
        /// <param name="sender">Current SfComboBox object.</param>
        /// <param name="args">Arguments of the Dependency property changed.</param>
        private static void OnDelimiterChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as SfComboBox)?.UpdateDelimiterTextBlockText();
        }

        /// <summary>
        /// Called whenever the SelectionMode property is changed.
        /// </summary>
        /// <param name="sender">Current SfComboBox object.</param>
        /// <param name="args">Arguments of the Dependency property changed.</param>
        private static void OnSelectionModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfComboBox? comboBox = sender as SfComboBox;
            if (comboBox != null)
            {
                if (comboBox.DropDownListHost != null)
                {
                    // The selection is cleared first, so UpdateSelectedIndex then leaves
                    // SelectedIndex untouched, and the host mode switches with nothing selected.
                    comboBox.SelectedItem = null;
                    comboBox.UpdateSelectedIndex(false);
                    comboBox.DropDownListHost.SelectionMode = comboBox.SelectionMode == ComboBoxSelectionMode.Single ?
                        ListViewSelectionMode.Single : ListViewSelectionMode.Multiple;
                    // Leftover multi-selection is cleared through UpdateValueOnSelectedItemChanged
                    // when switching back to single mode.
                    if (comboBox.SelectionMode == ComboBoxSelectionMode.Single && comboBox.SelectedItems != null &&
                        comboBox.SelectedItems.Any())
                    {
                        comboBox.UpdateValueOnSelectedItemChanged(null);
                    }
                }

                // Runs even without a host, so the visible parts match the new mode.
                comboBox.UpdateSelectionBoxUIElementVisibility();
            }
        }

        /// <summary>
        /// Called whenever the IsMultiSelectCheckBoxEnabled property is changed.
        /// </summary>
        /// <param name="sender">Current SfComboBox object.</param>
        /// <param name="args">Arguments of the Dependency property changed.</param>
        private static void OnIsMultiSelectCheckBoxEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Before the host exists, InitializeValues copies the value instead.
            SfComboBox? comboBox = sender as SfComboBox;
            if (comboBox != null && comboBox.DropDownListHost != null)
            {
                comboBox.DropDownListHost.IsMultiSelectCheckBoxEnabled = comboBox.IsMultiSelectCheckBoxEnabled;
            }
        }

        /// <summary>
        /// Called whenever the MultiSelectionDisplayModeProperty property is changed.
        /// </summary>
        /// <param name="obj">Current SfComboBox object.</param>
        /// <param name="args">Arguments of the Dependency property changed.</param>
        private static void OnMultiSelectionModeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Has effect only in multiple mode, because the display mode is ignored in single
            // selection.
            var autoCompleteControl = (SfComboBox)obj;
            if (autoCompleteControl.SelectionMode == ComboBoxSelectionMode.Multiple)
            {
                autoCompleteControl.UpdateSelectionBoxUIElementVisibility();

                if (autoCompleteControl.MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter)
                {
                    // Switching to delimiter display rebuilds the presenter content so the joined
                    // text appears at once.
                    autoCompleteControl.UpdateContentPresenterContent();
                }
            }
        }

        /// <summary>
        /// Called whenever the ItemContainerStyle property is changed.
        /// </summary>
        /// <param name="sender">Current SfComboBox object.</param>
        /// <param name="args">Arguments of the Dependency property changed.</param>
        private static void OnItemContainerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Before the host exists, InitializeValues copies both values instead.
            SfComboBox? comboBox = sender as SfComboBox;
            if (comboBox != null && comboBox.DropDownListHost != null)
            {
                comboBox.DropDownListHost.ItemContainerStyle = comboBox.ItemContainerStyle;
                comboBox.DropDownListHost.ItemContainerStyleSelector = comboBox.ItemContainerStyleSelector;
            }
        }

        #endregion

        /// <summary>
        /// Handles the CollectionChanged event occurs when ObservableCollection changes by adding, or deleting the item.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event Arguments of the collection changing event.</param>
        private void OnItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps the host's items equal to Items; changes made before the host exists are
            // covered later by InitializeValues. Only Add, Remove and Reset are mirrored, each
            // using the first item of the event.
            if (DropDownListHost == null)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (DropDownListHost.Items != null)
                {
                    if (e.NewItems != null && e.NewItems.Count > 0)
                    {
                        // Inserts at the reported position when it lies inside the host list,
                        // otherwise appends; with three host items, index 1 inserts and index 3
                        // appends.
                        if (DropDownListHost.Items.Count > e.NewStartingIndex)
                        {
                            DropDownListHost.Items.Insert(e.NewStartingIndex, e.NewItems[0]!);
                        }
                        else
                        {
                            DropDownListHost.Items.Add(e.NewItems[0]!);
                        }
                    }
                }
            }
            else if (DropDownListHost.Items != null)
            {
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    // Removes by position when one is reported, and by value otherwise.
                    if (e.OldStartingIndex != -1)
                    {
                        DropDownListHost.Items.RemoveAt(e.OldStartingIndex);
                    }
                    else if (e.OldItems != null && e.OldItems.Count > 0)
                    {
                        DropDownListHost.Items.Remove(e.OldItems[0]!);
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // Clear runs only when the host holds items.
                    if (DropDownListHost.Items.Any())
                    {
                        DropDownListHost.Items.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the bound collection into Items, whose own change handler then forwards each
        /// change to the host, so a source change reaches the list in two steps.
        /// </summary>
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Items == null)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null && e.NewItems.Count > 0)
                {
                    // Same positioning rule as in OnItemsCollectionChanged, applied to Items.
                    if (Items.Count > e.NewStartingIndex)
                    {
                        Items.Insert(e.NewStartingIndex, e.NewItems[0]!);
                    }
                    else
                    {
                        // A null item is appended as an empty string.
                        Items.Add(e.NewItems[0] != null ? e.NewItems[0]! : string.Empty);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldStartingIndex != -1)
                {
                    Items.RemoveAt(e.OldStartingIndex);
                }
                else if (e.OldItems != null && e.OldItems.Count > 0)
                {
                    Items.Remove(e.OldItems[0]!);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset of the source empties Items, which in turn empties the host.
                Items.Clear();
            }
        }

        /// <summary>
        /// Handles the ItemsSource changed.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="args">Arguments to handle ItemsSource changed event.</param>
        internal override void ItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // A CollectionViewSource is unwrapped to its View, both for the old and the new value.
            base.ItemsSourceChanged(sender, args);
            object? oldItems = (args.OldValue as CollectionViewSource) != null ? (args.OldValue as CollectionViewSource).View : args.OldValue;
            // Detaches from the old collection so its later changes no longer reach Items.
            if (oldItems != null && oldItems as INotifyCollectionChanged != null)
            {
                (oldItems as INotifyCollectionChanged).CollectionChanged -= OnItemsSourceCollectionChanged;
            }

            if (ItemsSource != null)
            {
                object? itemsSource = (ItemsSource as CollectionViewSource) != null ? (ItemsSource as CollectionViewSource).View
                    : ItemsSource;

                // Starts as an empty sequence, so a source that is not enumerable leaves Items
                // empty.
                IEnumerable? itemsSourceItems = Enumerable.Empty<object>();
                if (itemsSource != null)
                {
                    INotifyCollectionChanged? notifyCollection = itemsSource as INotifyCollectionChanged;
                    if (notifyCollection != null)
                    {
                        // Later source changes are mirrored one at a time by
                        // OnItemsSourceCollectionChanged.
                        notifyCollection.CollectionChanged += OnItemsSourceCollectionChanged;
                    }

                    itemsSourceItems = itemsSource as IEnumerable;
                }

                if (Items != null)
                {
                    // Items is rebuilt from scratch; each Add raises a change that
                    // OnItemsCollectionChanged forwards to the host.
                    Items.Clear();
                    if (itemsSourceItems != null)
                    {
                        foreach (var item in itemsSourceItems)
                        {
                            Items.Add(item);
                        }
                    }
                }
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The license is validated first, then events are hooked before values are
            // initialized, since initialization can raise host selection changes that the hooked
            // handlers must see.
            LicenseHelper.ValidateLicense(this.XamlRoot, true);
            this.HookEvents();
            this.InitializeValues();
        }

        /// <summary>
        /// Default method to Update Content Presenter content.
        /// </summary>
        private void UpdateContentPresenterContent()
        {
            // Needs the token container, placeholder and presenter; without them nothing is
            // changed.
            if (this.TokenContainer == null || placeholderTextBlock == null || contentPresenter == null)
            {
                return;
            }

            // A selection exists if there is a single selected item or any item in SelectedItems.
            bool containsSelection = SelectedItem != null || (SelectedItems != null && SelectedItems.Any());

            UpdateNonEditablePresenterVisibility(containsSelection);
            UpdateTokenContainerVisibility(containsSelection);

            // Content and template are cleared before one of the cases below sets them, so no
            // previous template is left on plain content.
            contentPresenter.Content = null;
            contentPresenter.ContentTemplate = null;
            if (containsSelection)
            {
                // The selection box template takes priority and is given SelectedItem, in multiple
                // mode as well.
                if (SelectionBoxItemTemplate != null)
                {
                    contentPresenter.Content = SelectedItem;
                    contentPresenter.ContentTemplate = SelectionBoxItemTemplate;
                }
                else if (SelectedItem != null && SelectionMode == ComboBoxSelectionMode.Single)
                {
                    contentPresenter.Content = this.GetMemberValue(SelectedItem);
                }
                else if (SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter)
                {
                    // Delimiter mode shows the shared text block and refreshes its joined text.
                    contentPresenter.Content = delimiterTextBlock;
                    UpdateDelimiterTextBlockText();
                }
            }
            else
            {
                // With no selection the placeholder text block is shown.
                contentPresenter.Content = placeholderTextBlock;
            }

            if (EditTextBox != null)
            {
                // This path serves non-editable and multiple modes, where the edit text box must
                // not keep stale text.
                EditTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Default methdod to Update Content Presenter Visibility.
        /// </summary>
        private void UpdateContentPresenterVisibility()
        {
            // Skipped while IsFiltering is set, because UpdateHighlightedItem then sets both
            // presenters itself.
            if (dropDownPresenter == null || noResultPresenter == null || IsFiltering)
            {
                return;
            }

            // The no-results panel can only appear when editable filtering is on in single or
            // token mode and some no-results content or template is provided.
            if (IsFilteringEnabled && IsEditableMode && (IsSingleSelectionMode || IsTokenMode)
                && (NoResultsFoundContent != null || NoResultsFoundTemplate != null))
            {
                string typedText = string.Empty;
                if (IsSingleSelectionMode && EditTextBox != null)
                {
                    typedText = EditTextBox.Text;
                }
                else if (IsTokenMode && TokenEditTextBox != null)
                {
                    typedText = TokenEditTextBox.Text;
                }

                object? item = GetValidItem(typedText);
                // The list stays visible when the typed text matches an item or is empty;
                // otherwise the no-results panel replaces it.
                if (item != null || string.IsNullOrEmpty(typedText))
                {
                    dropDownPresenter.Visibility = Visibility.Visible;
                    noResultPresenter.Visibility = Visibility.Collapsed;
                }
                else
                {
                    dropDownPresenter.Visibility = Visibility.Collapsed;
                    noResultPresenter.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // In all other modes the list is always shown.
                dropDownPresenter.Visibility = Visibility.Visible;
                noResultPresenter.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Default method to Update Delimiter textBlock text.
        /// </summary>
        private void UpdateDelimiterTextBlockText()
        {
            // The text block exists only after OnApplyTemplate, so a delimiter change before that
            // has no effect until the content is rebuilt.
            if (delimiterTextBlock != null)
            {
                delimiterTextBlock.Text = GetSelectedItemsText(DelimiterText);
            }
        }

        /// <summary>
        /// Default method to Handle HomeKey for keyboard navigation.
        /// </summary>
        /// <param name="e">Key down arguments to handle key navigation.</param>
        private void HandleHomeKey(Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            // Home moves to the first item and End to the last; with five items End sets the index
            // to 4.
            if (DropDownListHost != null && DropDownListHost.Items != null && DropDownListHost.Items.Any())
            {
                // The old highlight is removed before the index changes, because
                // UpdateHighlightItem finds its container from the current index.
                UpdateHighlightItem(false);
                HighlightedItemIndex = e.Key == VirtualKey.Home ? 0 : DropDownListHost.Items.Count - 1;
                UpdateHighlightItem(true);
                DropDownListHost.ScrollIntoView(DropDownListHost.Items![HighlightedItemIndex]);
                if (TokenEditTextBox != null)
                {
                    // The token text box shows the item's text fully selected, so typing replaces
                    // it.
                    TokenEditTextBox.Text = this.GetMemberValue(DropDownListHost.Items[HighlightedItemIndex]);
                    TokenEditTextBox.SelectAll();
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Default method to Handle ArrowKey for keyboard navigation.
        /// </summary>
        /// <param name="isUp">true If key down direction is up; otherwise false.</param>
        private void HandleArrowKey(bool isUp)
        {
            // While open, the host's list, which may be filtered, is navigated; while closed, the
            // full Items list.
            var items = IsDropDownOpen && DropDownListHost != null ? DropDownListHost.Items :
                    Items;
            // Delimiter multi-selection has no arrow navigation here.
            if (!(SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter) && items != null && items.Any())
            {
                if (DropDownListHost != null)
                {
                    // Token mode keeps its own highlight; every other mode starts from the host's
                    // selected index.
                    HighlightedItemIndex = (SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                        ? HighlightedItemIndex : DropDownListHost.SelectedIndex;
                }

                // With the popup closed in single mode the step starts from the committed
                // SelectedIndex.
                if (SelectionMode == ComboBoxSelectionMode.Single && !IsDropDownOpen && HighlightedItemIndex != SelectedIndex)
                {
                    HighlightedItemIndex = SelectedIndex;
                }

                if (isUp)
                {
                    // The first item is a hard stop; Up at index 0 returns without changes, while
                    // Down from -1 moves to index 0.
                    if (HighlightedItemIndex > 0)
                    {
                        if (IsDropDownOpen && SelectionMode == ComboBoxSelectionMode.Multiple
                            && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                        {
                            UpdateHighlightItem(false);
                        }

                        HighlightedItemIndex--;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // The last item is a hard stop in the same way.
                    if (HighlightedItemIndex < items.Count - 1)
                    {
                        if (IsDropDownOpen && SelectionMode == ComboBoxSelectionMode.Multiple
                            && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                        {
                            UpdateHighlightItem(false);
                        }

                        HighlightedItemIndex++;
                    }
                    else
                    {
                        return;
                    }
                }

                if (HighlightedItemIndex >= 0)
                {
                    if (!IsDropDownOpen && SelectionMode != ComboBoxSelectionMode.Multiple)
                    {
                        // Closed single mode commits the step directly; OnSelectedIndexChanged
                        // then sets SelectedItem.
                        SelectedIndex = HighlightedItemIndex;
                    }
                    else if (SelectionMode == ComboBoxSelectionMode.Multiple)
                    {
                        // Multiple (token) mode only moves the highlight and previews the text;
                        // selection waits for Enter.
                        object item = items[HighlightedItemIndex];
                        if (DropDownListHost != null && IsDropDownOpen)
                        {
                            DropDownListHost.ScrollIntoView(item);
                            UpdateHighlightItem(true);
                        }

                        if (item != null && TokenEditTextBox != null && multiSelectionSuggestionTextBlock != null)
                        {
                            TokenEditTextBox.Text = GetMemberValue(item);
                            // The caret goes to the end, and in TextWithSelection mode the whole
                            // text is selected so the next keystroke replaces it.
                            TokenEditTextBox.SelectionStart = GetMemberValue(item).Length;
                            if (AutoAppendType == ComboBoxAutoAppendType.TextWithSelection)
                            {
                                TokenEditTextBox.SelectAll();
                            }

                            // The suggestion block is collapsed because the text box now holds the
                            // full item text.
                            multiSelectionSuggestionTextBlock.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        if (EditTextBox != null && singleSelectionSuggestionTextBlock != null && DropDownListHost != null)
                        {
                            // Open single mode moves the host selection, and the edit text box
                            // mirrors the newly selected item.
                            DropDownListHost.SelectedIndex = HighlightedItemIndex;
                            EditTextBox.Text = DropDownListHost.SelectedItem == null
                                ? string.Empty : this.GetMemberValue(DropDownListHost.SelectedItem);
                            if (DropDownListHost.SelectedItem != null)
                            {
                                EditTextBox.SelectionStart = this.GetMemberValue(DropDownListHost.SelectedItem).Length;
                            }

                            if (AutoAppendType == ComboBoxAutoAppendType.TextWithSelection)
                            {
                                EditTextBox.SelectAll();
                            }

                            singleSelectionSuggestionTextBlock.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called whenever the popup is opened.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event information.</param>
        private void OnPopupOpened(object? sender, object? e)
        {
            // An unfocused control uses Programmatic, so a real focus state is always passed to
            // Focus.
            var state = FocusState == FocusState.Unfocused ? FocusState.Programmatic : FocusState;
            if (DropDownListHost != null && SelectionMode == ComboBoxSelectionMode.Single)
            {
                if (IsEditable && EditTextBox != null)
                {
                    EditTextBox.Focus(state);
                    // The list is scrolled to the selection here only when neither search nor
                    // filtering is on.
                    if (!IsTextSearchEnabled && !IsFilteringEnabled && SelectedItem != null)
                    {
                        DropDownListHost.ScrollIntoView(SelectedItem);
                    }
                }
                else if (SelectedItem != null)
                {
                    DropDownListHost.ScrollIntoView(SelectedItem);
                    // The selected item may itself be a container; otherwise its container is
                    // looked up in the host.
                    SfComboBoxItem? selectedElement = SelectedItem as SfComboBoxItem;
                    if (selectedElement == null)
                    {
                        selectedElement = DropDownListHost.ContainerFromItem(SelectedItem) as SfComboBoxItem;
                    }

                    if (selectedElement != null)
                    {
                        selectedElement.Focus(FocusState == FocusState.Unfocused ? FocusState.Programmatic : FocusState);
                    }
                }
            }
            else if (DropDownListHost?.Items != null && IsEditable && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
            {
                // Scrolls to the highlighted row only when the index is inside the host's items.
                if (DropDownListHost.Items.Any() && HighlightedItemIndex >= 0 && HighlightedItemIndex < DropDownListHost.Items.Count)
                {
                    DropDownListHost.ScrollIntoView(DropDownListHost.Items[HighlightedItemIndex]);
                }

                TokenContainerFocus(state);
            }
        }

        /// <summary>
        /// Called whenever the popup is closed.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event information.</param>
        private void OnPopupClosed(object? sender, object? e)
        {
            // The highlight border is removed while the index still points at the item, then the
            // index is reset.
            UpdateHighlightItem(false);
            HighlightedItemIndex = -1;
            // Restoring the host below must not be read back as a user selection by
            // OnDropDownHostSelectedItemsChanged.
            this.IsDropDownSelectionUpdatedInternally = true;
            if (!IsKeyboardFocusWithInControl())
            {
                VisualStateManager.GoToState(this, NormalState, true);
            }
            else
            {
                UpdateFocusVisualState();
            }

            if (DropDownListHost != null && (SelectionMode == ComboBoxSelectionMode.Single ||
                (IsEditable && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)))
            {
                // Filtering may have replaced the host's ItemsSource with the matched list; the
                // full source is restored and the host's multi-selection rebuilt from
                // SelectedItems.
                if ((DropDownListHost.ItemsSource != ItemsSource))
                {
                    DropDownListHost.ItemsSource = ItemsSource;

                    if (SelectedItems != null && SelectedItems.Any())
                    {
                        DropDownListHost.SelectedItems.Clear();
                        foreach (var item in SelectedItems)
                        {
                            DropDownListHost.SelectedItems.Add(item);
                        }
                    }
                }

                // In single mode the host's selection is put back to the committed item.
                if (SelectedItem != null && SelectionMode == ComboBoxSelectionMode.Single && DropDownListHost.SelectedItem != SelectedItem)
                {
                    DropDownListHost.SelectedItem = SelectedItem;
                }
            }

            // Any leftover suggestion text is cleared so it does not show in the closed box.
            if (IsSingleSelectionMode && singleSelectionSuggestionTextBlock != null)
            {
                singleSelectionSuggestionTextBlock.Text = string.Empty;
            }
            else if (multiSelectionSuggestionTextBlock != null && !IsSingleSelectionMode
                && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
            {
                multiSelectionSuggestionTextBlock.Text = string.Empty;
            }

            this.IsDropDownSelectionUpdatedInternally = false;
        }

        /// <summary>
        /// Called whenever the popup grid preview key down.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event information.</param>
        private void OnPopupGridPreviewKeyDown(object? sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // F4 and Alt with Up or Down close or open the popup from inside it, and focus returns
            // to the control.
            if (e.Key == Windows.System.VirtualKey.F4
                || ((!IsEditable || (SelectionMode == ComboBoxSelectionMode.Multiple)) && e.KeyStatus.IsMenuKeyDown && (e.Key == Windows.System.VirtualKey.Down
                || e.Key == Windows.System.VirtualKey.Up)))
            {
                this.IsDropDownOpen = !this.IsDropDownOpen;
                Focus(FocusState.Keyboard);
                e.Handled = true;
            }
            else if (e.Key == VirtualKey.Tab && this.IsDropDownOpen)
            {
                // Tab closes the popup and returns focus to the control; the key is not marked
                // handled, so tab navigation still proceeds.
                Focus(FocusState.Keyboard);
                this.IsDropDownOpen = false;
            }
            else if ((!IsEditable || SelectionMode == ComboBoxSelectionMode.Multiple) && IsTextSearchEnabled)
            {
                var newCharacter = GetCharacterBasedOnKeyPress(e);
                if (!string.IsNullOrEmpty(newCharacter))
                {
                    UpdateHighlightedItemBasedOnSearchText(newCharacter);
                }
            }
        }

        /// <summary>
        /// Called whenever the popup grid key down.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event information.</param>
        private void OnPopupGridKeyDown(object? sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Escape always closes; Enter closes only in single mode and only when an item has
            // focus, in which case the host's selection is committed first.
            if (e.Key == Windows.System.VirtualKey.Escape || (e.Key == VirtualKey.Enter && SelectionMode == ComboBoxSelectionMode.Single))
            {
                if (e.Key == VirtualKey.Enter)
                {
                    SfComboBoxItem? focusedElement = Microsoft.UI.Xaml.Input.FocusManager.GetFocusedElement(this.XamlRoot) as SfComboBoxItem;
                    if (focusedElement == null)
                    {
                        return;
                    }

                    if (DropDownListHost != null)
                    {
                        SelectedItem = DropDownListHost.SelectedItem;
                    }
                }

                Focus(FocusState.Keyboard);
                IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Called REvent for popup grid pointer released.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event information.</param>
        private void OnPopupGridPointerReleased(object? sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // Pointer selection from the popup is handled here only in single mode or editable
            // token mode.
            if (e == null || (IsSingleSelectionMode || (IsTokenMode && IsEditableMode)) == false)
            {
                return;
            }

            if (e.OriginalSource != null && e.OriginalSource is DependencyObject)
            {
                // Walks up from the clicked element to its item container; only a container that
                // has taken focus updates the selection.
                object? item = VisualTree.FindAscendant(e.OriginalSource as DependencyObject, typeof(SfComboBoxItem));
                var element = item as SfComboBoxItem;
                if (element != null && element.FocusState != FocusState.Unfocused)
                {
                    this.UpdateSelectionOnItemPointerClick(element);
                }
            }
        }

        /// <summary>
        /// Called REvent for selected item changed.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event information.</param>
        private void OnDropDownHostSelectedItemsChanged(object? sender, SelectionChangedEventArgs e)
        {
            // The flag is set while the control changes the host itself, in OnPopupClosed and
            // UpdateHighlightedItem.
            if (this.IsDropDownSelectionUpdatedInternally)
            {
                // Skip updating the selection while the drop down selection is updated internally.
                return;
            }

            // Marks the update as internal so that OnSelectedIndexChanged ignores the resulting
            // index change.
            this.IsSelectionUpdatedInternally = true;

            if (SelectionMode == ComboBoxSelectionMode.Multiple)
            {
                // Added and removed host items are applied to SelectedItems, then the box content
                // is rebuilt.
                UpdateSelectedItems(e.AddedItems, e.RemovedItems);
                UpdateContentPresenterContent();
            }
            else
            {
                // In single mode a leftover multi-selection blocks the update; the flag is reset
                // before returning.
                if (SelectedItems != null && SelectedItems.Any())
                {
                    this.IsSelectionUpdatedInternally = false;
                    return;
                }

                if (DropDownListHost != null)
                {
                    // Closed and without an ItemsSource, the host's selection is copied; while
                    // open it is copied only with the Always trigger.
                    if (!this.IsDropDownOpen && ItemsSource == null && DropDownListHost.SelectedItem != SelectedItem)
                    {
                        SelectedItem = DropDownListHost.SelectedItem;
                    }
                    else if (this.IsDropDownOpen && DropDownListHost.SelectedItem != null
                        && SelectionChangeTrigger == ComboBoxSelectionChangeTrigger.Always)
                    {
                        // For Selecting the item While Opening the droodown
                        SelectedItem = DropDownListHost.SelectedItem;
                    }
                }
            }

            // The flag is reset on every path that reaches the end.
            this.IsSelectionUpdatedInternally = false;
        }

        internal override void UpdateHighlightedItem(string searchText, string? previousSearchText)
        {
            // Returns without work when text search is off and editable filtering is not active.
            if (!IsTextSearchEnabled && ((IsFilteringEnabled && IsEditable) == false || SelectionMode == ComboBoxSelectionMode.Multiple))
            {
                return;
            }

            var data = this.ItemsSource as ICollectionView;
            List<object>? matchedItems = null;
            // Grouped views are never filtered, since the filtered list below would drop the
            // groups.
            bool itemsHasGrouping = (data?.CollectionGroups != null && GroupStyle != null && this.GroupStyle.Any());

            if ((SelectionMode == ComboBoxSelectionMode.Single || MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token) && IsFilteringEnabled && IsEditable
                && !itemsHasGrouping)
            {
                List<int> matchedIndexes = new List<int>();
                matchedItems = new List<object>();
                ComboBoxFilterInfo filterInfo = new ComboBoxFilterInfo()
                {
                    Text = searchText,
                };

                if (FilterBehavior == null)
                {
                    // The filter behavior returns indexes into Items, which are turned into items
                    // below.
                    matchedIndexes = new ComboBoxFilterBehavior().GetMatchingIndexes(this, filterInfo);
                }
                else
                {
                    matchedIndexes = this.FilterBehavior.GetMatchingIndexes(this, filterInfo);
                }

                if (Items != null)
                {
                    // Indexes outside Items are dropped; with three items, matches 0 and 5 keep
                    // only the first item.
                    matchedItems.AddRange(matchedIndexes.Where(index => index >= 0 && index < Items.Count).Select(index => Items[index]));
                }

                // Stops UpdateContentPresenterVisibility from overriding the presenters while the
                // filter result is applied.
                IsFiltering = true;

                if (dropDownPresenter != null && noResultPresenter != null)
                {
                    // Matches with text show the list; no matches with text and no-results content
                    // show that panel; both open the popup. Otherwise, for example with empty
                    // text, the popup closes.
                    if (matchedItems.Any() && !string.IsNullOrEmpty(searchText))
                    {
                        dropDownPresenter.Visibility = Visibility.Visible;
                        noResultPresenter.Visibility = Visibility.Collapsed;
                        IsDropDownOpen = true;
                    }
                    else if (!matchedItems.Any() && !string.IsNullOrEmpty(searchText) && (NoResultsFoundContent != null || NoResultsFoundTemplate != null))
                    {
                        dropDownPresenter.Visibility = Visibility.Collapsed;
                        noResultPresenter.Visibility = Visibility.Visible;
                        IsDropDownOpen = true;
                    }
                    else
                    {
                        dropDownPresenter.Visibility = string.IsNullOrEmpty(searchText) ? Visibility.Visible : Visibility.Collapsed;
                        noResultPresenter.Visibility = string.IsNullOrEmpty(searchText) ? Visibility.Collapsed : Visibility.Visible;
                        IsDropDownOpen = false;
                    }
                }

                // Swapping the host's ItemsSource clears its selection, which must not clear the
                // control's own selection.
                this.IsDropDownSelectionUpdatedInternally = true;

                if (DropDownListHost != null)
                {
                    // An empty match list falls back to the full ItemsSource so the host is never
                    // left empty.
                    DropDownListHost.ItemsSource = matchedItems.Any() ? matchedItems : ItemsSource;
                }

                if (SelectedItems != null)
                {
                    // Items still selected and present in the filtered list are selected again in
                    // the host.
                    foreach (var item in SelectedItems)
                    {
                        if (DropDownListHost != null && matchedItems.Contains(item))
                        {
                            DropDownListHost.SelectedItems.Add(item);
                        }
                    }
                }

                this.IsDropDownSelectionUpdatedInternally = false;
                IsFiltering = false;
            }

            if (!IsTextSearchEnabled)
            {
                return;
            }

            // matchedItems is null when no filtering ran, which UpdateAppendText does not treat as
            // an empty result.
            UpdateAppendText(searchText, previousSearchText, matchedItems);
        }

        /// <summary>
        /// Appends the searched text.
        /// </summary>
        private void UpdateAppendText(string searchText, string? previousSearchText, IList<object>? list)
        {
            // An empty filter result clears the suggestion text of the current mode.
            if (list != null && list.Any() == false)
            {
                TextBlock? highlightTextControl = IsSingleSelectionMode ? singleSelectionSuggestionTextBlock : multiSelectionSuggestionTextBlock;
                if (highlightTextControl != null)
                {
                    highlightTextControl.Text = string.Empty;
                }

                return;
            }

            // Stays 0 when the host is missing; otherwise the search behavior picks it, with
            // custom behaviors not derived from ComboBoxSearchBehavior answering through
            // GetHighlightIndex over a read-only view of the host's items.
            int index = 0;
            if (DropDownListHost != null)
            {
                if (this.SearchBehavior == null)
                {
                    index = new ComboBoxSearchBehavior().FindFullMatchIndex(this, DropDownListHost.Items, searchText, previousSearchText);
                }
                else if (this.SearchBehavior as ComboBoxSearchBehavior != null)
                {
                    index = (this.SearchBehavior as ComboBoxSearchBehavior).FindFullMatchIndex(this, DropDownListHost.Items, searchText, previousSearchText);
                }
                else if (this.SearchBehavior != null && DropDownListHost.Items != null)
                {
                    ComboBoxSearchInfo info = new ComboBoxSearchInfo()
                    {
                        FilteredItems = new ReadOnlyCollection<object>(DropDownListHost.Items),
                        Text = searchText
                    };
                    index = this.SearchBehavior.GetHighlightIndex(this, info);
                }
            }

            object? item1 = null;
            if (AutoAppendType == ComboBoxAutoAppendType.TextWithSelection)
            {
                // While the text is empty, or Back or Delete is held and the text no longer
                // matches an item, no item is chosen, so deleted text is not appended again.
                if ((string.IsNullOrEmpty(searchText) || ((DateTimeHandler.GetVirtualKeyStates(VirtualKey.Back).HasFlag(CoreVirtualKeyStates.Down) || DateTimeHandler.GetVirtualKeyStates(VirtualKey.Delete).HasFlag(CoreVirtualKeyStates.Down))
                    && GetValidItem(searchText) == null)) && IsEditable && (SelectionMode == ComboBoxSelectionMode.Single || MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token))
                {
                    index = -1;
                }

                item1 = null;
                if (DropDownListHost?.Items != null && index >= 0 && index < DropDownListHost.Items.Count)
                {
                    item1 = DropDownListHost.Items![index];
                    if (IsEditable && (SelectionMode == ComboBoxSelectionMode.Single || MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                        && TextSearchMode == ComboBoxTextSearchMode.StartsWith)
                    {
                        // Appending the remainder as selected text is done only for editable
                        // StartsWith searches.
                        AppendSuggestedText(item1, searchText);
                    }
                }
            }
            else
            {
                if (DropDownListHost?.Items != null && index >= 0 && index < DropDownListHost.Items.Count)
                {
                    var item = DropDownListHost.Items[index];
                    // The item's text is read with TextMemberPath first, as in FilterSuggestion.
                    var path = !string.IsNullOrEmpty(TextMemberPath) ? TextMemberPath : DisplayMemberPath;
                    string itemString = item != null ? GetStringFromMemberPath(item, path) : string.Empty;
                    item1 = DropDownListHost.Items![index];
                    TextBlock? highlightTextControl = IsSingleSelectionMode ? singleSelectionSuggestionTextBlock : multiSelectionSuggestionTextBlock;
                    if (highlightTextControl != null && IsEditable &&
                        (SelectionMode == ComboBoxSelectionMode.Single || MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token)
                        && TextSearchMode == ComboBoxTextSearchMode.StartsWith)
                    {
                        // If the chosen item does not start with the search text, it is selected
                        // and scrolled into view, and the suggestion is cleared, since no
                        // remainder can be appended.
                        if (searchText != null && !itemString.StartsWith(searchText, StringComparison.CurrentCultureIgnoreCase))
                        {
                            DropDownListHost.SelectedItem = item1;
                            DropDownListHost.ScrollIntoView(item1);
                            highlightTextControl.Text = string.Empty;
                            return;
                        }

                        highlightTextControl.Text = GetMemberValue(itemString);
                        string suggestionText = highlightTextControl.Text;
                        if (this.FlowDirection == FlowDirection.RightToLeft)
                        {
                            // Right-to-left layouts hide the suggestion block.
                            highlightTextControl.Visibility = Visibility.Collapsed;
                        }

                        // An empty accumulated text clears the suggestion.
                        if (enteredText == string.Empty)
                        {
                            highlightTextControl.Text = string.Empty;
                            return;
                        }
                        else if (!string.IsNullOrEmpty(suggestionText) && enteredText != null)
                        {
                            // The leading characters of the suggestion are replaced with the typed
                            // ones so the typed casing is kept; suggestion Apple with entered text
                            // ap becomes apple.
                            suggestionText = suggestionText.Remove(0, enteredText.Length).Insert(0, enteredText);
                            // While Back or Delete is held, the remainder after the typed part is
                            // rebuilt from the item text, and the block is hidden once the typed
                            // text is as long as the item text.
                            if (DateTimeHandler.GetVirtualKeyStates(VirtualKey.Back).HasFlag(CoreVirtualKeyStates.Down)
                                || DateTimeHandler.GetVirtualKeyStates(VirtualKey.Delete).HasFlag(CoreVirtualKeyStates.Down))
                            {
                                if (searchText != null && itemString.Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    if (enteredText.Length < itemString.Length)
                                    {
                                        suggestionText = suggestionText.Replace(suggestionText.Substring(enteredText.Length), itemString.Remove(0, enteredText.Length));
                                    }
                                    else if (enteredText.Length == itemString.Length)
                                    {
                                        highlightTextControl.Visibility = Visibility.Collapsed;
                                    }
                                }
                            }

                            // The suggestion is split into two runs; the typed prefix uses a fully
                            // transparent brush, so only the appended remainder is visible.
                            if (enteredText.Equals(suggestionText.Substring(0, enteredText.Length), StringComparison.CurrentCultureIgnoreCase))
                            {
                                highlightTextControl.Inlines.Clear();
                                highlightTextControl.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run() { Text = suggestionText.Substring(0, enteredText.Length), Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(0, 255, 0, 0)) });
                                highlightTextControl.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run() { Text = suggestionText.Substring(enteredText.Length) });
                            }
                        }
                    }
                }
                else
                {
                    // No match clears the suggestion of the current mode.
                    if (singleSelectionSuggestionTextBlock != null && SelectionMode == ComboBoxSelectionMode.Single)
                    {
                        singleSelectionSuggestionTextBlock.Text = string.Empty;
                    }
                    else if (multiSelectionSuggestionTextBlock != null)
                    {
                        multiSelectionSuggestionTextBlock.Text = string.Empty;
                    }
                }
            }

            if (this.IsDropDownOpen && item1 != null)
            {
                // Open non-editable or delimiter multi-selection moves keyboard focus to the
                // match; single mode selects it in the host; token mode moves the highlight
                // border.
                if (DropDownListHost?.Items != null && this.SelectionMode == ComboBoxSelectionMode.Multiple && (!IsEditable || this.MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter))
                {
                    this.HighlightedItemIndex = DropDownListHost.Items!.IndexOf(item1);
                    DropDownListHost.ScrollIntoView(item1);
                    SfComboBoxItem? dropDownHighlightItem = DropDownListHost.ContainerFromItem(item1) as SfComboBoxItem;
                    if (dropDownHighlightItem != null && dropDownHighlightItem.FocusState == FocusState.Unfocused)
                    {
                        dropDownHighlightItem.Focus(FocusState.Keyboard);
                    }
                }
                else if (DropDownListHost != null && this.SelectionMode == ComboBoxSelectionMode.Single)
                {
                    DropDownListHost.SelectedItem = item1;
                }
                else if (DropDownListHost?.Items != null)
                {
                    // The border is removed from the old row before the index changes, then drawn
                    // on the new one.
                    UpdateHighlightItem(false);
                    this.HighlightedItemIndex = DropDownListHost.Items!.IndexOf(item1);
                    DropDownListHost.ScrollIntoView(item1);
                    UpdateHighlightItem(true);
                }
            }
            else if (item1 != null && this.SelectionMode == ComboBoxSelectionMode.Single && (!this.IsEditable || this.SelectionChangeTrigger == ComboBoxSelectionChangeTrigger.Always))
            {
                this.SelectedItem = item1;
            }

            if (DropDownListHost?.Items != null && this.TextHighlightMode != ComboBoxTextHighlightMode.None && this.IsEditable && (this.SelectionMode != ComboBoxSelectionMode.Multiple || this.MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token))
            {
                // Highlighting reaches only items that currently have a container; the first
                // TextBlock inside each container is passed to the list view.
                foreach (var item in DropDownListHost.Items)
                {
                    SfComboBoxItem? listItem1 = DropDownListHost.ContainerFromItem(item) as SfComboBoxItem;
                    if (listItem1 != null)
                    {
                        TextBlock item2 = VisualTree.FindDescendant(listItem1, typeof(TextBlock)) as TextBlock;
                        if (ListView != null && item2 != null)
                        {
                            ListView.HighlightMatchedCharacters(item2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the key down character.
        /// </summary>
        /// <param name="e">The KeyRoutedEventArgs</param>
        private string? GetCharacterBasedOnKeyPress(Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            // After disposal there is no key handler, so no character is produced.
            if(keyHandler == null) return null;
            // The handler returns an array whose second element says whether the key yields text
            // and whose first element is that text.
            object[] result = keyHandler.GetKeyCode(Convert.ToInt16(e.Key, System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat));
            var text = (bool)result[1];
            if(text)
            {
                return result[0].ToString();
            }
            return null;
        }

        /// <summary>
        /// based on the search text. 
        /// </summary>
        /// <param name="inputText">Input text to search.</param>
        private void UpdateHighlightedItemBasedOnSearchText(string inputText)
        {
            // The text before this keystroke is kept so the search behavior can compare old and
            // new input.
            var newSearchText = enteredText;
            if (searchTimer != null)
            {
                // The first character starts a half-second window; later characters restart it, so
                // typing a and then p within that time searches for ap.
                if (string.IsNullOrEmpty(enteredText))
                {
                    enteredText += inputText;
                    searchTimer.Interval = TimeSpan.FromSeconds(1 / 2.0);
                    // Removing before adding keeps the tick handler attached only once.
                    searchTimer.Tick -= OnTimeTickCompleted;
                    searchTimer.Tick += OnTimeTickCompleted;
                    searchTimer.Start();
                }
                else
                {
                    searchTimer.Stop();
                    searchTimer.Start();
                    enteredText += inputText;
                }
            }
            // Runs for every keystroke with the accumulated text and the text before it.
            UpdateHighlightedItem(enteredText, newSearchText);
        }

        /// <summary>
        /// While time completed stop the application and clear the entered text.
        /// </summary>
        private void OnTimeTickCompleted(object? sender, object? e)
        {
            // When the window ends, the handler is detached, the timer stopped and the text
            // cleared, so the next key starts a new search.
            if (searchTimer != null)
            {
                searchTimer.Tick -= OnTimeTickCompleted;
                this.searchTimer.Stop();
                this.enteredText = string.Empty;
            }
        }

        /// <summary>
        /// Raised when expand collpased state is changed.
        /// </summary>
        private void RaiseIsDropDownOpenChangedEvent()
        {
            // The automation expand or collapse event is raised only while an automation client
            // listens for property changes.
            if ((IsKeyboardFocusWithInControl() == false || SelectionMode == ComboBoxSelectionMode.Single || SelectionMode == ComboBoxSelectionMode.Multiple)
                && AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                ComboBoxAutomationPeer? sPeer = FrameworkElementAutomationPeer.FromElement(this) as ComboBoxAutomationPeer;
                if (sPeer != null)
                {
                    sPeer.RaiseExpandCollpaseEvent();
                }
            }
        }

        #region events

        /// <summary>
        /// Default method to Handles the PointerEntered event of the DropDownOverlay.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">The <see cref="Microsoft.UI.Xaml.Input.PointerRoutedEventArgs" /> containing the event data.</param>
        private void OnDropDownOverlayPointerEntered(object? sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // The hover look of the overlay depends on whether keyboard focus is inside the
            // control.
            VisualStateManager.GoToState(this, this.IsKeyboardFocusWithInControl() ? TextBoxFocusedOverlayPointerOverState : TextBoxOverlayPointerOverState, true);

            // Handled so the control's own pointer handlers do not also change the visual state.
            e.Handled = true;
        }

        /// <summary>
        /// Default method to Handles the PointerPressed event of the DropDownOverlay.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">The <see cref="Microsoft.UI.Xaml.Input.PointerRoutedEventArgs" /> containing the event data.</param>
        private void OnDropDownOverlayPointerPressed(object? sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // Same focus-dependent choice as for hover, with the pressed variants.
            VisualStateManager.GoToState(this, this.IsKeyboardFocusWithInControl() ? TextBoxFocusedOverlayPressedState : TextBoxOverlayPressedState, true);

            e.Handled = true;
        }

        /// <summary>
        /// Default method to Handles the PointerReleased event of the DropDownOverlay.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">The <see cref="Microsoft.UI.Xaml.Input.PointerRoutedEventArgs" /> containing the event data.</param>
        private void OnDropDownOverlayPointerReleased(object? sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // A click on the overlay toggles the popup; in editable single mode the text is
            // selected so typing replaces it.
            this.IsDropDownOpen = !this.IsDropDownOpen;
            if (this.EditTextBox != null && this.IsEditable && this.SelectionMode == ComboBoxSelectionMode.Single)
            {
                this.EditTextBox.SelectAll();
            }

            // If focus is not yet inside, it moves into the token container in multiple mode or
            // into the edit text box otherwise.
            if (!this.IsKeyboardFocusWithInControl())
            {
                if (this.SelectionMode == ComboBoxSelectionMode.Multiple)
                {
                    TokenContainerFocus(FocusState.Pointer);
                }
                else if (EditTextBox != null)
                {
                    EditTextBox.Focus(FocusState.Pointer);
                }
            }

            // After the click the pointer is still over the overlay, so a hover state is applied
            // again.
            VisualStateManager.GoToState(this, this.IsKeyboardFocusWithInControl() ? TextBoxFocusedOverlayPointerOverState : TextBoxOverlayPointerOverState, true);
            e.Handled = true;
        }

        /// <summary>
        /// Default method to Handles the PointerExited event of the DropDownOverlay.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">The <see cref="Microsoft.UI.Xaml.Input.PointerRoutedEventArgs" /> containing the event data.</param>
        private void OnDropDownOverlayPointerExited(object? sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // The text box state is reset first, then either the focus state or the normal state
            // is restored.
            VisualStateManager.GoToState(this, TextBoxUnfocusedState, true);
            if (this.IsKeyboardFocusWithInControl())
            {
                this.UpdateFocusVisualState();
            }
            else
            {
                VisualStateManager.GoToState(this, NormalState, true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Default method to Update SelectionBoxUI disply visibility.
        /// </summary>
        private void UpdateSelectionBoxUIElementVisibility()
        {
            // Needs every template part; before OnApplyTemplate the call does nothing and
            // InitializeValues repeats it later.
            if (placeholderTextBlock == null || contentPresenter == null || EditTextBox == null || dropDownOverlay == null || this.TokenContainer == null)
            {
                return;
            }

            // A locally set IsTabStop is kept; otherwise the control itself is a tab stop only
            // when it has no editable text part, that is non-editable or non-token
            // multi-selection.
            if (ReadLocalValue(UIElement.IsTabStopProperty) == DependencyProperty.UnsetValue)
            {
                IsTabStop = !IsEditable || (SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode != ComboBoxMultiSelectionDisplayMode.Token);
            }

            bool containsSelection = SelectedItem != null || (SelectedItems != null && SelectedItems.Any());
            UpdateNonEditablePresenterVisibility(containsSelection);
            UpdateTokenContainerVisibility(containsSelection);
            UpdateEditTextBoxVisibility();

            // The overlay is updated after the editable parts, then the displayed text is
            // refreshed for the new layout.
            UpdateDropDownOverlayVisibility();

            UpdateSelectedItemText();
        }

        /// <summary>
        /// Default method to update the visibility of non editable presenter.
        /// </summary>
        private void UpdateNonEditablePresenterVisibility(bool ContainsSelection)
        {
            // The presenter is visible in delimiter multi-selection, in non-editable single mode,
            // and in non-editable token mode when nothing is selected or a selection box template
            // is set; in every editable layout it is collapsed.
            if (contentPresenter != null)
            {
                contentPresenter.Visibility = (!(SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter)
                    && (this.IsEditable || (SelectionMode == ComboBoxSelectionMode.Multiple
                    && (MultiSelectionDisplayMode != ComboBoxMultiSelectionDisplayMode.Token
                    || (ContainsSelection && SelectionBoxItemTemplate == null))))) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Default method to update the visibility of token container.
        /// </summary>
        private void UpdateTokenContainerVisibility(bool ContainsSelection)
        {
            TokenItem? editableTokenItem = null;
            if (this.TokenContainer != null)
            {

                // Visible only in token display, when the control is editable or has a selection
                // without a selection box template.
                this.TokenContainer.Visibility = SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token && (IsEditable
                    || (SelectionBoxItemTemplate == null && ContainsSelection)) ? Visibility.Visible : Visibility.Collapsed;
                if (this.TokenContainer.Items.Count > 0)
                {
                    // The last token item may be the editable one that holds the text box.
                    editableTokenItem = this.TokenContainer.Items[this.TokenContainer.Items.Count - 1] as TokenItem;
                }

                if (IsEditable && this.TokenContainer.Visibility == Visibility.Visible)
                {
                    // An editable visible container always ends with an item showing the editable
                    // text box; one is created if it is missing.
                    if (editableTokenItem == null || !editableTokenItem.ShowEditableTextBox)
                    {
                        ComboBoxTokenItem editableItem = new ComboBoxTokenItem() { ShowEditableTextBox = true };
                        this.CreateTokenItem(editableItem, true);
                    }
                }
            }
            else if (((IsEditable is false) || (SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter))
                && editableTokenItem != null && (editableTokenItem.ShowEditableTextBox))
            {
                this.RemoveTokenItem(editableTokenItem);
            }
        }

        /// <summary>
        /// DEfault method to update the visibility of editable textbox.
        /// </summary>
        private void UpdateEditTextBoxVisibility()
        {
            if (EditTextBox != null)
            {
                // The edit text box is used only in editable single selection.
                EditTextBox.Visibility = IsEditable && SelectionMode == ComboBoxSelectionMode.Single ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Default method to update the visibitlity of drop down overay control.
        /// </summary>
        private void UpdateDropDownOverlayVisibility()
        {
            if (dropDownOverlay != null)
            {
                // The overlay is shown where the field is a text box, in editable single mode, and
                // in token display.
                this.dropDownOverlay.Visibility = ((IsEditable && SelectionMode == ComboBoxSelectionMode.Single) ||
                    (SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Token))
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Default method to update focus visual state.
        /// </summary>
        private void UpdateFocusVisualState()
        {
            // The normal state is set before the focus group is updated.
            VisualStateManager.GoToState(this, NormalState, true);
            if (!this.IsEditable || (SelectionMode == ComboBoxSelectionMode.Multiple && MultiSelectionDisplayMode == ComboBoxMultiSelectionDisplayMode.Delimiter))
            {
                if (SelectionMode == ComboBoxSelectionMode.Single)
                {
                    // The focused look is used only for keyboard focus with the popup closed;
                    // otherwise the unfocused state is shown.
                    VisualStateManager.GoToState(this, this.FocusState == FocusState.Keyboard && !this.IsDropDownOpen ? NonEditableSingleModeFocusedState : UnfocusedState, true);
                }
                else
                {
                    VisualStateManager.GoToState(this, this.FocusState == FocusState.Keyboard && !this.IsDropDownOpen ? NonEditableMultipleModeFocusedState : UnfocusedState, true);
                }
            }
            else
            {
                // Editable layouts, including token display, always use the editable focused
                // state.
                VisualStateManager.GoToState(this, EditableFocusedState, true);
            }
        }

        /// <summary>
        /// Updates the highlight of the current highlighted item in drop down. 
        /// </summary>
        private void UpdateHighlightItem(bool isHighlightedItem)
        {
            // Acts only when the highlighted row has a realized container.
            SfComboBoxItem? comboBox = GetCurrentHighlightedItem();
            if (comboBox != null)
            {
                if (isHighlightedItem)
                {
                    // A 1-pixel border is added and the left padding reduced by 1 so the content
                    // does not shift; a left padding of 12 becomes 11.
                    comboBox.BorderBrush = comboBox.HighlightBorderBrush;
                    comboBox.BorderThickness = new Microsoft.UI.Xaml.Thickness(1);
                    comboBox.Padding = new Microsoft.UI.Xaml.Thickness(comboBox.Padding.Left - 1,
                        comboBox.Padding.Top, comboBox.Padding.Right, comboBox.Padding.Bottom);
                }
                else
                {
                    // Clearing the local values brings back the border and padding from the item's
                    // style.
                    comboBox.ClearValue(Control.BorderBrushProperty);
                    comboBox.ClearValue(Control.BorderThicknessProperty);
                    comboBox.ClearValue(Control.PaddingProperty);
                }
            }
        }

        /// <summary>
        /// Gets the current highlighted item in drop down. 
        /// </summary>
        private SfComboBoxItem? GetCurrentHighlightedItem()
        {
            // Uses the same list as HandleArrowKey: the host's possibly filtered items while open,
            // Items while closed.
            IList<object>? items = IsDropDownOpen ? DropDownListHost?.Items : this.Items;
            if (items == null || !items.Any() || HighlightedItemIndex < 0 || HighlightedItemIndex >= items.Count)
            {
                return null;
            }

            object highlightedItem = items[HighlightedItemIndex];
            // An item may itself be a container; otherwise the host's container for it is used,
            // which is null when none exists.
            SfComboBoxItem? selectedElement = highlightedItem as SfComboBoxItem;
            if (selectedElement == null)
            {
                selectedElement = DropDownListHost?.ContainerFromItem(highlightedItem) as SfComboBoxItem;
            }

            return selectedElement;
        }

        #endregion

        #endregion
    }
}
