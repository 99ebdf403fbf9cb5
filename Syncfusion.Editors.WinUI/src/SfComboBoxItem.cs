using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Automation.Peers;
using ComboBoxItemAutomationPeer = Syncfusion.UI.Xaml.Automation.Peers.ComboBoxItemAutomationPeer;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// It represents the item of the <see cref="SfComboBox"/> control.
    /// </summary>
    public class SfComboBoxItem : ListViewItem
	{
        #region Dependency Property Registration

        /// <summary>
        /// Identifies the <see cref="HighlightBorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighlightBorderBrushProperty = DependencyProperty.Register("HighlightBorderBrush", typeof(Brush), typeof(SfComboBoxItem), new PropertyMetadata(null) { });
        #endregion
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfComboBoxItem"/> class.
        /// </summary>
        public SfComboBoxItem()
		{
			// Uses the SfComboBoxItem default style instead of the inherited ListViewItem style.
			this.DefaultStyleKey = typeof(SfComboBoxItem);
		}
         #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the highlight border brush colors the ComboBox item border in Token mode in ComboBox.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)] 
        public Brush HighlightBorderBrush
        {
            // No default value is set, so this is null until set or bound. SfListView binds an
            // item's BorderBrush to it for the highlighted item in Token mode.
            get { return (Brush)GetValue(HighlightBorderBrushProperty); }
            set { SetValue(HighlightBorderBrushProperty, value); }
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// This calls the UI automation of it items.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
           // Supplies a ComboBoxItemAutomationPeer instead of the default ListViewItem peer.
           return new ComboBoxItemAutomationPeer(this);
        }

        #endregion

       
    }
}
