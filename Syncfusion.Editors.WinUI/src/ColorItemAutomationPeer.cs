namespace Syncfusion.UI.Xaml.Automation.Peers
{
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Automation.Provider;
    using Syncfusion.UI.Xaml.Editors;

    /// <summary>
    /// Exposes a <see cref="ColorItem"/> swatch to UI automation: its color name, and invoking it
    /// selects the color.
    /// </summary>
    public class ColorItemAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColorItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The swatch.</param>
        public ColorItemAutomationPeer(ColorItem owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Selects the swatch's color in its palette.
        /// </summary>
        public void Invoke()
        {
            ((ColorItem)this.Owner).Select();
        }

        /// <inheritdoc/>
        protected override object GetPatternCore(PatternInterface patternInterface)
        {
            return patternInterface == PatternInterface.Invoke ? this : base.GetPatternCore(patternInterface);
        }

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        /// <inheritdoc/>
        protected override string GetClassNameCore()
        {
            return nameof(ColorItem);
        }

        /// <inheritdoc/>
        protected override string GetNameCore()
        {
            ColorItemModel model = ((ColorItem)this.Owner).DataContext as ColorItemModel;
            return model?.Tooltip ?? base.GetNameCore();
        }
    }
}
