/*
 * Wraps a RadialGradientBrush for binding, writing center, origin, radii, spread and mapping edits
 * straight to the brush and raising a matching notification for the property that was set. Stops
 * are mirrored as one GradientStopInfo per brush stop, built in brush order by the constructor,
 * and AddStop and DeleteStop change the wrapper list and the brush together. The selected stop is
 * the only one listened to, so its color or offset edits are re-announced as a GradientStops
 * change. Direction is a preset that overwrites origin, center and both radii at once from a fixed
 * table, and Dispose empties the brush's stops and leaves GradientStops null.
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
    /// Represents the Radial gradient information.
    /// </summary>
    public class RadialGradientInfo : GradientInfo, IDisposable
    {

        #region Fields

        /// <summary>
        /// The wrapped brush; it is the same instance the base constructor stored in Brush, so
        /// every edit here changes what that brush paints.
        /// </summary>
        private readonly RadialGradientBrush radialGradient;
        /// <summary>
        /// Last preset applied; it starts at Center, the enum's first value, without reading the
        /// brush, so assigning Center to a new instance is skipped by the equality check and leaves
        /// the brush untouched.
        /// </summary>
        private GradientDirection direction;
        /// <summary>
        /// The stop this instance marked selected and listens to; null when the brush started with
        /// no stops and none was assigned.
        /// </summary>
        private GradientStopInfo selectedStop;
        /// <summary>
        /// Wrapper list kept parallel to the brush's stops: index i wraps brush stop i while
        /// changes go through AddStop and DeleteStop.
        /// </summary>
        private ObservableCollection<GradientStopInfo> gradientStops;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RadialGradientInfo"/> class.
        /// </summary>
        /// <param name="brush">The Brush, that referes <see cref="RadialGradientBrush"/></param>
        /// <exception cref="ArgumentNullException">Argument is null.</exception>
        public RadialGradientInfo(RadialGradientBrush brush)
            : base(brush)
        {
            // The base constructor has already stored the argument in Brush before this check
            // runs.
            if (brush == null)
            {
                throw new ArgumentNullException("brush");
            }

            this.radialGradient = brush;
            gradientStops = new ObservableCollection<GradientStopInfo>();

            // Each wrapper holds the brush's own GradientStop, so color and offset edits on it
            // reach the brush without copying.
            foreach (GradientStop item in this.radialGradient.GradientStops)
            {
                GradientStopInfo gradientStopInfo = new GradientStopInfo(item);
                gradientStops.Add(gradientStopInfo);
            }

            // With no stops, SelectedStop is left null.
            if (gradientStops.Any())
            {
                this.SelectedStop = gradientStops.FirstOrDefault();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets CenterX, that references the double.
        /// </summary>
        public double CenterX
        {
            get
            {
                return this.radialGradient.Center.X;
            }

            set
            {
                if (value != this.radialGradient.Center.X)
                {
                    // Center is a value-type Point, so a new one is built from the new X and the
                    // current CenterY; an equal value raises nothing.
                    this.radialGradient.Center = new Point(value, this.CenterY);
                    this.RaisePropertyChanged("CenterX");
                }
            }
        }

        /// <summary>
        /// Gets or sets CenterY, that references the double.
        /// </summary>
        public double CenterY
        {
            get
            {
                return this.radialGradient.Center.Y;
            }

            set
            {
                if (value != this.radialGradient.Center.Y)
                {
                    this.radialGradient.Center = new Point(this.CenterX, value);
                    this.RaisePropertyChanged("CenterY");
                }
            }
        }

        /// <summary>
        /// Gets or sets OriginX, that references the double.
        /// </summary>
        public double OriginX
        {
            get
            {
                return this.radialGradient.GradientOrigin.X;
            }

            set
            {
                if (value != this.radialGradient.GradientOrigin.X)
                {
                    // GradientOrigin is the point where offset 0 of the gradient sits; it is
                    // rebuilt from the new X and the current OriginY.
                    this.radialGradient.GradientOrigin = new Point(value, this.OriginY);
                    this.RaisePropertyChanged("OriginX");
                }
            }
        }

        /// <summary>
        /// Gets or sets OriginY, that references the double.
        /// </summary>
        public double OriginY
        {
            get
            {
                return this.radialGradient.GradientOrigin.Y;
            }

            set
            {
                if (value != this.radialGradient.GradientOrigin.Y)
                {
                    this.radialGradient.GradientOrigin = new Point(this.OriginX, value);
                    this.RaisePropertyChanged("OriginY");
                }
            }
        }

        /// <summary>
        /// Gets or sets RadiusX, that references the double.
        /// </summary>
        public double RadiusX
        {
            get
            {
                return this.radialGradient.RadiusX;
            }

            set
            {
                if (value != this.radialGradient.RadiusX)
                {
                    // Radii are plain doubles on the brush, so they are written directly without
                    // rebuilding a point.
                    this.radialGradient.RadiusX = value;
                    this.RaisePropertyChanged("RadiusX");
                }
            }
        }

        /// <summary>
        /// Gets or sets RadiusY, that references the double.
        /// </summary>
        public double RadiusY
        {
            get
            {
                return this.radialGradient.RadiusY;
            }

            set
            {
                if (value != this.radialGradient.RadiusY)
                {
                    this.radialGradient.RadiusY = value;
                    this.RaisePropertyChanged("RadiusY");
                }
            }
        }

        /// <summary>
        /// Gets or sets Direction, that references the GradientDirection.
        /// </summary>
        public GradientDirection Direction
        {
            get
            {
                return this.direction;
            }

            set
            {
                if (this.direction != value)
                {
                    this.direction = value;
                    // The field is stored first, then the brush is rewritten, then Direction is
                    // raised, so listeners read a brush that already matches; CenterX, OriginX,
                    // RadiusX and the other edited values raise no notification of their own.
                    this.OnDirectionChanging(this.direction);
                    this.RaisePropertyChanged("Direction");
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
                return this.radialGradient.SpreadMethod;
            }

            set
            {
                if (value != this.SpreadMethod)
                {
                    if (this.radialGradient != null)
                    {
                        this.radialGradient.SpreadMethod = value;
                    }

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
                return this.radialGradient.MappingMode;
            }

            set
            {
                if (value != this.MappingMode)
                {
                    this.radialGradient.MappingMode = value;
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
                    if (this.selectedStop != null)
                    {
                        // The handler comes off before IsSelected is cleared, and on the new stop
                        // IsSelected is set before the handler goes on, so this instance never
                        // hears its own selection changes.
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
            this.radialGradient.GradientStops.Add(gradientStopInfo.Stop);

            // Raised by name in addition to the collection's own change event, so bindings to the
            // property re-read it.
            this.RaisePropertyChanged("GradientStops");
        }

        /// <inheritdoc/>
        internal override void DeleteStop(GradientStopInfo gradientStopInfo)
        {
            this.gradientStops.Remove(gradientStopInfo);
            // Removes the same wrapper and its brush stop, keeping both lists in step;
            // SelectedStop is not changed here.
            this.radialGradient.GradientStops.Remove(gradientStopInfo.Stop);

            this.RaisePropertyChanged("GradientStops");
        }

        /// <summary>
        /// Releases the managed and unmanaged resources used by this <see cref="RadialGradientInfo"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Releases the managed and unmanaged resources when is true otherwise releases the unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.selectedStop != null)
            {
                // The selected wrapper loses its link to the brush stop before the lists are
                // emptied.
                this.selectedStop.Stop = null;
                this.selectedStop = null;
            }

            if (this.radialGradient != null)
            {
                // Clears the shared brush's own stops, so anything painted with it loses its
                // gradient.
                this.radialGradient.GradientStops.Clear();
            }

            if (this.gradientStops != null)
            {
                this.gradientStops.Clear();
                // GradientStops returns null from here on.
                this.gradientStops = null;
            }
        }

        /// <summary>
        /// Maps a preset to origin (r1, r2), center (cx, cy) and radii (gx, gy). Outside Center,
        /// origin and center always coincide at an edge midpoint or corner of the 0 to 1 box, and
        /// the radius stays 1 so the gradient reaches across toward the opposite side.
        /// </summary>
        private void OnDirectionChanging(GradientDirection direction)
        {
            double cx, cy;
            double r1, r2, gx, gy;

            // Defaults: radius 1 on both axes, origin and center at (0, 0); TopLeft keeps exactly
            // these values.
            gx = gy = 1;
            r1 = r2 = cx = cy = 0;

            switch (direction)
            {
                case GradientDirection.Center:
                    // Center alone uses radius 0.5, so a circle from the middle just reaches each
                    // edge midpoint of the unit box.
                    r1 = r2 = cx = cy = gx = gy = 0.5;
                    break;
                case GradientDirection.TopLeft:
                    r1 = r2 = cx = cy = 0;
                    break;
                case GradientDirection.Top:
                    // Origin and center sit at the middle of the top edge, (0.5, 0); with radius 1
                    // the gradient ends exactly at the bottom edge.
                    r1 = cx = 0.5;
                    r2 = cy = 0;
                    break;
                case GradientDirection.TopRight:
                    // Origin and center at (1, 0); radius 1 reaches (0, 0) and (1, 1), while the
                    // far corner (0, 1) lies about 1.41 away, beyond offset 1, where SpreadMethod
                    // decides the color.
                    r1 = cx = 1;
                    r2 = cy = 0;
                    break;
                case GradientDirection.Right:
                    r1 = cx = 1;
                    r2 = cy = 0.5;
                    break;
                case GradientDirection.BottomRight:
                    r1 = r2 = cx = cy = 1;
                    break;
                case GradientDirection.Bottom:
                    r1 = cx = 0.5;
                    r2 = cy = 1;
                    break;
                case GradientDirection.BottomLeft:
                    r1 = cx = 0;
                    r2 = cy = 1;
                    break;
                case GradientDirection.Left:
                    r1 = cx = 0;
                    r2 = cy = 0.5;
                    break;
            }

            // Each assignment writes the brush directly, in the order origin, center, RadiusX,
            // RadiusY.
            this.radialGradient.GradientOrigin = new Point(r1, r2);
            this.radialGradient.Center = new Point(cx, cy);
            this.radialGradient.RadiusX = gx;
            this.radialGradient.RadiusY = gy;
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
