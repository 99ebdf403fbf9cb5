namespace Syncfusion.UI.Xaml.Sliders
{
    /// <summary>
    /// Holds the value and the displayed text of one label of a slider; it is the content of a
    /// label element, so a label template binds to <see cref="Text"/> or <see cref="Value"/>.
    /// </summary>
    public class SliderLabelInfo
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value at which the label is placed.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets the text displayed by the label.
        /// </summary>
        public string Text { get; set; }

        #endregion
    }
}
