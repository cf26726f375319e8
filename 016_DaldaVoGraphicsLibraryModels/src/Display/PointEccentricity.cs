/*
 * Draws a WPF marker at a point on a reference canvas: a circle of radius _size with an X through
 * it, plus a text label. Center can pull the stored point inside the canvas bounds.
 * GenerateGeometry builds the shape from that adjusted point and halves its opacity when the raw
 * point lies outside the canvas. GetUIElements returns the shape and its positioned label so both
 * can be added to the canvas. Label placement reads the canvas's ActualWidth and ActualHeight, so
 * it depends on the canvas having been laid out.
 */
using DaldaVo.Graphics.Library.Extensions;
using DaldaVo.Graphics.Library.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DaldaVo.Graphics.Library.Models.Display;

public class PointEccentricity : Shape
{
    /// <summary>
    /// Uses a new empty Canvas, the origin, no label text and clamping turned on.
    /// </summary>
    public PointEccentricity() : this(new Canvas(), new Point(0.0, 0.0), string.Empty, true)
    {
    }

    private readonly Point? _center;
    /// <summary>
    /// Serves as the circle radius and as the margin kept from the canvas's left and top edges when
    /// clamping.
    /// </summary>
    private double _size = 5;

    public bool PreventCanvasOverflow { get; } = false;
    public PointEccentricity(Canvas referenceCanvas, Point? center, string descriptionText,
        bool preventCanvasOverflow)
    {
        ReferenceCanvas = referenceCanvas;
        _center = center;
        Stroke = Brushes.Red;
        DescriptionText = descriptionText;
        PreventCanvasOverflow = preventCanvasOverflow;
    }


    private string DescriptionText { get; }
    private Canvas ReferenceCanvas { get; }

    public Point? Center
    {
        get
        {
            if (_center is null)
                return _center;

            var x = _center.Value.X;
            var y = _center.Value.Y;

            if (PreventCanvasOverflow)
            {
                // clamp the values to be within the canvas
                if (x < 0 + _size)
                    x = 0 + _size;
                if (y < 0 + _size)
                    y = 0 + _size;

                // Width is NaN unless set explicitly; then the right bound is ActualWidth less the
                // margin. For example, ActualWidth 200 and x 250 give 195. An explicit Width is
                // used without subtracting the margin.
                var test = ReferenceCanvas.Width;
                if (!double.IsFinite(test))
                    test = ReferenceCanvas.ActualWidth - _size;
                if (x > test)
                    x = test;

                var test1 = ReferenceCanvas.Height;
                if (!double.IsFinite(test1))
                    test1 = ReferenceCanvas.ActualHeight - _size;
                if (y > test1)
                    y = test1;

                return new Point(x, y);
            }

            return _center;
        }
    }

    /// <summary>
    /// Tests the raw point, not the clamped one, and returns true for a null center. Comparisons
    /// against an unset, NaN Width or Height are false, so only the Actual sizes apply then.
    /// </summary>
    public bool IsCanvasOverFlow
    {
        get
        {
            if (_center is null)
                return true;

            var x = _center.Value.X;
            var y = _center.Value.Y;

            if (x < 0)
                return true;
            if (y < 0)
                return true;
            if (x >= ReferenceCanvas.Width)
                return true;
            if (x >= ReferenceCanvas.ActualWidth)
                return true;
            if (y >= ReferenceCanvas.Height)
                return true;
            if (y >= ReferenceCanvas.ActualHeight)
                return true;

            return false;
        }
    }

    public List<UIElement> GetUIElements()
    {
        return new List<UIElement> { this, GetTextBlock() };
    }

    protected override Geometry DefiningGeometry => GenerateGeometry();

    protected Geometry GenerateGeometry()
    {
        if (!Center.HasValue)
            return Geometry.Empty;
        var center = Center.Value;

        var group = new GeometryGroup();

        group.Children.Add(new EllipseGeometry(center, _size, _size));

        var r = _size;
        // d = r/√2 puts the X's endpoints on the circle at 45°; r = 5 gives d ≈ 3.54.
        var d = r / Math.Sqrt(2);

        group.Children.Add(
            new LineGeometry(
                new Point(center.X - d, center.Y - d),
                new Point(center.X + d, center.Y + d)
            ));

        group.Children.Add(
            new LineGeometry(
                new Point(center.X + d, center.Y - d),
                new Point(center.X - d, center.Y + d)
            ));

        // Opacity is only lowered here and is never set back to 1.
        if (PreventCanvasOverflow)
            if (IsCanvasOverFlow)
                Opacity = 0.5;

        return group;
    }


    private TextBlock GetTextBlock()
    {
        var label = DescriptionText;
        var text = new TextBlock();
        text.Foreground = Brushes.Black;
        text.SetTextWithSubscript(label);

        // Without a center or text, the label is returned with Canvas.Left and Canvas.Top left
        // unset.
        if (!Center.HasValue || string.IsNullOrEmpty(DescriptionText))
            return text;
        var point = Center.Value;
        var textblock = new TextBlock { Text = label };
        var old = GeometryHelpers.MeasureString(textblock);

        // The label sits 3 px above the marker by default. It goes 3 px below the point when the
        // point is lower than half the canvas height plus 2: ActualHeight 100 and Y 60 give top
        // 63.
        var toppy = -3 - old.Height;
        if (point.Y > ReferenceCanvas.ActualHeight / 2 + 2)
            toppy = 3;


        Canvas.SetTop(text, point.Y + toppy);
        Canvas.SetLeft(text, point.X - old.Width / 2);

        KeepTextInsideCanvas(ReferenceCanvas, text, old);


        return text;
    }

    private void KeepTextInsideCanvas(Canvas canvas, TextBlock text, Size size)
    {
        var left = Canvas.GetLeft(text);
        var top = Canvas.GetTop(text);


        if (double.IsNaN(left))
            left = 0;
        if (double.IsNaN(top))
            top = 0;

        var maxLeft = canvas.ActualWidth - size.Width;
        // The bottom limit leaves twice the text height free, and the top limit keeps the label
        // _size below the canvas's top edge.
        var maxTop = canvas.ActualHeight - size.Height * 2;

        Canvas.SetLeft(text, Clamp(left, 0, maxLeft));
        Canvas.SetTop(text, Clamp(top, 0 + _size, maxTop));
    }

    /// <summary>
    /// The lower bound is checked first. When max is below min, a value below min returns min and a
    /// value above max returns max.
    /// </summary>
    private double Clamp(double value, double min, double max)
    {
        if (value < min)
            return min;
        if (value > max)
            return max;
        return value;
    }
}
