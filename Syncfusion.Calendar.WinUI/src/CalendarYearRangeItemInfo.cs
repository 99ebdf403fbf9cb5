/*
 * Adds a start date and an end date to a calendar cell description. Each setter notifies only when
 * the value changes.
 */
using System;

namespace Syncfusion.UI.Xaml.Calendar
{
    public class CalendarYearRangeItemInfo : CalendarItemInfo
    {
        private DateTimeOffset startDate;
        private DateTimeOffset endDate;

        public DateTimeOffset StartDate
        {
            get
            {
                return this.startDate;
            }

            set
            {
                // Equality compares the UTC instant, so the same moment given with another offset
                // raises no notification.
                if (value != this.startDate)
                {
                    this.startDate = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }

        public DateTimeOffset EndDate
        {
            get
            {
                return this.endDate;
            }

            set
            {
                if (value != this.endDate)
                {
                    this.endDate = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
    }
}
