using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DaldaVo.Graphics.Library.Helpers;

/// <summary>
/// Drawing pieces shared by the support, load and reaction shapes. Canvas Y grows downward; each
/// piece starts its own figure unless it says otherwise, and the springs and spirals leave the pen
/// at their far end so a following LineTo continues from there.
/// </summary>
public static class GeometryHelpers
{
    /// <summary>
    /// Width and height of the block's text in its own font, at 1 pixel per dip.
    /// </summary>
    public static Size MeasureString(this TextBlock textBlock)
    {
        var formattedText = new FormattedText(
            textBlock.Text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize, Brushes.Black, new NumberSubstitution(), 1);
        return new Size(formattedText.Width, formattedText.Height);
    }

    internal static void AddHorizontalLine(StreamGeometryContext context, double xStart, double xEnd, double y)
    {
        context.BeginFigure(new Point(xStart, y), false, false);
        context.LineTo(new Point(xEnd, y), true, true);
    }

    internal static void AddVerticalLine(StreamGeometryContext context, double x, double yStart, double yEnd)
    {
        context.BeginFigure(new Point(x, yStart), false, false);
        context.LineTo(new Point(x, yEnd), true, true);
    }

    /// <summary>
    /// A circle of the given diameter around (xCenter, yCenter).
    /// </summary>
    internal static void AddCircleRound(StreamGeometryContext context, double xCenter, double yCenter, double diameter)
    {
        var radius = diameter / 2;
        var size = new Size(radius, radius);
        context.BeginFigure(new Point(xCenter + radius, yCenter), true, true);
        context.ArcTo(new Point(xCenter - radius, yCenter), size, 0, false, SweepDirection.Clockwise, true, true);
        context.ArcTo(new Point(xCenter + radius, yCenter), size, 0, false, SweepDirection.Clockwise, true, true);
    }

    /// <summary>
    /// A square of side size hanging from the middle of its top edge at (x, y).
    /// </summary>
    internal static void AddSquare(StreamGeometryContext context, double x, double y, double size)
    {
        AddPolygon(context, new Point(x - size / 2, y), new Point(x + size / 2, y),
            new Point(x + size / 2, y + size), new Point(x - size / 2, y + size));
    }

    /// <summary>
    /// A rectangle whose top edge is centred on (x, y), height tall and width wide.
    /// </summary>
    internal static void AddRectangle(StreamGeometryContext context, double x, double y, double height, double width)
    {
        AddPolygon(context, new Point(x - width / 2, y), new Point(x + width / 2, y),
            new Point(x + width / 2, y + height), new Point(x - width / 2, y + height));
    }

    /// <summary>
    /// The rectangle of AddRectangle with an arrowhead on its left side whose tip lies arrowSize
    /// left of the rectangle, at half its height.
    /// </summary>
    internal static void AddRectangleLeftArrow(StreamGeometryContext context, double x, double y, double height, double width, double arrowSize)
    {
        AddRectangle(context, x, y, height, width);
        var left = x - width / 2;
        var middle = y + height / 2;
        AddPolygon(context, new Point(left - arrowSize, middle), new Point(left, middle - arrowSize / 2), new Point(left, middle + arrowSize / 2));
    }

    /// <summary>
    /// A triangle with its apex at (x, y) and its base size lower, its sides at 60 degrees to the
    /// base, so the base half-width is size / tan(60°).
    /// </summary>
    internal static void AddTriangleEqualLeg(StreamGeometryContext context, double x, double y, double size)
    {
        var halfWidth = size / Math.Tan(Math.PI / 3);
        AddPolygon(context, new Point(x, y), new Point(x + halfWidth, y + size), new Point(x - halfWidth, y + size));
    }

    /// <summary>
    /// The 60 degree triangle of AddTriangleEqualLeg, drawn as a filled figure.
    /// </summary>
    internal static void AddSquareEqualLeg(StreamGeometryContext context, double x, double y, double size)
    {
        var halfWidth = size / Math.Tan(Math.PI / 3);
        context.BeginFigure(new Point(x, y), true, true);
        context.LineTo(new Point(x + halfWidth, y + size), true, true);
        context.LineTo(new Point(x - halfWidth, y + size), true, true);
    }

