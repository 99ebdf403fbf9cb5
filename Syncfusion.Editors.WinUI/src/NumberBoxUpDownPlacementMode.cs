namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies where the up and down buttons of a <see cref="SfNumberBox"/> are shown.
    /// </summary>
    public enum NumberBoxUpDownPlacementMode
    {
        /// <summary>
        /// The buttons are always shown beside the text.
        /// </summary>
        Inline,

        /// <summary>
        /// The buttons are not shown.
        /// </summary>
        Hidden,

        /// <summary>
        /// As the WinUI NumberBox places them in its compact mode: shown only while the pointer is over
        /// the control or it has focus.
        /// </summary>
        Compact,
    }
}
