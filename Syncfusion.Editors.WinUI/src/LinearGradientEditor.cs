using System;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the LinearGradientEditor Control, that provides an interface for editing linear gradient.
    /// </summary>
    public partial class LinearGradientEditor : Control, IDisposable
    {
        #region Dependency property Registration

        /// <summary>
        /// The AxisInputOptionProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty AxisInputOptionProperty =
            DependencyProperty.Register(
                "AxisInputOption",
                typeof(AxisInputOption),
                typeof(LinearGradientEditor),
                new PropertyMetadata(AxisInputOption.Simple, OnAxisInputOptionChanged));

        /// <summary>
        /// The AlphaRampInputOptions dependency property.
        /// </summary>
        public static readonly DependencyProperty AlphaInputOptionsProperty =
            DependencyProperty.Register(
                "AlphaInputOptions",
                typeof(ColorInputOptions),
                typeof(LinearGradientEditor),
                new PropertyMetadata(ColorInputOptions.All));

        /// <summary>
        /// The ColorChannelInputOptions dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorChannelInputOptionsProperty =
            DependencyProperty.Register(
                "ColorChannelInputOptions",
                typeof(ColorInputOptions),
                typeof(LinearGradientEditor),
                new PropertyMetadata(ColorInputOptions.All));

        /// <summary>
        /// The ColorEditorsVisibilityModeProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorEditorsVisibilityModeProperty =
            DependencyProperty.Register(
                "ColorEditorsVisibilityMode",
                typeof(ColorEditorsVisibilityMode),
                typeof(LinearGradientEditor),
                new PropertyMetadata(ColorEditorsVisibilityMode.Inline));


        /// <summary>
        /// The ColorChannelOptionsProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorChannelOptionsProperty =
            DependencyProperty.Register(
                "ColorChannelOptions",
                typeof(ColorChannelOptions),
                typeof(LinearGradientEditor),
                new PropertyMetadata(ColorChannelOptions.All));

        /// <summary>
        /// The ColorSpectrumComponentsProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorSpectrumComponentsProperty =
            DependencyProperty.Register(
                "ColorSpectrumComponents",
                typeof(ColorSpectrumComponents),
                typeof(LinearGradientEditor),
                new PropertyMetadata(ColorSpectrumComponents.HueSaturation));

        /// <summary>
        /// The ColorSpectrumShapeProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorSpectrumShapeProperty =
            DependencyProperty.Register(
                "ColorSpectrumShape",
                typeof(ColorSpectrumShape),
                typeof(LinearGradientEditor),
                new PropertyMetadata(ColorSpectrumShape.Box));

        /// <summary>
        /// The BrushTypeOptions dependency property.
        /// </summary>
        public static readonly DependencyProperty BrushTypeOptionsProperty =
            DependencyProperty.Register(
                "BrushTypeOptions",
                typeof(BrushTypeOptions),
                typeof(LinearGradientEditor),
                new PropertyMetadata(BrushTypeOptions.All));

        /// <summary>
        /// The ColorInfoProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorInfoProperty =
            DependencyProperty.Register(
                "ColorInfo",
                typeof(LinearGradientInfo),
                typeof(LinearGradientEditor),
                new PropertyMetadata(null));

        /// <summary>
        /// The ActiveStopProperty dependency property, which represents the active stop.
        /// </summary>
        public static readonly DependencyProperty ActiveStopProperty =
            DependencyProperty.Register(
                "ActiveStop",
                typeof(ColorInfo),
                typeof(LinearGradientEditor),
                new PropertyMetadata(null));

        #endregion

        #region Fields

        /// <summary>
        /// Template part "GradientStopsEditor". It is null until OnApplyTemplate runs, or if the
        /// template has no matching part. Dispose disposes it.
        /// </summary>
        private GradientStopsEditor gradientStopsEditor;

        /// <summary>
        /// Template part "SolidColorSpectrumEditor". It has the same lifetime as
        /// gradientStopsEditor.
        /// </summary>
        private SolidColorSpectrumEditor solidColorSpectrumEditor;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearGradientEditor"/> class.
        /// </summary>
        public LinearGradientEditor()
            : base()
        {
            DefaultStyleKey = typeof(LinearGradientEditor);
            // ActiveStop starts out as a solid color info over a new SolidColorBrush, so it is not
            // null after construction. Its property setter is private.
            ActiveStop = new SolidColorInfo(new SolidColorBrush());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets AxisInputOption, that references the Interaction options.
        /// </summary>
        public AxisInputOption AxisInputOption
        {
            get
            {
                return (AxisInputOption)GetValue(AxisInputOptionProperty);
            }

            set
            {
                SetValue(AxisInputOptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets ColorSpectrumComponents, that references the ColorSpectrumComponents.
        /// </summary>
        public ColorSpectrumComponents ColorSpectrumComponents
        {
            get
            {
                return (ColorSpectrumComponents)GetValue(ColorSpectrumComponentsProperty);
            }

            set
            {
                SetValue(ColorSpectrumComponentsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets ColorSpectrumShape, that references the ColorSpectrumShape.
        /// </summary>
        public ColorSpectrumShape ColorSpectrumShape
        {
            get
            {
                return (ColorSpectrumShape)GetValue(ColorSpectrumShapeProperty);
            }

            set
            {
                SetValue(ColorSpectrumShapeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets ColorChannelInputOptions, that references the Color Channel options.
        /// </summary>
        public ColorInputOptions ColorChannelInputOptions
        {
            get
            {
                return (ColorInputOptions)GetValue(ColorChannelInputOptionsProperty);
            }

            set
            {
                SetValue(ColorChannelInputOptionsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets AlphaInputOptions, that references the Alpha Channel options.
        /// </summary>
        public ColorInputOptions AlphaInputOptions
        {
            get
            {
                return (ColorInputOptions)GetValue(AlphaInputOptionsProperty);
            }

            set
            {
                SetValue(AlphaInputOptionsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the color channels.
        /// </summary>
        public ColorChannelOptions ColorChannelOptions
        {
            get { return (ColorChannelOptions)GetValue(ColorChannelOptionsProperty); }
            set { SetValue(ColorChannelOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the color editors visibility mode.
        /// </summary>
        public ColorEditorsVisibilityMode ColorEditorsVisibilityMode
        {
            get { return (ColorEditorsVisibilityMode)GetValue(ColorEditorsVisibilityModeProperty); }
            set { SetValue(ColorEditorsVisibilityModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets ColorInfo, that references the LinearGradientInfo.
        /// </summary>
        public LinearGradientInfo ColorInfo
        {
            get
            {
                return (LinearGradientInfo)GetValue(ColorInfoProperty);
            }

            set
            {
                SetValue(ColorInfoProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets ActiveStop, that references the ColorInfo.
        /// </summary>
        public ColorInfo ActiveStop
        {
            get
            {
                return (ColorInfo)GetValue(ActiveStopProperty);
            }

            private set
            {
                SetValue(ActiveStopProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the managed and unmanaged resources used by this <see cref="LinearGradientEditor"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Releases the managed and unmanaged resources when is true otherwise releases the unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Each child is set to null after disposal, so a second Dispose call does not dispose
            // it again.
            if (gradientStopsEditor != null)
            {
                gradientStopsEditor.Dispose();
                gradientStopsEditor = null;
            }

            if (solidColorSpectrumEditor != null)
            {
                solidColorSpectrumEditor.Dispose();
                solidColorSpectrumEditor = null;
            }
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Runs before the template parts are fetched. It depends only on AxisInputOption and
            // on the named BrushTypeSelector element.
            UpdateAxisInputState();

            gradientStopsEditor = GetTemplateChild("GradientStopsEditor") as GradientStopsEditor;
            solidColorSpectrumEditor = GetTemplateChild("SolidColorSpectrumEditor") as SolidColorSpectrumEditor;
        }

        /// <summary>
        /// Runs on every AxisInputOption change, including changes made before the template is
        /// applied.
        /// </summary>
        private static void OnAxisInputOptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LinearGradientEditor linearGradientEditor = d as LinearGradientEditor;

            linearGradientEditor.UpdateAxisInputState();
        }

        /// <summary>
        /// Maps AxisInputOption and the visibility of BrushTypeSelector to one of three visual
        /// states. The selector's visibility is read at the time of the call, not tracked, so this
        /// must run again for the state to follow it.
        /// </summary>
        internal void UpdateAxisInputState()
        {
            // In Simple mode, the Simple state is used whatever the selector's visibility is.
            if (this.AxisInputOption == AxisInputOption.Simple)
            {
                VisualStateManager.GoToState(this, "Simple", false);
            }
            else
            {
                // Precondition for every option other than Simple: the template contains a
                // ComboBox named BrushTypeSelector.
                ComboBox context = this.FindName("BrushTypeSelector") as ComboBox;

                // Before the template is applied there is no selector; OnApplyTemplate runs this again.
                if (context == null)
                {
                    return;
                }

                // A collapsed selector maps to "AdvanceView" and a visible one maps to
                // "AdvanceViewHidden". These names must match the template's states.
                if (context.Visibility == Visibility.Collapsed)
                {
                    VisualStateManager.GoToState(this, "AdvanceView", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "AdvanceViewHidden", false);
                }
            }
        }
        #endregion
    }
}
