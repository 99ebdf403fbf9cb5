using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Data;
using Windows.Foundation;
using Microsoft.UI.Xaml.Input;
using System.Collections.Specialized;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
	/// <summary>
	/// Represents a control that displays a collection of items in a columnar field.
	/// </summary>
	public class SpinnerView : Control, IDisposable
	{
		#region Dependency Property

		/// <summary>
		/// The DependencyProperty for Columns property.
		/// </summary>
		public static readonly DependencyProperty ColumnsProperty =
			DependencyProperty.Register("Columns", typeof(SpinnerColumns), typeof(SpinnerView), new PropertyMetadata(null, OnColumnsChanged));

		/// <summary>
		/// The DependencyProperty for VisibleItemsCount property.
		/// </summary>
		public static readonly DependencyProperty VisibleItemsCountProperty =
			DependencyProperty.Register("VisibleItemsCount", typeof(int), typeof(SpinnerView), new PropertyMetadata(-1, OnVisibleItemCountChanged));

		/// <summary>
		/// The DependencyProperty for ShowColumnHeaders property.
		/// </summary>
		public static readonly DependencyProperty ShowColumnHeadersProperty =
			DependencyProperty.Register("ShowColumnHeaders", typeof(bool), typeof(SpinnerView), new PropertyMetadata(false, OnShowColumnHeadersChanged));

		/// <summary>
		/// The DependencyProperty for ItemHeight property.
		/// </summary>
		public static readonly DependencyProperty ItemHeightProperty =
			DependencyProperty.Register("ItemHeight", typeof(double), typeof(SpinnerView), new PropertyMetadata(40.0, OnItemHeightChanged));

		/// <summary>
		/// The DependencyProperty for ItemWidth property.
		/// </summary>
		public static readonly DependencyProperty ItemWidthProperty =
			DependencyProperty.Register("ItemWidth", typeof(double), typeof(SpinnerView), new PropertyMetadata(80.0, OnItemWidthChanged));

		/// <summary>
		/// The DependencyProperty for MinItemWidth property.
		/// </summary>
		public static readonly DependencyProperty MinItemWidthProperty =
			DependencyProperty.Register("MinItemWidth", typeof(double), typeof(SpinnerView), new PropertyMetadata(0.0, OnMinItemWidthChanged));

		/// <summary>
		/// The DependencyProperty for MaxItemWidth property.
		/// </summary>
		public static readonly DependencyProperty MaxItemWidthProperty =
			DependencyProperty.Register("MaxItemWidth", typeof(double), typeof(SpinnerView), new PropertyMetadata(double.PositiveInfinity, OnMaxItemWidthChanged));

		/// <summary>
		/// The DependencyProperty for HeaderTemplate property.
		/// </summary>
		public static readonly DependencyProperty HeaderTemplateProperty =
			DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(SpinnerView), new PropertyMetadata(null));

		/// <summary>
		/// The DependencyProperty for Header property.
		/// </summary>
		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register("Header", typeof(object), typeof(SpinnerView), new PropertyMetadata(null));

		/// <summary>
		/// The DependencyProperty for ShowHeader property.
		/// </summary>
		public static readonly DependencyProperty ShowHeaderProperty =
			DependencyProperty.Register("ShowHeader", typeof(bool), typeof(SpinnerView), new PropertyMetadata(false));

		#endregion

		#region Fields

		/// <summary>
		/// Template parts stay null until OnApplyTemplate runs, or if the template lacks them.
		/// </summary>
		private Grid columnsGrid;

		private Border columnsGridBorder;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SpinnerView"/> class.
		/// </summary>
		public SpinnerView()
		{
			this.DefaultStyleKey = typeof(SpinnerView);
			// The metadata default is null, so each instance creates its own collection rather
			// than sharing one. Setting it runs OnColumnsChanged, which hooks CollectionChanged.
			if (this.Columns == null)
			{
				this.Columns = new SpinnerColumns();
			}
			this.SizeChanged += OnSpinnerViewSizeChanged;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the columns in SpinnerView.
		/// </summary>
		public SpinnerColumns Columns
		{
			get { return (SpinnerColumns)this.GetValue(ColumnsProperty); }
			set { this.SetValue(ColumnsProperty, value); }
		}

		/// <summary>
		/// Gets or sets the number of visible items.
		/// </summary>
		/// <value>The number of visible items.</value>
		public int VisibleItemsCount
		{
			get { return (int)GetValue(VisibleItemsCountProperty); }
			set { SetValue(VisibleItemsCountProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show column headers.
		/// </summary>
		/// <value>
		/// It set to <b>false</b> if hide the column headers otherwise it set to <b>true</b>.
		/// The default value is <b>false</b>.
		/// </value>
		public bool ShowColumnHeaders
		{
			get { return (bool)GetValue(ShowColumnHeadersProperty); }
			set { SetValue(ShowColumnHeadersProperty, value); }
		}

		/// <summary>
		/// Gets or sets the width of item
		/// </summary>
		public double ItemWidth
		{
			get { return (double)GetValue(ItemWidthProperty); }
			set { SetValue(ItemWidthProperty, value); }
		}

		/// <summary>
		/// Gets or sets the minimum width of item
		/// </summary>
		public double MinItemWidth
		{
			get { return (double)GetValue(MinItemWidthProperty); }
			set { SetValue(MinItemWidthProperty, value); }
		}

		/// <summary>
		/// Gets or sets the maximum width of item
		/// </summary>
		public double MaxItemWidth
		{
			get { return (double)GetValue(MaxItemWidthProperty); }
			set { SetValue(MaxItemWidthProperty, value); }
		}

		/// <summary>
		/// Gets or sets the height of item
		/// </summary>
		public double ItemHeight
		{
			get { return (double)GetValue(ItemHeightProperty); }
			set { SetValue(ItemHeightProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="DataTemplate"/> of the header.
		/// </summary>
		public DataTemplate HeaderTemplate
		{
			get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
			set { SetValue(HeaderTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the content of the header.
		/// </summary>
		public object Header
		{
			get { return GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value that indicates the visibility of the <see cref="Header"/>.
		/// </summary>
		public bool ShowHeader
		{
			get { return (bool)GetValue(ShowHeaderProperty); }
			set { SetValue(ShowHeaderProperty, value); }
		}

		/// <summary>
		/// Gets the selected item of the SpinnerView.
		/// </summary>
		public List<Object> SelectedItem
		{
			get
			{
				// With no columns this returns null, not an empty list. Otherwise it holds one
				// entry per column, in column order.
				List<Object> result = null;
				foreach (var column in this.Columns)
				{
					if (result == null)
					{
						result = new List<object>();
						result.Add(column.SelectedItem);
					}
					else
					{
						result.Add(column.SelectedItem);
					}
				}
				return result;
			}
		}
		#endregion

		#region Public Events

		/// <summary>
		/// Occurs when <see cref="SpinnerColumn"/> item selection is changed.
		/// </summary>
		public event EventHandler<SpinnerItemSelectionChangedEventArgs> SelectionChanged;

		/// <summary>
		/// Occurs when <see cref="SpinnerColumn"/> items arranged in SpinnerView.
		/// </summary>
		internal event EventHandler<SpinnerItemPreparedEventArgs> SpinnerItemPrepared;
		#endregion

		#region Public Method
		/// <summary>
		/// Invokes when items in spinner changed
		/// </summary>
		/// <param name="eventArgs">The selection changed event data.</param>
		public virtual void OnSelectionChanged(SpinnerItemSelectionChangedEventArgs eventArgs)
		{
			// Null event data is ignored, and no event or automation notification is raised.
			if (eventArgs == null)
				return;

			if (SelectionChanged != null)
			{
				SelectionChanged(this, eventArgs);
			}
			// The public event fires first, then the new item's text is announced to automation
			// clients.
			RaiseSelectionChangedEvent(eventArgs.SpinnerColumn.SelectedItem.ToString());
		}

		/// <summary>
		/// Occurs when <see cref="SpinnerColumn"/> items arranged in the spinner.
		/// </summary>
		/// <param name="index">Index of the column.</param>
		/// <param name="spinnerItemInfo"><see cref="SpinnerItemInfo"/> of spinner item.</param>
		/// <param name="element"><see cref="SpinnerItem"/> instance.</param>
		public virtual void ItemPrepared(int index, ISpinnerItemInfo spinnerItemInfo, SpinnerItem element)
		{
			if (Columns == null || !Columns.Any())
				return;

			var spinnerColumn = this.Columns[index];

			if (SpinnerItemPrepared != null)
			{
				var args = new SpinnerItemPreparedEventArgs()
				{
					Index = index,
					ItemInfo = spinnerItemInfo,
					Element = element
				};
				this.SpinnerItemPrepared(this, args);
				// Handlers may replace ItemInfo. The column receives the replacement, not the
				// original.
				spinnerItemInfo = args.ItemInfo;
			}

			spinnerColumn.ItemPrepared(spinnerItemInfo, element);
		}

		/// <summary>
		/// Releases the resources used by <see cref="SpinnerView"/>.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Invalidates the UI element of specified <paramref name="columnIndex"/>.
		/// </summary>
		/// <param name="columnIndex">Index of the column</param>
		public void InvalidateColumn(int columnIndex)
		{
			if (Columns == null || !Columns.Any())
				return;

			var spinnerColumn = Columns[columnIndex];

			if (spinnerColumn == null || spinnerColumn.ColumnView == null || spinnerColumn.ColumnView.SpinnerPanel == null)
				return;

			foreach (SpinnerItem spinnerItem in spinnerColumn.ColumnView.SpinnerPanel.Children)
			{
				var spinnerItemInfo = spinnerItem.DataContext as ISpinnerItemInfo;
				if (spinnerItemInfo != null && spinnerItemInfo.Item != null)
				{
					// This re-runs preparation for each realized item with fresh info that keeps
					// the item's current IsEnabled.
					spinnerItemInfo = new SpinnerItemInfo()
					{
						Item = spinnerItemInfo.Item,
						IsEnabled = spinnerItem.IsEnabled
					};
					spinnerColumn.ItemPrepared(spinnerItemInfo, spinnerItem);
				}
			}
		}
		#endregion

		#region Internal Method
		/// <summary>
		/// Binds a realized item to its logical position in the column's source, reapplies style
		/// and template, then runs ItemPrepared.
		/// </summary>
		internal virtual void UpdateDataContext(SpinnerItem spinnerItem, SpinnerColumnView columnView)
		{
			if (spinnerItem == null || columnView == null)
				return;

			// These clear values left over from the item's previous content before the new item is
			// prepared.
			spinnerItem.ContentTemplate = null;
			spinnerItem.Style = null;
			spinnerItem.IsEnabled = true;

			var spinnerItemInfo = new SpinnerItemInfo()
			{
				Item = columnView.Column.ItemsSource.ElementAt(spinnerItem.LogicalIndex),
				IsEnabled = spinnerItem.IsEnabled
			};

			spinnerItem.DataContext = spinnerItemInfo;

			UpdateStyle(columnView.Column, spinnerItem);
			UpdateTemplate(columnView.Column, spinnerItem);

			ItemPrepared(Columns.IndexOf(columnView.Column), spinnerItemInfo, spinnerItem);
		}

		internal virtual void OnAnimationCompleted(SpinnerItemsPanel spinnerPanel)
		{
		}
		#endregion

		#region Protected Method

		/// <summary>
		/// Occurs when the template has been applied completely in UI.
		/// </summary>
		protected override void OnApplyTemplate()
		{
			columnsGridBorder = GetTemplateChild("ColumnsGridBorder") as Border;
			columnsGrid = GetTemplateChild("ColumnsGrid") as Grid;

			// Population runs only into an empty grid. When OnColumnsChanged has already filled
			// this grid, the columns are not added twice.
			if (columnsGrid != null && !columnsGrid.Children.Any())
			{
				int i = 0;
				foreach (var column in Columns)
				{
					PopulateItems(column, i);
					i++;
				}
			}

			base.OnApplyTemplate();
		}

		/// <summary>
		/// Creates <see cref="SpinnerViewAutomationPeer"/> instance associated with this control.
		/// </summary>
		/// <returns>The automation peer of this control.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new SpinnerViewAutomationPeer(this);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="SpinnerView"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; 
		/// false to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (Columns != null)
			{
				foreach (var column in Columns)
				{
					column.PropertyChanged -= this.OnDataSourcePropertyChanged;
					if (column.ColumnView != null)
					{
						column.ColumnView.Dispose();
						column.ColumnView = null;
					}
				}
				// Clear runs while CollectionChanged is still hooked, so the grid is emptied.
				// Setting null then lets OnColumnsChanged unhook the collection.
				Columns.Clear();
				Columns = null;
			}

			if (columnsGrid != null)
			{
				columnsGrid = null;
			}

			if (columnsGridBorder != null)
			{
				columnsGridBorder = null;
			}
		}
		#endregion

		#region Private Static Events

		private static void OnColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var spinnerView = d as SpinnerView;
			var oldValue = e.OldValue as SpinnerColumns;
			var newValue = e.NewValue as SpinnerColumns;

			// The old collection is unhooked first so its columns and later adds no longer drive
			// this view.
			if (oldValue != null)
			{
				foreach (var column in oldValue)
				{
					column.PropertyChanged -= spinnerView.OnDataSourcePropertyChanged;
				}

				if (spinnerView.columnsGrid != null &&
					spinnerView.columnsGrid.Children != null)
				{
					spinnerView.columnsGrid.Children.Clear();
				}

				oldValue.CollectionChanged -= spinnerView.OnColumnsItemChanged;
			}

			if (newValue != null)
			{
				newValue.CollectionChanged += spinnerView.OnColumnsItemChanged;

				if (newValue.Any() && spinnerView.columnsGrid != null)
				{
					int i = 0;
					foreach (var col in newValue)
					{
						spinnerView.PopulateItems(col, i);
						i++;
					}
				}
			}
		}

		private static void OnVisibleItemCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var spinnerView = d as SpinnerView;

			// Resizing happens only while Height is unset. An explicit Height is left as is.
			if (spinnerView.VisibleItemsCount > 0 && double.IsNaN(spinnerView.Height))
			{
				spinnerView.UpdateSpinnerViewHeight();
			}
		}

		private static void OnShowColumnHeadersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var spinnerView = d as SpinnerView;

			if (spinnerView.columnsGridBorder != null &&
				spinnerView.VisibleItemsCount > 0 && double.IsNaN(spinnerView.Height))
			{
				// This clears the height computed from VisibleItemsCount so a value that counted
				// the old header rows is not kept.
				spinnerView.columnsGridBorder.Height = double.NaN;
			}

			foreach (var column in spinnerView.Columns)
			{
				column.ShowHeader = spinnerView.ShowColumnHeaders;
			}
		}

		private static void OnItemHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var spinnerView = d as SpinnerView;

			if (spinnerView.Columns != null)
			{
				foreach (var column in spinnerView.Columns)
				{
					//should not get change the height properties which is specified for particular column.
					if ((double)e.OldValue == column.ItemHeight)
					{
						column.ItemHeight = (double)e.NewValue;
					}
				}
			}
		}

		private static void OnItemWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var spinnerView = d as SpinnerView;

			if (spinnerView.Columns != null)
			{
				foreach (var column in spinnerView.Columns)
				{
					//should not get change the width properties which is specified for particular column.
					if ((double)e.OldValue == column.ItemWidth)
					{
						column.ItemWidth = (double)e.NewValue;
					}
				}
			}
		}

		private static void OnMinItemWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var spinnerView = d as SpinnerView;

			if (spinnerView.Columns != null)
			{
				foreach (var column in spinnerView.Columns)
				{
					//should not get change the width properties which is specified for particular column.
					if ((double)e.OldValue == column.MinItemWidth)
					{
						column.MinItemWidth = (double)e.NewValue;
					}
				}
			}
		}

		private static void OnMaxItemWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var spinnerView = d as SpinnerView;

			if (spinnerView.Columns != null)
			{
				foreach (var column in spinnerView.Columns)
				{
					//should not get change the width properties which is specified for particular column.
					if ((double)e.OldValue == column.MaxItemWidth)
					{
						column.MaxItemWidth = (double)e.NewValue;
					}
				}
			}
		}

		private static void UpdateStyle(SpinnerColumn spinnerColumn, SpinnerItem spinnerItem)
		{
			//Set Style			
			Style style = null;
			// Precedence: the column's style, then its selector, then the column view's style. The
			// selector is consulted only when no explicit style is set, and a null result falls
			// back further.
			if (spinnerColumn.ItemContainerStyle != null)
			{
				style = spinnerColumn.ItemContainerStyle;
			}
			else if (spinnerColumn.ItemContainerStyleSelector != null)
			{
				style = spinnerColumn.ItemContainerStyleSelector.SelectStyle(
					spinnerItem.DataContext, spinnerItem);
			}

			if (style == null && spinnerColumn.ColumnView != null)
			{
				style = spinnerColumn.ColumnView.ItemContainerStyle;
			}

			spinnerItem.SetValue(SpinnerItem.StyleProperty, style);
		}

		private static void UpdateTemplate(SpinnerColumn spinnerColumn, SpinnerItem spinnerItem)
		{
			//Set Content Template
			DataTemplate contentTemplate = null;
			// Same precedence as UpdateStyle: the column's template, then its selector, then the
			// column view's template.
			if (spinnerColumn.ItemTemplate != null)
			{
				contentTemplate = spinnerColumn.ItemTemplate;
			}
			else if (spinnerColumn.ItemTemplateSelector != null)
			{
				contentTemplate = spinnerColumn.ItemTemplateSelector.SelectTemplate(
					spinnerItem.DataContext, spinnerItem);
			}

			if (contentTemplate == null && spinnerColumn.ColumnView != null)
			{
				contentTemplate = spinnerColumn.ColumnView.ItemTemplate;
			}

			spinnerItem.SetValue(SpinnerItem.ContentTemplateProperty, contentTemplate);
		}

		#endregion

		#region Private Event Handlers
		private void OnSpinnerViewSizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (e.NewSize.Height >= 0 && this.columnsGrid != null &&
				this.columnsGrid.Children.Any())
			{
				// With count-based sizing the height is recomputed. Otherwise the border follows
				// the control's actual height.
				if (this.VisibleItemsCount > 0 && double.IsNaN(this.Height))
				{
					this.UpdateSpinnerViewHeight();
				}
				else if (this.columnsGridBorder != null)
				{
					this.columnsGridBorder.Height = e.NewSize.Height;
				}
			}
		}

		/// <summary>
		/// Hooks the column, fills unset sizes from the view, creates its column view and inserts
		/// it at index in the grid.
		/// </summary>
		private void PopulateItems(SpinnerColumn spinnerColumn, int index)
		{
			spinnerColumn.PropertyChanged += this.OnDataSourcePropertyChanged;

			// This only pushes true. A column that shows its own header while the view's flag is
			// false keeps it.
			if (ShowColumnHeaders && ShowColumnHeaders != spinnerColumn.ShowHeader)
			{
				spinnerColumn.ShowHeader = ShowColumnHeaders;
			}

			// A column value of 0, or PositiveInfinity for MaxItemWidth, counts as unset and takes
			// the view's value. A column set to exactly 0 is therefore overwritten.
			if (spinnerColumn.ItemHeight == 0)
			{
				spinnerColumn.ItemHeight = ItemHeight;
			}

			if (spinnerColumn.ItemWidth == 0)
			{
				spinnerColumn.ItemWidth = ItemWidth;
			}

			if (spinnerColumn.MinItemWidth == 0)
			{
				spinnerColumn.MinItemWidth = MinItemWidth;
			}

			if (spinnerColumn.MaxItemWidth == double.PositiveInfinity)
			{
				spinnerColumn.MaxItemWidth = MaxItemWidth;
			}

			var columnView = new SpinnerColumnView();
			columnView.Column = spinnerColumn;
			spinnerColumn.ColumnView = columnView;

			if (VisibleItemsCount > 0 && double.IsNaN(this.Height))
			{
				UpdateSpinnerViewHeight();
			}

			columnsGrid.Children.Insert(index, columnView);

			ColumnDefinition definition = new ColumnDefinition();
			definition.Width = new GridLength(1, GridUnitType.Star);
			// The definition is inserted at the same index as the child so the two collections
			// stay in step.
			columnsGrid.ColumnDefinitions.Insert(index, definition);

			// Inserting at index shifts later children, so every child gets its Grid.Column
			// reassigned. Every column except the last gets a right border, so only the gaps
			// between columns show a separator line.
			for (int i = 0; i < columnsGrid.Children.Count; i++)
			{
				var currentColumn = columnsGrid.Children[i] as SpinnerColumnView;

				if (currentColumn != null)
				{
					if (i < columnsGrid.Children.Count - 1)
					{
						currentColumn.BorderThickness = new Thickness(0, 0, 1, 0);
					}
					else
					{
						currentColumn.BorderThickness = new Thickness(0);
					}
					currentColumn.SetValue(Grid.ColumnProperty, i);
				}
			}
		}

		private void OnColumnsItemChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Before the template is applied there is no grid. OnApplyTemplate populates the
			// columns later.
			if (columnsGrid == null)
				return;

			if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems[0] is SpinnerColumn)
			{
				PopulateItems(e.NewItems[0] as SpinnerColumn, e.NewStartingIndex);
			}

			if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems[0] is SpinnerColumn)
			{
				var removedColumn = e.OldItems[0] as SpinnerColumn;
				removedColumn.PropertyChanged -= this.OnDataSourcePropertyChanged;

				this.columnsGrid.Children.Remove(removedColumn.ColumnView);
				// Grid.GetColumn still reads the attached value on the view after it has left the
				// grid. That value selects the matching definition to drop.
				var currentDef = columnsGrid.ColumnDefinitions[Grid.GetColumn(removedColumn.ColumnView)];
				columnsGrid.ColumnDefinitions.Remove(currentDef);
			}

			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				foreach (var columnView in columnsGrid.Children.OfType<SpinnerColumnView>())
				{
					columnView.Column.PropertyChanged -= this.OnDataSourcePropertyChanged;
				}
				columnsGrid.Children.Clear();
				columnsGrid.ColumnDefinitions.Clear();
			}
		}

		private void OnDataSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var spinnerCol = sender as SpinnerColumn;

			SpinnerItemsPanel spinnerPanel = null;

			if (spinnerCol.ColumnView != null)
			{
				spinnerPanel = spinnerCol.ColumnView.SpinnerPanel;
			}

			// Until the column view has built its panel there are no items to update.
			if (spinnerPanel == null)
				return;

			if (e.PropertyName == "ShouldLoop" || e.PropertyName == "ItemsSource")
			{
				var itemCount = spinnerCol.ItemsSource.Count();
				// When the source shrinks, the selection is clamped to the last item. For example,
				// 10 items with index 12 becomes 9. An empty source leaves SelectedIndex
				// untouched.
				if (spinnerCol.ItemsSource.Any() &&
					spinnerCol.SelectedIndex >= itemCount)
				{
					spinnerCol.SelectedIndex = itemCount - 1;
				}
				spinnerPanel.RefreshPanel(false);
			}
			else if (e.PropertyName == "ItemWidth" ||
				(e.PropertyName == "MinItemWidth" && (spinnerCol.ItemWidth < spinnerCol.MinItemWidth)) ||
				(e.PropertyName == "MaxItemWidth" && spinnerCol.ItemWidth > spinnerCol.MaxItemWidth))
			{
				foreach (SpinnerItem item in spinnerPanel.Children)
				{
					// Min is checked first, so if MinItemWidth exceeds MaxItemWidth, Min wins.
					// Example: Min 60, Max 100, ItemWidth 120 gives items a width of 100.
					if (spinnerCol.ItemWidth < spinnerCol.MinItemWidth)
					{
						item.Width = spinnerCol.MinItemWidth;
					}
					else if (spinnerCol.ItemWidth > spinnerCol.MaxItemWidth)
					{
						item.Width = spinnerCol.MaxItemWidth;
					}
					else
					{
						item.Width = spinnerCol.ItemWidth;
					}
				}
			}
			else if (e.PropertyName == "ItemHeight")
			{
				// Height is applied as set, with no min/max bounds.
				foreach (SpinnerItem item in spinnerPanel.Children)
				{
					item.Height = spinnerCol.ItemHeight;
				}
			}
			else if (e.PropertyName == "ItemContainerStyle" ||
				e.PropertyName == "ItemContainerStyleSelector")
			{
				foreach (SpinnerItem spinnerItem in spinnerPanel.Children)
				{
					UpdateStyle(spinnerCol, spinnerItem);
				}
			}
			else if (e.PropertyName == "ItemTemplate" ||
				e.PropertyName == "ItemTemplateSelector")
			{
				foreach (SpinnerItem spinnerItem in spinnerPanel.Children)
				{
					UpdateTemplate(spinnerCol, spinnerItem);
				}
			}
			else if (e.PropertyName == "ShowHeader")
			{
				// Column header visibility changes the reserved header space. The call returns
				// early when count-based sizing does not apply.
				this.UpdateSpinnerViewHeight();
			}
		}
		#endregion

		#region Private methods
		
		private void RaiseSelectionChangedEvent(string newValue)
		{
			// The peer lookup is skipped when no UI Automation client listens for property
			// changes.
			if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
			{
				var peer = FrameworkElementAutomationPeer.FromElement(this);

				if (peer != null)
				{
					var spinnerViewAutomationPeer = peer as SpinnerViewAutomationPeer;
					spinnerViewAutomationPeer?.RaiseSelectionChangedEvent(newValue);
				}
			}
		}

		/// <summary>
		/// Sets the border height to fit VisibleItemsCount rows plus any header rows.
		/// </summary>
		private void UpdateSpinnerViewHeight()
		{
			// Count-based sizing applies only with a positive VisibleItemsCount and an unset (NaN)
			// Height. An explicit Height always wins.
			if (this.VisibleItemsCount <= 0 || !double.IsNaN(this.Height))
				return;

			// Each visible header row adds 40. Both view-level flags give 80, either one alone
			// gives 40.
			double headerProperty = 0;

			if (this.ShowColumnHeaders && this.ShowHeader)
			{
				headerProperty = 80;
			}
			else if (this.ShowColumnHeaders || this.ShowHeader)
			{
				headerProperty = 40;
			}

			//calculation to decide UX of columnheaders
			if (headerProperty == 0 && Columns != null && Columns.Any())
			{
				// If neither view-level flag is set, one column showing its own header is enough
				// to reserve a single 40 high header row.
				foreach (var column in Columns)
				{
					if (column.ShowHeader)
					{
						headerProperty = 40;
						break;
					}
				}
			}

			if (double.IsNaN(this.Height) && this.columnsGridBorder != null)
			{
				// Worked example: with VisibleItemsCount 5, ItemHeight 40 and both
				// ShowColumnHeaders and ShowHeader true, the border height is 5 * 40 + 80 = 280.
				// The view's ItemHeight is used here, not any column's own value.
				this.columnsGridBorder.Height = (VisibleItemsCount * this.ItemHeight) + headerProperty;
			}
		}
		#endregion
	}
}
