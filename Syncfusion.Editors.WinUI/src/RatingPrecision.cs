namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies the steps in which an <see cref="SfRating"/> value is rated.
    /// </summary>
    public enum RatingPrecision
    {
        /// <summary>
        /// Whole items only.
        /// </summary>
        Full,

        /// <summary>
        /// Whole and half items.
        /// </summary>
        Half,

        /// <summary>
        /// Any fraction of an item, as far as the pointer reaches.
        /// </summary>
        Exact,
    }
}
