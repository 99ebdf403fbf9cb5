namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Specifies what the value of a <see cref="SfMaskedTextBox"/> holds besides the typed characters.
    /// </summary>
    public enum MaskedTextBoxMaskFormat
    {
        /// <summary>
        /// The typed characters only.
        /// </summary>
        ExcludePromptAndLiterals,

        /// <summary>
        /// The typed characters, with the prompt character at each empty position.
        /// </summary>
        IncludePrompt,

        /// <summary>
        /// The typed characters and the literals of the mask.
        /// </summary>
        IncludeLiterals,

        /// <summary>
        /// The text as shown: typed characters, literals and prompt characters.
        /// </summary>
        IncludePromptAndLiterals,
    }
}
