using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Syncfusion.UI.Xaml.Core;
using Windows.System;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Shows the stops of a gradient as draggable thumbs on a track that previews the gradient. A
    /// tap on the track adds a stop, Delete removes the selected one, and the selected stop's color
    /// is kept in step with <see cref="ActiveStop"/>.
    /// </summary>
    public class GradientStopsEditor : Control, IDisposable
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="ColorInfo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorInfoProperty =
            DependencyProperty.Register("ColorInfo", typeof(GradientInfo), typeof(GradientStopsEditor), new PropertyMetadata(null, OnColorInfoChanged));

        /// <summary>
        /// Identifies the <see cref="ActiveStop"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActiveStopProperty =
            DependencyProperty.Register("ActiveStop", typeof(SolidColorInfo), typeof(GradientStopsEditor), new PropertyMetadata(null, OnActiveStopChanged));

        #endregion

        #region Fields

        /// <summary>
        /// Template part "ItemsRepeater", which hosts one <see cref="GradientStopThumb"/> per stop.
        /// </summary>
        private ItemsRepeater itemsRepeater;

        /// <summary>
        /// Template part "GradientTrack", whose background previews the gradient.
        /// </summary>
        private Border gradientTrack;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientStopsEditor"/> class.
        /// </summary>
        public GradientStopsEditor()
        {
            this.DefaultStyleKey = typeof(GradientStopsEditor);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the gradient being edited.
        /// </summary>
        public GradientInfo ColorInfo
        {
            get { return (GradientInfo)this.GetValue(ColorInfoProperty); }
            set { this.SetValue(ColorInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color editors' view of the selected stop: it takes the selected stop's
        /// color, and its color edits are written to that stop.
        /// </summary>
        public SolidColorInfo ActiveStop
        {
            get { return (SolidColorInfo)this.GetValue(ActiveStopProperty); }
            set { this.SetValue(ActiveStopProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the subscriptions and the thumbs of this <see cref="GradientStopsEditor"/>.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Redraws the track from the stops' current colors and offsets.
        /// </summary>
        internal void UpdateBackground()
        {
            if (this.gradientTrack != null && this.ColorInfo != null)
            {
                LinearGradientBrush brush = new LinearGradientBrush { StartPoint = new Windows.Foundation.Point(0, 0.5), EndPoint = new Windows.Foundation.Point(1, 0.5) };
                foreach (GradientStopInfo stop in this.ColorInfo.GradientStops)
                {
                    brush.GradientStops.Add(new GradientStop { Color = ColorHelper.ToSystemColor(stop.Color), Offset = stop.Offset });
                }

                this.gradientTrack.Background = brush;
            }
        }

        /// <summary>
        /// Adds a stop at the offset, with the color the gradient has there, and selects it.
        /// </summary>
        /// <param name="offset">The offset, 0 to 1.</param>
        internal void AddStop(double offset)
        {
            GradientStopInfo stop = new GradientStopInfo(new GradientStop { Color = ColorHelper.ToSystemColor(this.ColorAt(offset)), Offset = offset });
            this.ColorInfo.AddStop(stop);
            this.ColorInfo.SelectedStop = stop;
        }

        /// <summary>
        /// Deletes the selected stop, keeping at least two, and selects the first stop.
        /// </summary>
        internal void DeleteStop()
        {
            if (this.ColorInfo != null && this.ColorInfo.SelectedStop != null && this.ColorInfo.GradientStops.Count > 2)
            {
                this.ColorInfo.DeleteStop(this.ColorInfo.SelectedStop);
                this.ColorInfo.SelectedStop = this.ColorInfo.GradientStops.FirstOrDefault();
                this.UpdateBackground();
            }
        }

        /// <summary>
        /// Releases the subscriptions and the thumbs.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            this.ColorInfo = null;
            this.ActiveStop = null;
            if (this.itemsRepeater != null)
            {
                this.itemsRepeater.ItemsSource = null;
                this.itemsRepeater = null;
            }

            this.gradientTrack = null;
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.gradientTrack = this.GetTemplateChild("GradientTrack") as Border;
            this.itemsRepeater = this.GetTemplateChild("ItemsRepeater") as ItemsRepeater;
            if (this.itemsRepeater != null)
            {
                this.itemsRepeater.Layout = new CanvasLayout();
                this.itemsRepeater.ItemsSource = this.ColorInfo?.GradientStops;
            }

            this.UpdateBackground();
        }

        /// <summary>
        /// A tap on the track, not on a thumb, adds a stop there.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnTapped(TappedRoutedEventArgs e)
        {
            base.OnTapped(e);
            // The thumbs are placed over the width less one thumb (CanvasLayout), so a tap maps to an offset the same way.
            double thumb = (this.itemsRepeater?.TryGetElement(0) as FrameworkElement)?.ActualWidth ?? 0;
            if (e != null && this.ColorInfo != null && this.ActualWidth > thumb && (e.OriginalSource as DependencyObject)?.FindAscendant(typeof(GradientStopThumb)) == null)
            {
                this.AddStop(Math.Clamp((e.GetPosition(this).X - (thumb / 2)) / (this.ActualWidth - thumb), 0, 1));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Delete removes the selected stop.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            if (e != null && e.Key == VirtualKey.Delete)
            {
                this.DeleteStop();
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        private static void OnColorInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GradientStopsEditor editor = d as GradientStopsEditor;
            if (e.OldValue is GradientInfo oldInfo)
            {
                oldInfo.PropertyChanged -= editor.OnColorInfoPropertyChanged;
            }

            if (editor.ColorInfo != null)
            {
                editor.ColorInfo.PropertyChanged += editor.OnColorInfoPropertyChanged;
            }

            if (editor.itemsRepeater != null)
            {
                editor.itemsRepeater.ItemsSource = editor.ColorInfo?.GradientStops;
            }

            editor.UpdateActiveStop();
            editor.UpdateBackground();
        }

        private static void OnActiveStopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GradientStopsEditor editor = d as GradientStopsEditor;
            if (e.OldValue is SolidColorInfo oldStop)
            {
                oldStop.PropertyChanged -= editor.OnActiveStopPropertyChanged;
            }

            if (editor.ActiveStop != null)
            {
                editor.ActiveStop.PropertyChanged += editor.OnActiveStopPropertyChanged;
            }

            editor.UpdateActiveStop();
        }

        private void OnColorInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedStop" || e.PropertyName == "GradientStops")
            {
                this.UpdateActiveStop();
                this.UpdateBackground();
            }
        }

        /// <summary>
        /// Color edits made through the active stop go to the selected stop.
        /// </summary>
        private void OnActiveStopPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Color" && this.ColorInfo != null && this.ColorInfo.SelectedStop != null)
            {
                this.ColorInfo.SelectedStop.Color = this.ActiveStop.Color;
            }
        }

        /// <summary>
        /// The active stop takes the selected stop's color; an equal color is ignored there, which
        /// ends the round trip with <see cref="OnActiveStopPropertyChanged"/>.
        /// </summary>
        private void UpdateActiveStop()
        {
            if (this.ActiveStop != null && this.ColorInfo != null && this.ColorInfo.SelectedStop != null)
            {
                this.ActiveStop.Color = this.ColorInfo.SelectedStop.Color;
            }
        }

        /// <summary>
        /// The gradient's color at the offset, blended between the stops on either side.
        /// </summary>
        private RGBColor ColorAt(double offset)
        {
            GradientStopInfo[] stops = this.ColorInfo.GradientStops.OrderBy(stop => stop.Offset).ToArray();
            if (stops.Length == 0)
            {
                return this.ActiveStop != null ? this.ActiveStop.Color : new RGBColor { A = 255 };
            }

            GradientStopInfo after = stops.FirstOrDefault(stop => stop.Offset >= offset) ?? stops[stops.Length - 1];
            GradientStopInfo before = stops.LastOrDefault(stop => stop.Offset <= offset) ?? stops[0];
            double span = after.Offset - before.Offset;
            double t = span > 0 ? (offset - before.Offset) / span : 0;
            return new RGBColor
            {
                R = before.Color.R + ((after.Color.R - before.Color.R) * t),
                G = before.Color.G + ((after.Color.G - before.Color.G) * t),
                B = before.Color.B + ((after.Color.B - before.Color.B) * t),
                A = before.Color.A + ((after.Color.A - before.Color.A) * t),
            };
        }

        #endregion
    }
}
