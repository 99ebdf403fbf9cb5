namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// A spinner column that shows one field of a date or time.
    /// </summary>
    public class DateTimeSpinnerColumn : SpinnerColumn
    {
        /// <summary>
        /// Gets or sets the date-time field the column shows.
        /// </summary>
        public DateTimeField? Field { get; set; }

        /// <summary>
        /// Gets or sets the format of the column's items.
        /// </summary>
        public string Format { get; set; }
    }
}
