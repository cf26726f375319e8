/*
 * Draws fire-exposure marks on a rectangular canvas as a WPF Shape, with one short line set just
 * inside each chosen edge. The constructor stores the canvas size and settings and applies the
 * stroke style. It then works out pixel insets from the canvas size and the stroke thickness.
 * GenerateGeometry reads these values on every DefiningGeometry access and adds one two-point
 * figure for each enabled side. When no side is enabled, all four sides are drawn.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DaldaVo.Graphics.Library.Models.Section
{
    public class FireOnSectionDrawing : Shape
    {
        /// <summary>
        /// The inset from each edge is a fraction of the matching canvas dimension.
        /// FireLengthFromEdge trims both ends of every mark, so each mark covers the middle 60% of
        /// its side.
        /// </summary>
        double spacingFromEdge { get; } = 0.04;
        double FireLengthFromEdge { get; } = 0.2;
        double CanvasHeight { get; }
        double CanvasWidth { get; }
        double spacingFromEdgeWidthPx { get; }
        double spacingFromEdgeHeightPx { get; }
        FireOnSectionSettings FireOnSectionSettings { get; }

        public FireOnSectionDrawing(double canvasHeight, double canvasWidth, FireOnSectionSettings fireOnSectionSettings)
        {
            CanvasHeight = canvasHeight;
            CanvasWidth = canvasWidth;
            FireOnSectionSettings = fireOnSectionSettings;

            Default(fireOnSectionSettings.StrokeThickness);

            // This runs after Default so the floor uses the settings' stroke thickness, not the
            // Shape default. The inset is never less than the thickness plus one pixel. Example: a
            // 200 by 100 canvas with thickness 4 gives a width inset of max(8, 5) = 8 and a height
            // inset of max(4, 5) = 5.
            spacingFromEdgeWidthPx = Math.Max(CanvasWidth * spacingFromEdge, StrokeThickness+1);
            spacingFromEdgeHeightPx = Math.Max(CanvasHeight * spacingFromEdge, StrokeThickness + 1);
        }

        public void Default(double strokeThickness)
        {
            StrokeThickness = strokeThickness;
            Stroke = Brushes.Red;
            Fill = Brushes.Black;
        }
        protected override Geometry DefiningGeometry { get => GenerateGeometry(); }

        private Geometry GenerateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                // When every side flag is false, all four marks are drawn rather than none.
                var showDefault = false;
                if (!FireOnSectionSettings.ShowFireLeft && !FireOnSectionSettings.ShowFireTop && !FireOnSectionSettings.ShowFireRight && !FireOnSectionSettings.ShowFireBottom)
                    showDefault = true;

                if (FireOnSectionSettings.ShowFireLeft || showDefault)
                {
                    // With the 200 by 100 example, the left mark sits at x = 8 and runs from y =
                    // 20 to y = 80.
                    context.BeginFigure(new Point(spacingFromEdgeWidthPx, CanvasHeight * FireLengthFromEdge), false, isClosed: true);
                    context.LineTo(new Point(spacingFromEdgeWidthPx, CanvasHeight * (1 - FireLengthFromEdge)), false, isSmoothJoin: false);
                }

                if (FireOnSectionSettings.ShowFireTop || showDefault)
                {
                    // The top mark uses the height inset: y = 5 from x = 40 to x = 160 in the same
                    // example.
                    context.BeginFigure(new Point(CanvasWidth * FireLengthFromEdge, spacingFromEdgeHeightPx), false, isClosed: true);
                    context.LineTo(new Point(CanvasWidth * (1 - FireLengthFromEdge), spacingFromEdgeHeightPx), false, isSmoothJoin: false);
                }

                if (FireOnSectionSettings.ShowFireRight || showDefault)
                {
                    context.BeginFigure(new Point(CanvasWidth - spacingFromEdgeWidthPx, CanvasHeight * FireLengthFromEdge), false, isClosed: true);
                    context.LineTo(new Point(CanvasWidth - spacingFromEdgeWidthPx, CanvasHeight * (1 - FireLengthFromEdge)), false, isSmoothJoin: false);
                }

                if (FireOnSectionSettings.ShowFireBottom || showDefault)
                {
                    context.BeginFigure(new Point(CanvasWidth * FireLengthFromEdge, CanvasHeight - spacingFromEdgeHeightPx), false, isClosed: true);
                    context.LineTo(new Point(CanvasWidth * (1 - FireLengthFromEdge), CanvasHeight - spacingFromEdgeHeightPx), false, isSmoothJoin: false);
                }
            }

            return geometry;
        }
    }
}