    /// <summary>
    /// A body size wide and size tall with a pointed top: the apex at (x, y), the sides starting
    /// 0.2 × size lower.
    /// </summary>
    internal static void Addpentagon(StreamGeometryContext context, double x, double y, double size)
    {
        AddPolygon(context, new Point(x, y), new Point(x + size / 2, y + size * 0.2), new Point(x + size / 2, y + size),
            new Point(x - size / 2, y + size), new Point(x - size / 2, y + size * 0.2));
    }

    /// <summary>
    /// The ground line from xStart to xEnd at y with numberOfLines hatch strokes hanging down and to
    /// the left, each lineHeight long in x and y.
    /// </summary>
    internal static void AddSupportLine(StreamGeometryContext context, double xStart, double xEnd, double y, double lineHeight, int numberOfLines)
    {
        AddHorizontalLine(context, xStart, xEnd, y);
        var spacing = (xEnd - xStart) / numberOfLines;
        for (var i = 1; i <= numberOfLines; i++)
        {
            var x = xStart + spacing * i;
            context.BeginFigure(new Point(x, y), false, false);
            context.LineTo(new Point(x - lineHeight, y + lineHeight), true, true);
        }
    }

    /// <summary>
    /// As AddSupportLine, with the strokes leaning the other way, down and to the right.
    /// </summary>
    internal static void AddSupportLineNegative(StreamGeometryContext context, double xStart, double xEnd, double y, double lineHeight, int numberOfLines)
    {
        AddHorizontalLine(context, xStart, xEnd, y);
        var spacing = (xEnd - xStart) / numberOfLines;
        for (var i = 0; i < numberOfLines; i++)
        {
            var x = xStart + spacing * i;
            context.BeginFigure(new Point(x, y), false, false);
            context.LineTo(new Point(x + lineHeight, y + lineHeight), true, true);
        }
    }

    /// <summary>
    /// A wall at x from yStart to yEnd with hatch strokes; a positive lineHeight points them right,
    /// a negative one left.
    /// </summary>
    internal static void AddSupportLineVertical(StreamGeometryContext context, double x, double yStart, double yEnd, double lineHeight, int numberOfLines)
    {
        AddVerticalLine(context, x, yStart, yEnd);
        var spacing = (yEnd - yStart) / numberOfLines;
        for (var i = 0; i < numberOfLines; i++)
        {
            var y = yStart + spacing * i;
            context.BeginFigure(new Point(x, y), false, false);
            context.LineTo(new Point(x + lineHeight, y + Math.Abs(lineHeight)), true, true);
        }
    }

    /// <summary>
    /// A filled arrowhead with its tip at (x, y), size long: pointing down (the base above the tip)
    /// or, when pointingUp, up (the base below the tip).
    /// </summary>
    internal static void AddTriangleArrow(StreamGeometryContext context, double x, double y, double size, bool pointingUp)
    {
        var baseY = pointingUp ? y + size : y - size;
        context.BeginFigure(new Point(x, y), true, true);
        context.LineTo(new Point(x + size / 2, baseY), true, true);
        context.LineTo(new Point(x - size / 2, baseY), true, true);
    }

    /// <summary>
    /// The two legs of an open arrowhead whose tip is at (x, y) and which points right; a negative
    /// size points it left.
    /// </summary>
    internal static void AddArrowLeg(StreamGeometryContext context, double x, double y, double size)
    {
        context.BeginFigure(new Point(x - size, y - Math.Abs(size) / 2), false, false);
        context.LineTo(new Point(x, y), true, true);
        context.LineTo(new Point(x - size, y + Math.Abs(size) / 2), true, true);
    }

