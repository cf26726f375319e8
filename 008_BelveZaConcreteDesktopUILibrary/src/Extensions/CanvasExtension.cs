/*
 * Renders a canvas into a bitmap at its laid-out size, and can force layout so that this size is
 * known.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BelveZa.Concrete.DesktopUI.Library.Extensions
{
    public static class CanvasExtension
    {
        public static RenderTargetBitmap GetRenderTargetBitmap(this Canvas canvas)
        {
            // Layout is refreshed first so ActualWidth and ActualHeight are current; the casts
            // then truncate, so a width of 200.7 becomes 200 pixels.
            canvas.UpdateLayout();

            // At 96 DPI, one device-independent unit maps to one pixel.
            var renderBitmap = new RenderTargetBitmap((int)canvas.ActualWidth,
                                                        (int)canvas.ActualHeight,
                                                        96, // DPI x
                                                        96, // DPI y
                                                        PixelFormats.Pbgra32); // PixelFormat
            renderBitmap.Render(canvas);
            return renderBitmap;
        }

        public static void UpdateCanvasActualSize(this Canvas canvas)
        {
            // Force layout to update
            canvas.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Arranging at the desired size from the origin sets ActualWidth and ActualHeight,
            // even for a canvas that is not yet shown.
            canvas.Arrange(new Rect(canvas.DesiredSize));
        }
    }
}
