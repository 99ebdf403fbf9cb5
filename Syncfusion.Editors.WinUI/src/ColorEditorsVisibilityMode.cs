namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// How the channel editors of a color picker are shown.
    /// </summary>
    public enum ColorEditorsVisibilityMode
    {
        /// <summary>
        /// Always shown.
        /// </summary>
        Inline,

        /// <summary>
        /// Never shown.
        /// </summary>
        Collapsed,

        /// <summary>
        /// Shown when the user expands them with the more button.
        /// </summary>
        Expandable
    }
}
