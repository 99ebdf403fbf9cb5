namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The role of a theme color, which chooses the lighter or darker steps of its shades.
    /// </summary>
    public enum VariantType
    {
        /// <summary>
        /// An accent color: three lighter and two darker shades.
        /// </summary>
        Accent,

        /// <summary>
        /// A text color: three lighter and two darker shades.
        /// </summary>
        Foreground,

        /// <summary>
        /// A light background color: five darker shades.
        /// </summary>
        Background,

        /// <summary>
        /// A dark color: five lighter shades.
        /// </summary>
        Dark,

        /// <summary>
        /// A light color: five darker shades.
        /// </summary>
        Light,

        /// <summary>
        /// No role.
        /// </summary>
        None
    }
}
