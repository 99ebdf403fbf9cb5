namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// How a date or time is typed into a picker's text box.
    /// </summary>
    public enum DateTimeEditMode
    {
        /// <summary>
        /// The text cannot be typed into.
        /// </summary>
        None,

        /// <summary>
        /// The whole date or time is typed as free text and parsed.
        /// </summary>
        Normal,

        /// <summary>
        /// The text is edited field by field.
        /// </summary>
        Mask
    }
}
