namespace Syncfusion.UI.Xaml.Editors
{
    using Microsoft.UI.Xaml.Controls;

    /// <summary>
    /// Represents the flyout of a drop-down editor, shown in a <see cref="DropDownFlyoutPresenter"/>
    /// with accept and decline buttons.
    /// </summary>
    public class DropDownFlyout : Flyout
    {
        #region Fields

        /// <summary>
        /// The presenter made by <see cref="CreatePresenter"/>; null until the flyout first opens.
        /// </summary>
        private DropDownFlyoutPresenter presenter;

        /// <summary>
        /// The height of the presenter.
        /// </summary>
        private double height = double.NaN;

        /// <summary>
        /// Whether the presenter shows the accept and decline buttons.
        /// </summary>
        private bool showSubmitButtons = true;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the height of the drop-down; NaN sizes it to its content.
        /// </summary>
        public double Height
        {
            get
            {
                return this.height;
            }

            set
            {
                this.height = value;
                var child = this.GetChild();
                if (child != null)
                {
                    child.Height = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the accept and decline buttons are shown.
        /// </summary>
        public bool ShowSubmitButtons
        {
            get
            {
                return this.showSubmitButtons;
            }

            set
            {
                this.showSubmitButtons = value;
                var child = this.GetChild();
                if (child != null)
                {
                    child.ShowSubmitButtons = value;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the presenter that shows the flyout's content.
        /// </summary>
        /// <returns>The presenter, or null before the flyout first opens.</returns>
        internal virtual DropDownFlyoutPresenter GetChild()
        {
            return this.presenter;
        }

        /// <summary>
        /// Creates the <see cref="DropDownFlyoutPresenter"/> that shows the content.
        /// </summary>
        /// <returns>The presenter.</returns>
        protected override Control CreatePresenter()
        {
            this.presenter = new DropDownFlyoutPresenter();
            this.presenter.Height = this.Height;
            this.presenter.Content = this.Content;
            this.presenter.ShowSubmitButtons = this.ShowSubmitButtons;
            return this.presenter;
        }

        #endregion
    }
}
