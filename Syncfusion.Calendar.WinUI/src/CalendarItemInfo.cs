/*
 * Describes one calendar cell for binding: its date, kind, state flags, text and selection look.
 * Setting Date recomputes the Today flag from ItemType, so ItemType must be set before Date;
 * changing ItemType later does not recompute the flag. IsBlackout passes the Blackout flag to
 * CalendarExtentions. Setters notify only when the value actually changes.
 */
using System;
using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Calendar
{
    public class CalendarItemInfo : NotificationObject
    {
        private DateTimeOffset date = new DateTimeOffset(1601, 1, 1, 6, 0, 0, TimeSpan.Zero);
        private CalendarItemType itemType;
        private CalendarDateInfo dateInfo;
        private string displayText;
        private SelectionHighlightMode selectedHighlightMode;
        private SelectionShape selectionShape;
        private OutOfScopeVisibility outOfScopeVisibility;
        private RangeSelectionState rangeSelectionState;
        private bool isBlackout;

        public CalendarItemInfo()
        {
            this.displayText = string.Empty;
            this.selectedHighlightMode = SelectionHighlightMode.Outline;
            this.selectionShape = SelectionShape.Rectangle;
            this.outOfScopeVisibility = OutOfScopeVisibility.Enabled;
            this.rangeSelectionState = RangeSelectionState.None;
        }

        public DateTimeOffset Date
        {
            get
            {
                return this.date;
            }

            internal set
            {
                // Equality compares the UTC instant, so re-setting the same moment with another
                // offset skips the update.
                if (date != value)
                {
                    date = value;
                    // DateInfo is updated, with its own notification, before Date's notification
                    // is raised.
                    this.DateChanged();
                    this.RaisePropertyChanged("Date");
                }
            }
        }

        public CalendarItemType ItemType
        {
            get
            {
                return this.itemType;
            }

            internal set
            {
                if (value != this.itemType)
                {
                    this.itemType = value;
                    this.RaisePropertyChanged("ItemType");
                }
            }
        }

        public CalendarDateInfo DateInfo
        {
            get
            {
                return this.dateInfo;
            }

            internal set
            {
                if (value != this.dateInfo)
                {
                    this.dateInfo = value;
                    this.RaisePropertyChanged("DateInfo");
                }
            }
        }

        public bool IsBlackout
        {
            get
            {
                return this.isBlackout;
            }

            // Unlike the internal setters, this one is public, so callers outside the assembly can
            // mark a cell as blackout.
            set
            {
                if (value != this.isBlackout)
                {
                    this.isBlackout = value;
                    this.RaisePropertyChanged("IsBlackout");
                    // The flag change follows the property notification, so handlers of IsBlackout
                    // run before DateInfo is touched.
                    this.UpdateBlackout();
                }
            }
        }

        public string DisplayText
        {
            get
            {
                return this.displayText;
            }

            set
            {
                if (value != this.displayText)
                {
                    this.displayText = value;
                    this.RaisePropertyChanged("DisplayText");
                }
            }
        }

        internal SelectionHighlightMode SelectionHighlightMode
        {
            get
            {
                return this.selectedHighlightMode;
            }

            set
            {
                if (value != this.selectedHighlightMode)
                {
                    this.selectedHighlightMode = value;
                    this.RaisePropertyChanged("SelectionHighlightMode");
                }
            }
        }

        internal SelectionShape SelectionShape
        {
            get
            {
                return this.selectionShape;
            }

            set
            {
                if (value != this.selectionShape)
                {
                    this.selectionShape = value;
                    this.RaisePropertyChanged("SelectionShape");
                }
            }
        }

        internal OutOfScopeVisibility OutOfScopeVisibility
        {
            get
            {
                return this.outOfScopeVisibility;
            }

            set
            {
                if (value != this.outOfScopeVisibility)
                {
                    this.outOfScopeVisibility = value;
                    this.RaisePropertyChanged("OutOfScopeVisibility");
                }
            }
        }

        internal RangeSelectionState RangeSelectionState
        {
            get
            {
                return this.rangeSelectionState;
            }

            set
            {
                if (value != this.rangeSelectionState)
                {
                    // Stored without raising a change notification.
                    this.rangeSelectionState = value;
                }
            }
        }

        private void UpdateBlackout()
        {
            if (this.IsBlackout)
            {
                CalendarExtentions.Add(this, CalendarDateInfo.Blackout);
            }
            else
            {
                CalendarExtentions.Remove(this, CalendarDateInfo.Blackout);
            }
        }

        private void DateChanged()
        {
            // Week and WeekNumber cells fall through, so their Today flag is left as it was.
            switch (this.ItemType)
            {
                case CalendarItemType.Day:
                    // Compares the cell's date part, in its own offset, with the local date of the
                    // clock.
                    if (this.Date.Date == DateTime.Now.Date)
                    {
                        // The compound assignment goes through the DateInfo setter, so a
                        // notification is raised only if the flag actually changes.
                        this.DateInfo |= CalendarDateInfo.Today;
                    }
                    else
                    {
                        this.DateInfo &= ~CalendarDateInfo.Today;
                    }

                    break;
                case CalendarItemType.Month:
                    // A month cell counts as current when both its year and its month match the
                    // clock.
                    if (this.Date.Date.Year == DateTime.Now.Date.Year && this.Date.Date.Month == DateTime.Now.Date.Month)
                    {
                        this.DateInfo |= CalendarDateInfo.Today;
                    }
                    else
                    {
                        this.DateInfo &= ~CalendarDateInfo.Today;
                    }

                    break;
                case CalendarItemType.Year:
                    if (this.Date.Date.Year == DateTime.Now.Date.Year)
                    {
                        this.DateInfo |= CalendarDateInfo.Today;
                    }
                    else
                    {
                        this.DateInfo &= ~CalendarDateInfo.Today;
                    }

                    break;
                case CalendarItemType.Decade:
                    // Integer division floors to the decade: a current year of 1999 gives 1990, so
                    // only a decade cell dated to year 1990 is flagged.
                    if (this.Date.Date.Year == (DateTime.Now.Date.Year / 10) * 10)
                    {
                        this.DateInfo |= CalendarDateInfo.Today;
                    }
                    else
                    {
                        this.DateInfo &= ~CalendarDateInfo.Today;
                    }

                    break;
            }
        }
    }
}
