/*
 * Builds the gradient brushes drawn behind the color picker's sliders, plus the checkered backdrop
 * for its alpha slider. The hue brush is created once and shared; every other channel brush is
 * built fresh on each call as a left-to-right gradient whose stops are fixed colors, bindings, or
 * a mix. Each binding reads ColorInfo.Color from the templated parent and passes it through one
 * shared converter with a channel-specific parameter string, so the gradient follows the picker's
 * current color. The checkered backdrop is drawn once into a bitmap off the UI thread, cached in a
 * static field, and applied to a named border when a control loads.
 */
using System.Threading.Tasks;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Syncfusion.UI.Xaml.Core;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represent the collection of brushes for color picker slider
    /// </summary>
    internal static class SliderBackgroundBrushes
    {
        #region Hue Brushe

        /// <summary>
        /// A single static instance, so every slider that uses it shares the same brush object.
        /// Seven stops sit roughly one sixth apart across the width, and both ends are Red, so the
        /// band closes on the color it starts with. Start and end points are relative coordinates,
        /// so the gradient spans the full width at mid-height whatever the slider's size.
        /// </summary>
        internal static readonly LinearGradientBrush HUE = new LinearGradientBrush
        {
            GradientStops = new GradientStopCollection
            {
                new GradientStop{ Offset = 0, Color = Colors.Red },
                new GradientStop{ Offset = 0.166, Color = Colors.Yellow },
                new GradientStop{ Offset = 0.333, Color = Colors.LightGreen },
                new GradientStop{ Offset = 0.500, Color = Colors.Cyan  },
                new GradientStop{ Offset = 0.666, Color = Colors.Blue  },
                new GradientStop{ Offset = 0.833, Color = Colors.Magenta },
                new GradientStop{ Offset = 1, Color = Colors.Red },
            },
            StartPoint = new Windows.Foundation.Point(0, 0.5),
            EndPoint = new Windows.Foundation.Point(1, 0.5)
        };

        #endregion

        #region HSV

        /// <summary>
        /// One converter instance serves every binding built below. Each binding passes its own
        /// ConverterParameter string, and the converter decides from that string which color to
        /// return.
        /// </summary>
        private static readonly ColorFilterConverter Converter = new ColorFilterConverter();

        /// <summary>
        /// Point is a struct, so each brush below gets its own copy of these values. Together they
        /// run the gradient horizontally from the left edge (0, 0.5) to the right edge (1, 0.5).
        /// </summary>
        private static Windows.Foundation.Point start = new Windows.Foundation.Point(0, 0.5);
        private static Windows.Foundation.Point end = new Windows.Foundation.Point(1, 0.5);
        /// <summary>
        /// Get the LinearGradientBrush for HSV_S channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush HSV_S()
        {
            // TemplatedParent means the source is looked up on the control whose template hosts
            // the element using this brush. The stop gets a color only once the brush is used
            // inside such a template and the templated parent exposes ColorInfo.Color.
            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "HSV.HV", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            // The first stop is fixed at White and the second is left without a color, because its
            // color comes from the binding attached next.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0, Color = Colors.White }, new GradientStop { Offset = 1 } } };

            // GradientStop is a DependencyObject, so its ColorProperty can be bound. Index 1 is
            // the right-hand stop at offset 1, so only that end tracks the current color.
            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        /// <summary>
        /// Get the LinearGradientBrush for HSV_V channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush HSV_V()
        {
            // Same source and converter as HSV_S; only the parameter string differs, so the
            // converter returns a different color for this channel.
            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "HSV.HS", RelativeSource = new RelativeSource { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            // The left end is fixed at Black and the right end is filled in by the binding below.
            // Each call returns a new brush, so sliders never share this instance.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0, Color = Colors.Black }, new GradientStop { Offset = 1 } } };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        #endregion

        #region HSL

        /// <summary>
        /// Get the LinearGradientBrush for HSL_S channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush HSL_S()
        {
            // Binds to the same ColorInfo.Color path, with a parameter string that selects this
            // channel's conversion in the shared converter.
            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "HSL.HL", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            // Gray is fixed at the left end and the bound color sits at the right end.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0, Color = Colors.Gray }, new GradientStop { Offset = 1 } } };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        /// <summary>
        /// Get the LinearGradientBrush for HSL_L channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush HSL_L()
        {
            // This binding feeds the middle stop of a three-stop gradient, not an end stop.
            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "HSL.HS", RelativeSource = new RelativeSource { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            // Stops are Black at 0, an unset stop at 0.5, and White at 1. Only the middle one is
            // bound, so both ends stay fixed while the center follows the current color.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0, Color = Colors.Black}, new GradientStop { Offset = 0.5 }, new GradientStop { Offset = 1, Color = Colors.White } } };

            // Index 1 here is the 0.5 stop. Adding or reordering stops would shift this index and
            // bind the wrong stop.
            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        #endregion

        #region RGB

        /// <summary>
        /// Get the LinearGradientBrush for RGB_R channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush RGB_R()
        {
            // Both stops start without colors, because each end gets its own binding below. Until
            // the bindings resolve, the gradient shows the stops' default color.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0 }, new GradientStop { Offset = 1 } } };

            // The parameter ending in 0 goes to the left stop, and the matching one ending in 1
            // goes to the right stop. The converter therefore yields the color at each end of this
            // channel's range from the same current color.
            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "RGB.R0", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            // Binding is attached per stop, so the left and right ends update independently when
            // ColorInfo.Color changes.
            BindingOperations.SetBinding(brush.GradientStops[0], GradientStop.ColorProperty, _binding);

            // A new Binding object is created instead of reusing the first one, since its
            // ConverterParameter must differ for the right-hand stop.
            _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "RGB.R1", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        /// <summary>
        /// Get the LinearGradientBrush for RGB_G channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush RGB_G()
        {
            // Same two-binding layout as RGB_R. Only the parameter strings change, pairing the
            // suffix 0 with the left stop and 1 with the right stop.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0 }, new GradientStop { Offset = 1 } } };

            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "RGB.G0", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[0], GradientStop.ColorProperty, _binding);

            _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "RGB.G1", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        /// <summary>
        /// Get the LinearGradientBrush for RGB_B channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush RGB_B()
        {
            // Same layout as the other RGB brushes. Both end colors come from the converter, so
            // the whole gradient shifts whenever the picker's color changes.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0 }, new GradientStop { Offset = 1 } } };

            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "RGB.B0", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[0], GradientStop.ColorProperty, _binding);

            _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "RGB.B1", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);


            return brush;
        }

        /// <summary>
        /// Get the LinearGradientBrush for RGB_A channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush RGB_A()
        {
            // Both ends are bound, as with the color channels. Any transparency in the returned
            // colors is drawn over whatever backdrop sits behind the slider, such as the checkered
            // border set up below.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0 }, new GradientStop { Offset = 1 } } };

            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "RGB.A0", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[0], GradientStop.ColorProperty, _binding);

            _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "RGB.A1", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        #endregion

        #region CMYK

        /// <summary>
        /// Get the LinearGradientBrush for CMYK_C channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush CMYK_C()
        {
            // CMYK brushes follow the RGB pattern: two empty stops, each given its own binding
            // with a parameter string ending in 0 or 1.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0 }, new GradientStop { Offset = 1 } } };

            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "CMYK.C0", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[0], GradientStop.ColorProperty, _binding);

            _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "CMYK.C1", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        /// <summary>
        /// Get the LinearGradientBrush for CMYK_M channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush CMYK_M()
        {
            // Built the same way as CMYK_C. Only the channel letter in the two parameter strings
            // differs.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0 }, new GradientStop { Offset = 1 } } };

            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "CMYK.M0", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[0], GradientStop.ColorProperty, _binding);

            _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "CMYK.M1", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        /// <summary>
        /// Get the LinearGradientBrush for CMYK_Y channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush CMYK_Y()
        {
            // Built the same way as CMYK_C. Only the channel letter in the two parameter strings
            // differs.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0 }, new GradientStop { Offset = 1 } } };

            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "CMYK.Y0", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[0], GradientStop.ColorProperty, _binding);

            _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "CMYK.Y1", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            BindingOperations.SetBinding(brush.GradientStops[1], GradientStop.ColorProperty, _binding);

            return brush;
        }

        /// <summary>
        /// Get the LinearGradientBrush for CMYK_K channel
        /// </summary>
        /// <returns>LinearGradientBrush</returns>
        public static LinearGradientBrush CMYK_K()
        {
            // A single binding with no 0 or 1 suffix, because only one end of this gradient is
            // computed.
            var _binding = new Binding() { Path = new PropertyPath("ColorInfo.Color"), ConverterParameter = "CMYK.K", RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.TemplatedParent }, Converter = Converter };

            // The right end is fixed at Black and the left end is bound, the reverse of the HSV
            // and HSL brushes, which bind their right end.
            var brush = new LinearGradientBrush { StartPoint = start, EndPoint = end, GradientStops = new GradientStopCollection { new GradientStop { Offset = 0 }, new GradientStop { Offset = 1, Color = Colors.Black } } };

            BindingOperations.SetBinding(brush.GradientStops[0], GradientStop.ColorProperty, _binding);

            return brush;
        }

        #endregion

        #region Alpha and RGB hue brushes

        /// <summary>
        /// Updates the checkered background for the alpha slider and applies it to the specified control.
        /// </summary>
        /// <param name="control">The control to set the background of.</param>
        public static void UpdateCheckeredBackgroundBrush(Control control)
        {
            // The work is deferred to Loaded so that the template's visual tree exists when the
            // border is searched for. The handler is an async lambda, so building the bitmap does
            // not block the event. Each call attaches another handler.
            control.Loaded += async (s, e) =>
            {
                // If the template has no element named CheckerBackgroundBorder, or it is not a
                // Border, nothing is changed and the control keeps its existing background.
                if (Syncfusion.UI.Xaml.Core.VisualTree.FindDescendantByName(control, "CheckerBackgroundBorder") is Border border &&
                    border != null)
                {
                    // The awaited brush is the cached one after the first build, so every alpha
                    // slider's border ends up sharing the same ImageBrush.
                    border.Background = await GetCheckeredBackgroundBrushAsync();
                }
            };
        }

        /// <summary>
        /// Static cache for the checkered brush. It stays null until the first build finishes and
        /// is then returned by all later calls.
        /// </summary>
        private static ImageBrush iBrush = null;

        /// <summary>
        /// Asynchronously generates a checkered background brush.
        /// </summary>
        /// <returns>A checkered background brush.</returns>
        public static async Task<ImageBrush> GetCheckeredBackgroundBrushAsync()
        {
            // The cache is checked before any work starts, so the bitmap is generated at most once
            // per cached result.
            if (iBrush != null) //Return the previously created ImageBrush to reuse it.
            {
                // Task.FromResult is already complete, so awaiting it returns the cached brush
                // without yielding.
                return await Task.FromResult(iBrush);
            }

            // A strip 500 pixels wide and 12 high, with squares 3 pixels on a side, gives 4 rows
            // and about 167 columns of squares.
            int width = 500;
            int height = 12;
            int checkSize = 3;

            // Running byte offset into the pixel array. It advances 4 per pixel and reaches 500 ×
            // 12 × 4 = 24000 at the end.
            int i = 0;

            // Filling the array runs on the thread pool. The WriteableBitmap below is created
            // after the await, once the filled array is returned.
            byte[] bitmap = await Task.Run(() =>
            {
                //Generates the alpha background brush.
                byte[] bitmap = new byte[width * height * 4];

                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // Squares alternate by the parity of the sum of square column and square
                        // row. For example, pixel (0,0) gives 0 + 0 = 0 and is gray, (3,0) gives 1
                        // + 0 = 1 and is dark, and (3,3) gives 1 + 1 = 2 and is gray again.
                        bool test = ((x / checkSize) + (y / checkSize)) % 2 != 0;

                        if (test)
                        {
                            // Odd squares get zero in the three color bytes and 128 in the fourth,
                            // so they appear as half-transparent dark squares.
                            bitmap[i] = 0;
                            bitmap[i + 1] = 0;
                            bitmap[i + 2] = 0;
                            bitmap[i + 3] = 128;
                        }
                        else
                        {
                            // Even squares get 128 in all four bytes, so they appear as
                            // half-transparent gray squares.
                            bitmap[i] = 128;
                            bitmap[i + 1] = 128;
                            bitmap[i + 2] = 128;
                            bitmap[i + 3] = 128;
                        }
                        // Each pixel takes four consecutive bytes, and rows are written top to
                        // bottom with no padding, so the array matches the bitmap's pixel order.
                        i += 4;
                    }
                }
                return bitmap;
            });

            // The bitmap must be exactly width by height so that its pixel buffer is the same
            // 24000 bytes that are written into it.
            WriteableBitmap wBitmap = new WriteableBitmap(width, height);
            // AsStream exposes the bitmap's pixel buffer as a writable stream. Disposing it ends
            // the write.
            using (var stream = wBitmap.PixelBuffer.AsStream())
            {
                // Writes the whole array from offset 0 in one call, replacing every pixel of the
                // new bitmap.
                await stream.WriteAsync(bitmap, 0, bitmap.Length);
            }
            // Stretch.None draws the image at its natural 500 × 12 pixel size, so the checks keep
            // their 3 pixel size instead of scaling with the border.
            ImageBrush bg = new ImageBrush { ImageSource = wBitmap, Stretch = Stretch.None };
            // Stored before returning, so later calls and other controls reuse this brush instead
            // of rebuilding the bitmap.
            iBrush = bg;
            return iBrush;
        }
        #endregion
    }
}
