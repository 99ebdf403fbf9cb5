using System;
using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// This class helps to bind the data item
    /// by notifying the data item whenever it changes.
    /// </summary>
    public class DateTimeFieldItemInfo : NotificationObject, ISpinnerItemInfo
    {
        #region Fields

        /// <summary>
        /// Specifies the display text.
        /// </summary>
        private string displayText = string.Empty;


        /// <summary>
        /// Specifies whether the item is enabled/disabled.
        /// </summary>
        private bool isEnabled = true;

        /// <summary>
        /// Specifies the data value.
        /// </summary>
        private object item;

        /// <summary>
        /// This field, holds the Date value.
        /// </summary>
        DateTimeOffset? date = null;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the date time. </summary>
        public DateTimeOffset? DateTime
        {
            get => date; internal set
            {
                // DateTimeOffset equality compares the UTC instant, so the same moment with a
                // different offset raises no change.
                if (value != date)
                {
                    this.date = value;
                    RaisePropertyChanged(nameof(DateTime));
                }
            }
        }

        /// <summary>
        /// Setting this raises no change notification, so bindings won't see updates.
        /// </summary>
        public DateTimeField Field { get;  internal set; }

        /// <summary>
        /// Gets or sets the display text. </summary>
        /// <value>The display text.</value>
        public string DisplayText
        {
            get
            {
                return displayText;
            }

            set
            {
                if (value != this.displayText)
                {
                    this.displayText = value;
                    // The item is replaced by the display text before DisplayText raises its own
                    // change, so listeners see Item change first and any earlier data value is
                    // lost.
                    this.Item = this.DisplayText;
                    RaisePropertyChanged(nameof(DisplayText));
                }
            }
        }

        /// <summary>
        /// Gets or sets the data items.
        /// </summary>
        /// <value>The item.</value>
        public object Item
        {
            get
            {
                return item;
            }

            internal set
            {
                // Both sides are typed as object, so this is reference comparison: an equal string
                // held in a different instance still counts as a change and raises notification.
                if (value != this.item)
                {
                    this.item = value;
                    RaisePropertyChanged(nameof(Item));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value of an item is enabled. </summary>
        /// <value><c>true</c> if this item is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }

            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged(nameof(IsEnabled));
                }
            }
        }

        #endregion
    }
}
