/*
 * Drives a busy-indicator control by entering the visual state named after the AnimationType value
 * and running that state's storyboard from the control template. Property-changed callbacks funnel
 * into instance methods: size and duration factors are clamped to 0..1 and turned into indicator
 * dimensions and storyboard speed, content position is mapped to a grid row and column, and
 * IsActive toggles visibility. UpdateVisualState is the shared step that re-finds the storyboard,
 * chooses the Disabled or Normal state and begins, pauses, resumes or stops it. Template parts and
 * the storyboard are cached in fields set in OnApplyTemplate, so callbacks that run earlier change
 * property values but no storyboard.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using Syncfusion.UI.Xaml.Automation.Peers;
using System;
using Syncfusion.Core.WinUI;
using System.Linq;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Automation.Peers;

namespace Syncfusion.UI.Xaml.Notifications
{
    /// <summary>
    /// <para>
    /// The class implements a SfBusyIndicator that may be used to implements a SfBusyIndicator
    /// to provide visual notification that user inputs are blocked while some background operations are in progress.
    /// </para>
    /// <para>
    /// SfBusyIndicator Provides members for customizing the UI for animation styles, animation position, content,
    /// and indicating mode. SfBusyIndicator is keyboard accessible, that is, the control can be loaded and can perform
    /// all operations through keyboard.
    /// </para>
    /// </summary>
    public partial class SfBusyIndicator : Control
    {
        /// <summary>
        /// Integer property for indicating the row of busy content
        /// </summary>
        internal static readonly DependencyProperty ContentRowProperty =
            DependencyProperty.Register(nameof(ContentRow), typeof(int), typeof(SfBusyIndicator), new PropertyMetadata(2));

        /// <summary>
        /// Integer property for indicating the column of busy content
        /// </summary>
        internal static readonly DependencyProperty ContentColumnProperty =
            DependencyProperty.Register(nameof(ContentColumn), typeof(int), typeof(SfBusyIndicator), new PropertyMetadata(1));

        /// <summary>
        /// Identifies the <see cref="IndicatorHeight" /> dependency property.
        /// </summary>
        internal static readonly DependencyProperty IndicatorHeightProperty =
             DependencyProperty.Register(nameof(IndicatorHeight), typeof(double), typeof(SfBusyIndicator), new PropertyMetadata(50.0));

        /// <summary>
        /// Identifies the <see cref="IndicatorWidth" /> dependency property.
        /// </summary>
        internal static readonly DependencyProperty IndicatorWidthProperty =
            DependencyProperty.Register(nameof(IndicatorWidth), typeof(double), typeof(SfBusyIndicator), new PropertyMetadata(50.0));

        /// <summary>
        /// Identifies the <see cref="RightGridWidth" /> dependency property.
        /// </summary>
        internal static readonly DependencyProperty RightGridWidthProperty =
            DependencyProperty.Register(nameof(RightGridWidth), typeof(double), typeof(SfBusyIndicator), new PropertyMetadata(26.0));

        /// <summary>
        /// Identifies the <see cref="LeftGridWidth" /> dependency property.
        /// </summary>
        internal static readonly DependencyProperty LeftGridWidthProperty =
            DependencyProperty.Register(nameof(LeftGridWidth), typeof(double), typeof(SfBusyIndicator), new PropertyMetadata(-26.0));

        /// <summary>
        /// Identifies the <see cref="RectangleSize" /> dependency property.
        /// </summary>
        internal static readonly DependencyProperty RectangleSizeProperty =
            DependencyProperty.Register(nameof(RectangleSize), typeof(double), typeof(SfBusyIndicator), new PropertyMetadata(7.0));

        /// <summary>
        /// Storyboard of the visual state whose name matches AnimationType; reassigned in
        /// OnApplyTemplate and on every UpdateVisualState, and null while no matching state is
        /// found.
        /// </summary>
        private Storyboard storyBoard;

        /// <summary>
        /// Template part whose first visual state group is searched for the animation states; while
        /// it is null, UpdateVisualState leaves the storyboard alone.
        /// </summary>
        private Grid layoutRoot;

        private Grid mainGrid;

        /// <summary>
        /// Its SizeChanged handler is attached only while AnimationType is LinearOscillatingBox.
        /// </summary>
        private Grid linearOscillatingBoxGrid;
        /// <summary>
        /// True while the storyboard has been begun and paused for the disabled, inactive state, so
        /// the next Normal pass resumes it instead of restarting it.
        /// </summary>
        private bool isPaused = false;
        /// <summary>
        /// Initializes a new instance of the <see cref="SfBusyIndicator" /> class.
        /// </summary>
        public SfBusyIndicator()
        {
            this.DefaultStyleKey = typeof(SfBusyIndicator);
            // Loaded and Unloaded are both detached inside OnUnloaded, so after the first unload
            // neither runs again for this instance.
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        #region OverrideMethods
        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // LayoutRoot is looked up by a literal name and the other two by nameof, so the
            // template parts must be named exactly mainGrid and linearOscillatingBoxGrid; a
            // missing part becomes null.
            this.layoutRoot = this.GetTemplateChild("LayoutRoot") as Grid;
            this.mainGrid = this.GetTemplateChild(nameof(this.mainGrid)) as Grid;
            this.linearOscillatingBoxGrid = this.GetTemplateChild(nameof(this.linearOscillatingBoxGrid)) as Grid;

            // Enters the state named after the enum value, for example DottedCircularFluent by
            // default, before that state's storyboard is read.
            VisualStateManager.GoToState(this, this.AnimationType.ToString(), true);
            // Only the first visual state group on LayoutRoot is searched; a state with this name
            // in any other group is not found.
            var visualStateGroup = this.layoutRoot != null ? VisualStateManager.GetVisualStateGroups(this.layoutRoot).OfType<VisualStateGroup>().FirstOrDefault() : null;
            var visualState = visualStateGroup?.States.OfType<VisualState>()
                                .Where(s=> s.Name == this.AnimationType.ToString()).FirstOrDefault();

            this.storyBoard = visualState?.Storyboard;

            // With no matching storyboard, grid alignment and speed are not set here.
            if (this.storyBoard != null)
            {
                this.storyBoard.Begin();
                // After the storyboard begins, alignment is set for the current animation, and the
                // duration step clamps the factor, sets the speed and runs UpdateVisualState,
                // which may restart or stop the storyboard depending on IsEnabled and IsActive.
                UpdateMainGrid();
                this.OnDurationFactorChanged();
            }
        }

        /// <summary>
        /// Returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> subclass to carry out UI Automation for the class.
        /// </summary>
        /// <returns><see cref="BusyIndicatorAutomationPeer"/>.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new BusyIndicatorAutomationPeer(this);
        }
        #endregion

        #region Private Methods

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            LicenseHelper.ValidateLicense(this.XamlRoot,false);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= OnLoaded;

            // Unsubscribes before dropping the reference, so the template grid no longer calls
            // back into this control.
            if (this.linearOscillatingBoxGrid != null)
            {
                this.linearOscillatingBoxGrid.SizeChanged -= LinearOscillatingBoxGrid_SizeChanged;
                this.linearOscillatingBoxGrid = null;
            }

            if (this.mainGrid != null)
            {
                this.mainGrid = null;
            }

            this.Unloaded -= OnUnloaded;
        }

        private void OnDurationFactorChanged()
        {
            // Clamping writes back through the property, so an out-of-range value such as 1.4
            // re-enters this method once with 1; that second pass finds the value already in
            // range, and UpdateVisualState runs for both passes.
            DurationFactor = Math.Clamp(DurationFactor, 0, 1);
            
            if (this.storyBoard != null)
            {
                // Speed is 1.5 minus the factor: 0 gives 1.5, the default 0.5 gives 1.0, and 1
                // gives 0.5.
                this.storyBoard.SpeedRatio = (1.5) - DurationFactor;
            }
            UpdateVisualState();
        }

        private void OnAnimationTypeChanged()
        {
            if (this.storyBoard != null)
            {
                // Stops the old storyboard before switching states; UpdateVisualState then finds
                // the new state's storyboard and starts it.
                this.storyBoard.Stop();
            }

            VisualStateManager.GoToState(this, this.AnimationType.ToString(), true);
            UpdateMainGrid();
            this.UpdateVisualState();
        }

        private void OnContentPositionChanged()
        {
            // Top is row 0, Left is column 0 and Right is column 2, each beside row 1, column 1;
            // Bottom and any other value get row 2, column 1, the same as the ContentRow and
            // ContentColumn defaults.
            switch (BusyContentPosition)
            {
                case BusyIndicatorContentPosition.Top:
                    this.ContentRow = 0;
                    this.ContentColumn = 1;
                    break;
                case BusyIndicatorContentPosition.Left:
                    this.ContentRow = 1;
                    this.ContentColumn = 0;
                    break;
                case BusyIndicatorContentPosition.Right:
                    this.ContentRow = 1;
                    this.ContentColumn = 2;
                    break;
                default:
                    this.ContentRow = 2;
                    this.ContentColumn = 1;
                    break;
            }
        }

        private void OnSizeFactorChanged()
        {
            // Clamping re-enters this method through the changed callback, as with DurationFactor.
            SizeFactor = Math.Clamp(SizeFactor, 0, 1);

            // Example: SizeFactor 0.5 gives height and width 50 and a rectangle size of 7,
            // matching those properties' defaults; 1 gives 100 and 12, and 0 gives 0 and 2.
            IndicatorHeight = SizeFactor * 100;
            IndicatorWidth = SizeFactor * 100;
            RectangleSize = (SizeFactor * 10) + 2;
        }

        private void UpdateMainGrid()
        {
            // Does nothing until both template parts exist.
            if (this.mainGrid != null && this.linearOscillatingBoxGrid != null)
            {
                if (AnimationType == BusyIndicatorAnimationType.LinearOscillatingBox)
                {
                    this.mainGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                    this.mainGrid.VerticalAlignment = VerticalAlignment.Stretch;

                    // Removing before adding keeps a single subscription when this runs more than
                    // once.
                    this.linearOscillatingBoxGrid.SizeChanged -= LinearOscillatingBoxGrid_SizeChanged;
                    this.linearOscillatingBoxGrid.SizeChanged += LinearOscillatingBoxGrid_SizeChanged;
                }
                else
                {
                    this.mainGrid.HorizontalAlignment = HorizontalAlignment.Center;
                    this.mainGrid.VerticalAlignment = VerticalAlignment.Center;
                    this.linearOscillatingBoxGrid.SizeChanged -= LinearOscillatingBoxGrid_SizeChanged;
                }
            }
        }

        private void UpdateVisualState()
        {
            // The storyboard is looked up again because the animation type may have changed since
            // it was last cached.
            var visualStateGroup = this.layoutRoot != null ? VisualStateManager.GetVisualStateGroups(this.layoutRoot).OfType<VisualStateGroup>().FirstOrDefault() : null;

            var visualState = visualStateGroup?.States.OfType<VisualState>()
                                .Where(s => s.Name == this.AnimationType.ToString()).FirstOrDefault();

            this.storyBoard = visualState?.Storyboard;

            // Disabled is chosen only when the control is both disabled and inactive; every other
            // combination takes the Normal path.
            if (!IsEnabled && !IsActive)
            {
                if (this.layoutRoot != null && this.storyBoard != null)
                {
                    VisualStateManager.GoToState(this, "Disabled", true);
                    // The storyboard is touched only if the template holds an element named after
                    // the animation type.
                    if (this.layoutRoot.FindName(this.AnimationType.ToString()) != null)
                    {
                        if (!isPaused)
                        {
                            // Begin then Pause leaves the animation frozen at its start; isPaused
                            // keeps later disabled passes from repeating this.
                            this.storyBoard.Begin();
                            this.storyBoard.Pause();
                            // Reset by the next Normal pass, which resumes the storyboard.
                            isPaused = true;
                        }
                    }
                }
            }
            else
            {
                if (this.storyBoard != null && this.layoutRoot != null)
                {
                    VisualStateManager.GoToState(this, "Normal", true);

                    if (this.layoutRoot.FindName(this.AnimationType.ToString()) != null)
                    {
                        // A storyboard paused by the disabled path continues from where it
                        // stopped; otherwise it restarts from the beginning at the current speed.
                        if (isPaused)
                        {
                            this.storyBoard.Resume();
                            isPaused = false;
                        }
                        else
                        {
                            this.storyBoard.SpeedRatio = (1.5) - DurationFactor;
                            this.storyBoard.Stop();
                            this.storyBoard.Begin();
                        }
                    }

                    // An enabled but inactive control ends with the storyboard stopped, even after
                    // the restart above.
                    if (!IsActive && this.storyBoard != null)
                    {
                        this.storyBoard.Stop();
                    }
                    if (this.storyBoard != null)
                    {
                        // Speed is reapplied so that the resume path also uses the current
                        // DurationFactor.
                        this.storyBoard.SpeedRatio = (1.5) - DurationFactor;
                    }
                }
            }
        }

        private void LinearOscillatingBoxGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Example: a grid width of 100 with RectangleSize 7 gives RightGridWidth 93 and
            // LeftGridWidth -93; the defaults of 26 and -26 are replaced on the first size change.
            this.RightGridWidth = e.NewSize.Width - this.RectangleSize;
            this.LeftGridWidth = -1 * this.RightGridWidth;
        }
        #region Property Changed Events
        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfBusyIndicator busyIndicator = (SfBusyIndicator)d;
            if (busyIndicator != null)
            {
                if (busyIndicator.IsActive)
                {
                    // IsActive toggles Visibility, then UpdateVisualState restarts or stops the
                    // storyboard to match.
                    busyIndicator.Visibility = Visibility.Visible;
                }
                else
                {
                    busyIndicator.Visibility = Visibility.Collapsed;
                }

                busyIndicator.UpdateVisualState();
            }
        }

        /// <summary>
        /// Each static callback forwards to the matching instance method only when d is an
        /// SfBusyIndicator.
        /// </summary>
        private static void OnAnimationTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfBusyIndicator busyIndicator = d as SfBusyIndicator;
            if (busyIndicator != null)
            {
                busyIndicator.OnAnimationTypeChanged();
            }
        }

        private static void OnContentPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfBusyIndicator busyIndicator = d as SfBusyIndicator;

            if (busyIndicator != null)
            {
                busyIndicator.OnContentPositionChanged();
            }
        }

        private static void OnSizeFactorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfBusyIndicator busyIndicator = d as SfBusyIndicator;

            if (busyIndicator != null)
            {
                busyIndicator.OnSizeFactorChanged();
            }
        }

        private static void OnDurationFactorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfBusyIndicator busyIndicator = d as SfBusyIndicator;

            if (busyIndicator != null)
            {
                busyIndicator.OnDurationFactorChanged();
            }
        }

        #endregion
        #endregion
    }
}
