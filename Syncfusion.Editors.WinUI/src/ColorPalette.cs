/*
 * Shows the theme colors of a ColorPaletteModel as a grid of ColorItem swatches inside the
 * template's ItemsRepeater. Setting Model moves the PropertyChanged subscription to the new model,
 * and OnColorsChanged moves the CollectionChanged subscription to its Colors. Changes to the color
 * list, ShowColors or ShowColorShades then recompute visibility and rebuild the items.
 * UpdateItemSouce expands each theme color into its variants and transposes them, so each grid row
 * holds one variant of every theme color, and it sets the ColorGrid column count to match.
 * OnKeyDown moves focus one swatch sideways, or one whole row for Up and Down.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Collections.ObjectModel;
using Microsoft.UI.Xaml.Input;
using System.ComponentModel;
using System.Collections.Specialized;

namespace Syncfusion.UI.Xaml.Editors
{
    public class ColorPalette : Control, IDisposable
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(ColorPaletteModel), typeof(ColorPalette), new PropertyMetadata(null, OnModelChanged));

        /// <summary>
        /// The collection currently watched for CollectionChanged; it is the model's own Colors
        /// instance.
        /// </summary>
        private ColorCollection colors;

        /// <summary>
        /// Template part, fetched again by every UpdateItemSouce call made while loaded.
        /// </summary>
        private ItemsRepeater stopsRepeater;

        public ColorPalette()
        {
            DefaultStyleKey = typeof(ColorPalette);
            // Both flags start false, so setting Model here runs OnModelChanged, which collapses
            // the palette until the flags are turned on through the model.
            this.Model = new ColorPaletteModel() { ShowColors = false, ShowColorShades = false, ShowHeader = false };
            this.DataContext = this.Model;
        }

        public ColorPaletteModel Model
        {
            get { return (ColorPaletteModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the repeater's items and empties the colors collection. Because colors refers to
        /// the model's Colors instance, Clear empties that instance itself. Setting Model to null
        /// then detaches PropertyChanged through OnModelChanged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.stopsRepeater != null)
            {
                this.stopsRepeater.ItemsSource = null;
                this.stopsRepeater = null;
            }

            if (this.colors != null)
            {
                this.colors.Clear();
                this.colors = null;
            }

            this.Model = null;
            this.DataContext = null;
        }

        /// <summary>
        /// Items are built here only if IsLoaded is already true. Otherwise the repeater is filled
        /// by a later model change, flag change or collection change.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            this.UpdateItemSouce();
            base.OnApplyTemplate();
        }

        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            // Base handling runs first, so a handler that marks the event handled prevents the
            // focus moves below.
            base.OnKeyDown(e);
            // Searching from the window content lets focus move out of the palette into
            // neighboring controls.
            var options = new FindNextElementOptions { SearchRoot = this.XamlRoot.Content };
            if (e.Handled)
            {
                return;
            }

            // Left and Shift+Tab share the backward move. The event is marked handled only if
            // focus actually moved.
            if (e.Key == Windows.System.VirtualKey.Left || (e.Key == Windows.System.VirtualKey.Tab && IsShiftKeyPressed()))
            {
                if (FocusManager.TryMoveFocus(FocusNavigationDirection.Previous, options))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (e.Key == Windows.System.VirtualKey.Up)
            {
                // Moves back one element at a time, at most once per theme color. That is one full
                // row, since each row holds one variant of every theme color: with 10 colors, the
                // 24th swatch goes to the 14th. The loop stops early once focus lands outside a
                // ColorItem.
                for (int i = 0; i < this.colors.Count; i++)
                {
                    if (FocusManager.TryMoveFocus(FocusNavigationDirection.Previous, options))
                    {
                        e.Handled = true;
                        var focusedElement = FocusManager.GetFocusedElement();
                        if (!(focusedElement is ColorItem))
                            break;
                    }
                }
            }
            else if (e.Key == Windows.System.VirtualKey.Right || e.Key == Windows.System.VirtualKey.Tab)
            {
                if (FocusManager.TryMoveFocus(FocusNavigationDirection.Next, options))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (e.Key == Windows.System.VirtualKey.Down)
            {
                // Same row-length stepping in the forward direction, breaking as soon as focus
                // leaves the swatches.
                for (int i = 0; i < this.colors.Count; i++)
                {
                    if (FocusManager.TryMoveFocus(FocusNavigationDirection.Next, options))
                    {
                        e.Handled = true;
                        var focusedElement = FocusManager.GetFocusedElement();
                        if (!(focusedElement is ColorItem))
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the event subscription from the old model to the new one and refreshes colors and
        /// visibility from it. A null new model only detaches the old one.
        /// </summary>
        static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ColorPalette;
            var oldModel = e.OldValue as ColorPaletteModel;
            var newModel = e.NewValue as ColorPaletteModel;

            if (oldModel != null)
            {
                oldModel.PropertyChanged -= control.OnModelPropertyChanged;
            }
            if (newModel != null)
            {
                control.DataContext = control.Model;
                control.OnColorsChanged();
                control.OnVisibilityChanged();

                newModel.PropertyChanged += control.OnModelPropertyChanged;

            }
        }

        private static bool IsShiftKeyPressed()
        {
            // CoreVirtualKeyStates is a flag set, so Down is tested by masking, which also accepts
            // a state that is both Down and Locked.
            var shiftKeyState = DateTimeHandler.GetVirtualKeyStates(VirtualKey.Shift);
            return (shiftKeyState & Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;
        }
        /// <summary>
        /// Detaches from the previous collection before attaching to the model's current one, so a
        /// replaced list no longer triggers rebuilds. The items are rebuilt in either case.
        /// </summary>
        void OnColorsChanged()
        {
            if (this.colors != null)
            {
                this.colors.CollectionChanged -= this.ColorPalette_CollectionChanged;
            }

            if (this.Model != null && this.Model.Colors != null)
            {
                colors = this.Model.Colors;
                this.Model.Colors.CollectionChanged += this.ColorPalette_CollectionChanged;
            }

            this.UpdateItemSouce();
        }

        /// <summary>
        /// Collapses when neither base colors nor shades are shown, or when there are no theme
        /// colors. With no model, visibility is left as it is.
        /// </summary>
        void OnVisibilityChanged()
        {
            if (this.Model != null)
            {
                if (!this.Model.ShowColors && !this.Model.ShowColorShades)
                {
                    this.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (Model.Colors == null || Model.Colors.Count == 0)
                        this.Visibility = Visibility.Collapsed;
                    else
                        this.Visibility = Visibility.Visible;
                }
            }
        }

        void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // OnColorsChanged already rebuilds the items, so only visibility follows it.
                case nameof(Model.Colors):
                    this.OnColorsChanged();
                    this.OnVisibilityChanged();
                    break;
                // The flags change how many rows UpdateItemSouce builds (one, five or six), so the
                // items are rebuilt.
                case nameof(Model.ShowColors):
                    this.OnVisibilityChanged();
                    this.UpdateItemSouce();
                    break;
                case nameof(Model.ShowColorShades):
                    this.OnVisibilityChanged();
                    this.UpdateItemSouce();
                    break;
            }
        }

        /// <summary>
        /// Any add, remove or reset in the watched collection re-derives visibility and rebuilds
        /// the grid.
        /// </summary>
        private void ColorPalette_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.OnVisibilityChanged();
            this.UpdateItemSouce();
        }

        void UpdateItemSouce()
        {
            if (this.Model != null && this.Model.Colors != null && this.Model.Colors.Count > 0)
            {
                var themeColors = this.Model.Colors;

                // Keeps at most 10 theme colors by removing from the end of the model's own
                // collection, e.g. 12 colors lose the last 2. Each removal raises
                // CollectionChanged on that collection.
                if (themeColors.Count > 10)
                {
                    while (themeColors.Count > 10)
                    {
                        themeColors.RemoveAt(themeColors.Count - 1);
                    }
                }
            }
            else
            {
                // With no colors, the repeater below still gets an empty item list if the control
                // is loaded.
                this.Visibility = Visibility.Collapsed;
            }

            if (this.IsLoaded)
            {
                // Items are pushed only while loaded; the repeater is found by its template name,
                // ItemsRepeater.
                this.stopsRepeater = this.GetTemplateChild("ItemsRepeater") as ItemsRepeater;
                if (this.stopsRepeater != null)
                {
                    var grid = this.stopsRepeater.Layout as ColorGrid;

                    if (grid != null)
                    {
                        // A row holds one variant of every theme color, as the transposition
                        // below lays them out; without colors it comes from the enclosing
                        // SfColorPalette, or is 10 without one.
                        grid.MaximunColumn = this.Model != null && this.Model.Colors != null && this.Model.Colors.Count > 0 ? this.Model.Colors.Count : this.GetColumnCount();
                    }

                    // One list per theme color. It holds variant 0 (the base color) if ShowColors
                    // is set, then variants 1 to 5 if ShowColorShades is set. With GetVariants'
                    // six variants, a list has 1, 5 or 6 entries.
                    List<List<ColorItemModel>> subItems = new List<List<ColorItemModel>>();
                    if (this.Model != null && this.Model.Colors != null)
                    {
                        foreach (ColorModel theme in this.Model.Colors)
                        {
                            List<ColorItemModel> variants = theme.GetVariants();
                            List<ColorItemModel> items = new List<ColorItemModel>();

                            if (this.Model.ShowColors)
                            {
                                items.Add(variants[0]);
                            }

                            if (this.Model.ShowColorShades)
                            {
                                for (int i = 1; i < variants.Count; i++)
                                {
                                    items.Add(variants[i]);
                                }
                            }

                            subItems.Add(items);
                        }
                    }

                    ObservableCollection<ColorItemModel> orderedItems = new ObservableCollection<ColorItemModel>();

                    var themeLength = 0;
                    if (this.Model != null && this.Model.Colors != null)
                        themeLength = this.Model.Colors.Count;

                    // Row count: 1 for base colors plus 5 for shades. It matches the length of
                    // each list above and the row counts ColorGrid checks for its gap.
                    var variation = 0;
                    if (this.Model != null && this.Model.ShowColors)
                        variation = 1;

                    if (this.Model != null && this.Model.ShowColorShades)
                        variation += 5;

                    // Transposes the per-theme lists into row-major order. With themes A, B and C
                    // and both flags set, the items run A0, B0, C0, A1, B1, C1 and so on, giving
                    // six rows of three.
                    for (int i = 0; i < variation; i++)
                    {
                        for (int j = 0; j < themeLength; j++)
                        {
                            orderedItems.Add(subItems[j][i]);
                        }
                    }
                    // A new collection is assigned on every rebuild rather than the old one being
                    // updated.
                    stopsRepeater.ItemsSource = orderedItems;
                }
            }
        }

        /// <summary>
        /// Uses an enclosing SfColorPalette's column count, or 10 when there is none.
        /// </summary>
        private int GetColumnCount()
        {
            var visualParent = Syncfusion.UI.Xaml.Core.VisualTree.FindAscendant(this, typeof(SfColorPalette)) as SfColorPalette;
            if (visualParent != null)
            {
                return visualParent.GetColumnCount();
            }
            
            return 10;
        }
    }
}
