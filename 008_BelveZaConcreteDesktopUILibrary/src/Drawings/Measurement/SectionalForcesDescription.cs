/*
 * Draws a small black circle centred on a point and, through a separate DrawText call, centred
 * label text at the same point. The circle's diameter is 1.1 times the font size, so it scales
 * with the label. The caller must add the shape itself to a canvas, while DrawText adds only the
 * text.
 */
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Size = System.Windows.Size;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Measurement
{
    internal class SectionalForcesDescription : Shape
    {
        internal SectionalForcesDescription(double XCenter, double YCenter, double fontSize)
        {
            XPosition = XCenter;
            YPosition = YCenter;
            TextFontSize = fontSize;

            Default();
        }

        public double XPosition { get; }
        public double YPosition { get; }
        public double TextFontSize { get; }
        private double Size => TextFontSize*1.1;

        public void Default()
        {
            StrokeThickness = 1.1;
            Stroke = Brushes.Black;
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                return GenerateGeometry();
            }
        }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                // Two counterclockwise half arcs, from the bottom point to the top and back, close
                // the circle; for example, font size 14 gives diameter 15.4 and radius 7.7.
                double radius = Size / 2;
                ctx.BeginFigure(new System.Windows.Point(XPosition, YPosition + radius), true, true);
                ctx.ArcTo(new System.Windows.Point(XPosition, YPosition - radius), new Size(radius, radius), 0, false, SweepDirection.Counterclockwise, true, true );
                ctx.ArcTo(new System.Windows.Point(XPosition, YPosition + radius), new Size(radius, radius), 0, false, SweepDirection.Counterclockwise, true, true );
            }
            return geometry;
        }

        public void DrawText(Canvas canvas, string text = "Error, Text is Missing")
        {
            var textBlock = new TextBlock();
            textBlock.Foreground = Brushes.Black;
            textBlock.FontSize = TextFontSize;
            // The string returned by the subscript extension is measured on a plain TextBlock of
            // the same font size but without the Arial font family.
            string textReplacement = textBlock.SetTextWithSubscript(text);
            textBlock.FontFamily = new FontFamily("Arial Regular");

            var tmp = new TextBlock();
            tmp.Text = textReplacement;
            tmp.Foreground = Brushes.Black;
            tmp.FontSize = this.TextFontSize;

            // Offsetting by half the measured height and width puts the text centre on the point.
            Canvas.SetTop(textBlock, YPosition - (CanvasDrawingHelpers.MeasureString(tmp)).Height / 2);
            Canvas.SetLeft(textBlock, XPosition - (CanvasDrawingHelpers.MeasureString(tmp)).Width / 2);
            canvas.Children.Add(textBlock);
        }
    }
}
