using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Automation.Peers;
using System.Collections.Generic;
using Windows.System;
using Microsoft.UI.Xaml.Media.Animation;
using Windows.Foundation;
using System.Collections;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// 	<para>Represents a WINUI segmented type, <see cref="SfSegmentedControl"/> API that enables you to select from a number of segments.</para>
    /// 	<para>In addition to MVVM binding and content binding support, you can bind to certain properties, like <see cref="ItemContainerStyleProperty"/>,<see cref="ItemContainerStyleSelectorProperty"/>,<see cref="ItemTemplateProperty"/>,<see cref="ItemTemplateSelectorProperty"/>,<see cref="ItemsSourceProperty"/>,<see cref="DisplayMemberPathProperty"/>,<see cref="SelectedSegmentStyleProperty"/>,<see cref="SelectedIndexProperty"/>, AND <see cref="SelectedItemProperty"/> to render text or a different UI element inside the <see cref="SfSegmentedControl"/>. The segmented type also provides selected segment animation for product appearance.</para>
    /// </summary>
    /// <example>
    ///    # [XAML](#tab/tabid-1)
    /// 	<code><![CDATA[
    /// <Page
    /// x:Class="GridDemo.Page1"
    ///  xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation"
    /// xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
    ///  xmlns:local="using:Syncfusion.UI.Xaml.Editors">
    ///  <Grid>
    ///         <local:SfSegmentedControl SelectedIndex="0"/>
    ///    </Grid>
    /// </Page>
    /// ]]></code>
    /// 
    /// # [C#](#tab/tabid-2)
    /// 	<code><![CDATA[
    ///  using Syncfusion.UI.Xaml.Editors;
    /// using Microsoft.UI.Xaml;
    /// using Microsoft.UI.Xaml.Controls;
    ///  public MainPage()
    ///   {
    ///         this.InitializeComponent();
    ///         segmentControl = new SfSegmentedControl();
    ///         segmentControl.SelectedIndex = 0;
    ///          this.Content = segmentControl;
    ///     }  
    /// ]]></code>
    /// ***
    /// </example>        
    [Microsoft.UI.Xaml.Markup.ContentProperty(Name = "ItemsSource")]
    public class SfSegmentedControl : Microsoft.UI.Xaml.Controls.Control
    {


        /// <summary>
        /// Identifies the <see cref="ItemContainerStyle"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="ItemContainerStyle"/> dependency property.
        /// </value>                        
        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register("ItemContainerStyle", typeof(Style), typeof(SfSegmentedControl), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ItemContainerStyleSelector"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="ItemContainerStyleSelector"/> dependency property.
        /// </value>                        
        public static readonly DependencyProperty ItemContainerStyleSelectorProperty = 
            DependencyProperty.Register("ItemContainerStyleSelector", typeof(StyleSelector), typeof(SfSegmentedControl), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ItemTemplate"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="ItemTemplate"/> dependency property.
        /// </value>
        public static readonly DependencyProperty ItemTemplateProperty = 
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(SfSegmentedControl), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ItemTemplateSelector"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="ItemTemplateSelector"/> dependency property.
        /// </value>
        public static readonly DependencyProperty ItemTemplateSelectorProperty =
            DependencyProperty.Register("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(SfSegmentedControl), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="ItemsSource"/> dependency property.
        /// </value>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IList<object>), typeof(SfSegmentedControl), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="DisplayMemberPath"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="DisplayMemberPath"/> dependency property.
        /// </value>
        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(SfSegmentedControl), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="SelectedIndex"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="SelectedIndex"/> dependency property.
        /// </value>
        public static readonly DependencyProperty SelectedIndexProperty =
             DependencyProperty.Register("SelectedIndex", typeof(int), typeof(SfSegmentedControl), new PropertyMetadata(-1, OnSelectedIndexChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedItem"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="SelectedItem"/> dependency property.
        /// </value>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(SfSegmentedControl), new PropertyMetadata(null, OnSelectedItemChanged));

        /// <summary>
        /// Identifies the <see cref="ItemBorderThickness"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="ItemBorderThickness"/> dependency property.
        /// </value>                        
        public static readonly DependencyProperty ItemBorderThicknessProperty =
            DependencyProperty.Register("ItemBorderThickness", typeof(Thickness), typeof(SfSegmentedControl), new PropertyMetadata(new Thickness(0, 0, 1, 0), OnItemBorderThicknessChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedSegmentStyle"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="SelectedSegmentStyle"/> dependency property.
        /// </value>
        public static readonly DependencyProperty SelectedSegmentStyleProperty =
            DependencyProperty.Register("SelectedSegmentStyle", typeof(Style), typeof(SfSegmentedControl), new PropertyMetadata(null, OnSelectedSegmentStyleChanged));

        /// <summary>
        /// Identifies the <see cref="SelectionAnimationType"/> dependency property.
        /// </summary>
        /// <value>
        /// The identifier for the <see cref="SelectionAnimationType"/> dependency property.
        /// </value>
        public static readonly DependencyProperty SelectionAnimationTypeProperty =
            DependencyProperty.Register("SelectionAnimationType", typeof(SegmentSelectionAnimationType), typeof(SfSegmentedControl), new PropertyMetadata(SegmentSelectionAnimationType.Slide));

        /// <summary>
        /// Occurs when the selected item is changed.
        /// </summary>
        public event EventHandler<SegmentSelectionChangedEventArgs> SelectionChanged;

        private List<int> disabledIndexList = new List<int>();

        internal SelectedSegmentBorder selectionFillBorder;

        private Core.SfShadow shadowControl;

        private Grid rootElement;

        internal bool isAnimationActive = false;

        internal double segmentWidth = 0;
        internal double segmentHeight = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfSegmentedControl"/> class.
        /// </summary>
        public SfSegmentedControl()
        {
            this.DefaultStyleKey = typeof(SfSegmentedControl);
            // The registration tokens are kept so Dispose can unregister the same callbacks.
            foregroundProperty = this.RegisterPropertyChangedCallback(ForegroundProperty, OnForegroundChanged);
            cornerRadiusProperty = this.RegisterPropertyChangedCallback(CornerRadiusProperty, OnCornerRadiusChanged);
            this.Loaded += SfSegmentedControl_Loaded;
            this.SizeChanged += SfSegmentedControl_SizeChanged;
            // ItemsSource is assigned per instance rather than given as a metadata default,
            // because a collection default in PropertyMetadata would be shared by every control.
            ItemsSource = new System.Collections.ObjectModel.ObservableCollection<object>();
        }

        /// <summary>
        /// Gets or sets a value that indicates the style to use for items container. This is a dependency property.
        /// </summary>     
        public Style ItemContainerStyle
        {
            get { return (Style)GetValue(ItemContainerStyleProperty); }
            set { SetValue(ItemContainerStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates the template selector that provides logic for choosing a container for certain <see cref="SfSegmentedItem"/> instance. This is a dependency property.
        /// </summary>     
        public StyleSelector ItemContainerStyleSelector
        {
            get { return (StyleSelector)GetValue(ItemContainerStyleSelectorProperty); }
            set { SetValue(ItemContainerStyleSelectorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates the template to use for items control. This is a dependency property.
        /// </summary>     
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates the template selector that provides logic for choosing a template for certain <see cref="SfSegmentedItem"/> instance. This is a dependency property.
        /// </summary>     
        public DataTemplateSelector ItemTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
            set { SetValue(ItemTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// The collection that is used to generate the items. This is a dependency property.
        /// </summary>
        public IList<object> ItemsSource
        {
            get { return (IList<object>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates the object property that is displayed for real data objects provided by <see cref="ItemsSourceProperty"/>. This is a dependency property.
        /// </summary>  
        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        /// <summary>
        /// Gets or sets the index of the selected segmented item. This is a dependency property.
        /// </summary>      
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected item. This is a dependency property.
        /// </summary>         
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border thickness for <see cref="SfSegmentedItem"/> instance. This is a dependency property.
        /// </summary>
        public Thickness ItemBorderThickness
        {
            get { return (Thickness)GetValue(ItemBorderThicknessProperty); }
            set { SetValue(ItemBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border style of the selected segmented item. This is a dependency property.
        /// </summary>               
        public Style SelectedSegmentStyle
        {
            get { return (Style)GetValue(SelectedSegmentStyleProperty); }
            set { SetValue(SelectedSegmentStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selection animation type of the selected segmented item. This is a dependency property.
        /// </summary>
        /// <remarks>
        /// Specifies the animation type for the selection action. The available types can be found under the <see cref="SegmentSelectionAnimationType"/> enum. The default value is <see cref="SegmentSelectionAnimationType.Slide"/>
        /// </remarks>
        public SegmentSelectionAnimationType SelectionAnimationType
        {
            get { return (SegmentSelectionAnimationType)GetValue(SelectionAnimationTypeProperty); }
            set { SetValue(SelectionAnimationTypeProperty, value); }
        }

        /// <summary>
        /// Items is null until OnApplyTemplate finds the inner items control, and every caller
        /// checks for that.
        /// </summary>
        internal ItemCollection Items
        {
            get
            {
                if (segmentItemsControl != null)
                return this.segmentItemsControl.Items;
                else return null;
            }
        }

        private SegmentItemsControl segmentItemsControl;

        private long foregroundProperty;

        private long cornerRadiusProperty;

        /// <summary>
        /// Called when template is applied to the control.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            selectionFillBorder = (SelectedSegmentBorder)this.GetTemplateChild("PART_SelectionFill");
            segmentItemsControl = (SegmentItemsControl)this.GetTemplateChild("segmentItemsControl");
            rootElement = (Microsoft.UI.Xaml.Controls.Grid)this.GetTemplateChild("PART_Grid");
            // PART_SelectionFill must be present in the template. A null SelectedSegmentStyle
            // falls back to the "defaultSelectionStyle" resource on the fill border.
            if (this.SelectedSegmentStyle == null)
            {
                selectionFillBorder.Style = selectionFillBorder.Resources["defaultSelectionStyle"] as Style;
            }
            else
            {
                selectionFillBorder.Style = this.SelectedSegmentStyle;
            }
        }

        /// <summary>
        /// Handled the key-down interaction.
        /// </summary>
        /// <param name="e">The key routed event.</param>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            base.OnKeyDown(e);

            int focusedIndex = -1;
            SfSegmentedItem focusedItem = FocusManager.GetFocusedElement(XamlRoot) as SfSegmentedItem;

            // The focused index is the position of the focused item's DataContext in Items. It
            // stays -1 when focus is not on a segment.
            if (focusedItem != null && Items != null)
                focusedIndex = Items.IndexOf(focusedItem.DataContext);

            // Tab, or an arrow key pressed while no segment has focus, moves focus from the
            // control onto the selected segment, or onto the first segment when nothing is
            // selected.
            if (e.Key == VirtualKey.Tab || ((e.Key == VirtualKey.Right || e.Key == VirtualKey.Left) && focusedIndex == -1))
            {
                SfSegmentedControl focusedControl = FocusManager.GetFocusedElement(XamlRoot) as SfSegmentedControl;

                if (focusedControl != null)
                {
                    SfSegmentedItem sfSegmentedItem = null;
                    if (SelectedIndex >= 0)
                    {
                        sfSegmentedItem = GetSegmentedItem(SelectedIndex);
                        if (sfSegmentedItem != null)
                        {
                            sfSegmentedItem.Focus(FocusState.Programmatic);
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        sfSegmentedItem = GetSegmentedItem(0);
                        if (sfSegmentedItem != null)
                        {
                            sfSegmentedItem.Focus(FocusState.Programmatic);
                            e.Handled = true;
                        }
                    }
                }
                else
                {
                    FindNextElementOptions findnextelementoptions = new FindNextElementOptions();

                    findnextelementoptions.SearchRoot = this.XamlRoot.Content;

                    if (Items != null)
                    {
                        for (int i = focusedIndex + 1; i <= Items.Count - 1; i++)
                        {
                            SfSegmentedItem sfSegmentedItem = GetSegmentedItem(i);
                            if (sfSegmentedItem != null && sfSegmentedItem.IsEnabled)
                            {
                                FocusManager.TryMoveFocus(FocusNavigationDirection.Next, findnextelementoptions);
                                break;
                            }
                        }
                    }
                }
            }
            else if (e.Key == VirtualKey.Right && Items != null)
            {
                // Right moves focus one step only when the next segment is not disabled. It does
                // not skip over a disabled segment, and it stops at the last segment.
                if ((focusedIndex >= 0) && (focusedIndex < Items.Count - 1) && (!disabledIndexList.Contains(focusedIndex + 1)))
                {
                    focusedIndex++;
                    SfSegmentedItem sfSegmentedItem = GetSegmentedItem(focusedIndex);
                    if (sfSegmentedItem != null)
                    {
                        sfSegmentedItem.Focus(FocusState.Programmatic);
                    }
                }
            }
            else if (e.Key == VirtualKey.Left)
            {
                // Left works like Right in the other direction and stops at index 0.
                if ((focusedIndex > 0) && (!disabledIndexList.Contains(focusedIndex - 1)))
                {
                    focusedIndex--;
                    SfSegmentedItem sfSegmentedItem = GetSegmentedItem(focusedIndex);
                    if (sfSegmentedItem != null)
                    {
                        sfSegmentedItem.Focus(FocusState.Programmatic);
                    }
                }
            }
            else if (e.Key == VirtualKey.Enter)
            {
                // Enter selects the focused segment by setting its IsSelected. It does nothing
                // when focus is not on a segment.
                if (focusedItem != null)
                    focusedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Returns class-specific AutomationPeer subclass to process calls from UI Automation
        /// </summary>
        /// <returns>The class-specific AutomationPeer subclass to process calls from UIA</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new SegmentedControlAutomationPeer(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Undoes what the constructor registered and detaches the inner items control from its
            // items.
            this.UnregisterPropertyChangedCallback(ForegroundProperty, foregroundProperty);
            this.UnregisterPropertyChangedCallback(CornerRadiusProperty, cornerRadiusProperty);
            this.Loaded -= SfSegmentedControl_Loaded;
            this.SizeChanged -= SfSegmentedControl_SizeChanged;
            if (segmentItemsControl != null)
                segmentItemsControl.ItemsSource = null;
        }

        /// <summary>
        /// Enables the specified item at the particular index.
        /// </summary>
        public void SetItemEnabled(int index, bool isEnabled)
        {
            // A negative index is ignored. An index with no container yet is still recorded, and
            // UpdateDisabledIndexList applies it once the container exists. Contains prevents
            // duplicate entries.
            if (index >= 0)
            {
                if (!isEnabled && !disabledIndexList.Contains(index))
                {
                    disabledIndexList.Add(index);
                }
                else if (isEnabled && disabledIndexList.Contains(index))
                {
                    disabledIndexList.Remove(index);
                }

                SfSegmentedItem sfSegmentedItem = GetSegmentedItem(index);
                if (sfSegmentedItem != null)
                {
                    sfSegmentedItem.IsEnabled = isEnabled;
                }
            }
        }

        private void UpdateControl()
        {
            // Nothing is updated when there are fewer than two items, so a list of zero or one
            // item gets no selection, disabled-state, foreground, border or corner updates here.
            if (Items != null && Items.Count > 1)
            {
                ValidateSelection();
                UpdateDisabledIndexList();
                UpdateForeground();
                UpdateItemBorderThickness();
                UpdateItemCornerRadius();
            }
        }

        internal void UpdateItemBorderThickness()
        {
            if (Items == null)
                return;

            for (int i = 0; i <= Items.Count - 1; i++)
            {
                SfSegmentedItem sfSegmentedItem = GetSegmentedItem(i);

                if (sfSegmentedItem != null)
                {
                    sfSegmentedItem.UpdateBorderThickness(i);
                }
            }
        }

        internal void UpdateForeground()
        {
            if (Items != null)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    SfSegmentedItem sfSegmentedItem = GetSegmentedItem(i);

                    if (sfSegmentedItem != null)
                    {
                        sfSegmentedItem.Foreground = this.Foreground;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first and last containers receive corner-radius updates. With a single item,
        /// both calls target the same container.
        /// </summary>
        internal void UpdateItemCornerRadius()
        {
            SfSegmentedItem sfSegmentedItemFirst = GetSegmentedItem(0);
            if (sfSegmentedItemFirst != null)
            {
                sfSegmentedItemFirst.UpdateCornerRadius(0);
            }

            if (Items != null)
            {
                SfSegmentedItem sfSegmentedItemLast = GetSegmentedItem(Items.Count - 1);
                if (sfSegmentedItemLast != null)
                {
                    sfSegmentedItemLast.UpdateCornerRadius(Items.Count - 1);
                }
            }
        }

        internal void RaiseSelectionChanged(object oldItem, object newItem)
        {
            var eventArgs = new SegmentSelectionChangedEventArgs(oldItem, newItem);
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Looks up the container by data item. It returns null before the template is applied or
        /// when no container exists for the item.
        /// </summary>
        internal SfSegmentedItem GetSegmentedItem(object item)
        {
            var segmentedItem = segmentItemsControl?.ItemContainerGenerator.ContainerFromItem(item) as SfSegmentedItem;

            return segmentedItem;
        }

        /// <summary>
        /// A negative index, or a call made before the template is applied, returns null.
        /// </summary>
        private SfSegmentedItem GetSegmentedItem(int index)
        {
            SfSegmentedItem segmentedItem = null;
            if (index >= 0 && segmentItemsControl != null)
            {
                if (segmentItemsControl.ItemContainerGenerator.ContainerFromIndex(index) is SfSegmentedItem)
                {
                    segmentedItem = segmentItemsControl.ItemContainerGenerator.ContainerFromIndex(index) as SfSegmentedItem;
                }
            }

            return segmentedItem;
        }

        private void OnSelectedSegmentStyleChanged()
        {
            if (this.selectionFillBorder != null)
            {
                selectionFillBorder.Style = this.SelectedSegmentStyle == null ? selectionFillBorder.Resources["defaultSelectionStyle"] as Style : this.SelectedSegmentStyle;
                UpdateShadowEffect();
            }
        }

        private static void OnItemBorderThicknessChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            SfSegmentedControl control = dependencyObject as SfSegmentedControl;

            if (control != null && control.segmentItemsControl != null)
            {
                control.UpdateItemBorderThickness();
            }
        }

        private static void OnSelectedSegmentStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfSegmentedControl segmentedControl = d as SfSegmentedControl;
            if (segmentedControl != null)
            {
                segmentedControl.OnSelectedSegmentStyleChanged();
            }
        }

        private static void OnSelectedIndexChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            SfSegmentedControl control = dependencyObject as SfSegmentedControl;
            if (control != null)
            {
                control.OnSelectedIndexChanged(eventArgs);
            }
        }

        private static void OnSelectedItemChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            SfSegmentedControl control = dependencyObject as SfSegmentedControl;
            if (control != null)
            {
                if(control.Items != null)
                {
                    if (eventArgs.NewValue != null)
                    {
                        // Setting SelectedItem keeps SelectedIndex in sync through IndexOf. An
                        // item not in Items gives -1. With duplicate items, the first match wins.
                        control.SelectedIndex = control.Items.IndexOf(eventArgs.NewValue);
                    }
                    else
                    {
                        control.SelectedIndex = -1;
                    }
                    // SelectionChanged is raised here only after SelectedIndex has been synced. It
                    // is not raised when Items is null, which is the case before the template is
                    // applied.
                    control.RaiseSelectionChanged(eventArgs.OldValue, eventArgs.NewValue);
                }
            }
        }

        private void SfSegmentedControl_Loaded(object sender, RoutedEventArgs e)
        {
            Syncfusion.Core.WinUI.LicenseHelper.ValidateLicense(this.XamlRoot, false);
        }

        /// <summary>
        /// Runs on every size change and re-applies selection, disabled state, foreground, borders
        /// and corner radii to whatever containers exist at that moment.
        /// </summary>
        private void SfSegmentedControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateControl();
        }

        private void OnSelectedIndexChanged(DependencyPropertyChangedEventArgs eventArgs)
        {
            int oldValue = (int)eventArgs.OldValue;
            int newValue = (int)eventArgs.NewValue;

            // Visual updates need both a non-empty item list and the template's items control.
            // Before that, the index is only stored, and ValidateSelection applies it on a later
            // size change.
            if (Items !=null && segmentItemsControl != null && Items.Count > 0)
            {
                
                SfSegmentedItem previousItem = null;
                if (oldValue >= 0)
                {
                    previousItem =  GetSegmentedItem(oldValue);
                }

                SfSegmentedItem currentItem = GetSegmentedItem(newValue);
                // With no previous selection, only the new container is marked. Otherwise the old
                // one is cleared and the new one marked, but only when both containers exist.
                if (oldValue < 0 && currentItem != null)
                {
                    currentItem.IsSelected = true;
                }
                else if (SelectedIndex != oldValue && previousItem != null && currentItem != null)
                {
                    previousItem.IsSelected = false;
                    currentItem.IsSelected = true;
                }

                // This runs after IsSelected has been updated, so the selector receives containers
                // that are already in their new selection state.
                if (segmentItemsControl.ItemTemplateSelector != null)
                {
                    if (previousItem != null && previousItem.segmentedItemContent != null)
                    {
                        // previousItem is non-null only when oldValue ≥ 0 and a container exists
                        // at that index, which keeps Items[oldValue] within range.
                        DataTemplate previousTemplate = segmentItemsControl.ItemTemplateSelector.SelectTemplate(Items[oldValue], previousItem);
                        previousItem.segmentedItemContent.ContentTemplate = previousTemplate;
                    }

                    if (currentItem != null && currentItem.segmentedItemContent != null)
                    {
                        DataTemplate presentTemplate = segmentItemsControl.ItemTemplateSelector.SelectTemplate(Items[newValue], currentItem);
                        currentItem.segmentedItemContent.ContentTemplate = presentTemplate;
                    }
                }

                // When currentItem is null, UpdateSelectionFill retries the lookup by index and
                // returns without changes if the container is still missing.
                UpdateSelectionFill(this.SelectionAnimationType, currentItem != null ? currentItem : null, newValue, oldValue);
            }
        }

        private void OnForegroundChanged(DependencyObject sender, DependencyProperty dp)
        {
            UpdateForeground();
        }

        private void OnCornerRadiusChanged(DependencyObject sender, DependencyProperty dp)
        {
            UpdateItemCornerRadius();
        }

        /// <summary>
        /// Each segment is assumed to be segmentWidth wide, so the offset is index × segmentWidth.
        /// For example, index 3 with segmentWidth 80 gives 240. A zero or negative index gives 0,
        /// so sliding from an unselected state (-1) starts at the first segment.
        /// </summary>
        private double GetSegmentOffset(int index)
        {
            double offsetWidth = 0;
            for (int i = 0; i < index; i++)
            {
                offsetWidth += segmentWidth;
            }

            return offsetWidth;
        }

        #region shadow effect

        private void CreateShadowEffect()
        {
            if (shadowControl == null)
            {
                shadowControl = new Core.SfShadow();
                Canvas.SetZIndex(shadowControl, -1);
                shadowControl.HorizontalAlignment = HorizontalAlignment.Stretch;
                shadowControl.VerticalAlignment = VerticalAlignment.Center;
            }

            if (selectionFillBorder == null)
                return;

            if (Items != null
                && selectionFillBorder.HasShadow
                && shadowControl != null
                && rootElement != null)
            {
                // The shadow is inserted once at child index 0 with ZIndex -1, so it draws beneath
                // the selection fill.
                if (!rootElement.Children.Contains(shadowControl))
                    rootElement.Children.Insert(0, shadowControl);

                shadowControl.Color = selectionFillBorder.ShadowColor;
                shadowControl.ShadowCornerRadius = selectionFillBorder.CornerRadius.TopLeft;
                // The shadow uses the fill's top-left radius, except when the last segment is
                // selected, where it uses the top-right radius.
                if (SelectedIndex == Items.Count - 1)
                {
                    shadowControl.ShadowCornerRadius = selectionFillBorder.CornerRadius.TopRight;
                }
                // Blur 6 and offset (0, 1) are fixed and ignore the selected style.
                shadowControl.BlurRadius = 6;
                shadowControl.OffsetX = 0;
                shadowControl.OffsetY = 1;
            }
            else if (!selectionFillBorder.HasShadow
                && shadowControl != null
                && rootElement != null)
            {
                if (rootElement.Children.Contains(shadowControl))
                    rootElement.Children.Remove(shadowControl);
            }
        }

        private void UpdateShadowEffect()
        {
            CreateShadowEffect();

            if (selectionFillBorder != null
                && selectionFillBorder.HasShadow
                && shadowControl != null)
            {
                shadowControl.RenderTransform = selectionFillBorder.RenderTransform;
                // The shadow's content is rebuilt on each update to match the fill's current
                // MinWidth and MinHeight, as computed in UpdateSelectionFill.
                shadowControl.Content = new Border()
                {
                    Width = selectionFillBorder.MinWidth,
                    Height = selectionFillBorder.MinHeight
                };
            }
        }
        #endregion

        internal void UpdateSelectionFill(SegmentSelectionAnimationType selectionAnimationType, SfSegmentedItem segmentedItem, int nextIndex = -1, int previousIndex = -1)
        {
            if (selectionFillBorder != null)
            {
                double offsetWidth = GetSegmentOffset(nextIndex);

                if (segmentedItem == null)
                {
                    segmentedItem = GetSegmentedItem(nextIndex);
                }

                if (segmentedItem == null)
                {
                    return;
                }

                // When the item has no top-left corner radius of its own, the fill takes the
                // radius of the item's inner grid.
                if (segmentedItem.CornerRadius.TopLeft == 0 && segmentedItem.segmentedItemGrid != null)
                    selectionFillBorder.CornerRadius = segmentedItem.segmentedItemGrid.CornerRadius;

                if (segmentedItem.IsEnabled)
                {
                    // The fill's width is the segment width minus the item's horizontal margins
                    // and borders. For example, segmentWidth 100, margins 2 + 2 and borders 1 + 1
                    // give 94. For a disabled item MinWidth keeps its earlier value and only the
                    // visual state changes.
                    selectionFillBorder.MinWidth = segmentWidth - (segmentedItem.Margin.Left + segmentedItem.Margin.Right) - (segmentedItem.BorderThickness.Left + segmentedItem.BorderThickness.Right);
                    VisualStateManager.GoToState(this, "Selected", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Normal", true);
                }

                // The height is always recomputed, whether or not the item is enabled. For
                // example, segmentHeight 40, margins 2 + 2 and borders 0 + 0 give 36.
                selectionFillBorder.MinHeight = segmentHeight - (segmentedItem.Margin.Top + segmentedItem.Margin.Bottom) - (segmentedItem.BorderThickness.Top + segmentedItem.BorderThickness.Bottom);

                // The fill slides only when the index actually changed and Slide is chosen.
                // Otherwise it is placed directly at the target offset with no animation.
                if (previousIndex != nextIndex && selectionAnimationType == SegmentSelectionAnimationType.Slide)
                {
                    // reset the segment background before the animation
                    ResetSegmentBackground(true);

                    // calculate the offset to slide from
                    double offsetFrom = GetSegmentOffset(previousIndex);

                    Storyboard storyboard = new Storyboard();
                    DoubleAnimation margin = new DoubleAnimation();
                    CubicEase easeOut = new CubicEase();
                    easeOut.EasingMode = EasingMode.EaseOut;

                    margin.EasingFunction = easeOut;

                    // animate the selection fill
                    margin.From = offsetFrom;
                    // The target adds the item's left margin and left border to the raw segment
                    // offset, so the fill lands inside the segment's border. For example, offset
                    // 240, margin 2 and border 1 give 243.
                    margin.To = offsetWidth + segmentedItem.Margin.Left + segmentedItem.BorderThickness.Left;
                    margin.Duration = new Duration(TimeSpan.FromMilliseconds(400));
                    // A new TranslateTransform is assigned before the storyboard targets its X.
                    // UpdateShadowEffect later hands this same transform object to the shadow.
                    selectionFillBorder.RenderTransform = new TranslateTransform();

                    Storyboard.SetTarget(margin, selectionFillBorder);
                    Storyboard.SetTargetProperty(margin, "(UIElement.RenderTransform).(TranslateTransform.X)");
                    storyboard.Children.Add(margin);
                    storyboard.Begin();
                    // The handler detaches itself in Storyboard_Completed, so each storyboard
                    // restores the segment backgrounds once.
                    storyboard.Completed += Storyboard_Completed;
                }
                else
                {
                    selectionFillBorder.RenderTransform = new TranslateTransform() { X = offsetWidth + segmentedItem.Margin.Left + segmentedItem.BorderThickness.Left };
                }

                // The style is re-applied after every fill update, with the same fallback to the
                // default resource when SelectedSegmentStyle is null.
                if (this.SelectedSegmentStyle == null)
                {
                    selectionFillBorder.Style = selectionFillBorder.Resources["defaultSelectionStyle"] as Style;
                }
                else
                {
                    selectionFillBorder.Style = this.SelectedSegmentStyle;
                }
                UpdateShadowEffect();
            }
        }

        private void Storyboard_Completed(object sender, object e)
        {
            // reset the segment background after the animation
            ResetSegmentBackground(false);

            if (sender != null)
                ((Storyboard)sender).Completed -= Storyboard_Completed;
        }

        private void ResetSegmentBackground(bool beforeAnimation)
        {
            // isAnimationActive is true from the start of a slide until its storyboard completes,
            // and false after the reset that runs on completion.
            isAnimationActive = beforeAnimation;

            if(Items != null)
            {
                foreach (var item in Items)
                {
                    // Items may hold SfSegmentedItem instances directly or data items that need a
                    // container lookup. Only unselected, enabled segments change visual state.
                    SfSegmentedItem segmentedItem = item is SfSegmentedItem ? item as SfSegmentedItem : segmentItemsControl?.ItemContainerGenerator.ContainerFromItem(item) as SfSegmentedItem;
                    if (segmentedItem != null && !segmentedItem.IsSelected && segmentedItem.IsEnabled)
                    {
                        if (beforeAnimation)
                        {
                            VisualStateManager.GoToState(segmentedItem, "Reset", true);
                        }
                        else
                        {
                            VisualStateManager.GoToState(segmentedItem, "Normal", true);
                        }
                    }
                }
            }
        }

        private void UpdateDisabledIndexList()
        {
            if (disabledIndexList != null)
            {
                // This pass only disables items. Re-enabling happens directly in SetItemEnabled,
                // which also removes the index from the list.
                foreach (var index in disabledIndexList)
                {
                    SfSegmentedItem sfSegmentedItem = GetSegmentedItem(index);
                    if (sfSegmentedItem != null)
                        sfSegmentedItem.IsEnabled = false;
                }
            }
        }

        private void ValidateSelection()
        {
            if (Items != null && SelectedIndex >= 0 && SelectedIndex < Items.Count)
            {
                SfSegmentedItem sfSegmentedItem = GetSegmentedItem(SelectedIndex);
                // Assigning SelectedItem re-enters OnSelectedItemChanged, which sets SelectedIndex
                // to IndexOf of that same item. When that equals the current index, the dependency
                // property does not change and OnSelectedIndexChanged is not triggered again.
                SelectedItem = Items[SelectedIndex];
                if (sfSegmentedItem == null)
                    return;

                sfSegmentedItem.IsSelected = true;

                if (ItemTemplateSelector != null && segmentItemsControl != null && sfSegmentedItem.segmentedItemContent != null)
                {
                    DataTemplate newTemplate = segmentItemsControl.ItemTemplateSelector.SelectTemplate(Items[SelectedIndex], sfSegmentedItem);
                    sfSegmentedItem.segmentedItemContent.ContentTemplate = newTemplate;
                }
            }

            // If only SelectedItem was provided, the index is derived from it here. The index
            // stays -1 when the item is not in Items.
            if (Items != null && SelectedItem != null && SelectedIndex == -1)
            {
                int index = Items.IndexOf(SelectedItem);
                SelectedIndex = index;
            }

            // Placement during validation uses no animation and a previous index of -1, so the
            // fill jumps to the selected segment on each size change instead of sliding.
            UpdateSelectionFill(SegmentSelectionAnimationType.None, null, SelectedIndex, -1);
        }
    }
}