    /// <summary>
    /// An arrow along the column from yStart to yEnd with open legs at yEnd, pointing down; a
    /// negative size points the legs up.
    /// </summary>
    internal static void AddDistributedNormalArrow(StreamGeometryContext context, double x, double yStart, double yEnd, double size)
    {
        AddVerticalLine(context, x, yStart, yEnd);
        context.BeginFigure(new Point(x - Math.Abs(size) / 2, yEnd - size), false, false);
        context.LineTo(new Point(x, yEnd), true, true);
        context.LineTo(new Point(x + Math.Abs(size) / 2, yEnd - size), true, true);
    }

    /// <summary>
    /// A zigzag spring from (x, y) down to (x, y + length).
    /// </summary>
    internal static void AddSpring(StreamGeometryContext context, double x, double y, double length)
    {
        AddZigzag(context, new Point(x, y), new Vector(0, 1), length);
    }

    /// <summary>
    /// A zigzag spring from (x, y) right to (x + length, y).
    /// </summary>
    internal static void AddSpringToRight(StreamGeometryContext context, double x, double y, double length)
    {
        AddZigzag(context, new Point(x, y), new Vector(1, 0), length);
    }

    /// <summary>
    /// A zigzag spring from (x, y) left to (x - length, y).
    /// </summary>
    internal static void AddSpringToLeft(StreamGeometryContext context, double x, double y, double length)
    {
        AddZigzag(context, new Point(x, y), new Vector(-1, 0), length);
    }

    /// <summary>
    /// A rotational spring hanging from (x, y): a stem to the centre of a two-turn spiral of
    /// diameter width, whose outer end leaves at the bottom and runs on to (x, y + 1.25 × width).
    /// </summary>
    internal static void AddSpiral(StreamGeometryContext context, double x, double y, double width)
    {
        AddSpiral(context, new Point(x, y), new Point(x, y + width / 2), width / 2, Math.PI / 2);
        context.LineTo(new Point(x, y + width * 1.25), true, true);
    }

    /// <summary>
    /// A rotational spring from (x, y) to the right: a stem to the centre of a two-turn spiral of
    /// diameter width, whose outer end leaves at (x + width, y).
    /// </summary>
    internal static void AddSpiralToRight(StreamGeometryContext context, double x, double y, double width)
    {
        AddSpiral(context, new Point(x, y), new Point(x + width / 2, y), width / 2, 0);
    }

    private static void AddSpiral(StreamGeometryContext context, Point start, Point center, double radius, double endAngle)
    {
        const double turns = 2;
        const int steps = 48;
        context.BeginFigure(start, false, false);
        context.LineTo(center, true, true);
        var startAngle = endAngle - turns * 2 * Math.PI;
        for (var i = 1; i <= steps; i++)
        {
            var t = (double)i / steps;
            var angle = startAngle + (endAngle - startAngle) * t;
            context.LineTo(new Point(center.X + radius * t * Math.Cos(angle), center.Y + radius * t * Math.Sin(angle)), true, true);
        }
    }

    /// <summary>
    /// A straight lead of 15 % of the length at each end and four zigzag strokes between, a quarter
    /// of the length wide.
    /// </summary>
    private static void AddZigzag(StreamGeometryContext context, Point start, Vector direction, double length)
    {
        var side = new Vector(-direction.Y, direction.X) * (length / 8);
        var lead = length * 0.15;
        var step = (length - 2 * lead) / 4;
        context.BeginFigure(start, false, false);
        var point = start + direction * lead;
        context.LineTo(point, true, true);
        for (var i = 0; i < 4; i++)
        {
            var middle = point + direction * (step / 2) + (i % 2 == 0 ? side : -side);
            point += direction * step;
            context.LineTo(middle, true, true);
            context.LineTo(point, true, true);
        }
        context.LineTo(start + direction * length, true, true);
    }

    private static void AddPolygon(StreamGeometryContext context, params Point[] points)
    {
        context.BeginFigure(points[0], false, true);
        for (var i = 1; i < points.Length; i++)
        {
            context.LineTo(points[i], true, true);
        }
    }
}
