using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents a row of <see cref="SfRatingItem"/>s that rates a value by clicking or hovering,
    /// in full, half or exact steps.
    /// </summary>
    public class SfRating : Control
    {
        #region Fields

        private readonly List<SfRatingItem> items = new List<SfRatingItem>();
        private readonly RatingPanel panel = new RatingPanel();
        private Border rootBorder;
        private double oldValue;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="ItemsCount"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsCountProperty =
            DependencyProperty.Register("ItemsCount", typeof(int), typeof(SfRating), new PropertyMetadata(5, OnItemsCountChanged));

        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(SfRating), new PropertyMetadata(0d, OnRatedValueChanged));

        /// <summary>
        /// Identifies the <see cref="Precision"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register("Precision", typeof(RatingPrecision), typeof(SfRating), new PropertyMetadata(RatingPrecision.Full, OnRatedValueChanged));

        /// <summary>
        /// Identifies the <see cref="PlaceholderValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderValueProperty =
            DependencyProperty.Register("PlaceholderValue", typeof(double), typeof(SfRating), new PropertyMetadata(0d, OnRatedValueChanged));

        /// <summary>
        /// Identifies the <see cref="ItemSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemSizeProperty =
            DependencyProperty.Register("ItemSize", typeof(double), typeof(SfRating), new PropertyMetadata(24d, OnItemSizeChanged));

        /// <summary>
        /// Identifies the <see cref="Orientation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(SfRating), new PropertyMetadata(Orientation.Horizontal, OnOrientationChanged));

        /// <summary>
        /// Identifies the <see cref="IsReadOnly"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(SfRating), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="IsClearEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsClearEnabledProperty =
            DependencyProperty.Register("IsClearEnabled", typeof(bool), typeof(SfRating), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="RatedItemStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RatedItemStyleProperty =
            DependencyProperty.Register("RatedItemStyle", typeof(Style), typeof(SfRating), new PropertyMetadata(null, OnItemStyleChanged));

        /// <summary>
        /// Identifies the <see cref="UnratedItemStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UnratedItemStyleProperty =
            DependencyProperty.Register("UnratedItemStyle", typeof(Style), typeof(SfRating), new PropertyMetadata(null, OnItemStyleChanged));

        /// <summary>
        /// Identifies the <see cref="ItemTemplateSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateSelectorProperty =
            DependencyProperty.Register("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(SfRating), new PropertyMetadata(null, OnItemTemplateSelectorChanged));

        /// <summary>
        /// Identifies the <see cref="EnableToolTip"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnableToolTipProperty =
            DependencyProperty.Register("EnableToolTip", typeof(bool), typeof(SfRating), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="ToolTipFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolTipFormatProperty =
            DependencyProperty.Register("ToolTipFormat", typeof(string), typeof(SfRating), new PropertyMetadata(null));

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfRating"/> class.
        /// </summary>
        public SfRating()
        {
            this.DefaultStyleKey = typeof(SfRating);
            this.CreateItems();
            // A click's old value is the one at the press, also when code set Value since the last event.
            this.AddHandler(PointerPressedEvent, new PointerEventHandler((s, e) => this.oldValue = this.Value), true);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a click changes the <see cref="Value"/>.
        /// </summary>
        public event EventHandler<RatingValueChangedEventArgs> ValueChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the rating items, one for each of <see cref="ItemsCount"/>.
        /// </summary>
        public IList<SfRatingItem> Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// Gets or sets the number of items.
        /// </summary>
        public int ItemsCount
        {
            get { return (int)this.GetValue(ItemsCountProperty); }
            set { this.SetValue(ItemsCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the rated value; 0 means not rated.
        /// </summary>
        public double Value
        {
            get { return (double)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the steps in which the value is rated.
        /// </summary>
        public RatingPrecision Precision
        {
            get { return (RatingPrecision)this.GetValue(PrecisionProperty); }
            set { this.SetValue(PrecisionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value shown, in the placeholder style, while <see cref="Value"/> is 0.
        /// </summary>
        public double PlaceholderValue
        {
            get { return (double)this.GetValue(PlaceholderValueProperty); }
            set { this.SetValue(PlaceholderValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width and height of each item.
        /// </summary>
        public double ItemSize
        {
            get { return (double)this.GetValue(ItemSizeProperty); }
            set { this.SetValue(ItemSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the items run in a row or, from the bottom up, in a column.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)this.GetValue(OrientationProperty); }
            set { this.SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the pointer leaves the value unchanged.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether clicking the item of the current full value clears it.
        /// </summary>
        public bool IsClearEnabled
        {
            get { return (bool)this.GetValue(IsClearEnabledProperty); }
            set { this.SetValue(IsClearEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the rated part of the items.
        /// </summary>
        public Style RatedItemStyle
        {
            get { return (Style)this.GetValue(RatedItemStyleProperty); }
            set { this.SetValue(RatedItemStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the unrated part of the items.
        /// </summary>
        public Style UnratedItemStyle
        {
            get { return (Style)this.GetValue(UnratedItemStyleProperty); }
            set { this.SetValue(UnratedItemStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selector that gives each item a template of its own in place of the default view.
        /// </summary>
        public DataTemplateSelector ItemTemplateSelector
        {
            get { return (DataTemplateSelector)this.GetValue(ItemTemplateSelectorProperty); }
            set { this.SetValue(ItemTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value under the pointer is shown in a tooltip.
        /// </summary>
        public bool EnableToolTip
        {
            get { return (bool)this.GetValue(EnableToolTipProperty); }
            set { this.SetValue(EnableToolTipProperty, value); }
        }

        /// <summary>
        /// Gets or sets the numeric format of the tooltip; "0.##" when empty.
        /// </summary>
        public string ToolTipFormat
        {
            get { return (string)this.GetValue(ToolTipFormatProperty); }
            set { this.SetValue(ToolTipFormatProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Places the item panel in the template's root border.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.rootBorder != null)
            {
                this.rootBorder.Child = null;
            }

            this.rootBorder = this.GetTemplateChild("PART_RootBorder") as Border;
            if (this.rootBorder != null)
            {
                this.rootBorder.Child = this.panel;
            }
        }

        /// <summary>
        /// Puts the items back to the value's look when the pointer leaves the rating.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnPointerExited(PointerRoutedEventArgs e)
        {
            base.OnPointerExited(e);
            foreach (var item in this.items)
            {
                item.UpdatePointerExit();
            }
        }

        /// <summary>
        /// Raises <see cref="ValueChanged"/> if the value differs from the one at the press (or the last call).
        /// </summary>
        internal void RaiseValueChangedEvent()
        {
            var newValue = this.Value;
            if (newValue != this.oldValue)
            {
                var previous = this.oldValue;
                this.oldValue = newValue;
                this.ValueChanged?.Invoke(this, new RatingValueChangedEventArgs(previous, newValue));
            }
        }

        private static void OnItemsCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SfRating)d).CreateItems();
        }

        private static void OnRatedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SfRating)d).UpdateRatedValues();
        }

        private static void OnItemSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rating = (SfRating)d;
            foreach (var item in rating.items)
            {
                item.Width = item.Height = rating.ItemSize;
            }

            rating.UpdateRatedValues();
        }

        private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rating = (SfRating)d;
            rating.panel.Orientation = rating.Orientation;
            rating.UpdateRatedValues();
        }

        private static void OnItemStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SfRating)d).UpdateItemStyles();
        }

        private static void OnItemTemplateSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            foreach (var item in ((SfRating)d).items)
            {
                item.UpdateContentTemplate();
            }
        }

        /// <summary>
        /// Replaces the items with <see cref="ItemsCount"/> new ones laid out by the panel.
        /// </summary>
        private void CreateItems()
        {
            this.items.Clear();
            this.panel.Children.Clear();
            this.panel.Orientation = this.Orientation;
            for (var i = 0; i < this.ItemsCount; i++)
            {
                var item = new SfRatingItem { Rating = this, Width = this.ItemSize, Height = this.ItemSize };
                // An item follows the rating's IsEnabled, so its own change restyles it.
                item.IsEnabledChanged += (s, e) => this.UpdateItemStyle((SfRatingItem)s);
                this.items.Add(item);
                this.panel.Children.Add(item);
            }
        }

        /// <summary>
        /// Redraws the items for the value; with a template selector, the items then take their
        /// chosen templates again, as redrawing shows the default view.
        /// </summary>
        private void UpdateRatedValues()
        {
            foreach (var item in this.items)
            {
                item.UpdateRatedValue();
            }

            if (this.ItemTemplateSelector != null)
            {
                foreach (var item in this.items)
                {
                    item.UpdateContentTemplate();
                }
            }
        }

        /// <summary>
        /// Restyles the items whose template is in place; the others take the styles when their
        /// template is applied.
        /// </summary>
        private void UpdateItemStyles()
        {
            foreach (var item in this.items)
            {
                this.UpdateItemStyle(item);
            }
        }

        private void UpdateItemStyle(SfRatingItem item)
        {
            if (VisualTreeHelper.GetChildrenCount(item) > 0)
            {
                item.UpdateRatedItemStyle();
            }
        }

        #endregion
    }
}
