namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// How the dates outside the current month, year, decade or century are shown.
    /// </summary>
    public enum OutOfScopeVisibility
    {
        /// <summary>
        /// They are shown and can be selected.
        /// </summary>
        Enabled,

        /// <summary>
        /// They are hidden.
        /// </summary>
        Hidden,

        /// <summary>
        /// They are shown but cannot be selected.
        /// </summary>
        Disabled
    }
}
