using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using Windows.Foundation;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The <see cref="SfPicker"/> can be used to create a picker view that lists a set of items and allows users to select items from a drop-down. 
    /// It also has the SfDateTimeEdit functionality to edit the date and time columns.
    /// </summary>
    public partial class SfPicker : SfDropDownBase
    {
        #region Static Fields
        /// <summary>
        /// Using a DependencyProperty as the backing store for Columns.
        /// This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register("Columns", typeof(SpinnerColumns), typeof(SfPicker), new PropertyMetadata(null, OnColumnsChanged));

        /// <summary>
        /// Using a DependencyProperty as the backing store for VisibleItemsCount.
        /// This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty VisibleItemsCountProperty =
            DependencyProperty.Register("VisibleItemsCount", typeof(int), typeof(SfPicker), new PropertyMetadata(-1, OnVisibleItemsCountChanged));

        /// <summary>
        /// Gets or sets the value indicating whether to show the column header in flyout view.
        /// </summary>

        public static readonly DependencyProperty ShowColumnHeadersProperty =
            DependencyProperty.Register("ShowColumnHeaders", typeof(bool), typeof(SfPicker), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets the height of each item contains within the <see cref="SpinnerView"/> component.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double), typeof(SfPicker), new PropertyMetadata(40d));

        /// <summary>
        /// Gets or sets the width of each item contains within the <see cref="SpinnerView"/> component.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register("ItemWidth", typeof(double), typeof(SfPicker), new PropertyMetadata(80d));
        /// <summary>
        /// Gets or sets the minimum width of each item contains within the <see cref="SpinnerView"/> component.
        /// </summary>
        public static readonly DependencyProperty MinItemWidthProperty =
            DependencyProperty.Register("MinItemWidth", typeof(double), typeof(SfPicker), new PropertyMetadata(0d));

        /// <summary>
        /// Gets or sets the maximum width of each item contains within the <see cref="SpinnerView"/> component.
        /// </summary>
        public static readonly DependencyProperty MaxItemWidthProperty =
            DependencyProperty.Register("MaxItemWidth", typeof(double), typeof(SfPicker), new PropertyMetadata(double.PositiveInfinity));

        /// <summary>
        /// Gets or sets the header template of flyout view.
        /// </summary>
        public static readonly DependencyProperty DropDownHeaderTemplateProperty =
            DependencyProperty.Register("DropDownHeaderTemplate", typeof(DataTemplate), typeof(SfPicker), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the header of flyout view.
        /// </summary>
        public static readonly DependencyProperty DropDownHeaderProperty =
            DependencyProperty.Register("DropDownHeader", typeof(object), typeof(SfPicker), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the value indicating whether to show the header of flyout view.
        /// </summary>
        public static readonly DependencyProperty ShowDropDownHeaderProperty =
            DependencyProperty.Register("ShowDropDownHeader", typeof(bool), typeof(SfPicker), new PropertyMetadata(false));
        #endregion

        #region Private Fields

        /// <summary>
        /// Read from the attached flyout in OnApplyTemplate; it stays null until then, and Loaded
        /// hooks Opening only if it is set.
        /// </summary>
        private DropDownFlyout flyout;
        private DropDownFlyoutPresenter flyoutPresenter;
        /// <summary>
        /// Only assigned when the flyout opens, so it is null before the first opening.
        /// </summary>
        private SpinnerView spinnerView;
        /// <summary>
        /// Maps each column to the SelectedIndex it had at the last confirmation. Opening the
        /// flyout restores these indexes, so scrolling that was never accepted is discarded.
        /// </summary>
        private Dictionary<SpinnerColumn, int> previousSelectedItem;
        private List<object> selectedItem;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SfPicker"/> class.
        /// </summary>
        public SfPicker()
        {
            // The flyout is attached here rather than in the template, so OnApplyTemplate can
            // always find it.
            if (Columns == null)
            {
                Columns = new SpinnerColumns();
            }
            AttachFlyout();
            this.Loaded += this.OnDropDownSfPickerLoaded;
            this.Unloaded += this.OnDropDownSfPickerUnLoaded;
        }
        #endregion

        #region Public Interface

        /// <summary>
        /// Occurs when the selected <see cref="SpinnerColumn"/> is changed.
        /// </summary>
        /// <remarks>
        /// An event can tells you when something happens in your application, such as a button click or mouse pointer movement.
        /// </remarks>
        /// <example>
        /// <code>
        /// this.spinnerView.SelectionChanged +=new EventHandler&lt;SpinnerItemSelectionChangedEventArgs&gt;(Spinner_SelectionChanged);
        /// </code>
        /// </example>
        public event EventHandler<SpinnerItemSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Occurs when an item of the <see cref="SpinnerView"/> is prepared.
        /// </summary>
        /// <remarks>
        /// An event can tells you when something happens in your application, such as a button click or mouse pointer movement.
        /// </remarks>
        /// <example>
        /// <code>
        /// this.spinnerView.SpinnerItemPrepared +=new EventHandler&lt;SpinnerItemPreparedEventArgs&gt;(spinner_SpinnerItemPrepared);
        /// </code>
        /// </example>
        public event EventHandler<SpinnerItemPreparedEventArgs> ItemPrepared;

        /// <summary>
        /// Gets or sets a collection that used to generate the content of the SfPicker control.
        /// </summary>
        /// <remarks>
        /// The following code example demonstrates how to initialize the <see cref="Columns"/> collection property.
        /// <code>
        ///&lt;picker:SfPicker>
        ///	&lt;picker:SfPicker.Columns>
        ///	&lt;picker:SpinnerColumn ItemsSource= "{Binding june28TimeSlots}" Header = "28 jun" />
        ///	&lt;picker:SpinnerColumn ItemsSource= "{Binding june29TimeSlots}" Header = "29 jun" />
        ///	&lt;picker:SpinnerColumn ItemsSource= "{Binding june30TimeSlots}" Header = "30 jun" />
        ///	&lt;/picker:SfPicker.Columns>
        ///&lt;/picker:SfPicker>
        /// </code>
        /// </remarks>
        /// <seealso cref="SpinnerColumns"/>
        /// <seealso cref="SpinnerColumn"/>
        public SpinnerColumns Columns
        {
            get
            {
                return (SpinnerColumns)this.GetValue(SfPicker.ColumnsProperty);
            }

            set
            {
                this.SetValue(SfPicker.ColumnsProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the number of item to be visible within the <see cref="SpinnerView"/> component.
        /// </summary>        
        /// <value>The default value is -1.</value>
        /// <seealso cref="SpinnerView"/>
        /// <remarks>
        /// The following code example, demonstrates how to initialize the <see cref="VisibleItemsCount"/> in <see cref="SpinnerView"/> component.
        /// <code>
        ///&lt;picker:SfPicker VisibleItemsCount="3">
        ///	&lt;picker:SfPicker.Columns>
        ///     &lt;picker:SpinnerColumn ItemsSource= "{Binding Items}" Header = "Default" />
        ///     &lt;picker:SpinnerColumn ItemsSource= "{Binding Items}" Header = "Late Checkin"/>
        ///	&lt;/picker:SfPicker.Columns>
        ///&lt;/picker:SfPicker>
        /// </code>
        /// </remarks>
        public int VisibleItemsCount
        {
            get
            {
                return (int)this.GetValue(SfPicker.VisibleItemsCountProperty);
            }

            set
            {
                this.SetValue(SfPicker.VisibleItemsCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the column headers is visible to show the column headers.
        /// </summary>
        /// <value>The default value is false.</value>
        /// <seealso cref="Header"/>
        /// <seealso cref="SpinnerColumn"/>
        public bool ShowColumnHeaders
        {
            get
            {
                return (bool)this.GetValue(SfPicker.ShowColumnHeadersProperty);
            }

            set
            {
                this.SetValue(SfPicker.ShowColumnHeadersProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the height of each item contains within the <see cref="SpinnerView"/> component.
        /// </summary>
        /// <value> The default value is 40.</value>
        /// <seealso cref="SpinnerView"/>
        public double ItemHeight
        {
            get
            {
                return (double)this.GetValue(SfPicker.ItemHeightProperty);
            }

            set
            {
                this.SetValue(SfPicker.ItemHeightProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the width of each item contains within the <see cref="SpinnerView"/> component.
        /// </summary>
        /// <value> The default value is 80.</value>
        /// <seealso cref="SpinnerView"/>
        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum width of the item in the <see cref="SpinnerView"/> component
        /// </summary>
        /// <seealso cref="SpinnerView"/>
        public double MinItemWidth
        {
            get { return (double)GetValue(MinItemWidthProperty); }
            set { SetValue(MinItemWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum width width of the item in the <see cref="SpinnerView"/> component.
        /// </summary>
        /// <seealso cref="SpinnerView"/>
        public double MaxItemWidth
        {
            get { return (double)GetValue(MaxItemWidthProperty); }
            set { SetValue(MaxItemWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template that is used for the header of flyout view.
        /// </summary>        
        /// <value>
        /// The default value is null.
        /// </value>
        public DataTemplate DropDownHeaderTemplate
        {
            get { return (DataTemplate)this.GetValue(DropDownHeaderTemplateProperty); }
            set { this.SetValue(DropDownHeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header of flyout view.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        /// <seealso cref="DropDownHeaderTemplate"/>
        public object DropDownHeader
        {
            get { return this.GetValue(DropDownHeaderProperty); }
            set { this.SetValue(DropDownHeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value indicating whether to show the header of flyout view.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        /// <seealso cref="Header"/>
        public bool ShowDropDownHeader
        {
            get { return (bool)this.GetValue(ShowDropDownHeaderProperty); }
            set { this.SetValue(ShowDropDownHeaderProperty, value); }
        }

        /// <summary>
        /// Gets the selected item of <see cref="SfPicker"/>.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        public List<object> SelectedItem
        {
            get { return selectedItem; }
            internal set
            {
                if (selectedItem != value)
                    selectedItem = value;
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Invalidates the items at the specific index of the collection.
        /// </summary>
        /// <param name="columnIndex">Specifies the index of columns collection.</param>
        /// <seealso cref="SpinnerItem"/>
        public void InvalidateColumn(int columnIndex)
        {
            if (this.Columns == null || !this.Columns.Any())
            {
                return;
            }
            // columnIndex must be a valid index into Columns; only a null or empty collection is
            // guarded against.
            SpinnerColumn column = this.Columns[columnIndex];
            if (column != null && column.ColumnView != null && column.ColumnView.SpinnerPanel != null)
            {
                // Only items currently realized in the panel are visited.
                foreach (SpinnerItem item in column.ColumnView.SpinnerPanel.Children)
                {
                    ISpinnerItemInfo info = item.DataContext as ISpinnerItemInfo;
                    if (info != null && info.Item != null)
                    {
                        // Rebuilds the info with the item's current IsEnabled, so ItemPrepared
                        // sees the live enabled state.
                        info = new SpinnerItemInfo() { Item = info.Item, IsEnabled = item.IsEnabled };
                        column.ItemPrepared(info, item);
                    }
                }
            }
        }
        /// <summary>
        /// Raises the On Accept button clicked event to update selected item.
        /// </summary>       
        protected override void OnAcceptButtonClicked()
        {
            // With nothing selected, the previous selection and snapshot are kept.
            if (spinnerView != null && spinnerView.SelectedItem != null)
            {
                this.SelectedItem = spinnerView.SelectedItem;
                // The new indexes become what the next opening restores.
                this.UpdatePreviousSelectedItem();
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            this.flyout = FlyoutBase.GetAttachedFlyout(this) as DropDownFlyout;
            base.OnApplyTemplate();
        }
        #endregion

        #region Method

        private static void OnVisibleItemsCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            SfPicker picker = obj as SfPicker;
            // Clearing Height lets the spinner remeasure for the new count. This only happens when
            // DropDownHeight is automatic and the flyout has opened at least once.
            if (double.IsNaN(picker.DropDownHeight) && picker.spinnerView != null)
            {
                picker.spinnerView.Height = double.NaN;
            }
        }

        private static void OnColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfPicker picker = d as SfPicker;
            // Snapshot tracking is wired only if ShowSubmitButtons is already true when Columns is
            // assigned. The constructor assigns Columns before any property can be set.
            if (!picker.ShowSubmitButtons)
            {
                return;
            }
            var oldCollection = e.OldValue as SpinnerColumns;
            var newCollection = e.NewValue as SpinnerColumns;

            if (oldCollection != null)
            {
                // Detaching the old handler keeps a replaced collection from updating this
                // picker's snapshot.
                oldCollection.CollectionChanged -= picker.OnColumnsItemChanged;
            }
            if (newCollection != null)
            {
                newCollection.CollectionChanged += picker.OnColumnsItemChanged;
                // An empty collection leaves the snapshot as it was.
                if (newCollection.Any())
                    picker.UpdatePreviousSelectedItem();
            }
        }

        #region EventHandler

        private void OnDropDownSfPickerLoaded(object sender, RoutedEventArgs e)
        {
            // Subscriptions are paired with Unloaded, so a picker that is loaded again does not
            // gain duplicate handlers.
            this.DropDownClosed += this.OnDropDownClosed;
            if (this.flyout != null)
            {
                this.flyout.Opening += this.OnFlyoutOpening;
            }
        }

        private void OnDropDownSfPickerUnLoaded(object sender, RoutedEventArgs e)
        {
            this.DropDownClosed -= this.OnDropDownClosed;
            if (this.flyout != null)
            {
                this.flyout.Opening -= this.OnFlyoutOpening;
            }
        }

        private void OnFlyoutOpening(object sender, object e)
        {
            // Nothing is wired until the flyout has content, so an empty flyout opens without
            // picker settings applied.
            if (this.flyout.Content == null)
            {
                return;
            }
            this.spinnerView = this.flyout.Content as SpinnerView;
            if (this.spinnerView == null && this.flyout.Content is DependencyObject)
            {
                // Covers content that wraps the spinner, such as a templated container.
                this.spinnerView = this.flyout.Content.FindDescendant<SpinnerView>();
            }

            if (this.spinnerView != null)
            {
                this.flyoutPresenter = this.flyout.GetChild();
                if (this.flyoutPresenter != null)
                {
                    // These handlers are added on every opening and removed in OnDropDownClosed.
                    // Keep the two methods in step, or each opening stacks another handler.
                    this.flyoutPresenter.Loaded += this.OnFlyoutPresenterLoaded;
                    this.flyoutPresenter.KeyUp += this.OnFlyoutPresenterKeyUp;
                }
                this.spinnerView.SelectionChanged += this.OnSpinnerViewSelectionChanged;
                this.spinnerView.SpinnerItemPrepared += this.OnSpinnerItemPrepared;
                // Settings are copied on each opening, so changes made while the drop-down is
                // closed take effect the next time it opens.
                this.spinnerView.Columns = this.Columns;
                this.spinnerView.VisibleItemsCount = this.VisibleItemsCount;
                this.spinnerView.ShowColumnHeaders = this.ShowColumnHeaders;
                this.spinnerView.ItemHeight = this.ItemHeight;
                this.spinnerView.ItemWidth = this.ItemWidth;
                this.spinnerView.MinItemWidth = this.MinItemWidth;
                this.spinnerView.MaxItemWidth = this.MaxItemWidth;
                this.spinnerView.ShowHeader = this.ShowDropDownHeader;
                this.spinnerView.Header = this.DropDownHeader;
                this.spinnerView.HeaderTemplate = this.DropDownHeaderTemplate;
                // Only in confirm mode: indexes are reset to the last accepted values, undoing
                // scrolling from a cancelled session. Setting an index only when it differs avoids
                // raising needless selection changes.
                if (this.ShowSubmitButtons && this.previousSelectedItem != null && this.previousSelectedItem.Any())
                {
                    foreach (var item in this.previousSelectedItem)
                    {
                        var column = item.Key;
                        if (column.SelectedIndex != item.Value)
                            column.SelectedIndex = item.Value;
                    }
                }
            }
        }

        private void OnFlyoutPresenterLoaded(object sender, RoutedEventArgs e)
        {
            // The presenter follows the spinner's width, so the flyout chrome matches the columns.
            this.flyoutPresenter.Width = this.spinnerView.Width;
            this.UpdateSpinnerViewHeight();
        }

        private void OnFlyoutPresenterKeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Enter commits in the same way as the accept button, but only when submit buttons are
            // shown.
            if (e.Key == Windows.System.VirtualKey.Enter && this.ShowSubmitButtons && this.spinnerView != null && this.spinnerView.SelectedItem != null)
            {
                this.SelectedItem = this.spinnerView.SelectedItem;
                this.UpdatePreviousSelectedItem();
            }
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (this.spinnerView != null)
            {
                this.spinnerView.SelectionChanged -= this.OnSpinnerViewSelectionChanged;
                this.spinnerView.SpinnerItemPrepared -= this.OnSpinnerItemPrepared;
            }
            if (this.flyoutPresenter != null)
            {
                this.flyoutPresenter.Loaded -= this.OnFlyoutPresenterLoaded;
                this.flyoutPresenter.KeyUp -= this.OnFlyoutPresenterKeyUp;
            }
        }

        private void OnSpinnerViewSelectionChanged(object sender, SpinnerItemSelectionChangedEventArgs e)
        {
            // Without submit buttons every scroll commits at once. With them, SelectedItem waits
            // for acceptance.
            if (this.spinnerView != null && !this.ShowSubmitButtons)
            {
                this.SelectedItem = this.spinnerView.SelectedItem;
            }
            // Raised in both modes, so when confirmation is required, handlers also see selections
            // that are not yet accepted.
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, e);
            }
        }

        private void OnSpinnerItemPrepared(object sender, SpinnerItemPreparedEventArgs e)
        {
            if (this.ItemPrepared != null)
            {
                // Forwards the spinner view's sender, not this picker.
                this.ItemPrepared(sender, e);
            }
        }

        private void UpdatePreviousSelectedItem()
        {
            if (this.previousSelectedItem != null)
            {
                this.previousSelectedItem = null;
            }
            // An empty Columns leaves the snapshot null, which OnFlyoutOpening treats as nothing
            // to restore.
            foreach (SpinnerColumn column in this.Columns)
            {
                if (this.previousSelectedItem == null)
                {
                    this.previousSelectedItem = new Dictionary<SpinnerColumn, int>();
                }
                // Dictionary.Add throws if the same column instance appears twice in Columns.
                this.previousSelectedItem.Add(column, column.SelectedIndex);
            }
        }

        private void OnColumnsItemChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!this.ShowSubmitButtons)
            {
                return;
            }
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only the first new item is tracked. Re-adding a column that is already in the
                // snapshot makes Add throw.
                if ((e.NewItems[0] is SpinnerColumn))
                {
                    if (this.previousSelectedItem == null)
                    {
                        this.previousSelectedItem = new Dictionary<SpinnerColumn, int>();
                    }
                    this.previousSelectedItem.Add(e.NewItems[0] as SpinnerColumn, (e.NewItems[0] as SpinnerColumn).SelectedIndex);
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if ((e.OldItems[0] is SpinnerColumn))
                {
                    SpinnerColumn column = e.OldItems[0] as SpinnerColumn;
                    if (this.previousSelectedItem != null && this.previousSelectedItem.ContainsKey(column))
                    {
                        this.previousSelectedItem.Remove(column);
                    }
                }
            }

            // After a Reset the snapshot is dropped entirely, so nothing is restored until the
            // next confirmation rebuilds it.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.previousSelectedItem = null;
            }
        }

        private void UpdateSpinnerViewHeight()
        {
            if (this.spinnerView.Columns == null || this.spinnerView.Columns.Count < 1)
            {
                return;
            }
            // Starting from NaN lets the spinner size itself whenever no branch below fixes a
            // height.
            this.spinnerView.Height = double.NaN;

            if (double.IsNaN(this.DropDownHeight))
            {
                // With a positive VisibleItemsCount the height stays automatic, so the spinner
                // sizes to that many items.
                if (VisibleItemsCount <= 0)
                {
                    double headerHeight = 0;
                    // Each visible header adds 40. For example, both headers give 280 + 80 = 360,
                    // and one header gives 320.
                    if (this.ShowColumnHeaders && this.ShowDropDownHeader)
                        headerHeight = 80;
                    else if (this.ShowColumnHeaders || this.ShowDropDownHeader)
                        headerHeight = 40;

                    this.spinnerView.Height = 280 + headerHeight;
                }
            }
            else
            {
                // An explicit DropDownHeight overrides the count-based sizing.
                this.spinnerView.Height = this.DropDownHeight;
            }

        }
        #endregion
        
        private void AttachFlyout()
        {
            var flyout = new DropDownFlyout();
            // The zero border keeps the spinner from drawing a second frame inside the flyout.
            flyout.Content = new SpinnerView() { BorderThickness = new Thickness(0) };
            FlyoutBase.SetAttachedFlyout(this, flyout);
        }
        #endregion
    }
}
