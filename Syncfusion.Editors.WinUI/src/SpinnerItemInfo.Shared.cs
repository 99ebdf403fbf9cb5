namespace Syncfusion.UI.Xaml.Editors
{
    using Syncfusion.UI.Xaml.Core;

    /// <summary>
    /// Represents an item inside <see cref="SfSpinner"/> control.
    /// </summary>
    public class SpinnerItemInfo : NotificationObject, Editors.ISpinnerItemInfo
    {
        private object item;
        /// <summary>
        /// Items are enabled unless marked otherwise.
        /// </summary>
        private bool isEnabled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerItemInfo" /> class.
        /// </summary>
        public SpinnerItemInfo()
        {
        }

        /// <summary>
        /// Gets the item represented by the item info.
        /// </summary>
        public object Item
        {
            get
            {
                return this.item;
            }

            // Only this assembly can set Item.
            internal set
            {
                // This is a reference comparison, so an equal but distinct boxed value still
                // raises PropertyChanged.
                if (value != this.item)
                {
                    this.item = value;
                    this.RaisePropertyChanged("Item");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item inside the SpinnerItemInfo is enabled or not.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                if (this.isEnabled != value)
                {
                    this.isEnabled = value;
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }
    }
}
