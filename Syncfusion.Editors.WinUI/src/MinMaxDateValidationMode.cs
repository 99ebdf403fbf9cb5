namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// How a value is compared with the minimum and maximum.
    /// </summary>
    internal enum MinMaxDateValidationMode
    {
        /// <summary>
        /// Only the dates are compared.
        /// </summary>
        Date,

        /// <summary>
        /// The dates and times are compared.
        /// </summary>
        DateTime
    }
}
