namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// One part of a date-time format: a field or a literal.
    /// </summary>
    internal class DateTimeProperties
    {
        /// <summary>
        /// Gets or sets the field of this part.
        /// </summary>
        internal DateTimeField DateTimeField { get; set; }

        /// <summary>
        /// Gets or sets the pattern of the field; null for a literal.
        /// </summary>
        internal string Pattern { get; set; }

        /// <summary>
        /// Gets or sets the text of a literal.
        /// </summary>
        internal string Content { get; set; }

        /// <summary>
        /// Gets or sets the position of this part in the displayed text.
        /// </summary>
        internal int StartPosition { get; set; }

        /// <summary>
        /// Gets or sets the length of this part in the displayed text.
        /// </summary>
        internal int Length { get; set; }

        /// <summary>
        /// Gets or sets whether this part cannot be typed into.
        /// </summary>
        internal bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the number of digits typed into this field so far.
        /// </summary>
        internal int KeyPressCount { get; set; }
    }
}
