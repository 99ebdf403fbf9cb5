/*
 * Carries text and selection updates from the date-time handler to the picker's text box, which
 * applies each one only when it is non-null.
 */
namespace Syncfusion.UI.Xaml.Editors
{
    using System;

    internal class DateTimePropertiesChangedEventArgs
    {
        internal DateTimeOffset? NewDateTime
        {
            get;
            set;
        }

        internal int? SelectionStart
        {
            get;
            set;
        }

        /// <summary>
        /// The picker changes the selection only when both this and SelectionStart have values.
        /// </summary>
        internal int? SelectionEnd
        {
            get;
            set;
        }

        internal string SelectedText
        {
            get;
            set;
        }

        internal string Text
        {
            get;
            set;
        }
    }
}
