namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes an <see cref="SfColorPalette"/> to UI automation as a list of color swatches.
    /// </summary>
    public class ColorPaletteAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColorPaletteAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The color palette.</param>
        public ColorPaletteAutomationPeer(SfColorPalette owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(SfColorPalette);
        }
    }
}
