/*
 * Draws one item of an SfRating and turns pointer input on it into rating values. OnApplyTemplate
 * collects the template's rated, unrated and mouse-over paths, and the rated and mouse-over paths
 * are partly revealed by a clip whose width (horizontal) or height from the bottom (vertical) is a
 * 0 to 1 ratio of ItemSize. UpdateRatedValue derives that ratio from the parent's Value,
 * OnPointerMoved derives a hover ratio for every item up to the hovered one, and ClipRatingItem
 * applies either ratio. Pointer release writes the parent's Value and then calls its
 * RaiseValueChangedEvent. When the parent has an ItemTemplateSelector, hover clipping is skipped
 * and a selected template replaces the default view.
 */
using global::System;
using global::Microsoft.UI.Xaml;
using global::Microsoft.UI.Xaml.Controls;
using global::Windows.Foundation;
using global::Microsoft.UI.Xaml.Input;
using global::Microsoft.UI.Xaml.Media;
using global::Microsoft.UI.Xaml.Shapes;
using global::Microsoft.UI.Xaml.Controls.Primitives;
using System.Globalization;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the <see cref="SfRating"/> View item.
    /// </summary>
    public class SfRatingItem : SelectorItem
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfRatingItem"/> class.
        /// </summary>
        public SfRatingItem()
        {
            // Makes the control look up its default style under the SfRatingItem type key.
            DefaultStyleKey = typeof(SfRatingItem);
        }

        #endregion

        #region Fields

        private Path ratedPath;
        private Path unratedPath;
        private Path mouseOverPath;
        private Border defaultView;
        private ContentPresenter customView;
        /// <summary>
        /// Fraction of this item drawn as rated for the committed value; UpdateRatedValue sets it
        /// and ClipRatingItem(false) reads it.
        /// </summary>
        private double ratedRatioVisible;
        /// <summary>
        /// Fraction for the hover preview; OnPointerMoved writes it once per loop step and
        /// ClipRatingItem(true) reads it straight away.
        /// </summary>
        private double mouseOverRatioVisible;
        private TextBlock textBlock;
        private Popup toolTipPopup;
        private ContentPresenter ratingContent;
        private SfRatingItem mouseOverItem; // It represent the mouseover items that are used to clip rating item for half and exact precision during pointer over

        #endregion

        #region Dependency Property

        /// <summary>
        /// Using a <see cref="T:DependencyProperty"/> as the backing store for Rating.
        /// </summary>
        internal static readonly DependencyProperty RatingProperty =
            DependencyProperty.Register("Rating", typeof(SfRating), typeof(SfRatingItem), new PropertyMetadata(null));

        /// <summary>
        /// Using a <see cref="T:DependencyProperty"/> as the backing store for RatedItemStyle.
        /// </summary>
        internal static readonly DependencyProperty RatedItemStyleProperty =
            DependencyProperty.Register("RatedItemStyle", typeof(Style), typeof(SfRatingItem), new PropertyMetadata(null));

        /// <summary>
        /// Using a <see cref="T:DependencyProperty"/> as the backing store for UnratedItemStyle.
        /// </summary>
        internal static readonly DependencyProperty UnratedItemStyleProperty =
            DependencyProperty.Register("UnratedItemStyle", typeof(Style), typeof(SfRatingItem), new PropertyMetadata(null));

        /// <summary>
        /// Using a <see cref="T:DependencyProperty"/> as the backing store for ToolTipContent.
        /// </summary>
        internal static readonly DependencyProperty ToolTipContentProperty = DependencyProperty.Register("ToolTipContent", typeof(string), typeof(SfRatingItem), new PropertyMetadata(null));

        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the SfRating property.
        /// </summary>
        internal SfRating Rating
        {
            // The parent rating control; the pointer handlers and UpdatePointerExit read it
            // without a null check, so it must be set before pointer input arrives.
            get { return (SfRating)GetValue(RatingProperty); }
            set { SetValue(RatingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the RatedItemStyle property.
        /// </summary>
        public Style RatedItemStyle
        {
            get { return (Style)GetValue(RatedItemStyleProperty); }
            set { SetValue(RatedItemStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the UnratedItemStyle property.
        /// </summary>
        public Style UnratedItemStyle
        {
            get { return (Style)GetValue(UnratedItemStyleProperty); }
            set { SetValue(UnratedItemStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ToolTipContent property.
        /// </summary>
        public string ToolTipContent
        {
            get { return (string)GetValue(ToolTipContentProperty); }
            set { SetValue(ToolTipContentProperty, value); }
        }
        #endregion

        #region Override
        /// <summary>
        /// Occurs when the application of a template to the control is complete.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts are fetched with "as", so a missing part leaves its field null;
            // UpdateRatedValue and ClipRatingItem check for that, but the pointer handlers use
            // defaultView, textBlock and toolTipPopup directly.
            ratedPath = GetTemplateChild("RatedPath") as Path;
            unratedPath = GetTemplateChild("UnratedPath") as Path;
            mouseOverPath = GetTemplateChild("MouseOverPath") as Path;
            defaultView = GetTemplateChild("DefaultViewContainer") as Border;
            customView = GetTemplateChild("CustomViewContainer") as ContentPresenter;
            textBlock = GetTemplateChild("PART_TextBlock") as TextBlock;
            toolTipPopup = GetTemplateChild("PART_Popup") as Popup;
            ratingContent = GetTemplateChild("RatingContent") as ContentPresenter;
            // UpdateRatedValue sets the clip and visual state and also shows the default view;
            // UpdateContentTemplate runs last so that, with a template selector, it can hide that
            // view again.
            UpdateRatedValue();
            UpdateRatedItemStyle();
            UpdateContentTemplate();
        }

        /// <summary>
        /// Called before the PointerMoved event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnPointerMoved(PointerRoutedEventArgs e)
        {
            base.OnPointerMoved(e);
            // Items at or before this index get the hover preview; items after it are dimmed.
            var index = Rating.Items.IndexOf(this);
            var current = e.GetCurrentPoint(defaultView).Position;
            // Distance along the fill direction: X when horizontal, or ItemSize − Y when vertical
            // so that fill rises from the bottom; with ItemSize 40 and Y 10, pos is 30.
            var pos = IsHorizontal() ? current.X : Rating.ItemSize - current.Y;
            // The preview runs only when the control is editable and no template selector is set.
            if (!Rating.IsReadOnly && Rating.ItemTemplateSelector == null)
            {
                for (var i = 0; i < Rating.Items.Count; i++)
                {
                    // val is the rating the pointer would commit; it is the same for each i and
                    // feeds the tooltip text.
                    var val = 0d;
                    var parent = Rating.Items[i];
                    if (i <= index)
                    {
                        switch (Rating.Precision)
                        {
                            case RatingPrecision.Full:
                                {
                                    mouseOverRatioVisible = 1.0;
                                    val = index + 1.0;
                                    break;
                                }
                            case RatingPrecision.Half:
                                {
                                    // Half precision: a pointer in the first half of the item's
                                    // width half-fills the hovered item; hovering index 2 at pos
                                    // 10 of width 40 gives val 2.5, and the second half gives 3.
                                    var isMouseInHalf = (pos < defaultView.Width / 2.0);
                                    if (isMouseInHalf)
                                        mouseOverRatioVisible = (i < index) ? 1.0 : ((i == index) ? 0.5 : mouseOverRatioVisible);
                                    else
                                        mouseOverRatioVisible = 1.0;
                                    val = isMouseInHalf ? index + 1.0 - 0.5 : index + 1.0;
                                    break;
                                }
                            case RatingPrecision.Exact:
                                {
                                    // Exact precision: the hovered item fills by pos / ItemSize;
                                    // with ItemSize 40 and pos 30 on index 2, the ratio is 0.75
                                    // and val is 2.75, while earlier items are full.
                                    if (i == index)
                                        mouseOverRatioVisible = pos / Rating.ItemSize;
                                    else
                                        mouseOverRatioVisible = (i < index) ? 1.0 : ((i == index) ? 0.5 : mouseOverRatioVisible);
                                    val = index + pos / Rating.ItemSize;
                                    break;
                                }
                        }

                        // Update PathData for mouseover state
                        mouseOverItem = parent;

                        // Update tool tip
                        var tooltipFormat = string.IsNullOrEmpty(Rating.ToolTipFormat) ? "0.##" : Rating.ToolTipFormat;
                        ToolTipContent = val.ToString(tooltipFormat, CultureInfo.CurrentCulture);

                        // Clip Mouseover item
                        ClipRatingItem(true);
                        VisualStateManager.GoToState(parent, "MouseOver", true);
                    }
                    else
                    {
                        // Items after the hovered one hide their rated path, so a higher committed
                        // value does not show through the preview; the opacity is restored on
                        // exit.
                        parent.ratedPath.Opacity = 0.0;
                    }
                }

            }

            // Horizontally the popup is centred over the item, 25 above it (ItemSize 40 and text
            // width 20 give offset 10); vertically it sits to the left, at −(20 + (20 − 10)) = −30
            // for the same sizes.
            if (Rating.EnableToolTip && !Rating.IsReadOnly && Rating.ItemTemplateSelector == null)
            {
                toolTipPopup.IsOpen = true;
                toolTipPopup.HorizontalOffset = IsHorizontal() ?
                Rating.ItemSize / 2 - textBlock.ActualWidth / 2 :
                    -(Rating.ItemSize / 2 + (textBlock.ActualWidth - 10));
                toolTipPopup.VerticalOffset = IsHorizontal() ? -25 :
                    Rating.ItemSize / 2 - textBlock.ActualHeight / 2;
                // When the item has Content, the vertical offset is recomputed from the rating
                // content's size.
                if (Content != null)
                    toolTipPopup.VerticalOffset = IsHorizontal() ? -(ratingContent.ActualHeight / 2) : Rating.ItemSize / 2 + ratingContent.ActualWidth;
            }
        }

        /// <summary>
        /// Called before the PointerExited event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnPointerExited(PointerRoutedEventArgs e)
        {
            base.OnPointerExited(e);
            if (!Rating.IsReadOnly && Rating.ItemTemplateSelector == null)
            {
                var index = Rating.Items.IndexOf(this);
                for (var i = 0; i < Rating.Items.Count; i++)
                {
                    SfRatingItem parent = Rating.Items[i];
                    // Removes the local opacity set during hover so the styled value applies
                    // again.
                    parent.ratedPath?.ClearValue(UIElement.OpacityProperty);
                    // Items before this one go to Rated and the rest to Normal, based only on
                    // position; UpdatePointerExit sets states from the committed value.
                    if (i < index)
                        VisualStateManager.GoToState(parent, "Rated", true);
                    else
                        VisualStateManager.GoToState(parent, "Normal", true);
                }
            }

            // Closing does not check IsReadOnly, since the popup only opens when the control is
            // editable.
            if (Rating.EnableToolTip && Rating.ItemTemplateSelector == null)
                toolTipPopup.IsOpen = false;
        }

        /// <summary>
        /// Called before the PointerReleased event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnPointerReleased(PointerRoutedEventArgs e)
        {
            base.OnPointerReleased(e);
            if (!Rating.IsReadOnly)
            {
                if (Rating.ItemTemplateSelector == null)
                {
                    var index = Rating.Items.IndexOf(this);
                    var parent = Rating.Items[index];
                    var current = e.GetCurrentPoint(defaultView).Position;
                    // Unlike OnPointerMoved, the vertical position here is the raw Y measured from
                    // the top.
                    var pos = IsHorizontal() ? current.X : current.Y;
                    switch (Rating.Precision)
                    {
                        case RatingPrecision.Full:
                            {
                                // Clicking the item equal to the current Value clears the rating
                                // when IsClearEnabled; with Value 3, clicking the third item again
                                // sets 0, and otherwise Value becomes index + 1.
                                if (IsSelected && (index + 1) == Rating.Value && Rating.IsClearEnabled)
                                    Rating.Value = 0;
                                else
                                    Rating.Value = index + 1;
                                break;
                            }
                        case RatingPrecision.Half:
                            {
                                // Only the step where i equals index acts: horizontally the right
                                // half gives index + 1 and the left half index + 0.5; vertically a
                                // Y below half the item width gives index + 1.
                                for (var i = 0; i <= index; i++)
                                {
                                    if (i == index)
                                    {
                                        var isMouseInHalf = IsHorizontal() ? pos > defaultView.Width / 2.0 : pos < defaultView.Width / 2.0;
                                        if (isMouseInHalf)
                                            Rating.Value = index + 1;
                                        else
                                            Rating.Value = index + 0.5;
                                    }
                                }
                                break;
                            }
                        case RatingPrecision.Exact:
                            {
                                // The width is split into tenths, so horizontally Value = index +
                                // pos / Width: width 40, pos 30 on index 2 gives 2.75; vertically
                                // it is index + 1 − pos / Width, so Y 10 also gives 2.75.
                                var ratio = defaultView.Width / 10.0;
                                var val = pos / ratio;
                                // Earlier steps write index, and the final step, where i equals
                                // index, overwrites it with the fractional value.
                                for (var i = 0; i <= index; i++)
                                {
                                    if (parent != null && i == index)
                                        Rating.Value = IsHorizontal() ? index + val * 0.1 : (index + (1 - val * 0.1));
                                    else
                                        Rating.Value = index;
                                }
                                break;
                            }
                    }
                }
                else
                {
                    // In template-selector mode a click always sets a whole value, and the
                    // template is refreshed for the new selection.
                    var index = Rating.Items.IndexOf(this);
                    Rating.Value = index + 1;

                    // Code added for customized view container setting
                    UpdateContentTemplate();
                }

                // Called on every click that is not read-only; the rating raises the event only
                // when the value changed.
                Rating.RaiseValueChangedEvent();
            }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Update rated value.
        /// </summary>
        internal void UpdateRatedValue()
        {
            // Does nothing until the parent and both paths exist, for example before the template
            // is applied.
            if (Rating != null && ratedPath != null && unratedPath != null)
            {
                // A Value of 0 shows PlaceholderValue instead.
                var value = Rating.Value == 0 ? Rating.PlaceholderValue : Rating.Value;
                var index = Rating.Items.IndexOf(this);
                double floorValue = Math.Floor(value);
                // Fractional part: when the floor is 0 the value itself (0.6 gives 0.6), otherwise
                // value % floor (3.4 % 3 gives 0.4).
                double decValue = floorValue == 0d ? value : value % floorValue;
                switch (Rating.Precision)
                {
                    case RatingPrecision.Full:
                        {
                            // Full: an item is filled when index < Math.Round(value); its default
                            // rounds halves to even, so 2.5 fills items 0 and 1 and 3.5 fills
                            // items 0 to 3.
                            ratedRatioVisible = index < Math.Round(value) ? 1d : 0d;
                            ratedPath.Visibility = Visibility.Visible;
                            break;
                        }
                    case RatingPrecision.Half:
                        {
                            // Half: whole values, and values below 1 other than 0.5, give 0; all
                            // others give 0.5, so 2.3 gives 0.5 and 0.7 gives 0.
                            if ((floorValue == 0d || value % floorValue == 0d) && value != 0.5)
                            {
                                decValue = 0.0;
                            }
                            else
                            {
                                decValue = 0.5;
                            }

                            // The item at the floor index gets the fraction, earlier ones full,
                            // later ones empty; 2.3 fills items 0 and 1 and half-fills item 2.
                            ratedRatioVisible = index == floorValue ? decValue : index < floorValue ? 1.0 : 0.0;
                            ratedPath.Visibility = Visibility.Visible;
                            break;
                        }
                    case RatingPrecision.Exact:
                        {
                            // Exact keeps the true fraction, so 2.75 shows item 2 three-quarters
                            // filled.
                            ratedRatioVisible = index == floorValue ? decValue : index < floorValue ? 1.0 : 0.0;
                            ratedPath.Visibility = Visibility.Visible;
                            break;
                        }
                }

                // Uses index < value, so with 2.5 items 0, 1 and 2 are selected and Rated.
                if (index < value)
                {
                    IsSelected = true;
                    VisualStateManager.GoToState(this, "Rated", true);
                }
                else
                {
                    IsSelected = false;
                    VisualStateManager.GoToState(this, "Normal", true);
                }

                // The rated clip is applied only for a ratio in the 0 to 1 range.
                if (0 <= ratedRatioVisible && ratedRatioVisible <= 1)
                {
                    ClipRatingItem(false);
                }

                // Switches back to the default view; UpdateContentTemplate switches to the custom
                // view when a selector is set.
                if (customView != null && defaultView != null)
                {
                    customView.Visibility = Visibility.Collapsed;
                    defaultView.Visibility = Visibility.Visible;
                }
                UpdateRatedItemStyle();
            }
        }

        /// <summary>
        /// Clip rating item during half and exact precision.
        /// </summary>
        /// <param name="isPointerMoved">True if the pointer is moved from one item to another; otherwise false.</param>
        internal void ClipRatingItem(bool isPointerMoved)
        {
            if (ratedPath != null && mouseOverPath != null)
            {
                // Pointer mode clips the previewed item's mouse-over path; otherwise this item's
                // own rated path.
                var currentPath = isPointerMoved ? mouseOverItem.mouseOverPath : ratedPath;
                var currentRatio = isPointerMoved ? mouseOverRatioVisible : ratedRatioVisible;
                var padding = this.defaultView.Padding;
                // Usable length is ItemSize minus the padding plus half the stroke: ItemSize 40,
                // padding 4 on each side and stroke 2 give (40 − 7) × 0.5 = 16.5 for a ratio of
                // 0.5.
                var clippedWidth = (Rating.ItemSize - (padding.Left + padding.Right - currentPath.StrokeThickness / 2d)) * currentRatio;
                var defaultHeight = Rating.ItemSize - (padding.Top + padding.Bottom - currentPath.StrokeThickness / 2d);
                // Vertically the clip's top moves down by the unfilled part, so fill grows upward;
                // defaultHeight 33 at ratio 0.75 puts the top at 8.25.
                var clippedHeight = defaultHeight - (defaultHeight * (currentRatio));
                currentPath.Clip = new RectangleGeometry()
                {
                    Rect = IsHorizontal() ? new Rect(0, 0, clippedWidth, Rating.ItemSize) : new Rect(0, clippedHeight, Rating.ItemSize, Rating.ItemSize)
                };

            }
        }

        /// <summary>
        /// Update the rated item style.
        /// </summary>
        internal void UpdateRatedItemStyle()
        {
            // Enabled: Value 0 uses the placeholder style, else the parent's RatedItemStyle or the
            // template default; the mouse-over style also depends on whether Value is nonzero.
            if (Rating != null && IsEnabled)
            {
                if (ratedPath != null && unratedPath != null)
                {
                    RatedItemStyle = Rating.Value == 0 ? ratedPath.Resources["PlaceHolderStyle"] as Style :
                        Rating.RatedItemStyle != null ? Rating.RatedItemStyle : ratedPath.Resources["DefaultRatedStyle"] as Style;
                    UnratedItemStyle = Rating.UnratedItemStyle != null ? Rating.UnratedItemStyle : unratedPath.Resources["DefaultUnratedStyle"] as Style;
                    mouseOverPath.Style = Rating.Value != 0 ? mouseOverPath.Resources["RatingItemSelectedStateMouseOverStyle"] as Style :
                        mouseOverPath.Resources["RatingItemClearedStateMouseOverStyle"] as Style;
                }
            }
            else
            {
                // Disabled, or no parent: this branch reads the paths' resources directly, so it
                // needs the template applied.
                RatedItemStyle = ratedPath.Resources["DisabledStyle"] as Style;
                UnratedItemStyle = unratedPath.Resources["DefaultUnratedStyle"] as Style;
            }
        }

        /// <summary>
        /// Update the contenttemplate for sfrating item.
        /// </summary>
        internal void UpdateContentTemplate()
        {
            // Runs only with a template selector and both view containers present.
            if (Rating != null && Rating.ItemTemplateSelector != null && customView != null && defaultView != null)
            {
                for (var i = 0; i < Rating.Items.Count; i++)
                {
                    var item = Rating.Items[i];
                    // Selection is set before SelectTemplate, so a selector that reads IsSelected
                    // sees the new state; Value 3 selects the first three items.
                    if (i < Rating.Value)
                        item.IsSelected = true;
                    else
                        item.IsSelected = false;
                }
                // The template is chosen with this item and the parent SfRating as the container.
                ContentTemplate = Rating.ItemTemplateSelector.SelectTemplate(this, Rating);
                customView.Visibility = Visibility.Visible;
                defaultView.Visibility = Visibility.Collapsed;
                ratingContent.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Method to handle visual state when the mouse pointer leaves the parent <see cref="SfRating"/>.
        /// </summary>
        internal void UpdatePointerExit()
        {
            // As in UpdateRatedValue, a zero Value falls back to PlaceholderValue.
            var value = Rating.Value == 0 ? Rating.PlaceholderValue : Rating.Value;
            var index = Rating.Items.IndexOf(this);
            if (ratedPath != null)
                ratedPath.Opacity = 1.0; // shows again a rated path hidden while an earlier item was hovered

            // Uses < like UpdateRatedValue, so the item whose index equals the value ends in
            // Normal.
            if (index < value)
                VisualStateManager.GoToState(this, "Rated", true);
            else
                VisualStateManager.GoToState(this, "Normal", true);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Decides whether X or Y positions and width or height clips are used throughout.
        /// </summary>
        private bool IsHorizontal()
        {
            return Rating.Orientation == Orientation.Horizontal;
        }
        #endregion
    }
}
