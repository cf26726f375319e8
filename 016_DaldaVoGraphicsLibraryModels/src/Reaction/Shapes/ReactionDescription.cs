/*
 * Draws a black circle around a point, with its size taken from the font size, and can place a
 * text label that starts at that point. The shape itself is only the circle. DrawText builds the
 * label and adds it directly to the canvas passed in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DaldaVo.Graphics.Library.Extensions;
using DaldaVo.Graphics.Library.Helpers;

namespace DaldaVo.Graphics.Library.Models.Reaction.Shapes;

internal class ReactionDescription : Shape
{
    internal ReactionDescription(Coordinate canvasCoordinate, double fontSize = 15)
    {
        CanvasCoordinate = canvasCoordinate;
        FontSize = fontSize;
        Default();
    }

    private Coordinate CanvasCoordinate { get; }

    private double FontSize { get; }

    protected override Geometry DefiningGeometry => GenerateGeometry();


    public void DrawText(Canvas canvas, string text)
    {
        var textblock = CreateTextBlock(text);
        
        // The text is lifted by half its measured height so it is vertically centered on the
        // point, and its left edge is placed at the point.
        Canvas.SetTop(textblock, CanvasCoordinate!.Y - textblock.MeasureString().Height / 2);
        Canvas.SetLeft(textblock, CanvasCoordinate!.X);

        canvas.Children.Add(textblock);
    }

    private TextBlock CreateTextBlock(string text)
    {
        var textBlock = new TextBlock();
        textBlock.Foreground = System.Windows.Media.Brushes.Black;
        if (FontSize != 0)
        {
            textBlock.FontSize = FontSize;
        }
        textBlock.Text = textBlock.SetTextWithSubscript(text);
        return textBlock;
    }

    private Geometry GenerateGeometry()
    {
        var streamGeometry = new StreamGeometry();
        using (var geometryContext = streamGeometry.Open())
        {

            GeometryHelpers.AddCircleRound(geometryContext, CanvasCoordinate.X, CanvasCoordinate.Y, GetSize());
        }

        return streamGeometry;
    }

    private double GetSize()
    {
        // A font size of 15 gives 30; a font size of 0 gives 22, and the TextBlock then keeps its
        // default font size.
        if (FontSize != 0)
        {
            return FontSize * 2;
        }
        return 22;
    }

    private void Default()
    {
        StrokeThickness = 1.1;
        Stroke = System.Windows.Media.Brushes.Black;
    }
}
