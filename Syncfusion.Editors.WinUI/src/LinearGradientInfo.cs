/*
 * Wraps a LinearGradientBrush so editors can bind to its geometry and stops, writing each change
 * straight through to the brush and raising a property-changed notification. The constructor
 * builds one GradientStopInfo per existing brush stop, in brush order, and AddStop and DeleteStop
 * then change both lists together. At most one stop at a time is marked selected and listened to,
 * so an edit to its color or offset is re-announced as a GradientStops change. Angle is a second
 * way to set the start and end points, and after Dispose the brush has no stops and GradientStops
 * is null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

using Microsoft.UI.Xaml.Media;
using Syncfusion.UI.Xaml.Core;
using Windows.Foundation;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the Linear gradient information.
    /// </summary>
    public class LinearGradientInfo : GradientInfo, IDisposable
    {
        #region Fields

        /// <summary>
        /// The wrapped brush; it is the same instance that the base constructor stored in Brush, so
        /// edits made here show wherever that brush is used.
        /// </summary>
        private readonly LinearGradientBrush linearGradient;
        /// <summary>
        /// The stop this instance marked selected and listens to; it stays null when the brush
        /// started with no stops and none was assigned.
        /// </summary>
        private GradientStopInfo selectedStop;
        /// <summary>
        /// Parallel list of wrappers: index i wraps brush stop i as long as every change goes
        /// through AddStop and DeleteStop.
        /// </summary>
        private ObservableCollection<GradientStopInfo> gradientStops;
        /// <summary>
        /// Last angle in degrees; it starts at 0 and is not read back from the brush, so it can
        /// differ from the current start and end points.
        /// </summary>
        private double angle;

        #endregion

        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the <see cref="LinearGradientInfo"/> class.
        /// </summary>
        /// <param name="brush">The Brush, that referes <see cref="LinearGradientBrush"/>.</param>
        /// <exception cref="ArgumentNullException">Argument is null.</exception>
        public LinearGradientInfo(LinearGradientBrush brush)
            : base(brush)
        {
            // By the time this check runs, the base constructor has already stored the argument in
            // Brush.
            if (brush == null)
            {
                throw new ArgumentNullException("brush");
            }

            this.linearGradient = brush;

            gradientStops = new ObservableCollection<GradientStopInfo>();

            // Each wrapper keeps a reference to the brush's own GradientStop, so later color and
            // offset edits change the brush directly.
            foreach (GradientStop item in this.linearGradient.GradientStops)
            {
                GradientStopInfo gradientStopInfo = new GradientStopInfo(item);
                gradientStops.Add(gradientStopInfo);
            }

            // With no stops, SelectedStop is left null instead of being assigned.
            if (gradientStops.Any())
            {
                this.SelectedStop = gradientStops.FirstOrDefault();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets StartX, that references the double.
        /// </summary>
        public double StartX
        {
            get
            {
                return this.linearGradient.StartPoint.X;
            }

            set
            {
                // Point is a value type, so a new point is built from the new X and the current Y;
                // setting an equal value raises nothing.
                if (value != this.linearGradient.StartPoint.X)
                {
                    this.linearGradient.StartPoint = new Point(value, this.StartY);
                    this.RaisePropertyChanged("StartX");
                }
            }
        }

        /// <summary>
        /// Gets or sets StartY, that references the double.
        /// </summary>
        public double StartY
        {
            get
            {
                return this.linearGradient.StartPoint.Y;
            }

            set
            {
                if (value != this.linearGradient.StartPoint.Y)
                {
                    this.linearGradient.StartPoint = new Point(this.StartX, value);
                    this.RaisePropertyChanged("StartY");
                }
            }
        }

        /// <summary>
        /// Gets or sets EndX, that references the double.
        /// </summary>
        public double EndX
        {
            get
            {
                return this.linearGradient.EndPoint.X;
            }

            set
            {
                if (value != this.linearGradient.EndPoint.X)
                {
                    this.linearGradient.EndPoint = new Point(value, this.EndY);
                    this.RaisePropertyChanged("EndX");
                }
            }
        }

        /// <summary>
        /// Gets or sets EndY, that references the double.
        /// </summary>
        public double EndY
        {
            get
            {
                return this.linearGradient.EndPoint.Y;
            }

            set
            {
                if (value != this.linearGradient.EndPoint.Y)
                {
                    this.linearGradient.EndPoint = new Point(this.EndX, value);
                    this.RaisePropertyChanged("EndY");
                }
            }
        }

        /// <summary>
        /// Gets or sets Angle, that references the double.
        /// </summary>
        public double Angle
        {
            get
            {
                return this.angle;
            }

            set
            {
                if (value != this.angle)
                {
                    this.angle = value;
                    // The field is stored before the points are recomputed and before the
                    // notification, so listeners see a brush that already matches the new angle;
                    // StartX, StartY, EndX and EndY raise no notification of their own here.
                    this.OnAngleChanging(this.angle);
                    this.RaisePropertyChanged("Angle");
                }
            }
        }

        /// <summary>
        /// Gets or sets SpreadMethod, that references the GradientSpreadMethod.
        /// </summary>
        public GradientSpreadMethod SpreadMethod
        {
            get
            {
                return this.linearGradient.SpreadMethod;
            }

            set
            {
                if (value != this.SpreadMethod)
                {
                    this.linearGradient.SpreadMethod = value;
                    this.RaisePropertyChanged("SpreadMethod");
                }
            }
        }


        /// <summary>
        /// Gets or sets MappingMode, that references the BrushMappingMode.
        /// </summary>
        public BrushMappingMode MappingMode
        {
            get
            {
                return this.linearGradient.MappingMode;
            }

            set
            {
                if (value != this.MappingMode)
                {
                    this.linearGradient.MappingMode = value;
                    this.RaisePropertyChanged("MappingMode");
                }
            }
        }

        /// <inheritdoc/>
        public override ObservableCollection<GradientStopInfo> GradientStops
        {
            get
            {
                return gradientStops;
            }
        }

        /// <inheritdoc/>
        public override GradientStopInfo SelectedStop
        {
            get
            {
                return selectedStop;
            }

            set
            {
                if (this.selectedStop != value)
                {
                    // The handler is removed before IsSelected is cleared, and on the new stop
                    // IsSelected is set before the handler is added, so this instance never hears
                    // its own selection changes.
                    if (this.selectedStop != null)
                    {
                        this.selectedStop.PropertyChanged -= this.OnSelectedStopPropertyChanged;
                        this.selectedStop.IsSelected = false;
                    }

                    this.selectedStop = value;

                    if (this.selectedStop != null)
                    {
                        this.selectedStop.IsSelected = true;
                        this.selectedStop.PropertyChanged += this.OnSelectedStopPropertyChanged;
                    }

                    this.RaisePropertyChanged("SelectedStop");
                }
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

        /// <inheritdoc/>
        internal override void AddStop(GradientStopInfo gradientStopInfo)
        {
            this.gradientStops.Add(gradientStopInfo);
            this.linearGradient.GradientStops.Add(gradientStopInfo.Stop);

            // Raised by name on top of the collection's own change event, so bindings that watch
            // the property itself re-read it.
            this.RaisePropertyChanged("GradientStops");
        }

        /// <inheritdoc/>
        internal override void DeleteStop(GradientStopInfo gradientStopInfo)
        {
            this.gradientStops.Remove(gradientStopInfo);
            this.linearGradient.GradientStops.Remove(gradientStopInfo.Stop);

            this.RaisePropertyChanged("GradientStops");
        }

        /// <summary>
        /// Releases the managed and unmanaged resources used by this <see cref="LinearGradientInfo"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Releases the managed and unmanaged resources when is true otherwise releases the unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The selected wrapper loses its link to the brush stop before the lists are emptied.
            if (this.selectedStop != null)
            {
                this.selectedStop.Stop = null;
                this.selectedStop = null;
            }

            if (this.linearGradient != null)
            {
                // Clears the stops of the shared brush itself, so anything painted with it loses
                // its gradient.
                this.linearGradient.GradientStops.Clear();
            }

            if (this.gradientStops != null)
            {
                this.gradientStops.Clear();
                // GradientStops returns null from here on.
                this.gradientStops = null;
            }
        }

        /// <summary>
        /// Converts degrees to radians, places the end point on a circle of radius 0.5 around (0.5,
        /// 0.5) and the start point opposite it through the center, each coordinate rounded to two
        /// places. For 0 degrees: end (1, 0.5), start (0, 0.5), left to right. For 45: cos and sin
        /// are about 0.7071, so end is round(0.8536) = 0.85 on both axes and start is (0.15, 0.15).
        /// For 90, cos is a tiny nonzero value that rounding turns into 0.5, giving end (0.5, 1)
        /// and start (0.5, 0).
        /// </summary>
        private void OnAngleChanging(double angle)
        {
            angle = angle * 1 / 180 * Math.PI;

            double x = Math.Round(0.5 + (Math.Cos(angle) * 0.5), 2);
            double y = Math.Round(0.5 + (Math.Sin(angle) * 0.5), 2);

            double cx = Math.Round(1 - x, 2);
            double cy = Math.Round(1 - y, 2);

            this.linearGradient.StartPoint = new Point(cx, cy);
            this.linearGradient.EndPoint = new Point(x, y);
        }

        private void OnSelectedStopPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Offset and Color are forwarded; IsSelected changes are not.
            if (e.PropertyName == "Offset" || e.PropertyName == "Color")
            {
                this.RaisePropertyChanged("GradientStops");
            }
        }

        #endregion
    }
}
