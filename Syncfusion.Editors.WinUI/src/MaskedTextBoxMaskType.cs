namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies how the mask of a <see cref="SfMaskedTextBox"/> is read.
    /// </summary>
    public enum MaskedTextBoxMaskType
    {
        /// <summary>
        /// A simple mask: one mask character for each position (0, 9, #, L, ?, A, a, &amp;, C, separators,
        /// case marks and escaped literals).
        /// </summary>
        Simple,

        /// <summary>
        /// A regular expression made of characters, character classes and quantifiers.
        /// </summary>
        RegEx,
    }
}
