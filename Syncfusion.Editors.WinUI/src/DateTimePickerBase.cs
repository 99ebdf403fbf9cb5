using System;
using Syncfusion.UI.Xaml.Core;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Windows.System;
using Windows.UI.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents a control used to display and select the date and time, which also provides the options to set the date or time format.
    /// </summary>
    public class DateTimePickerBase : SfDropDownBase
    {
        // HeaderContentPresenter and DescriptionPresenter templated part names.
        private const string HeaderPresenter = "HeaderContentPresenter";
        private const string DescriptionPresenter = "DescriptionPresenter";

        /// <summary>
        /// Identifies the <see cref="AllowNull"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowNullProperty = DependencyProperty.Register(
            "AllowNull", typeof(bool), typeof(DateTimePickerBase), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="EditMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EditModeProperty = DependencyProperty.Register(
            "EditMode", typeof(DateTimeEditMode), typeof(DateTimePickerBase), new PropertyMetadata(DateTimeEditMode.Mask));

        /// <summary>
        /// Identifies the <see cref="ShowClearButton"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowClearButtonProperty = DependencyProperty.Register(
            "ShowClearButton", typeof(bool), typeof(DateTimePickerBase), new PropertyMetadata(true, OnShowClearButtonChanged));

        /// <summary>
        /// Identifies the <see cref="Header"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(DateTimePickerBase), new PropertyMetadata(null, OnHeaderChanged));

        /// <summary>
        /// Identifies the <see cref="HeaderTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
            "HeaderTemplate", typeof(DataTemplate), typeof(DateTimePickerBase), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Description"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description", typeof(object), typeof(DateTimePickerBase), new PropertyMetadata(null));

        /// <summary>
        /// Kept so a Header change after the template is applied can update the same presenter;
        /// null until OnApplyTemplate runs or if the template has no part with that name.
        /// </summary>
        private ContentPresenter headerPresenter;
        /// <summary>
        /// Token returned by RegisterPropertyChangedCallback on the clear button;
        /// UnHookTextBoxEvents needs it to remove that exact callback.
        /// </summary>
        private long visibilityProperty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimePickerBase"/> class.
        /// </summary>
        public DateTimePickerBase()
        {
            // HookTextBoxEvents subscribes this handler again, so until UnHookTextBoxEvents runs
            // it can be attached twice and then runs twice per IsEnabled change.
            this.IsEnabledChanged += OnEnabledChanged;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to allow null.
        /// </summary>
        /// <value> <c>true</c> if allow null; otherwise, <c>false</c>. </value>
        public bool AllowNull
        {
            get { return (bool)GetValue(AllowNullProperty); }
            set { SetValue(AllowNullProperty, value); }
        }

        /// <summary>
        /// Gets or sets the edit mode either <see cref="DateTimeEditMode.Mask"/> or <see cref="DateTimeEditMode.Normal"/> .
        /// </summary>        
        /// <value><see cref="DateTimeEditMode"/> . The default value is <see cref="DateTimeEditMode.Mask"/> .</value>
        public DateTimeEditMode EditMode
        {
            get { return (DateTimeEditMode)GetValue(EditModeProperty); }
            set { SetValue(EditModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the clear button.
        /// </summary>
        /// <value> <c>true</c> if show clear button; otherwise, <c>false</c>. </value>
        public bool ShowClearButton
        {
            get { return (bool)GetValue(ShowClearButtonProperty); }
            set { SetValue(ShowClearButtonProperty, value); }
        }

        /// <summary>
        /// Gets or sets the date time picker header content.
        /// </summary>
        /// <value> The header. </value>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        ///  Gets or sets the date time picker header template.
        /// </summary>
        /// <value> The template for <see cref="object" />. </value>
        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the date time picker description content.
        /// </summary>
        /// <value> The description. </value>
        public object Description
        {
            get { return GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the mask text box.
        /// </summary>
        /// <value> The mask text box. </value>
        internal TextBox MaskTextBox
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of date time handle.
        /// </summary>
        /// <value> The date time handle value. </value>
        internal DateTimeHandler DateTimeHandlerValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the drop down flyout presenter.
        /// </summary>
        /// <value> <see cref="DropDownFlyoutPresenter" />.</value>
        internal DropDownFlyoutPresenter FlyoutPresenter { get; set; }

        /// <summary>
        /// Sets the focus to text box.
        /// </summary>
        /// <param name="textBox"> The text box. </param>
        internal static void UpdateTextBoxFocus(TextBox textBox)
        {
            // Keyboard focus followed by a full selection means typing after a Tab replaces the
            // whole value rather than inserting at the caret.
            textBox.Focus(FocusState.Keyboard);
            textBox.Select(0, textBox.Text.Length);
        }

        /// <summary>
        /// Updates the state of the header presenter.
        /// </summary>
        /// <param name="headerPresenter"> The header presenter. </param>
        /// <param name="headerTemplate"> The header template. </param>
        /// <param name="header"> The header. </param>
        internal static void UpdateHeaderPresenterState(ContentPresenter headerPresenter, DataTemplate headerTemplate, object header)
        {
            if (headerPresenter != null)
            {
                // A header template always shows the presenter, even when Header is null, because
                // the template may render content of its own.
                var isNonDefaultHeader = headerTemplate != null;

                if (!isNonDefaultHeader && header != null)
                {
                    // Only a null or empty string hides the header; any non-string object, even
                    // one whose ToString is empty, keeps it visible.
                    isNonDefaultHeader = !(header is string) || !string.IsNullOrEmpty(header.ToString());
                }

                headerPresenter.Visibility = isNonDefaultHeader ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Updates the state of the visual.
        /// </summary>
        internal void UpdateVisualState()
        {
            if (this.IsEnabled)
            {
                // Moving to Normal first resets the state group before the focus state is chosen
                // below.
                VisualStateManager.GoToState(this, "Normal", true);

                if (this.EditMode == DateTimeEditMode.None)
                {
                    // With no editing, only keyboard focus counts as Focused, so a pointer click
                    // does not show the focus visual.
                    VisualStateManager.GoToState(this, this.MaskTextBox?.FocusState == FocusState.Keyboard ? "Focused" : "Normal", true);
                }
                else
                {
                    // Any focus other than Unfocused, pointer included, shows EditableFocused; a
                    // null MaskTextBox also lands here because the comparison is false.
                    VisualStateManager.GoToState(this, this.MaskTextBox?.FocusState == FocusState.Unfocused ? "Normal" : "EditableFocused", true);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "Disabled", true);
            }
        }

        /// <summary>
        /// Hooks the text box event handlers.
        /// </summary>
        internal void HookTextBoxEvents()
        {
            // The constructor already subscribes this handler, so after this call it is attached
            // twice.
            this.IsEnabledChanged += OnEnabledChanged;

            if (this.DateTimeHandlerValue != null)
            {
                this.DateTimeHandlerValue.PropertyChanged += DateTimeHandlerValueOnPropertyChanged;
            }

            if (this.MaskTextBox != null)
            {
                // The clear button is looked up by name in the visual tree, so this finds it only
                // once the template is applied and loaded.
                var clearButton = VisualTree.FindDescendantByName<Button>(this, "ClearButton");
                if (clearButton != null)
                {
                    // Watching the button's own Visibility lets this control reapply its rule
                    // whenever the template or a visual state changes it.
                    this.visibilityProperty = clearButton.RegisterPropertyChangedCallback(VisibilityProperty, OnClearButtonVisibilityChanged);
                }

                this.MaskTextBox.TextChanged += OnTextBoxTextChanged;
                this.MaskTextBox.LostFocus += OnTextBoxLostFocus;
                this.MaskTextBox.GotFocus += TextBoxOnGotFocus;
                this.MaskTextBox.SelectionChanged += MaskTextBoxOnSelectionChanged;
                // Applies the rule straight away so the button matches the current text and focus
                // before any event fires.
                UpdateClearButtonVisibility();
            }
        }

        /// <summary>
        /// Unhooks the event handlers from text box.
        /// </summary>
        internal void UnHookTextBoxEvents()
        {
            this.IsEnabledChanged -= OnEnabledChanged;

            if (this.DateTimeHandlerValue != null)
            {
                this.DateTimeHandlerValue.PropertyChanged -= DateTimeHandlerValueOnPropertyChanged;
            }

            if (this.MaskTextBox != null)
            {
                var clearButton = VisualTree.FindDescendantByName<Button>(this, "ClearButton");
                if (clearButton != null)
                {
                    // Removing the callback depends on finding the same button again; if the
                    // template has changed since hooking, the old button keeps its callback.
                    clearButton.UnregisterPropertyChangedCallback(VisibilityProperty, this.visibilityProperty);
                }

                this.MaskTextBox.TextChanged -= OnTextBoxTextChanged;
                this.MaskTextBox.LostFocus -= OnTextBoxLostFocus;
                this.MaskTextBox.GotFocus -= TextBoxOnGotFocus;
                this.MaskTextBox.SelectionChanged -= MaskTextBoxOnSelectionChanged;
            }
        }

        /// <summary>
        /// Updates the values.
        /// </summary>
        protected virtual void UpdateValues()
        {
            // Every setting is pushed before CreateDisplayText runs, so the display text follows
            // the current language, edit mode and selection.
            this.DateTimeHandlerValue.Language = Language;
            this.DateTimeHandlerValue.EditMode = this.EditMode;
            this.DateTimeHandlerValue.AllowNullValue = this.AllowNull;
            this.DateTimeHandlerValue.SelectionStart = this.MaskTextBox.SelectionStart;
            this.DateTimeHandlerValue.SelectedText = this.MaskTextBox.SelectedText;
            this.DateTimeHandlerValue.IsReadOnly = this.MaskTextBox.IsReadOnly;
            // Throws if DateTimeHandlerValue or MaskTextBox is still null; callers must set both
            // first.
            this.DateTimeHandlerValue.MaskText = this.DateTimeHandlerValue.CreateDisplayText(Language);
        }

        /// <summary>
        /// Attaches the flyout.
        /// </summary>
        protected virtual void AttachFlyout()
        {
            var flyout = new DropDownFlyout();
            // Zero border so the spinner sits flush inside the flyout, whose presenter draws the
            // frame.
            flyout.Content = new DateTimeSpinnerBase { BorderThickness = new Thickness(0) };
            FlyoutBase.SetAttachedFlyout(this, flyout);
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var presenter = GetTemplateChild(HeaderPresenter);
            this.headerPresenter = presenter as ContentPresenter;
            UpdateHeaderPresenterState(this.headerPresenter, HeaderTemplate, Header);
            var descriptionPresenter = this.GetTemplateChild(DescriptionPresenter);
        }

        /// <summary>
        /// Called before the KeyDown event occurs.
        /// </summary>
        /// <param name="e"> The data for the event.</param>
        /// <exception cref="ArgumentNullException">e</exception>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // In Normal edit mode a focused text box needs Space as a character, so the base class
            // never sees it and cannot open the drop-down.
            if (this.MaskTextBox != null && this.MaskTextBox.FocusState != FocusState.Unfocused &&
                this.EditMode == DateTimeEditMode.Normal && e.Key == VirtualKey.Space)
            {
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Called before the KeyUp event occurs.
        /// </summary>
        /// <param name="e"> The data for the event.</param>
        /// <exception cref="ArgumentNullException">e</exception>
        protected override void OnKeyUp(KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // Matches OnKeyDown so the base class never sees half of a Space key press.
            if (this.MaskTextBox != null && this.MaskTextBox.FocusState != FocusState.Unfocused &&
                this.EditMode == DateTimeEditMode.Normal && e.Key == VirtualKey.Space)
            {
                e.Handled = true;
            }
            else
            {
                base.OnKeyUp(e);
            }
        }

        /// <summary>
        /// Invoked when a control receives logical focus as a result of input.
        /// </summary>
        /// <param name="e">The event data for the event.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Focus that lands on the control itself and not on the text box leaves the visual
            // state unchanged.
            if (this.MaskTextBox != null && this.MaskTextBox.FocusState != FocusState.Unfocused)
            {
                this.UpdateVisualState();
            }
        }

        /// <summary>
        /// Called before the PointerEntered event occurs.
        /// </summary>
        /// <param name="e">The event data for the event.</param>
        protected override void OnPointerEntered(PointerRoutedEventArgs e)
        {
            base.OnPointerEntered(e);
            // While the flyout is open, pointer states are not applied so the open-state visuals
            // stay in place.
            if (FlyoutPresenter != null && FlyoutPresenter.IsLoaded)
            {
            }
            else if (MaskTextBox != null && MaskTextBox.FocusState == FocusState.Unfocused)
            {
                VisualStateManager.GoToState(this, "PointerOver", true);
            }
        }

        /// <summary>
        /// Called before the PointerExited event occurs.
        /// </summary>
        /// <param name="e">The event data for the event.</param>
        protected override void OnPointerExited(PointerRoutedEventArgs e)
        {
            base.OnPointerExited(e);
            if (FlyoutPresenter != null && FlyoutPresenter.IsLoaded)
            {
            }
            else if (MaskTextBox != null && MaskTextBox.FocusState == FocusState.Unfocused)
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
        }

        /// <summary>
        /// Called before the PointerPressed event occurs.
        /// </summary>
        /// <param name="e">The event data for the event.</param>
        protected override void OnPointerPressed(PointerRoutedEventArgs e)
        {
            base.OnPointerPressed(e);
            if (FlyoutPresenter != null && FlyoutPresenter.IsLoaded)
            {
            }
            else if (MaskTextBox != null && MaskTextBox.FocusState == FocusState.Unfocused)
            {
                VisualStateManager.GoToState(this, "Pressed", true);
            }
        }

        /// <summary>
        /// Called when the <see cref="ShowClearButton"/> property is changed.
        /// </summary>
        /// <param name="obj">The object on which the property is changed.</param>
        /// <param name="args">The event data for the event.</param>
        private static void OnShowClearButtonChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var dtPicker = obj as DateTimePickerBase;
            if (dtPicker != null)
            {
                dtPicker.UpdateClearButtonVisibility();
            }
        }

        /// <summary>
        /// Called when the <see cref="Header"/> property is changed.
        /// </summary>
        /// <param name="obj">The object on which the property is changed.</param>
        /// <param name="args">The event data for the event.</param>
        private static void OnHeaderChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var dtPicker = obj as DateTimePickerBase;
            // If obj is not a DateTimePickerBase this throws NullReferenceException; a null
            // presenter is ignored by UpdateHeaderPresenterState.
            UpdateHeaderPresenterState(dtPicker.headerPresenter, dtPicker.HeaderTemplate, dtPicker.Header);
        }

        /// <summary>
        /// Called when the text box loses focus.
        /// </summary>
        /// <param name="sender">The object on which the property is changed.</param>
        /// <param name="e">The event data for the event.</param>
        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            this.UpdateClearButtonVisibility();
        }

        /// <summary>
        /// Called when the text box text is changed.
        /// </summary>
        /// <param name="sender">The object on which the property is changed.</param>
        /// <param name="e">The event data for the event.</param>
        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateClearButtonVisibility();
        }

        /// <summary>
        /// Called when the clear button visibility is changed.
        /// </summary>
        /// <param name="sender">The object on which the property is changed.</param>
        /// <param name="dp">The dependency proerty.</param>
        private void OnClearButtonVisibilityChanged(DependencyObject sender, DependencyProperty dp)
        {
            // Setting Visibility inside UpdateClearButtonVisibility fires this callback again; it
            // ends because the second pass sets the same value and the property does not change.
            this.UpdateClearButtonVisibility();
        }

        /// <summary>
        /// Updates the clear button visibility.
        /// </summary>
        private void UpdateClearButtonVisibility()
        {
            if (this.MaskTextBox == null)
            {
                return;
            }

            var clearButton = VisualTree.FindDescendantByName<Button>(this, "ClearButton");
            if (clearButton != null)
            {
                // All five conditions must hold: ShowClearButton true, text box focused, editable,
                // non-empty text and control enabled. Any one failing collapses the button.
                if (this.ShowClearButton && this.MaskTextBox.FocusState != FocusState.Unfocused && !this.MaskTextBox.IsReadOnly && !string.IsNullOrEmpty(this.MaskTextBox.Text) && this.IsEnabled)
                {
                    clearButton.Visibility = Visibility.Visible;
                }
                else
                {
                    clearButton.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Called when the IsEnabled property is changed in DateTime picker.
        /// </summary>
        /// <param name="sender">The object on which the property is changed.</param>
        /// <param name="e">The event data for the event.</param>
        private void OnEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UpdateVisualState();
        }

        /// <summary>
        /// Called when the mask text box is got focus.
        /// </summary>
        /// <param name="sender">The object on which the property is changed.</param>
        /// <param name="e">The event data for the event.</param>
        private void TextBoxOnGotFocus(object sender, RoutedEventArgs e)
        {
            // Only focus that arrives by Tab selects all the text; a click keeps the caret where
            // the user placed it.
            if (DateTimeHandler.GetVirtualKeyStates(VirtualKey.Tab).HasFlag(CoreVirtualKeyStates.Down))
            {
                UpdateTextBoxFocus(this.MaskTextBox);
            }

            UpdateVisualState();
            UpdateClearButtonVisibility();
        }

        /// <summary>
        /// Called when the text box selection is changed.
        /// </summary>
        /// <param name="sender">The object on which the property is changed.</param>
        /// <param name="e">The event data for the event.</param>
        private void MaskTextBoxOnSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Selection is synced to the handler only in Mask mode; Normal mode lets the text box
            // handle selection by itself.
            if (this.EditMode == DateTimeEditMode.Mask && !this.MaskTextBox!.IsReadOnly)
            {
                this.DateTimeHandlerValue.SelectionStart = this.MaskTextBox.SelectionStart;
                this.DateTimeHandlerValue.SelectedText = this.MaskTextBox.SelectedText;

                // Ctrl+A or any selection that covers all the text is left as it is, so
                // HandleSelection does not shrink a select-all to a single segment.
                if ((DateTimeHandler.GetVirtualKeyStates(VirtualKey.LeftControl).HasFlag(CoreVirtualKeyStates.Down) ||
                    DateTimeHandler.GetVirtualKeyStates(VirtualKey.RightControl).HasFlag(CoreVirtualKeyStates.Down)) &&
                    DateTimeHandler.GetVirtualKeyStates(VirtualKey.A).HasFlag(CoreVirtualKeyStates.Down) ||
                    (this.MaskTextBox != null && !string.IsNullOrEmpty(this.MaskTextBox.Text)) &&
                    this.MaskTextBox!.SelectionLength == this.MaskTextBox!.Text.Length)
                {
                    return;
                }

                this.DateTimeHandlerValue.HandleSelection();
            }
        }

        /// <summary>
        /// Called when property changed in the date time handler.
        /// </summary>
        /// <param name="sender">The object on which the property is changed.</param>
        /// <param name="e">The e.</param>
        private void DateTimeHandlerValueOnPropertyChanged(object sender, DateTimePropertiesChangedEventArgs e)
        {
            if (this.MaskTextBox == null)
            {
                return;
            }

            // Null fields in the event args mean "no change"; only non-null values are copied to
            // the text box.
            if (e.SelectedText != null)
            {
                this.MaskTextBox.SelectedText = e.SelectedText;
            }

            // Text is assigned only when it differs, which avoids raising TextChanged again and
            // resetting the caret needlessly.
            if (e.Text != null && e.Text != MaskTextBox.Text)
            {
                this.MaskTextBox.Text = e.Text;
            }

            if (e.SelectionStart.HasValue && e.SelectionEnd.HasValue)
            {
                // The second argument of TextBox.Select is a length, so SelectionEnd is used as a
                // count of characters, not as an end index.
                this.MaskTextBox.Select(
                    e.SelectionStart.Value,
                    e.SelectionEnd.Value);
                // Read back from the text box so the handler holds the text actually selected,
                // which may differ from what it asked for.
                this.DateTimeHandlerValue.SelectedText = this.MaskTextBox.SelectedText;
            }

            // Runs even when nothing above changed, keeping DisplayText equal to what the text box
            // shows.
            this.DateTimeHandlerValue.DisplayText = this.MaskTextBox.Text;
        }
    }
}
