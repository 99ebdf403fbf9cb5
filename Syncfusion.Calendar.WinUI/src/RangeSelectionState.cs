using System;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// The place of a cell in the selected range. The values combine as flags.
    /// </summary>
    [Flags]
    public enum RangeSelectionState
    {
        /// <summary>
        /// The cell is not part of the range.
        /// </summary>
        None = 0,

        /// <summary>
        /// The cell is the first date of the range.
        /// </summary>
        Start = 1,

        /// <summary>
        /// The cell is the last date of the range.
        /// </summary>
        End = 2,

        /// <summary>
        /// The cell is both the first and the last date of the range.
        /// </summary>
        StartAndEnd = Start | End,

        /// <summary>
        /// The cell lies between the first and last dates of the range.
        /// </summary>
        InRange = 4
    }
}
