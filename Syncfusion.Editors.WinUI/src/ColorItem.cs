/*
 * Shows one selectable swatch whose DataContext is a ColorItemModel, and reports a choice to the
 * nearest SfColorPalette above it in the visual tree. A tap, Enter or Space calls Select, which
 * puts the model into the palette's SelectedItem and a new SolidColorBrush of its color into
 * SelectedBrush. Focus changes, pointer changes and IsSelected changes all go through
 * UpdateVisualState. There the Selected state outranks PointerOver, and both fall back to Normal.
 */
using Syncfusion.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Linq;
using Microsoft.UI.Xaml.Automation.Peers;
using Windows.System;
using Microsoft.UI.Xaml.Input;
using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    public class ColorItem : Control, IDisposable
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ColorItem), new PropertyMetadata(false, OnIsSelectedChanged));

        public ColorItem()
        {
            DefaultStyleKey = typeof(ColorItem);
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing when no SfColorPalette encloses this item in the visual tree.
        /// </summary>
        internal void Select()
        {
            var item = VisualTree.FindAscendant<SfColorPalette>(this);
            if(item != null)
            {
                var model = DataContext as ColorItemModel;

                item.SelectedItem = model;
                item.SelectedBrush = new Microsoft.UI.Xaml.Media.SolidColorBrush(model.Color);
            }
        }

        /// <summary>
        /// Only detaches the model; the disposing flag is not consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            this.DataContext = null;
        }
        
        protected override void OnKeyDown(Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            var args = e;
            // The key event is not marked handled, so it keeps bubbling to the enclosing
            // ColorPalette, whose arrow and Tab handling checks Handled.
            if (args.Key == VirtualKey.Enter || args.Key == VirtualKey.Space)
            {
                this.Select();
            }
            base.OnKeyDown(args);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new ColorItemAutomationPeer(this);
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateVisualState();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            UpdateVisualState(true);
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            UpdateVisualState(false);
            base.OnLostFocus(e);
        }

        protected override void OnPointerEntered(PointerRoutedEventArgs e)
        {
            UpdateVisualState(true);
            base.OnPointerEntered(e);
        }

        protected override void OnPointerExited(PointerRoutedEventArgs e)
        {
            // Leaving the pointer shows Normal even when the item still has focus, unless it is
            // selected.
            UpdateVisualState();
            base.OnPointerExited(e);
        }
        
        protected override void OnTapped(TappedRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            // Focusing first makes OnGotFocus show the pointer-over state, and lets arrow keys
            // continue from this swatch.
            this.Focus(FocusState.Programmatic);
            this.Select();
            // Marked handled so the tap does not bubble further to ancestors.
            e.Handled = true;
            base.OnTapped(e);
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ColorItem;

            // Re-evaluates the state without hover, so a swatch that is deselected while under the
            // pointer shows Normal.
            control.UpdateVisualState();
        }

        /// <summary>
        /// Every call passes false for useTransitions, so state changes apply without animation.
        /// </summary>
        private void UpdateVisualState(bool hover = false)
        {
            if (IsSelected)
            {
                VisualStateManager.GoToState(this, "Selected", false);
            }
            else if (hover)
            {
                VisualStateManager.GoToState(this, "PointerOver", false);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", false);
            }
        }
    }
}
