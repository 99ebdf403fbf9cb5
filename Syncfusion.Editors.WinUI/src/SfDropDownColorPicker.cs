using System;
using System.Linq;
using System.Windows.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Syncfusion.UI.Xaml.Core;
using Microsoft.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Automation.Peers;
using DependencyObject = Microsoft.UI.Xaml.DependencyObject;
using DependencyProperty = Microsoft.UI.Xaml.DependencyProperty;
using DependencyPropertyChangedEventArgs = Microsoft.UI.Xaml.DependencyPropertyChangedEventArgs;
using PropertyMetadata = Microsoft.UI.Xaml.PropertyMetadata;
#if WPF
using System.Windows.Input;
using System.Windows;
#else
using Syncfusion.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Automation.Peers;
#endif
using Syncfusion.Core.WinUI;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// This control represents a color picker integrated with DropDownButton to pop up a flyout for selecting the requried color from the color palette.
    /// </summary>
    public class SfDropDownColorPicker : SfDropDownBase
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfDropDownColorPicker"/> class.
        /// </summary>
        public SfDropDownColorPicker()
        {
            DefaultStyleKey = typeof(SfDropDownColorPicker);
            AttachFlyout();
            var _bindBrush = new Binding();
            _bindBrush.Path = new PropertyPath("SelectedBrush");
            _bindBrush.Source = this;
            this.SetBinding(SfDropDownBase.ContentProperty, _bindBrush);
            this.Loaded += OnLoaded;
            
        }
        #endregion

        #region Event
        /// <summary>
        /// Event handler to the <see cref="SfDropDownColorPicker.SelectedBrush"/> property is changed.
        /// </summary>
        public event EventHandler<SelectedBrushChangedEventArgs> SelectedBrushChanged;

        #endregion

        #region DependencyProperties

        public static readonly DependencyProperty CommandProperty =
          DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(SfDropDownColorPicker),
          new PropertyMetadata(null));


        public static readonly DependencyProperty SelectedBrushProperty =
        DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(SfDropDownColorPicker),
        new PropertyMetadata(new SolidColorBrush(Microsoft.UI.Colors.Blue) { }, new Microsoft.UI.Xaml.PropertyChangedCallback(OnSelectedBrushChanged)));

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the command to invoke when this button is pressed.
        /// </summary>
        /// <value>The command.</value>
        public ICommand? Command
        {
            get
            {
                return (ICommand)base.GetValue(CommandProperty);
            }
            set
            {
                base.SetValue(CommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected brush.
        /// </summary>
        /// <value>The selected brush.</value>
        public Brush? SelectedBrush
        {
            get
            {
                return base.GetValue(SelectedBrushProperty) as Brush;
            }
            set
            {
                base.SetValue(SelectedBrushProperty, value);
            }
        }

        #endregion

        #region Overrides
#if !WPF
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (GetColorPicker() != null)
                {
                    GetColorPicker()!.Dispose();
                }

                if (Command != null)
                {
                    Command = null;
                }

                this.Loaded -= OnLoaded;
            }

            base.Dispose(disposing);
        }
#endif
        protected override void OnAcceptButtonClicked()
        {
            var colorPicker = GetColorPicker();
            if (colorPicker != null)
            {
                SelectedBrush = colorPicker.SelectedBrush;
            }
            base.OnAcceptButtonClicked();
        }

        /// <summary>
        /// <para>
        /// Opens the drop down.</para>
        /// </summary>
        protected override void OpenDropDown()
        {
            var colorPicker = GetColorPicker();
            if (colorPicker != null)
            {
                if (colorPicker.SelectedBrush is LinearGradientBrush)
                {
                    colorPicker.SelectedBrush = SelectedBrush is LinearGradientBrush ? SelectedBrush : colorPicker.SelectedBrush;
                }
                else if (colorPicker.SelectedBrush is RadialGradientBrush)
                {
                    colorPicker.SelectedBrush = SelectedBrush is RadialGradientBrush ? SelectedBrush : colorPicker.SelectedBrush;
                }
                else
                {
                    colorPicker.SelectedBrush = SelectedBrush;
                }
            }

            base.OpenDropDown();
        }

        protected override void OnPrimaryButtonClicked()
        {
            if (this.DropDownMode == DropDownMode.Split)
            {
                if (Command != null)
                {
                    SelectedBrushChangedEventArgs e = new SelectedBrushChangedEventArgs(null, SelectedBrush);
                    if (Command.CanExecute(e))
                    {
                        Command.Execute(e);
                    }
                }

            }

            base.OnPrimaryButtonClicked();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new DropDownColorPickerAutomationPeer(this);
        }
        #endregion

        #region Event Handlers

        private static void OnSelectedBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var color = d as SfDropDownColorPicker;

            SfColorPicker? clrPicker = color!.GetColorPicker();
            if (clrPicker != null)
            {
                clrPicker.SelectedBrush = (Brush)e.NewValue;
            }

            if (color.SelectedBrushChanged != null)
            {
                SelectedBrushChangedEventArgs args = new SelectedBrushChangedEventArgs((Brush)e.OldValue, (Brush)e.NewValue);
                color.SelectedBrushChanged(color, args);
            }

            if (color.Command != null)
            {
                SelectedBrushChangedEventArgs args = new SelectedBrushChangedEventArgs((Brush)e.OldValue, (Brush)e.NewValue);
                if (color.Command.CanExecute(args))
                {
                    color.Command.Execute(args);
                }
            }
        }

        private SfColorPicker? GetColorPicker()
        {
            DropDownFlyout? flyout = (Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase.GetAttachedFlyout(this)) as DropDownFlyout;

            if (flyout == null || flyout.Content == null)
                return null;

            SfColorPicker? colorPicker = flyout.Content as SfColorPicker;

            if (colorPicker == null && flyout.Content is DependencyObject)
                colorPicker = VisualTree.FindDescendant<SfColorPicker>(flyout.Content);
            return colorPicker;
        }

        #endregion

        #region Attach Flyout

        private void AttachFlyout()
        {
            DropDownFlyout flyout = new DropDownFlyout();

            flyout.Content = new SfColorPicker()
            {
                BorderThickness = new Thickness(0),
                BrushTypeOptions = BrushTypeOptions.SolidColorBrush,
            };

            Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase.SetAttachedFlyout(this, flyout);

        }

        #endregion

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            LicenseHelper.ValidateLicense(this.XamlRoot, false);
        }
    }
}
