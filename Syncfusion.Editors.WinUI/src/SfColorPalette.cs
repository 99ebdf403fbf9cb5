using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using System;
using System.Linq;
using Syncfusion.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Core;
using Windows.System;
using Windows.UI.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents a control that contains a set of color palettes including theme colors, 
    /// standard colors, document colors and recently used colors.
    /// </summary>
    public class SfColorPalette : Control, IDisposable
    {
        #region Dependency Properties
        /// <summary>
        /// Identifies the <see cref="ActivePalette"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActivePaletteProperty =
            DependencyProperty.Register("ActivePalette", typeof(ColorPaletteNames), typeof(SfColorPalette), new PropertyMetadata(ColorPaletteNames.Office, new PropertyChangedCallback(OnColorPaletteNamesChanged)));

        /// <summary>
        /// Identifies the <see cref="SelectedBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(nameof(SelectedBrush), typeof(Brush), typeof(SfColorPalette), new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedBrushChanged)));

        /// <summary>
        /// Identifies the <see cref="PaletteColors"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PaletteColorsProperty = DependencyProperty.Register(nameof(PaletteColors), typeof(ColorPaletteModel), typeof(SfColorPalette), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="StandardColors"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StandardColorsProperty = DependencyProperty.Register(nameof(StandardColors), typeof(StandardPaletteModel), typeof(SfColorPalette), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="RecentColors"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RecentColorsProperty = DependencyProperty.Register(nameof(RecentColors), typeof(ColorCollection), typeof(SfColorPalette), new PropertyMetadata(null, new PropertyChangedCallback(OnRecentColorsChanged)));

        /// <summary>
        /// Identifies the <see cref="ShowMoreColorsButton"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowMoreColorsButtonProperty = DependencyProperty.Register("ShowMoreColorsButton", typeof(bool), typeof(SfColorPalette), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="ShowDefaultColorButton" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowDefaultColorButtonProperty = DependencyProperty.Register("ShowDefaultColorButton", typeof(bool), typeof(SfColorPalette), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="ShowNoColorButton" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowNoColorButtonProperty =
            DependencyProperty.Register("ShowNoColorButton", typeof(bool), typeof(SfColorPalette), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="DefaultBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultBrushProperty =
            DependencyProperty.Register("DefaultBrush", typeof(Brush), typeof(SfColorPalette), new PropertyMetadata(new SolidColorBrush(Microsoft.UI.Colors.Black)));

        #endregion

        #region Fields
        /// <summary>
        /// The one color item currently highlighted. The SelectedItem setter keeps only this item's
        /// IsSelected true.
        /// </summary>
        private ColorItemModel selectedItem;
        private Button moreColorsButton;
        private Button defaultColorButton;
        private Button noColorButton;
        private MoreColorsView moreColorsWindow;
        private ColorPalette recentColorPalette;
        private ContentDialog moreColorDialog;
        private ColorPalette themeColorPalette;
        private ColorPalette standardColorPalette;
        /// <summary>
        /// Created with the control and never recreated by a template, so recent colors survive
        /// when the template is applied again. OnRecentColorsChanged points its Colors at
        /// RecentColors.
        /// </summary>
        private ColorPaletteModel recentColorsModel = new ColorPaletteModel() { ShowColorShades = false, Header = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("RecentColors") };
        #endregion

        #region Events
        /// <summary>
        /// This event will be raised when the no color button is clicked.
        /// </summary>
        public event EventHandler<NoColorSelectedEventArgs> NoColorSelected;

        /// <summary>
        /// This event will be raised when the value of the <see cref="SelectedBrush"/> chages.
        /// </summary>
        public event EventHandler<SelectedBrushChangedEventArgs> SelectedBrushChanged;

        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates an new instance of the <see cref="SfColorPalette"/> class.
        /// </summary>
        public SfColorPalette()
        {
            this.DefaultStyleKey = typeof(SfColorPalette);

            // Initialize model
            this.PaletteColors = new ColorPaletteModel();
            // The models are assigned before SelectedBrush so that the brush-changed callback
            // below can find the default brush among theme or standard colors.
            this.StandardColors = new StandardPaletteModel();
            // This triggers OnRecentColorsChanged, which links recentColorsModel to this
            // collection.
            this.RecentColors = new ColorCollection();
            // The value changes from null, so RaiseSelectionUpdated runs here. If the default
            // color is in neither theme nor standard colors, it is added to RecentColors.
            SelectedBrush = this.DefaultBrush;
            // Loaded and Unloaded attach and detach the button handlers, so a control that is
            // unloaded and loaded again keeps working.
            this.Loaded += this.SfColorPalette_Loaded;
            this.Unloaded += this.SfColorPalette_Unloaded;
        }


        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected brush.
        /// </summary>
        /// <value>
        /// The selected brush.
        /// </value>
        public Brush SelectedBrush
        {
            get
            {
                return (Brush)this.GetValue(SelectedBrushProperty);
            }

            set
            {
                this.SetValue(SelectedBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets the theme colors.
        /// </summary>
        public ColorPaletteModel PaletteColors
        {
            get
            {
                return (ColorPaletteModel)GetValue(PaletteColorsProperty);
            }

            set
            {
                SetValue(PaletteColorsProperty, value);
            }
        }

        /// <summary>
        /// Gets the standard colors.
        /// </summary>
        public StandardPaletteModel StandardColors
        {
            get
            {
                return (StandardPaletteModel)GetValue(StandardColorsProperty);
            }

            set
            {
                SetValue(StandardColorsProperty, value);
            }
        }

        /// <summary>
        /// Gets the recent colors.
        /// </summary>
        public ColorCollection RecentColors
        {
            get
            {
                return (ColorCollection)GetValue(RecentColorsProperty);
            }

            private set
            {
                SetValue(RecentColorsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether more colors must be displayed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if more colors must be displayed; otherwise, <c>false</c>.
        /// </value>
        public bool ShowMoreColorsButton
        {
            get { return (bool)GetValue(ShowMoreColorsButtonProperty); }
            set { SetValue(ShowMoreColorsButtonProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether default color button should be displayed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if default color button should be displayed; otherwise, <c>false</c>.
        /// </value>
        public bool ShowDefaultColorButton
        {
            get { return (bool)GetValue(ShowDefaultColorButtonProperty); }
            set { SetValue(ShowDefaultColorButtonProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether no color button should be displayed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if no color button should be displayed; otherwise, <c>false</c>.
        /// </value>
        public bool ShowNoColorButton
        {
            get { return (bool)GetValue(ShowNoColorButtonProperty); }
            set { SetValue(ShowNoColorButtonProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default brush.
        /// </summary>
        /// <value>The default brush.</value>
        public Brush DefaultBrush
        {
            get { return (Brush)GetValue(DefaultBrushProperty); }
            set { SetValue(DefaultBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the active palette.
        /// </summary>
        /// <value>The active palette.</value>
        public ColorPaletteNames ActivePalette
        {
            get { return (ColorPaletteNames)GetValue(ActivePaletteProperty); }
            set { SetValue(ActivePaletteProperty, value); }
        }

        internal ColorItemModel SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                // Two different item instances with the same Color count as the same selection.
                // The old item stays highlighted and the new one is not marked.
                if (this.selectedItem != value)
                {
                    if (this.selectedItem != null && value != null && this.selectedItem.Color == value.Color)
                    {
                        return;
                    }

                    if (this.selectedItem != null)
                    {
                        this.selectedItem.IsSelected = false;
                    }

                    this.selectedItem = value;

                    if (this.selectedItem != null)
                    {
                        this.selectedItem.IsSelected = true;
                    }
                }
            }
        }
        #endregion    

        #region Methods
        /// <summary>
        /// Releases resources used by this <see cref="SfColorPalette"/> and underlying managed and <see cref="UIElement"/> resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the first variant whose Color equals keyColor. It searches color models in
        /// collection order, then each model's variants. Returns null for a null or empty
        /// collection.
        /// </summary>
        internal static ColorItemModel GetMode(ColorCollection colors, Windows.UI.Color keyColor)
        {
            if (colors != null && colors.Any())
            {
                foreach (ColorModel item in colors)
                {
                    foreach (ColorItemModel item1 in item.GetVariants())
                    {
                        if (item1.Color == keyColor)
                        {
                            return item1;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the width of the wider of the theme and standard rows, which also caps the
        /// recent list. Example: 10 theme and 12 standard colors give 12. It falls back to 10 when
        /// either model or its list is null.
        /// </summary>
        internal int GetColumnCount()
        {
            if (PaletteColors != null && PaletteColors.Colors != null && StandardColors != null && StandardColors.Colors != null)
            {
                return PaletteColors.Colors.Count > StandardColors.Colors.Count ? PaletteColors.Colors.Count : StandardColors.Colors.Count;
            }

            return 10;
        }

        /// <summary>
        /// Release managed and <see cref="UIElement"/> resources before it is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing"><c>True</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Handlers are detached first, while the button fields still refer to the buttons.
            // Once the fields are null, the handlers could no longer be removed.
            this.UnHook();

            if (this.themeColorPalette != null)
            {
                this.themeColorPalette.Dispose();
                this.themeColorPalette = null;
            }

            if (this.standardColorPalette != null)
            {
                this.standardColorPalette.Dispose();
                this.standardColorPalette = null;
            }

            if (this.recentColorPalette != null)
            {
                this.recentColorPalette.Dispose();
                this.recentColorPalette = null;
            }

            this.defaultColorButton = null;
            this.noColorButton = null;
            this.moreColorsButton = null;
            // recentColorsModel is cleared before RecentColors is set to null.
            // OnRecentColorsChanged skips a null RecentColors, so it does not touch the cleared
            // model.
            this.recentColorsModel.Colors = null;
            this.recentColorsModel = null;
            this.selectedItem = null;
            // This goes through OnSelectedBrushChanged: the highlight is cleared and
            // SelectedBrushChanged is raised with a null new brush.
            this.SelectedBrush = null;
            this.PaletteColors = null;
            this.StandardColors = null;
            this.RecentColors = null;
            this.Loaded -= SfColorPalette_Loaded;
            this.Unloaded -= SfColorPalette_Unloaded;
        }

        /// <summary>
        /// Returns class-specific <see cref="AutomationPeer"/> subclass to process. 
        /// </summary>
        /// <returns>The class-specific subclass of <see cref="AutomationPeer"/>.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new ColorPaletteAutomationPeer(this);
        }

        /// <summary>
        /// Called when Template is applied
        /// </summary>
        protected override void OnApplyTemplate()
        {
            // Detach from the previous template's buttons before the fields are replaced;
            // otherwise the old buttons would keep calling OnClick.
            this.UnHook();

            this.moreColorsButton = (this.GetTemplateChild("MoreColorsButton") as Button);
            this.defaultColorButton = (this.GetTemplateChild("DefaultColorButton") as Button);
            this.noColorButton = (this.GetTemplateChild("NoColorButton") as Button);

            this.recentColorPalette = (this.GetTemplateChild("RecentColorPalette") as ColorPalette);
            // The recent palette is bound to the long-lived model rather than a new one, so its
            // colors carry over across template changes.
            this.recentColorPalette.Model = this.recentColorsModel;
            this.moreColorDialog = (this.GetTemplateChild("MoreColorDialog") as ContentDialog);
            this.themeColorPalette = (this.GetTemplateChild("ThemeColorPalette") as ColorPalette);
            this.standardColorPalette = (this.GetTemplateChild("StandardColorPalette") as ColorPalette);
            this.Hook();
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Occurs when a key is pressed 
        /// </summary>
        /// <param name="e"><see cref="KeyRoutedEventArgs" />.</param>
        protected override void OnPreviewKeyDown(KeyRoutedEventArgs e)
        {
            // Enter on a focused button takes the same name switch as a click, and base is not
            // called. A focused button with any other name is ignored by ButtonClicked.
            if (e != null && e.Key == VirtualKey.Enter)
            {
                object focusControl = FocusManager.GetFocusedElement();
                Button control = focusControl as Button;
                if (control != null)
                {
                    this.ButtonClicked(control.Name);
                    return;
                }
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Called before the key event.The <see cref="KeyDown"/> event occurs when a key is pressed while focus 
        /// is on this <see cref="SfColorPalette"/>.
        /// </summary>
        /// <param name="e"><see cref="KeyRoutedEventArgs" />.</param>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // Base runs first, so keys it marks handled skip the focus moves below.
            base.OnKeyDown(e);
            // The search root is the whole window content, so Tab and arrow keys can move focus
            // out of the palette.
            FindNextElementOptions findNextElementOptions = new FindNextElementOptions()
            {
                SearchRoot = base.XamlRoot.Content
            };
            if (e.Handled)
            {
                return;
            }
            else if (e.Key == VirtualKey.Tab && IsShiftKeyPressed())
            {
                if (FocusManager.TryMoveFocus(FocusNavigationDirection.Previous, findNextElementOptions))
                {
                    e.Handled = true;
                }
            }
            else if (e.Key == VirtualKey.Up)
            {
                // At the palette's first focusable element the key is left unhandled, so focus
                // does not wrap and a parent can react.
                if (FocusManager.FindFirstFocusableElement(this) == FocusManager.GetFocusedElement()) { return; }
                if (FocusManager.TryMoveFocus(FocusNavigationDirection.Previous, findNextElementOptions))
                {
                    e.Handled = true;
                    // On landing on a color item, focus moves back another Count / 2 steps within
                    // that palette's model. Example: 10 models give 5 more steps, and 11 also give
                    // 5. The loop stops at the first move that fails, and the key stays handled.
                    ColorItem control = FocusManager.GetFocusedElement() as ColorItem;
                    if (control != null)
                    {
                        ColorPalette parent = control.FindAscendant<ColorPalette>();
                        for (int i = 0; i < parent.Model.Colors.Count / 2; i++)
                        {
                            if (!FocusManager.TryMoveFocus(FocusNavigationDirection.Previous, findNextElementOptions))
                            {
                                return;
                            }
                        }
                    }
                }
            }
            else if (e.Key == VirtualKey.Tab)
            {
                if (FocusManager.TryMoveFocus(FocusNavigationDirection.Next, findNextElementOptions))
                {
                    e.Handled = true;
                }
            }
            else if (e.Key == VirtualKey.Down)
            {
                // At the palette's last focusable element the key is left unhandled, matching the
                // Up case.
                if (FocusManager.FindLastFocusableElement(this) == FocusManager.GetFocusedElement()) { return; }
                if (FocusManager.TryMoveFocus(FocusNavigationDirection.Next, findNextElementOptions))
                {
                    e.Handled = true;
                    ColorItem control = FocusManager.GetFocusedElement() as ColorItem;
                    if (control != null)
                    {
                        ColorPalette parent = control.FindAscendant<ColorPalette>();
                        for (int i = 0; i < parent.Model.Colors.Count / 2; i++)
                        {
                            if (!FocusManager.TryMoveFocus(FocusNavigationDirection.Next, findNextElementOptions))
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// WinUI does not call this for the default Office value or when the same value is set
        /// again, so the theme colors are reloaded only on a real change.
        /// </summary>
        private static void OnColorPaletteNamesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfColorPalette palette = sender as SfColorPalette;
            palette.UpdateThemeBaseColor();
        }

        private static void OnSelectedBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfColorPalette palette = sender as SfColorPalette;
            // Every SelectedBrush change goes through here, including the ones made in the
            // constructor and in Dispose.
            palette.RaiseSelectionUpdated(args.OldValue as Brush, args.NewValue as Brush);
        }

        private static void OnRecentColorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfColorPalette colorPalette = d as SfColorPalette;
            if (colorPalette.RecentColors != null)
            {
                colorPalette.recentColorsModel.Colors = colorPalette.RecentColors;
            }
        }

        /// <summary>
        /// Only the Down bit is tested, because the state can also carry the Locked flag.
        /// </summary>
        private static bool IsShiftKeyPressed()
        {
            CoreVirtualKeyStates virtualKeyStates = DateTimeHandler.GetVirtualKeyStates(VirtualKey.Shift);
            return (virtualKeyStates & CoreVirtualKeyStates.Down) == CoreVirtualKeyStates.Down;
        }

        /// <summary>
        /// Lookup order is theme, then standard, then recent colors; the first match wins. A null
        /// or gradient brush clears the highlight without changing RecentColors.
        /// </summary>
        private void RaiseSelectionUpdated(Brush oldbrush, Brush newbrush)
        {
            ColorItemModel newSelectionMode = null;
            if (newbrush is SolidColorBrush)
            {
                Windows.UI.Color color = (newbrush as SolidColorBrush).Color;

                // checks whether the selection is there in theme colors
                if (this.PaletteColors != null)
                {
                    newSelectionMode = GetMode(this.PaletteColors.Colors, color);
                }

                // checks whether the selection is there in standard colors.
                if (newSelectionMode == null && this.StandardColors != null)
                {
                    newSelectionMode = GetMode(this.StandardColors.Colors, color);
                }

                // checks whether the selection is in recent colors.
                if (newSelectionMode == null && this.RecentColors != null)
                {
                    newSelectionMode = GetMode(this.RecentColors, color);
                    if (newSelectionMode != null)
                    {
                        // A matching recent model moves to the front, so the list stays ordered
                        // most recent first. The model is found by its own Color. If the match was
                        // a shade variant of some model, no model is found and the color is added
                        // as a new entry.
                        ColorModel colormodel = this.RecentColors.FirstOrDefault((color) => color.Color == newSelectionMode.Color);
                        if (colormodel != null)
                        {
                            this.RecentColors.Remove(colormodel);
                            this.RecentColors.Insert(0, colormodel);
                        }
                        else
                        {
                            newSelectionMode = null;
                        }
                    }

                    if (newSelectionMode == null)
                    {
                        // No match found hence create a new color model and add in the recent colors list.
                        ColorModel recentColor = new ColorModel(color, ColorHelper.GetColorName(color), VariantType.Accent);
                        this.RecentColors.Insert(0, recentColor);

                        // Only first variant must be highlighted
                        newSelectionMode = recentColor.GetVariants().First();

                        // If count exceeds then remove the last color to maintain the limit.
                        if (this.RecentColors.Count > this.GetColumnCount())
                        {
                            this.RecentColors.RemoveAt(this.RecentColors.Count - 1);
                        }
                    }
                }
            }

            // The highlight is updated before the event, so handlers already see the new
            // SelectedItem.
            this.SelectedItem = newSelectionMode;
            if (this.SelectedBrushChanged != null)
            {
                var e = new SelectedBrushChangedEventArgs(oldbrush, newbrush);
                SelectedBrushChanged?.Invoke(this, e);
            }
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                this.ButtonClicked(button.Name);
            }
        }

        /// <summary>
        /// The names are the template part names. Renaming a part in the template breaks both the
        /// click path and the Enter path.
        /// </summary>
        private void ButtonClicked(string name)
        {
            switch (name)
            {
                case "DefaultColorButton":
                    // If DefaultBrush is already the same brush instance as SelectedBrush, no
                    // change fires and no event is raised.
                    this.SelectedBrush = this.DefaultBrush;
                    break;
                case "MoreColorsButton":
                    this.OpenMoreColorWindow();
                    break;
                case "NoColorButton":
                    {
                        // A new instance is created on each click, so SelectedBrush always changes
                        // and SelectedBrushChanged always fires.
                        Brush brush = new SolidColorBrush(Microsoft.UI.Colors.Transparent);
                        if (this.NoColorSelected != null)
                        {
                            NoColorSelectedEventArgs e = new NoColorSelectedEventArgs(brush);
                            NoColorSelected?.Invoke(this, e);
                            brush = e.Brush;
                        }

                        // If a handler set Brush to null, the selection and the highlight are
                        // cleared.
                        this.SelectedBrush = brush;
                    }

                    break;
            }
        }

        /// <summary>
        /// Opens the MoreColors window when More colors button is clicked.
        /// </summary>
        private async void OpenMoreColorWindow()
        {
            // Does nothing while the button is turned off.
            if (this.ShowMoreColorsButton)
            {
                // Both brushes start at the current selection, so Cancel leaves SelectedBrush
                // untouched.
                MoreColorsView content = new MoreColorsView() { CurrentBrush = this.SelectedBrush, NewBrush = this.SelectedBrush };
                this.moreColorDialog.Content = content;
                this.moreColorDialog.PrimaryButtonText = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("OK");
                this.moreColorDialog.SecondaryButtonText = EditorsLocalizationResourceAccessor.Instance.GetLocalizedStringResource("Cancel");
                // The view is supplied as content, so a template set on the dialog must not
                // replace how it is shown.
                this.moreColorDialog.ContentTemplate = null;
                // In WinUI 3 a ContentDialog needs a XamlRoot before ShowAsync can show it.
                this.moreColorDialog.XamlRoot = this.XamlRoot;
                ContentDialogResult result = await this.moreColorDialog.ShowAsync();
                // Only the primary button commits NewBrush. Closing the dialog any other way keeps
                // the current selection.
                if (result == ContentDialogResult.Primary)
                {
                    this.SelectedBrush = content.NewBrush;
                }
            }
        }

        private void SfColorPalette_Unloaded(object sender, RoutedEventArgs e)
        {
            this.UnHook();
        }

        private void SfColorPalette_Loaded(object sender, RoutedEventArgs e)
        {
            Syncfusion.Core.WinUI.LicenseHelper.ValidateLicense(XamlRoot, false);
            // Hook detaches first, so repeated Loaded events do not attach OnClick twice.
            this.Hook();
        }

        private void Hook()
        {
            // Removing a handler that was never added does nothing, so this is harmless on the
            // first call. It prevents double subscription when both Loaded and OnApplyTemplate
            // call Hook.
            this.UnHook();
            if (this.defaultColorButton != null)
            {
                this.defaultColorButton.Click += this.OnClick;
            }

            if (this.noColorButton != null)
            {
                this.noColorButton.Click += this.OnClick;
            }

            if (this.moreColorsButton != null)
            {
                this.moreColorsButton.Click += this.OnClick;
            }
        }

        private void UnHook()
        {
            if (this.defaultColorButton != null)
            {
                this.defaultColorButton.Click -= this.OnClick;
            }

            if (this.noColorButton != null)
            {
                this.noColorButton.Click -= this.OnClick;
            }

            if (this.moreColorsButton != null)
            {
                this.moreColorsButton.Click -= this.OnClick;
            }
        }

        private void UpdateThemeBaseColor()
        {
            if (this.PaletteColors != null)
            {
                // Replaces the theme colors with the set for ActivePalette. Nothing happens while
                // PaletteColors is null.
                this.PaletteColors.Colors = PaletteThemeColorCollection.GetColorCollection(ActivePalette);
            }
        }
        #endregion
    }
}
