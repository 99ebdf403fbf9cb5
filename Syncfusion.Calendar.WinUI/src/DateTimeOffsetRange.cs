using System;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// A range of dates, from <see cref="StartDate"/> to <see cref="EndDate"/>.
    /// </summary>
    public class DateTimeOffsetRange
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeOffsetRange"/> class with no dates (for XAML).
        /// </summary>
        public DateTimeOffsetRange()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeOffsetRange"/> class.
        /// </summary>
        /// <param name="startDate">The first date of the range.</param>
        /// <param name="endDate">The last date of the range.</param>
        public DateTimeOffsetRange(DateTimeOffset? startDate, DateTimeOffset? endDate)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the first date of the range.
        /// </summary>
        public DateTimeOffset? StartDate { get; set; }

        /// <summary>
        /// Gets or sets the last date of the range.
        /// </summary>
        public DateTimeOffset? EndDate { get; set; }

        #endregion
    }
}
