/*
 * Holds the text, the date and the three navigation commands of a calendar header for binding.
 * Setters are internal, so only this assembly fills the values, and each setter notifies through
 * NotificationObject only when the value actually changes.
 */
using System;
using System.Windows.Input;
using Syncfusion.UI.Xaml.Core;

namespace Syncfusion.UI.Xaml.Calendar
{
    public class CalendarHeaderInfo : NotificationObject
    {
        private ICommand previous;

        private ICommand next;

        private ICommand parent;

        /// <summary>
        /// Starts at this fixed value until the calendar assigns a date.
        /// </summary>
        private DateTimeOffset date = new DateTimeOffset(1601, 1, 1, 6, 0, 0, TimeSpan.Zero);

        private string displayText;

        public CalendarHeaderInfo()
        {
            this.displayText = string.Empty;
        }
        
        public DateTimeOffset Date
        {
            get
            {
                return this.date;
            }

            internal set
            {
                // DateTimeOffset equality compares the UTC instant, so the same moment written
                // with another offset raises no notification.
                if (value != this.date)
                {
                    this.date = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }

        public ICommand NavigateToParentView
        {
            get
            {
                return this.parent;
            }

            internal set
            {
                // Commands are compared by reference, so only a different command object notifies.
                if (value != this.parent)
                {
                    this.parent = value;
                    this.RaisePropertyChanged("NavigateToParentView");
                }
            }
        }

        public ICommand ScrollPrevious
        {
            get
            {
                return this.previous;
            }

            internal set
            {
                if (value != this.previous)
                {
                    this.previous = value;
                    this.RaisePropertyChanged("ScrollPrevious");
                }
            }
        }

        public ICommand ScrollNext
        {
            get
            {
                return this.next;
            }

            internal set
            {
                if (value != this.next)
                {
                    this.next = value;
                    this.RaisePropertyChanged("ScrollNext");
                }
            }
        }

        public string DisplayText
        {
            get
            {
                return this.displayText;
            }

            internal set
            {
                // Strings compare by value, so assigning equal text again raises no notification.
                if (value != this.displayText)
                {
                    this.displayText = value;
                    this.RaisePropertyChanged("DisplayText");
                }
            }
        }
    }
}
