using System.ComponentModel;

namespace Syncfusion.UI.Xaml.Core
{
    /// <summary>
    /// Base class for objects that notify listeners of property changes.
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> with this object as the sender.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
