namespace Syncfusion.UI.Xaml.Editors
{
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Controls.Primitives;
    using Microsoft.UI.Xaml.Data;
    using Microsoft.UI.Xaml.Markup;
    using Microsoft.UI.Xaml.Input;
    using System;
    using System.Windows.Input;
    using Windows.Foundation;
    using Windows.System;
    using Microsoft.UI.Xaml.Automation.Peers;
    
    /// <summary>
    /// Represents the DropDown base control that holds all the base implementations of the custom control type that is to be extended.
    /// </summary>
    [ContentProperty(Name = "Content")]
    public abstract class SfDropDownBase : Control, IDisposable
    {
        #region Dependency Properties

        /// <summary>
        /// The DependencyProperty backing the <see cref="Content"/> property.
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(
                nameof(Content),
                typeof(object),
                typeof(SfDropDownBase),
                new PropertyMetadata(default(object)));

        /// <summary>
        /// The DependencyProperty backing the <see cref="ContentTemplate"/> property.
        /// </summary>
        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register(
                nameof(ContentTemplate),
                typeof(DataTemplate),
                typeof(SfDropDownBase),
                new PropertyMetadata(default(DataTemplate)));

        /// <summary>
        /// The DependencyProperty backing the <see cref="DropDownButtonTemplate"/> property.
        /// </summary>
        public static readonly DependencyProperty DropDownButtonTemplateProperty =
            DependencyProperty.Register(
                nameof(DropDownButtonTemplate),
                typeof(DataTemplate),
                typeof(SfDropDownBase),
                new PropertyMetadata(default(DataTemplate)));

        /// <summary>
        /// The DependencyProperty backing the <see cref="DropDownHeight"/> property.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty =
            DependencyProperty.Register(
                nameof(DropDownHeight),
                typeof(double),
                typeof(SfDropDownBase),
                new PropertyMetadata(double.NaN));

        /// <summary>
        /// The DependencyProperty backing the <see cref="DropDownMode"/> property.
        /// </summary>
        public static readonly DependencyProperty DropDownModeProperty =
            DependencyProperty.Register(
                nameof(DropDownMode),
                typeof(DropDownMode),
                typeof(SfDropDownBase),
                new PropertyMetadata(DropDownMode.DropDown, OnDropDownModeChanged));

        /// <summary>
        /// The DependencyProperty backing the <see cref="DropDownPlacement"/> property.
        /// </summary>
        public static readonly DependencyProperty DropDownPlacementProperty =
             DependencyProperty.Register(
                nameof(DropDownPlacement),
                typeof(FlyoutPlacementMode),
                typeof(SfDropDownBase),
                new PropertyMetadata(FlyoutPlacementMode.Auto));

        /// <summary>
        /// The DependencyProperty backing the <see cref="ShowDropDownButton"/> property.
        /// </summary>
        public static readonly DependencyProperty ShowDropDownButtonProperty =
            DependencyProperty.Register(
                nameof(ShowDropDownButton),
                typeof(bool),
                typeof(SfDropDownBase),
                new PropertyMetadata(true));

        /// <summary>
        /// The DependencyProperty backing the <see cref="ShowSubmitButtons"/> property.
        /// </summary>
        public static readonly DependencyProperty ShowSubmitButtonsProperty =
            DependencyProperty.Register(
                nameof(ShowSubmitButtons),
                typeof(bool),
                typeof(SfDropDownBase),
                new PropertyMetadata(true));

        /// <summary>
        /// The DependencyProperty backing the <see cref="IsOpen"/> property.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(
                nameof(IsOpen),
                typeof(bool),
                typeof(SfDropDownBase),
                new PropertyMetadata(false, OnIsOpenChanged));

        #endregion
        
        #region Variables

        /// <summary>
        /// Initializing the button.
        /// </summary>
        private Button primaryButton;

        /// <summary>
        /// Initializing the button.
        /// </summary>
        private Button secondaryButton;

        /// <summary>
        /// Defines the flyout used to display dropdown values.
        /// </summary>
        private DropDownFlyout flyout;
        
