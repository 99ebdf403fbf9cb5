/*
 * Drop-down flyout whose popup content is a DateRangeFlyoutPresenter; CreatePresenter builds that
 * presenter and GetChild hands the same instance to the base flyout code.
 */
using Microsoft.UI.Xaml.Controls;
using Syncfusion.UI.Xaml.Editors;
namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Represents the DateRangeFlyout control which has a underlying <see cref="SfCalendar" /> control.
    /// </summary>
    public class DateRangeFlyout : DropDownFlyout
    {

        #region Fields

        private DropDownFlyoutPresenter flyoutPresenter;
        #endregion Fields

        #region Constructor
        public DateRangeFlyout()
            : base()
        {           
        }

        #endregion

        internal override DropDownFlyoutPresenter GetChild()
        {
            return flyoutPresenter;
        }

        /// <summary>
        /// Height, Content and ShowSubmitButtons are copied once, here. GetChild returns null until
        /// this has run.
        /// </summary>
        protected override Control CreatePresenter()
        {
            flyoutPresenter = new DateRangeFlyoutPresenter();
            flyoutPresenter.Height = Height;
            flyoutPresenter.Content = Content;
            flyoutPresenter.ShowSubmitButtons = ShowSubmitButtons;
            return flyoutPresenter;
        }
    }
}
