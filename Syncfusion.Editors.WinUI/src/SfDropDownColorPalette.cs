namespace Syncfusion.UI.Xaml.Editors
{
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Controls.Primitives;
    using Microsoft.UI.Xaml.Data;
    using Microsoft.UI.Xaml.Media;
    using System;
    using System.Windows.Input;
    using Microsoft.UI.Xaml.Input;
    using Microsoft.UI;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Syncfusion.Core.WinUI;
    using Syncfusion.UI.Xaml.Core;
    using Syncfusion.UI.Xaml.Automation.Peers;
    
    /// <summary>
    /// SfDropDownColorPalette is used to provide input to the user to provide a color pick from a large selection of colors. 
    /// It provides several pre-configured palettes to quickly select colors. 
    /// And also provides different views to select the color. The customized color view also supported to select the custom color from the other color picker or type the HexCode.
    /// </summary>
    /// <example>
    /// # [Xaml](#tab/tabid-1)
    /// ```xaml
    /// <syncfusion:SfDropDownColorPalette x:Name="dropDownColorPalette" Style="{StaticResource DropDownDefaultStyle}"/>
    /// ```
    /// # [C#](#tab/tabid-2)
    /// ```C#
    /// SfDropDownColorPalette dropDownColorPalette = new SfDropDownColorPalette();
    /// ```
    /// ***
    /// </example>
    public class SfDropDownColorPalette : SfDropDownBase
    {
        #region Dependency properties

        /// <summary>
        /// The DependencyProperty backing the Command property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(
                nameof(Command),
                typeof(ICommand),
                typeof(SfDropDownColorPalette),
                new PropertyMetadata(default(ICommand)));

        /// <summary>
        /// The DependencyProperty backing the <see cref="SelectedBrush"/> property.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty =
                    DependencyProperty.Register(
                        nameof(SelectedBrush),
                        typeof(Brush),
                        typeof(SfDropDownColorPalette),
                        new PropertyMetadata(new SolidColorBrush(Colors.Black), OnSelectedBrushChanged));
        #endregion

        #region Variables

        /// <summary>
        /// Defines the flyout used to display dropdown values. 
        /// </summary>
        private DropDownFlyout flyout;

        /// <summary>
        /// Defines the colorPalette used to display colors.
        /// </summary>
        private SfColorPalette colorPalette;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfDropDownColorPalette"/> class. 
        /// </summary>
        public SfDropDownColorPalette()
        {
            this.DefaultStyleKey = typeof(SfDropDownColorPalette);
            // The flyout is attached in the constructor so it already exists when the base
            // OnApplyTemplate reads it.
            this.AttachFlyout();
            Binding binding = new Binding();
            binding.Path = new PropertyPath("SelectedBrush");
            // Content is bound to this control's own SelectedBrush, so the button shows the
            // current brush. Setting Content locally later replaces the binding.
            binding.Source = this;
            this.SetBinding(ContentProperty, binding);
            this.Loaded += this.OnDropDownColorPickerLoaded;
            // Unloaded removes the Opening handler and Loaded adds it again, so repeated load
            // cycles keep a single subscription.
            this.Unloaded+= this.OnDropDownColorPickerUnloaded;
        }
        #endregion 

        #region Events

        /// <summary>
        /// Event raised whenever the selected brush is changed.
        /// </summary>
        public event EventHandler<SelectedBrushChangedEventArgs> SelectedBrushChanged;
        #endregion 

        #region Properties

        /// <summary>
        /// Gets or sets the command to execute when the selected color has been changed.
        /// When using the MVVM design pattern, assigning the handler for selection changed event to this property is recommended.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected brush, which is shown in the drop-down. This is a dependency property.
        /// </summary>
        public Brush SelectedBrush
        {
            get { return (Brush)this.GetValue(SelectedBrushProperty); }
            set { this.SetValue(SelectedBrushProperty, value); }
        }
        
        #endregion

        #region Protected Methods

        /// <summary>
        /// Release or reset the unmanaged resources used by an instance of this class as specified by the disposing parameter.
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.colorPalette != null)
                {
                    this.colorPalette.SelectedBrushChanged -= this.ColorPalette_SelectedBrushChanged;
                    // The palette is known here only after the first opening. A palette that was
                    // never opened is not disposed.
                    this.colorPalette.Dispose();
                    this.colorPalette = null;
                }

                if (this.Command != null)
                {
                    this.Command = null;
                }

                if (this.flyout != null)
                {
                    if (this.flyout.Content != null)
                    {
                        this.flyout.Content = null;
                    }
                    this.flyout.Opening -= this.OnFlyoutOpening;
                    this.flyout = null;
                }
                this.Loaded -= this.OnDropDownColorPickerLoaded;
                this.Unloaded -= this.OnDropDownColorPickerUnloaded;
            }

            // The base runs last, after this class has released its own parts.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Represents a method that will handle any changes in the <see cref="SfDropDownColorPalette"/> flyout presenter or <see cref="SfDropDownColorPalette"/> accepter and decline button.
        /// </summary>
        protected override void OnPrimaryButtonClicked()
        {
            base.OnPrimaryButtonClicked();

            if (this.DropDownMode == DropDownMode.Split)
            {
                if (this.Command != null)
                {
                    // The split action sends the current brush again with a null old brush, and
                    // raises no SelectedBrushChanged event.
                    SelectedBrushChangedEventArgs args = new SelectedBrushChangedEventArgs(null, this.SelectedBrush);

                    if (this.Command.CanExecute(args))
                    {
                        this.Command.Execute(args);
                    }
                }
            }
        }

        /// <summary>
        /// Creates automation peer for ColorPalette
        /// </summary>
        /// <returns>The automation peer of the control.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new DropDownColorPaletteAutomationPeer(this);
        }
        #endregion 

        #region Private Methods

        /// <summary>
        /// Invoked when the <see cref="SelectedBrush"/> property has changed.
        /// </summary>
        /// <param name="d">The <see cref="SfDropDownColorPalette"/> whose property has changed.</param>
        /// <param name="e">Event arguments about the changed dependency property.</param>
        private static void OnSelectedBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The order is event, then command, then close. Every change closes the popup,
            // including changes set in code while it is already closed.
            SfDropDownColorPalette control = d as SfDropDownColorPalette;
            if (control != null)
            {
                if (control.SelectedBrushChanged != null)
                {
                    SelectedBrushChangedEventArgs args = new SelectedBrushChangedEventArgs((Brush)e.OldValue, (Brush)e.NewValue);
                    control.SelectedBrushChanged(control, args);
                }

                if (control.Command != null)
                {
                    SelectedBrushChangedEventArgs args = new SelectedBrushChangedEventArgs((Brush)e.OldValue, (Brush)e.NewValue);
                    if (control.Command.CanExecute(args))
                    {
                        control.Command.Execute(args);
                    }
                }

                control.CloseDropDown();
            }
        }

        /// <summary>
        /// Invoked when the <see cref="SfDropDownColorPalette"/> is loaded in the UI.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnDropDownColorPickerLoaded(object sender, RoutedEventArgs e)
        {
            LicenseHelper.ValidateLicense(this.XamlRoot, true);
            // This is the same attached flyout that the base class keeps in its own private field.
            // Each class hooks only its own handlers.
            this.flyout = FlyoutBase.GetAttachedFlyout(this) as DropDownFlyout;
            if (this.flyout != null)
            {
                this.flyout.Opening += this.OnFlyoutOpening;
            }
        }

        /// <summary>
        /// Invoked when the opening event to adjust the height of the flyout, and create the flyout presenter.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnFlyoutOpening(object sender, object e)
        {
            // Without content no palette is found, so the brush is not pushed into the popup.
            if (this.flyout.Content == null)
            {
                return;
            }
            this.colorPalette = this.flyout.Content as SfColorPalette;
            
            // The content may be the palette itself or something containing one, so a search is
            // made when the direct cast fails.
            if (this.colorPalette == null && this.flyout.Content is DependencyObject)
            {
                this.colorPalette = VisualTree.FindDescendant<SfColorPalette>(this.flyout.Content);
            }
          
            if (this.colorPalette != null)
            {
                // The control's brush is pushed into the palette before it shows, compared by
                // reference.
                if (this.colorPalette.SelectedBrush != this.SelectedBrush)
                {
                    this.colorPalette.SelectedBrush = this.SelectedBrush;
                }

                this.colorPalette.Focus(FocusState.Keyboard);
                // Removing and then adding keeps exactly one subscription across repeated
                // openings.
                this.colorPalette.SelectedBrushChanged -= this.ColorPalette_SelectedBrushChanged;
                this.colorPalette.SelectedBrushChanged += this.ColorPalette_SelectedBrushChanged;
            }
        }

        /// <summary>
        /// Invoked when the selected brush is changed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void ColorPalette_SelectedBrushChanged(object sender, SelectedBrushChangedEventArgs e)
        {
            // A null brush from the palette is ignored, so the palette never clears SelectedBrush.
            // Setting it closes the popup through OnSelectedBrushChanged.
            if (e.NewBrush != null)
            {
                this.SelectedBrush = e.NewBrush;
            }
        }

        /// <summary>
        /// Invoked when the drop-down color picker is unloaded.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnDropDownColorPickerUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.flyout != null)
            {
                this.flyout.Opening -= this.OnFlyoutOpening;
            }
        }

        /// <summary>
        /// Invoked to assign a flyout.
        /// </summary>  
        private void AttachFlyout()
        {
            DropDownFlyout flyoutBase = new DropDownFlyout();
            flyoutBase.Content = new SfColorPalette()
            {
                BorderThickness = new Thickness(0),
                Width = 340,
            };

            FlyoutBase.SetAttachedFlyout(this, flyoutBase); 
        }
        #endregion
    }
}
