/*
 * Draws a sectional-force diagram as one open polyline. Each (Lenght, Value) pair becomes a point:
 * Lenght is used directly as the canvas y, and x is offset from the start X in proportion to Value
 * divided by AbsMaxValue. ReferenceAbsMaxValue, when it is set, replaces the diagram's own maximum
 * so that several diagrams can share one scale. _IsPositiveRightWards flips the sign of every
 * value before it is placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Line = System.Windows.Shapes.Line;
using Path = System.Windows.Shapes.Path;

namespace DaldaVo.Graphics.Library.Models.SectionalForces.Shapes;

internal class SectionalForcesShape : Shape
{
    private protected List<(double Lenght, double Value)> _Forces;

    private protected static double _Size = 0.1;
    private protected bool _IsPositiveRightWards = true;

    internal SectionalForcesShape(Coordinate canvasCoordinateStart, Coordinate canvasCoordinateEnd, List<(double Lenght, double Value)> forces, bool isPositiveRightWards)
    {
        CanvasCoordinateStart = canvasCoordinateStart;
        CanvasCoordinateEnd = canvasCoordinateEnd;

        _Forces = new List<(double Lenght, double Value)>();
        foreach (var force in forces)
        {
            // Rounding to 10 decimals turns tiny floating-point residues into exact zeros, so
            // those points land on the axis.
            _Forces.Add((force.Lenght, Math.Round(force.Value, 10)));
        }

        Default();
        _IsPositiveRightWards = isPositiveRightWards;
    }

    public double? ReferenceAbsMaxValue { get; set; }

    /// <summary>
    /// If there are no forces and no reference value, Max throws InvalidOperationException.
    /// </summary>
    public double AbsMaxValue => ReferenceAbsMaxValue ?? _Forces.Max(item => Math.Abs(item.Value));

    private protected Coordinate CanvasCoordinateStart { get; }
    private protected Coordinate CanvasCoordinateEnd { get; }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    private Geometry GenerateGeometry()
    {
        var streamGeometry = new StreamGeometry();
        using (var geometryContext = streamGeometry.Open())
        {
            var isFirstPoint = true;
            foreach (var item in _Forces)
            {

                var yForign = item.Value;
                if (_IsPositiveRightWards)
                {
                    yForign = -yForign;
                }

                // Example: value 5, AbsMaxValue 10, height 200 and _IsPositiveRightWards true give
                // -5 / 10 * 200 * 0.1 = -10, so the point is drawn at start X - 10.
                var xForignLeft = yForign / AbsMaxValue * GetFigureHeight() * _Size + GetXCenter();
                // Lenght is used as an absolute canvas y; the start Y is not added to it.
                var yLeft = item.Lenght;

                // Zero values are pinned to the axis, which also replaces the NaN from 0 / 0 when
                // every value is zero.
                if (yForign == 0)
                {
                    xForignLeft = GetXCenter();
                }

                // The first point opens an unfilled, open figure, and each later point adds a line
                // segment to it.
                if (isFirstPoint)
                {
                    geometryContext.BeginFigure(new Point(xForignLeft, yLeft), false, false);
                    isFirstPoint = false;
                }
                else
                {
                    geometryContext.LineTo(new Point(xForignLeft, yLeft), true, true);
                }
            }
        }

        return streamGeometry;
    }

    private protected double GetXCenter()
    {
        return CanvasCoordinateStart.X;
    }

    private protected double GetFigureHeight()
    {
        // The largest value is drawn at 10% of this vertical span, so the diagram's width grows
        // with the member's height on the canvas.
        return CanvasCoordinateEnd.Y - CanvasCoordinateStart.Y ;
    }

    private void Default()
    {
        StrokeThickness = 1.1;
        Stroke = System.Windows.Media.Brushes.Blue;
    }
}
