/*
 * Lays out color swatches for an ItemsRepeater in a grid with MaximunColumn cells per row, filling
 * rows left to right. The number of rows is the child count divided by the column count, and that
 * number decides whether an extra ColorShadesSpacing gap is added. Rows counted as five or one get
 * no gap; other counts, such as six, get it between the first row and the rest. MeasureOverride
 * and ArrangeOverride find the cell size the same way: from the first child's desired width, or
 * else from the width given to them. Measuring reserves a 2-pixel margin around each cell, while
 * arranging places cells edge to edge.
 */
using System;
using Windows.Foundation;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Syncfusion.UI.Xaml.Editors
{
    public class ColorGrid : NonVirtualizingLayout
    {
        public double ColorShadesSpacing
        {
            get { return (double)GetValue(ColorShadesSpacingProperty); }
            set { SetValue(ColorShadesSpacingProperty, value); }
        }

        public static readonly DependencyProperty ColorShadesSpacingProperty =
           DependencyProperty.Register("ColorShadesSpacing", typeof(double), typeof(ColorGrid), new PropertyMetadata(8d, OnColorShadesSpacingChanged));

        /// <summary>
        /// Cells per row; ColorPalette sets it to its number of theme colors before it fills the
        /// repeater.
        /// </summary>
        internal int MaximunColumn { get; set; } = 10;

        /// <summary>
        /// Fallback cell size, used only to produce a width when the available width is unbounded.
        /// </summary>
        private int ColorItemSize { get; set; } = 32;
        /// <summary>
        /// Added around every cell when measuring; ArrangeOverride places cells without it.
        /// </summary>
        private Thickness itemMargin = new Thickness(2);

        protected override Size MeasureOverride(NonVirtualizingLayoutContext context, Size availableSize)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            var column = this.MaximunColumn;

            // An unbounded width falls back to one default-size cell per column, e.g. 10 × 32 =
            // 320.
            double width = double.IsInfinity(availableSize.Width) ? column * ColorItemSize : availableSize.Width;

            // Integer division, so a partial last row is not counted: 60 children over 10 columns
            // give 6. Fewer children than one row are raised to one row below.
            var theme = context.Children.Count / column;

            if (theme == 0 && context.Children.Count > 0)
                theme = 1;

            // Takes the side margins of every column out of the width before dividing it, e.g. 360
            // − 10 × 4 = 320.
            width -= column * (this.itemMargin.Left + this.itemMargin.Right);

            double colorItemSize;

            // A first child already sized wider than 10 sets the cell size; otherwise the size is
            // derived from the remaining width.
            if (context.Children.Count > 0 && context.Children[0].DesiredSize.Width > 10)
            {
                colorItemSize = context.Children[0].DesiredSize.Width;
            }
            else
            {
                colorItemSize = width / column;
                colorItemSize = Math.Floor(colorItemSize);
                // Rounded down to an even number. A width of 335 with 10 columns becomes 295 after
                // margins, then 295 / 10 = 29.5, floored to 29, then 28.
                colorItemSize = (colorItemSize % 2) == 0 ? colorItemSize : colorItemSize - 1;
            }

            double spacing = ColorShadesSpacing > 0 ? ColorShadesSpacing : 0;
            // As in ArrangeOverride, five rows (shades only) and one row (colors only) get no gap;
            // any other count, such as one color row plus five shade rows, gets one.
            if(theme == 5 || theme == 1)
            spacing = 0;

            // With 10 columns, 32-pixel cells, 6 rows and spacing 8, this gives 10 × 36 = 360 wide
            // by 6 × 36 + 8 = 224 high.
            var desiredSize = new Size(column * (colorItemSize + this.itemMargin.Left + this.itemMargin.Right), (theme * (colorItemSize + this.itemMargin.Top + this.itemMargin.Bottom)) + spacing);

            return desiredSize;
        }

        protected override Size ArrangeOverride(NonVirtualizingLayoutContext context, Size finalSize)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            var col = this.MaximunColumn;

            // Unlike measuring, fewer children than one row give 0 here, with no bump to 1.
            var theme = context.Children.Count / col;

            // The gap is added only while both flags stay true. The branches below keep them true
            // for six rows and for any count other than five or one.
            bool isColorRowHasSpacing = true;

            bool isShadeRowHasSpacing = true;

            if (theme == 6)
            {
                isColorRowHasSpacing = true;
                isShadeRowHasSpacing = true;
            }
            else if (theme == 5)
            {
                isColorRowHasSpacing = false;
                isShadeRowHasSpacing = true;
            }
            else if (theme == 1) //themes
            {
                isColorRowHasSpacing = true;
                isShadeRowHasSpacing = false;
            }

            double colorLength;

            if (context.Children.Count > 0 && context.Children[0].DesiredSize.Width > 10)
            {
                colorLength = context.Children[0].DesiredSize.Width;
            }
            else
            {
                // Divides the full final width with no margin removed, then rounds down to an even
                // number as MeasureOverride does.
                colorLength = finalSize.Width / this.MaximunColumn;
                colorLength = Math.Floor(colorLength);
                colorLength = (colorLength % 2) == 0 ? colorLength : colorLength - 1;
            }

            int columns = 0;
            int theme2 = 0;
            // Each child must be a ColorItem, because the foreach casts every element to that
            // type.
            foreach (ColorItem color in context.Children)
            {
                // After MaximunColumn items the column resets and the row advances, giving
                // row-major placement.
                if (columns == this.MaximunColumn)
                {
                    columns = 0;
                    theme2 = theme2 + 1;
                }
               var spacing = 0d;

                if (isColorRowHasSpacing  && isShadeRowHasSpacing  && theme2 > 0)
                {
                    spacing = ColorShadesSpacing > 0 ? ColorShadesSpacing : 0;
                }
                // Cells touch with no margin. With 32-pixel cells and spacing 8, row 2, column 3
                // lands at (96, 72).
                color.Arrange(new Rect(colorLength * columns, colorLength * theme2 + spacing, colorLength, colorLength));
                columns++;
            }         

            // Reports the full final size, however much of it the cells use.
            return finalSize;
        }

        private static void OnColorShadesSpacingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as ColorGrid;
            // Invalidating measure is followed by a new arrange, so both the reported height and
            // the row positions pick up the new gap.
            control.InvalidateMeasure();
        }

    }
}
