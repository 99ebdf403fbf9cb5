namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies the kind of error an editor's text box shows.
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// The error border with its default brush and no icon.
        /// </summary>
        Default,

        /// <summary>
        /// No error border and no icon.
        /// </summary>
        None,

        /// <summary>
        /// The critical icon and its colour.
        /// </summary>
        Critical,

        /// <summary>
        /// The warning icon and its colour.
        /// </summary>
        Warning,

        /// <summary>
        /// The information icon and its colour.
        /// </summary>
        Information,

        /// <summary>
        /// The success icon and its colour.
        /// </summary>
        Success,

        /// <summary>
        /// The custom error icon and custom error border brush.
        /// </summary>
        Custom,
    }
}