        /// <summary>
        /// Defines the flyout presenter used to display accepter, decline button.
        /// </summary>
        private DropDownFlyoutPresenter flyoutPresenter;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfDropDownBase"/> class.
        /// </summary>
        public SfDropDownBase()
        {
            this.DefaultStyleKey = typeof(SfDropDownBase);
            // Before the template is applied the flyout field is null, so setting IsOpen true
            // early only changes the property. Loaded hooks the handlers and retries the open for
            // that case.
            this.Loaded += this.SfDropDownBase_Loaded;
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when specified drop-down is opened.
        /// </summary>
        public event EventHandler DropDownOpened;

        /// <summary>
        /// Occurs when specified drop-down is closed.
        /// </summary>
        public event EventHandler DropDownClosed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the content to be displayed in the drop-down.
        /// </summary>
        /// <value>
        /// The content to be used in drop-down dialog.
        /// </value>
        public object Content
        {
            get { return this.GetValue(ContentProperty); }
            set { this.SetValue(ContentProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the DataTemplate of the content to display the child content.
        /// </summary>
        public DataTemplate ContentTemplate
        {
            get { return this.GetValue(ContentTemplateProperty) as DataTemplate; }
            set { this.SetValue(ContentTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DataTemplate of the caret-down symbol.
        /// </summary>
        public DataTemplate DropDownButtonTemplate
        {
            get { return this.GetValue(DropDownButtonTemplateProperty) as DataTemplate; }
            set { this.SetValue(DropDownButtonTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of drop-down value area.
        /// </summary>
        public double DropDownHeight
        {
            get { return (double)this.GetValue(DropDownHeightProperty); }
            set { this.SetValue(DropDownHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DropDownMode property. This is a dependency property.
        /// </summary>
        public DropDownMode DropDownMode
        {
            get { return (DropDownMode)this.GetValue(DropDownModeProperty); }
            set { this.SetValue(DropDownModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the placement and alignment of the drop-down from target.
        /// </summary>
        public FlyoutPlacementMode DropDownPlacement
        {
            get { return (FlyoutPlacementMode)this.GetValue(DropDownPlacementProperty); }
            set { this.SetValue(DropDownPlacementProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the drop-down is open.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets value that indicates whether the drop-down button should be displayed.
        /// </summary>
        public bool ShowDropDownButton
        {
            get { return (bool)this.GetValue(ShowDropDownButtonProperty); }
            set { this.SetValue(ShowDropDownButtonProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the accept/decline button.
        /// </summary>
        public bool ShowSubmitButtons
        {
            get { return (bool)this.GetValue(ShowSubmitButtonsProperty); }
            set { this.SetValue(ShowSubmitButtonsProperty, value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Release or reset the unmanaged resources used by an instance of this class as specified by the disposing parameter.
        /// </summary>
        public void Dispose() 
        {
            // Derived overrides release their own parts first and then call this base version.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        
        #region Internal Methods
        
        /// <summary>
        /// Used to open the flyout.
        /// </summary>
        internal void OpenFlyout()
        {
            this.OpenDropDown();
        }

        /// <summary>
        /// Used to close the flyout.
        /// </summary>
        internal void CloseFlyout()
        {
            this.CloseDropDown();
        }
        
        /// <summary>
        /// Used to check whether the dropdown is currently open or closed.
        /// </summary>
        /// <returns>true if the drop-down is open; otherwise, false.</returns>
        internal bool IsDropDownOpen()
        {
            // This returns false when no flyout has been found yet or after Dispose. It can differ
            // from IsOpen, for example when IsOpen was set before the template was applied.
            if (this.flyout != null)
            {
                return this.flyout.IsOpen;
            }

            return false;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Invoked when <see cref="SfDropDownBase.primaryButton"/> is clicked.
        /// </summary>
        protected virtual void OnPrimaryButtonClicked()
        {
        }

        /// <summary>
        /// Invoked when <see cref="SfDropDownBase.flyoutPresenter"/> accept button is clicked.
        /// </summary>
        protected virtual void OnAcceptButtonClicked()
        {
        }

        /// <summary>
        /// Invoked when <see cref="SfDropDownBase.flyoutPresenter"/> decline button is clicked.
        /// </summary>
        protected virtual void OnDeclineButtonClicked()
        {
        }
        
        /// <summary>
        /// Builds the visual tree for the control when a new template is applied.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are removed from the old parts before the fields are replaced. Without
            // this, re-templating would leave the previous buttons and flyout still wired to this
            // control.
            this.UnHookEvents();
            this.primaryButton = this.GetTemplateChild("PrimaryButton") as Button;
             
            this.secondaryButton = this.GetTemplateChild("SecondaryButton") as Button;
            
            // The flyout is attached to the control itself, not taken from the template. A derived
            // class must attach a DropDownFlyout before the template is applied, or opening and
            // toggling do nothing.
            this.flyout = FlyoutBase.GetAttachedFlyout(this) as DropDownFlyout;

            this.HookEvents();
            // The template must define the DropDown and Split states. Any other mode value leaves
            // the visual state unchanged.
            if (this.DropDownMode == DropDownMode.DropDown)
            {
                VisualStateManager.GoToState(this, "DropDown", false);
            }
            else if (this.DropDownMode == DropDownMode.Split)
            {
                VisualStateManager.GoToState(this, "Split", false);
            }
        }

        /// <summary>
        /// Provides handling for the <see cref="UIElement.KeyDown"/> event that occurs when a key is pressed while the control has focus. In this case, KeyDown events occur<see cref="SfDropDownBase"/>
        /// as well as<see cref="SfDropDownBase.primaryButton"/> and <see cref="SfDropDownBase.secondaryButton"/>.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            if (e == null)
            {
               throw new ArgumentNullException(nameof(e));
            }

            base.OnKeyDown(e); if (!this.IsEnabled)
            {
                return;
            }

            // KeyDown only shows the pressed look. The action runs on KeyUp, as a button acts on
            // release. Split mode presses the primary button; DropDown mode presses the secondary
            // one.
            if (e.Key == VirtualKey.Space || e.Key == VirtualKey.Enter)
            {
                if (this.DropDownMode == DropDownMode.Split)
                {
                    if (this.primaryButton != null)
                    {
                        VisualStateManager.GoToState(this.primaryButton, "Pressed", true);
                    }
                }
                else
                {
                    if (this.secondaryButton != null)
                    {
                        VisualStateManager.GoToState(this.secondaryButton, "Pressed", true);
                    }
                }
            }
        }

        /// <summary>
        /// Provides handling for the <see cref="UIElement.KeyUp"/> event that occurs when a key is released while the control has focus. In this case, KeyUp event occur<see cref="SfDropDownBase"/> as well as
        /// occurs<see cref="SfDropDownBase.primaryButton"/> and <see cref="SfDropDownBase.secondaryButton"/>.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnKeyUp(KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            base.OnKeyUp(e);

            if (!this.IsEnabled)
            {
                return;
            }
            
            // In Split mode, Space and Enter run the primary action without opening the popup. In
            // DropDown mode they toggle it.
            if (e.Key == VirtualKey.Space || e.Key == VirtualKey.Enter)
            {
                if (this.DropDownMode == DropDownMode.Split)
                {
                    if (this.primaryButton != null)
                    {
                        // The primary action runs only when the PrimaryButton template part
                        // exists.
                        this.OnPrimaryButtonClicked();
                        VisualStateManager.GoToState(this.primaryButton, "Normal", true);
                    }
                }

                if (this.DropDownMode == DropDownMode.DropDown)
                {
                    if (this.secondaryButton != null)
                    {
                        VisualStateManager.GoToState(this.secondaryButton, "Normal", true);
                    }

                    this.ToggleDropDownVisibility();
                }
            }
            else if (e.Key == VirtualKey.F4 || (e.KeyStatus.IsMenuKeyDown && e.Key == VirtualKey.Down))
            {
                this.ToggleDropDownVisibility();
            }
        }

        /// <summary>
        /// Represents a method that will handle any changes in the<see cref="SfDropDownBase"/>flyout presenter or <see cref="SfDropDownBase"/> accepter and decline button.
        /// </summary>
        protected virtual void OpenDropDown()
        {
            // Setting IsOpen re-enters this method once through OnIsOpenChanged. The guard keeps
            // that nested call from setting it again. Both the direct call and the property change
            // end up running the show logic below.
            if (!this.IsOpen)
            {
                this.IsOpen = true;
            }

            if (this.flyout != null && !this.flyout.IsOpen)
            {
                // Placement is read at each open, so a change to DropDownPlacement applies from
                // the next opening.
                FlyoutShowOptions options = new FlyoutShowOptions();
                options.Placement = this.DropDownPlacement;
                this.flyout.ShowAt(this, options);
            }
        }

        /// <summary>
        /// Closes the Control.
        /// </summary>
        protected virtual void CloseDropDown()
        {
            // Setting IsOpen from true to false re-enters through OnIsOpenChanged once. Setting it
            // when it is already false raises no change.
            this.IsOpen = false;
            if (this.flyout != null && this.flyout.IsOpen)
            {
                this.flyout.Hide();
            }
        }

        /// <summary>
        /// Dispose all the registered events.
        /// </summary>
        /// <param name="disposing">Indicates whether the call is from IDisposable.Dispose() method.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Nothing is released when disposing is false. After this, clicks and Loaded no longer
            // reach the control until a new template is applied.
            if (disposing)
            {
                this.UnHookEvents();

                if (this.primaryButton != null)
                {
                    this.primaryButton = null;
                }

                if (this.secondaryButton != null)
                {
                    this.secondaryButton = null;
                }

                if (this.flyout != null)
                {
                    if (this.flyout.Content != null)
                    {
                        // The flyout stays attached to the control. Only its content and this
                        // reference are dropped.
                        this.flyout.Content = null;
                    }
                    this.flyout = null;
                }
                this.Loaded -= this.SfDropDownBase_Loaded;
            }
        }
        #endregion

        #region Static Methods
        
        /// <summary>
        /// Invoked when the <see cref="DropDownMode"/> property changes.
        /// </summary>
        /// <param name="d">The SfDropDownBase control.</param>
        /// <param name="e">Event data for the event.</param>
        private static void OnDropDownModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property is registered on SfDropDownBase, so d is always one.
            var dropDown = d as SfDropDownBase;
            if (dropDown.DropDownMode == DropDownMode.DropDown)
            {
                VisualStateManager.GoToState(dropDown, "DropDown", false);
            }
            else if (dropDown.DropDownMode == DropDownMode.Split)
            {
                VisualStateManager.GoToState(dropDown, "Split", false);
            }
        }

        /// <summary>
        /// Invoked when the <see cref="IsOpen"/> property changes.
        /// </summary>
        /// <param name="d">The SfDropDownBase control.</param>
        /// <param name="e">Event data for the event.</param>
        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dropDown = d as SfDropDownBase;
            // Binding IsOpen therefore opens and closes the popup, just as the direct calls do.
            if ((bool)e.NewValue)
            {
                dropDown.OpenDropDown();
            }
            else
            {
                dropDown.CloseDropDown();
            }
        }

        /// <summary>
        /// keyDown event for the flyout presenter
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnFlyoutPresenterKeyDown(object sender, KeyRoutedEventArgs e)
        {
            // Enter inside the popup acts as accept: it runs the hook and closes. The null
            // arguments are never read by the handler.
            if (e.Key == VirtualKey.Enter)
            {
                this.OnAcceptButtonClick(null, null);
            }
        }
        #endregion


        #region Helper Methods

        /// <summary>
        /// Invoked when <see cref="SfDropDownBase"/> is loaded in the UI.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void SfDropDownBase_Loaded(object sender, RoutedEventArgs e)
        {
            this.HookEvents();

            if (this.IsOpen)
            {
                this.OpenDropDown();
            }
        }

        /// <summary>
        /// Hook the event.
        /// </summary>
        private void HookEvents()
        {
            this.UnHookEvents();
            // Only the parts that exist are hooked, so a template without either button still
            // works. Removing a handler that was never added does nothing, so the repeated unhook
            // is harmless.
            if (this.flyout != null)
            {
                this.flyout.Opening += this.OnFlyoutOpening;
                this.flyout.Opened += this.OnFlyoutOpened;
                this.flyout.Closed += this.OnFlyoutClosed;
            }

            if (this.primaryButton != null)
            {
                this.primaryButton.Click += this.PrimaryButton_Click;
            }

            if (this.secondaryButton != null)
            {
                this.secondaryButton.Click += this.SecondaryButton_Click;
            }
        }

        /// <summary>
        /// Unhook the event.
        /// </summary>
        private void UnHookEvents()
        {
            if (this.flyout != null)
            {
                this.flyout.Opening -= this.OnFlyoutOpening;
                this.flyout.Opened -= this.OnFlyoutOpened;
                this.flyout.Closed -= this.OnFlyoutClosed;
            }
            if (this.primaryButton != null)
            {
                this.primaryButton.Click -= this.PrimaryButton_Click;
            }

            if (this.secondaryButton != null)
            {
                this.secondaryButton.Click -= this.SecondaryButton_Click;
            }
        }

        /// <summary>
        /// Invoked when the opening event to adjust the height of the flyout, and create the flyout presenter.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnFlyoutOpening(object sender, object e)
        {
            if (this.flyout == null)
            {
                return;
            }

            // This is fetched again on every opening. The handlers below attach to whichever
            // presenter this returns.
            this.flyoutPresenter = this.flyout.GetChild();

            // To set the drop-down height and the submit buttons visibility to flyout, and hook the presenter events.
            this.flyout.Height = this.DropDownHeight;
            this.flyout.ShowSubmitButtons = this.ShowSubmitButtons;
            if (this.flyoutPresenter != null)
            {
                this.flyoutPresenter.Loaded += this.OnFlyoutPresenterLoaded;
                this.flyoutPresenter.KeyDown += this.OnFlyoutPresenterKeyDown;
                this.flyoutPresenter.Unloaded += this.OnFlyoutPresenterUnLoaded;
            }
        }

        /// <summary>
        /// Invoked when the flyout is loaded to the tree.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnFlyoutPresenterLoaded(object sender, RoutedEventArgs e)
        {
            // Accept and decline are subscribed only while the presenter is loaded, so clicks on a
            // presenter outside the tree never reach this control.
            if (this.flyoutPresenter != null)
            {
                this.flyoutPresenter.AcceptButtonClicked += this.OnAcceptButtonClick;
                this.flyoutPresenter.DeclineButtonClicked += this.OnDeclineButtonClick;
            }
        }

        /// <summary>
        /// Invoked when the flyout is unloaded fromm the tree.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnFlyoutPresenterUnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.flyoutPresenter != null)
            {
                this.flyoutPresenter.AcceptButtonClicked -= this.OnAcceptButtonClick;
                this.flyoutPresenter.DeclineButtonClicked -= this.OnDeclineButtonClick;
            }
        }

        /// <summary>
        /// Raise the drop-down opened events.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnFlyoutOpened(object sender, object e)
        {
            this.DropDownOpened?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Invoked when the flyout is closed, remove the flyout presenter and unhook the events.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnFlyoutClosed(object sender, object e)
        {
            // This keeps IsOpen in step when the popup closes by any route, including a dismiss
            // that did not go through CloseDropDown.
            this.IsOpen = false;
            if (this.secondaryButton != null)
            {
                VisualStateManager.GoToState(this.secondaryButton, "Normal", true);
            }

            this.DropDownClosed?.Invoke(this, new EventArgs());
            
            // These presenter handlers are added on every Opening and removed only here. Each
            // Opening must be paired with a Closed, or the next opening adds a second set to the
            // presenter.
            if (this.flyoutPresenter != null)
            {
                this.flyoutPresenter.Loaded -= this.OnFlyoutPresenterLoaded;
                this.flyoutPresenter.KeyDown -= this.OnFlyoutPresenterKeyDown;
                this.flyoutPresenter.Unloaded -= this.OnFlyoutPresenterUnLoaded;
            }
        }

        /// <summary>
        /// Invoked when the accept button is clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnAcceptButtonClick(object sender, EventArgs e)
        {
            // The derived hook runs before the popup is closed. Without a flyout the hook still
            // runs but nothing closes.
            this.OnAcceptButtonClicked();
            if (this.flyout != null)
            {
                this.CloseDropDown();
            }
        }

        /// <summary>
        /// Invoked when the decline button is clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnDeclineButtonClick(object sender, EventArgs e)
        {
            this.OnDeclineButtonClicked();
            if (this.flyout != null)
            {
                this.CloseDropDown();
            }
        }

        /// <summary>
        /// Invoked when the primary button is clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void PrimaryButton_Click(object sender, RoutedEventArgs e)
        {
            // Focus is taken so later Enter, Space and F4 presses reach OnKeyDown and OnKeyUp.
            this.Focus(FocusState.Pointer);
            this.OnPrimaryButtonClicked();
            // In Split mode the primary button only runs the action, and the secondary button
            // opens the popup.
            if (this.DropDownMode == DropDownMode.DropDown)
            {
                this.ToggleDropDownVisibility();
            }
        }

        /// <summary>
        /// Invoked when the secondary button is clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void SecondaryButton_Click(object sender, RoutedEventArgs e)
        {
            this.Focus(FocusState.Pointer);
            this.ToggleDropDownVisibility();
        }

        /// <summary>
        /// Used to visible the drop-down.
        /// </summary>
        private void ToggleDropDownVisibility()
        {
            // With no attached flyout, toggling changes nothing, not even IsOpen.
            if (this.flyout == null)
            {
                return;
            }

            // The toggle follows the flyout's own open state, not the IsOpen property.
            if (!this.flyout.IsOpen)
            {
                this.OpenDropDown(); 
            }
            else
            {
                this.CloseDropDown();
            }
        }

        #endregion
    }
}
