namespace Syncfusion.UI.Xaml.Editors
{
    using System;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;

    /// <summary>
    /// Represents the content of a <see cref="DropDownFlyout"/>, with its accept ("OkButton") and
    /// decline ("CancelButton") buttons in the "AcceptDismissHostGrid" part.
    /// </summary>
    public class DropDownFlyoutPresenter : ContentControl
    {
        #region Dependency Properties

        /// <summary>
        /// The DependencyProperty backing the <see cref="ShowSubmitButtons"/> property.
        /// </summary>
        public static readonly DependencyProperty ShowSubmitButtonsProperty =
            DependencyProperty.Register(
                nameof(ShowSubmitButtons),
                typeof(bool),
                typeof(DropDownFlyoutPresenter),
                new PropertyMetadata(true, OnShowSubmitButtonsChanged));

        #endregion

        #region Fields

        /// <summary>
        /// The accept button of the template.
        /// </summary>
        private Button acceptButton;

        /// <summary>
        /// The decline button of the template.
        /// </summary>
        private Button declineButton;

        /// <summary>
        /// The grid that hosts the accept and decline buttons.
        /// </summary>
        private FrameworkElement acceptDismissHost;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownFlyoutPresenter"/> class.
        /// </summary>
        public DropDownFlyoutPresenter()
        {
            this.DefaultStyleKey = typeof(DropDownFlyoutPresenter);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the accept button is clicked.
        /// </summary>
        public event EventHandler AcceptButtonClicked;

        /// <summary>
        /// Occurs when the decline button is clicked.
        /// </summary>
        public event EventHandler DeclineButtonClicked;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the accept and decline buttons are shown.
        /// </summary>
        public bool ShowSubmitButtons
        {
            get { return (bool)this.GetValue(ShowSubmitButtonsProperty); }
            set { this.SetValue(ShowSubmitButtonsProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Hooks the accept and decline buttons of the new template.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.acceptButton != null)
            {
                this.acceptButton.Click -= this.OnAcceptButtonClick;
            }

            if (this.declineButton != null)
            {
                this.declineButton.Click -= this.OnDeclineButtonClick;
            }

            this.acceptButton = this.GetTemplateChild("OkButton") as Button;
            this.declineButton = this.GetTemplateChild("CancelButton") as Button;
            this.acceptDismissHost = this.GetTemplateChild("AcceptDismissHostGrid") as FrameworkElement;
            if (this.acceptButton != null)
            {
                this.acceptButton.Click += this.OnAcceptButtonClick;
            }

            if (this.declineButton != null)
            {
                this.declineButton.Click += this.OnDeclineButtonClick;
            }

            this.UpdateSubmitButtonsVisibility();
        }

        /// <summary>
        /// Invoked when <see cref="ShowSubmitButtons"/> changes.
        /// </summary>
        /// <param name="d">The presenter.</param>
        /// <param name="e">Event data for the event.</param>
        private static void OnShowSubmitButtonsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DropDownFlyoutPresenter)?.UpdateSubmitButtonsVisibility();
        }

        /// <summary>
        /// Shows or hides the buttons' host as <see cref="ShowSubmitButtons"/> says.
        /// </summary>
        private void UpdateSubmitButtonsVisibility()
        {
            if (this.acceptDismissHost != null)
            {
                this.acceptDismissHost.Visibility = this.ShowSubmitButtons ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Raises <see cref="AcceptButtonClicked"/>.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnAcceptButtonClick(object sender, RoutedEventArgs e)
        {
            this.AcceptButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises <see cref="DeclineButtonClicked"/>.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnDeclineButtonClick(object sender, RoutedEventArgs e)
        {
            this.DeclineButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
