namespace Syncfusion.UI.Xaml.Editors
{
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Input;
    using Syncfusion.UI.Xaml.Core;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Provides data for the <see cref="SfSpinner.ItemPrepared"/> event.
    /// </summary>
    public class SpinnerItemPreparedEventArgs
    {
        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// Gets the item info of the item being prepared.
        /// </summary>
        public ISpinnerItemInfo ItemInfo { get; internal set; }

        /// <summary>
        /// Gets the element associated with the item being prepared.
        /// </summary>
        public SpinnerItem Element { get; internal set; }
    }

    /// <summary>
    /// Provides data for the <see cref="SfSpinner.SelectionChanged"/> event.
    /// </summary>
    public class SpinnerItemSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the old index of the spinner item.
        /// </summary>
        public int OldIndex { get; internal set; }

        /// <summary>
        /// Gets the new index of the spinner item.
        /// </summary>
        public int NewIndex { get; internal set; }

        /// <summary>
        /// Gets the reference of the column where the item's selection index has changed.
        /// </summary>
        public SpinnerColumn SpinnerColumn { get; internal set; }
    }

    /// <summary>
    /// Represents a vertically scrollable column.
    /// </summary>
    public class SpinnerColumn : NotificationObject
    {
        // Store backing fields for properties

        private object header = string.Empty;
        private DataTemplate headerTemplate;
        private bool showHeader;
        private IEnumerable<object> itemsSource;
        private double itemWidth;
        private double minItemWidth;
        /// <summary>
        /// Positive infinity means items have no upper width limit unless one is set.
        /// </summary>
        private double maxItemWidth = double.PositiveInfinity;
        private double itemHeight;
        private DataTemplate itemTemplate;
        private DataTemplateSelector itemTemplateSelector;
        private Style itemContainerStyle;
        private StyleSelector itemContainerStyleSelector;
        /// <summary>
        /// A new column starts with the first item selected.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Wrap-around navigation is on by default.
        /// </summary>
        private bool shouldLoop = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerColumn"/> class.
        /// </summary>
        public SpinnerColumn()
        {
        }

        /// <summary>
        /// Gets or sets the column header for the <see cref="SpinnerColumn"/>.
        /// </summary>
        public object Header
        {
            get
            {
                return this.header;
            }

            set
            {
                // Comparison is by reference here, so assigning a different but equal boxed value
                // still raises PropertyChanged.
                if (this.header != value)
                {
                    this.header = value;
                    this.RaisePropertyChanged("Header");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the header in an <see cref="SpinnerColumn"/> control.
        /// </summary>
        public DataTemplate HeaderTemplate
        {
            get
            {
                return this.headerTemplate;
            }

            set
            {
                if (this.headerTemplate != value)
                {
                    this.headerTemplate = value;
                    this.RaisePropertyChanged("HeaderTemplate");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ShowHeader] is true or false.
        /// </summary>
        /// <value><c>true</c> if show header; otherwise, <c>false</c>.</value> 
        public bool ShowHeader
        {
            get
            {
                return this.showHeader;
            }

            set
            {
                if (this.showHeader != value)
                {
                    this.showHeader = value;
                    this.RaisePropertyChanged("ShowHeader");
                }
            }
        }

        /// <summary>
        /// Gets or sets an IEnumerable collection that is used to generate the content for the <see cref="SpinnerColumn"/>.
        /// </summary>
        public IEnumerable<object> ItemsSource
        {
            get
            {
                return this.itemsSource;
            }

            set
            {
                if (this.itemsSource != value)
                {
                    this.itemsSource = value;
                    this.RaisePropertyChanged("ItemsSource");
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of each item inside the <see cref="SpinnerColumn"/>.
        /// </summary>
        public double ItemWidth
        {
            get
            {
                return this.itemWidth;
            }

            set
            {
                if (this.itemWidth != value)
                {
                    this.itemWidth = value;
                    this.RaisePropertyChanged("ItemWidth");
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum width of each item inside the <see cref="SpinnerColumn"/>.
        /// </summary>
        public double MinItemWidth
        {
            get
            {
                return this.minItemWidth;
            }

            set
            {
                if (this.minItemWidth != value)
                {
                    this.minItemWidth = value;
                    this.RaisePropertyChanged("MinItemWidth");
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum width of each item inside the <see cref="SpinnerColumn"/>.
        /// </summary>
        public double MaxItemWidth
        {
            get
            {
                return this.maxItemWidth;
            }

            set
            {
                if (this.maxItemWidth != value)
                {
                    this.maxItemWidth = value;
                    this.RaisePropertyChanged("MaxItemWidth");
                }
            }
        }

        /// <summary>
        /// Gets or sets the uniform height of each item inside a <see cref="SpinnerColumn"/>.
        /// </summary>
        public double ItemHeight
        {
            get
            {
                return this.itemHeight;
            }

            set
            {
                if (this.itemHeight != value)
                {
                    this.itemHeight = value;
                    this.RaisePropertyChanged("ItemHeight");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> used to display each item in the <see cref="SpinnerColumn"/>.
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get
            {
                return this.itemTemplate;
            }

            set
            {
                if (this.itemTemplate != value)
                {
                    this.itemTemplate = value;
                    this.RaisePropertyChanged("ItemTemplate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataTemplateSelector"/> object that chooses a <see cref="DataTemplate"/> based on custom logic.
        /// </summary>
        public DataTemplateSelector ItemTemplateSelector
        {
            get
            {
                return this.itemTemplateSelector;
            }

            set
            {
                if (this.itemTemplateSelector != value)
                {
                    this.itemTemplateSelector = value;
                    this.RaisePropertyChanged("ItemTemplateSelector");
                }
            }
        }

        /// <summary>
        /// Gets or sets content that chooses a <see cref="StyleSelector"/> for an item in the <see cref="SpinnerColumn"/>.
        /// </summary>
        public StyleSelector ItemContainerStyleSelector
        {
            get
            {
                return this.itemContainerStyleSelector;
            }

            set
            {
                if (this.itemContainerStyleSelector != value)
                {
                    this.itemContainerStyleSelector = value;
                    this.RaisePropertyChanged("ItemContainerStyleSelector");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Style"/> that is applied to the container element generated for an item in the <see cref="SpinnerColumn"/>.
        /// </summary>
        public Style ItemContainerStyle
        {
            get
            {
                return this.itemContainerStyle;
            }

            set
            {
                if (this.itemContainerStyle != value)
                {
                    this.itemContainerStyle = value;
                    this.RaisePropertyChanged("ItemContainerStyle");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that represents the selectedIndex in an <see cref="SpinnerColumn"/>.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }

            set
            {
                if (this.selectedIndex != value)
                {
                    // The column's selection hooks and the spinner view are notified before
                    // PropertyChanged is raised for SelectedIndex.
                    int oldIndex = this.selectedIndex;
                    this.selectedIndex = value;
                    var args = new SpinnerItemSelectionChangedEventArgs()
                    {
                        SpinnerColumn = this,
                        NewIndex=value,
                        OldIndex=oldIndex
                    };
                    this.OnSelectedIndexChanged(args);
                    this.RaisePropertyChanged("SelectedIndex");                    
                }
            }
        }

        /// <summary>
        /// Gets or sets whether [ShouldLoop] is true or false.
        /// </summary>
        /// <value><c>true</c> if column should loop; otherwise, <c>false</c>.</value> 
        public bool ShouldLoop
        {
            get
            {
                return this.shouldLoop;
            }
            set
            {
                if (this.shouldLoop != value)
                {
                    this.shouldLoop = value;
                    this.RaisePropertyChanged("ShouldLoop");
                }
            }
        }

        /// <summary>
        /// Gets the current selected item in the <see cref="SpinnerColumn"/>.
        /// </summary>
        /// <value>The selected item in spinner column</value>
        public virtual object SelectedItem
        {
            get
            {
                // -1 is treated as no selection here. ElementAt walks the source on every read, so
                // this getter costs time proportional to the index.
                if (this.ItemsSource != null && this.ItemsSource.Any() && this.SelectedIndex != -1)
                {
                    return this.ItemsSource.ElementAt(this.SelectedIndex);
                }

                return null;
            }
        }

        internal SpinnerColumnView ColumnView { get; set; }

        /// <summary>
        /// Notifies the <see cref="SpinnerColumn"/> that its item has been readied for display.
        /// </summary>
        /// <param name="itemInfo">The item that is being prepared.</param>
        /// <param name="spinnerItem">The <see cref="SpinnerItem"/> that displays the item.</param>
        public virtual void ItemPrepared(ISpinnerItemInfo itemInfo, SpinnerItem spinnerItem)
        {
            if (spinnerItem == null || itemInfo == null)
            {
                return;
            }

            // This only ever disables a container. It never sets IsEnabled back to true, and it
            // never disables containers marked AllowNavigationOnBlackout.
            if (!itemInfo.IsEnabled && spinnerItem.IsEnabled && !spinnerItem.AllowNavigationOnBlackout)
            {
                spinnerItem.IsEnabled = itemInfo.IsEnabled;
            }

            // Blackout items stay enabled, so they remain reachable by navigation, but they take
            // the Disabled visual state. Disabled wins over Selected.
            if (!spinnerItem.IsEnabled || spinnerItem.AllowNavigationOnBlackout)
            {                
                VisualStateManager.GoToState(spinnerItem, "Disabled", false);
            }
            else if (spinnerItem.IsSelected)
            {                
                VisualStateManager.GoToState(spinnerItem, "Selected", false);
            }
            else
            {                
                VisualStateManager.GoToState(spinnerItem, "Normal", false);
            }
        }

        /// <summary>
        /// Called when item's selected index change.
        /// </summary>
        /// <param name="eventArgs">The event arguments of the column show selected item.</param>
        protected virtual void OnSelectionChanged(SpinnerItemSelectionChangedEventArgs eventArgs)
        {            
        }

        private void OnSelectedIndexChanged(SpinnerItemSelectionChangedEventArgs args)
        {
            // Without an ItemsSource the index is neither validated nor announced; only
            // PropertyChanged is raised by the setter.
            if (ItemsSource == null)
            {
                return;
            }

            // Valid indexes are 0 to Count - 1, so -1 is rejected while an ItemsSource is set.
            // Count() enumerates the whole source.
            if ((args.NewIndex >= ItemsSource.Count() || args.NewIndex < 0))
            {
                throw new ArgumentOutOfRangeException(nameof(SelectedIndex).ToString());
            }

            // The range check still runs before a column view exists, but no selection
            // notifications are raised until one is attached.
            if (ColumnView == null){
                return;
            }

            // Added condition to check the SpinnerPanel based on Children count.
            if (ColumnView.SpinnerPanel != null && ColumnView.SpinnerPanel.IsLoaded && ColumnView.SpinnerPanel.Children.Any())
            {
                // The panel is only scrolled once it is loaded and holds containers; otherwise
                // only the notifications below run.
                ColumnView.SpinnerPanel.MoveSelectedItemToCenter (args.NewIndex, canReuseItem: false);
            }
            
            // The overridable hook runs before the owning spinner view is told about the change.
            this.OnSelectionChanged(args);

            // The spinner view is found by walking up the visual tree from the column view. If
            // none is found, only the hook above is notified.
            SpinnerView spinnerView = VisualTree.FindAscendant<SpinnerView>(ColumnView);
            if (spinnerView != null)
            {
                spinnerView.OnSelectionChanged(args);
            }
        }
    }

    /// <summary>
    /// Represents a collection of <see cref="SpinnerColumn"/>.
    /// </summary>
    public class SpinnerColumns : ObservableCollection<SpinnerColumn>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpinnerColumns"/> class.
        /// </summary>
        public SpinnerColumns()
        {
        }
    }
}
