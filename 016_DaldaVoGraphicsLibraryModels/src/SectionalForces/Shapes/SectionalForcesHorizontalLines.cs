/*
 * Draws a sectional force diagram as horizontal lines across a vertical member. At 19 evenly
 * spaced heights between start and end, it linearly interpolates the force from the (position,
 * value) list. Each line runs from the centre X out to a length scaled by the largest absolute
 * force.
 */
using DaldaVo.Graphics.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Models.SectionalForces.Shapes
{
    internal class SectionalForcesHorizontalLines : SectionalForcesShape
    {
        private int _numberOfVerticalLines = 19;
        internal SectionalForcesHorizontalLines(Coordinate canvasCoordinateStart, Coordinate canvasCoordinateEnd, List<(double, double)> forces, bool isPositiveRightWards) : base(canvasCoordinateStart, canvasCoordinateEnd, forces, isPositiveRightWards)
        {
        }

        protected override Geometry DefiningGeometry { get => GenerateGeometry(); }

        private Geometry GenerateGeometry()
        {
            // Sorting replaces the shared list so that the neighbour search with FindLast and Find
            // works. Positions are compared directly with canvas Y, so they must be in canvas
            // units.
            _Forces = _Forces.OrderBy(item => item.Item1).ToList();
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                int count = _Forces.Count() / (_numberOfVerticalLines+1);
                // Splits the span into 20 equal intervals. For example, Y from 0 to 200 gives dy =
                // 10 and lines at 10 through 190, with none at the ends.
                double dy = (CanvasCoordinateEnd.Y - CanvasCoordinateStart.Y) / (_numberOfVerticalLines + 1);
                int currentIndex = count;
                for (int i = 1; i < _numberOfVerticalLines + 1; i++)
                {
                    double YRef = CanvasCoordinateStart.Y + (dy * i);
                    var force0 = _Forces.FindLast(item => Math.Round(item.Item1, 8) <= Math.Round(YRef, 8));
                    // Comparisons round to 8 decimals. force1 must lie strictly past force0, which
                    // keeps the interval used below from having zero width when a point sits
                    // exactly on YRef.
                    var force1 = _Forces.Find(item => Math.Round(item.Item1, 8) >= Math.Round(YRef, 8) && Math.Round(item.Item1, 8) > Math.Round(force0.Item1, 8));

                    // Example: neighbours (0, 0) and (10, 100) at YRef 2.5 give 0 + 2.5 × 10 = 25.
                    var force = force0.Item2 + (YRef - force0.Item1) * ((force1.Item2 - force0.Item2) / (force1.Item1 - force0.Item1));

                    if (_IsPositiveRightWards)
                        force = -force;

                    // A zero maximum produces a zero-length line instead of a division by zero.
                    var canvasCoordinateX = (AbsMaxValue == 0 ? 0 : force / AbsMaxValue) * GetFigureHeight() * _Size + GetXCenter();

                    context.BeginFigure(new Point(GetXCenter(), YRef), false, false);
                    context.LineTo(new Point(canvasCoordinateX, YRef), true, true);

                    currentIndex += count;
                }
            }

            return geometry;
        }
    }
}
