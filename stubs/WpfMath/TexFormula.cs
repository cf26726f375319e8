// Plain stand-in for WpfMath's TexFormula (the TeX renderer is not served here and is not rebuilt):
// it draws the formula's text, part after part, each in its own brush, in one line of the given font.
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WpfMath;

public class TexFormula
{
    private readonly List<(string Text, Brush Foreground)> parts = new();

    internal TexFormula(string text)
    {
        parts.Add((text, Brushes.Black));
    }

    public void SetForeground(Brush brush)
    {
        for (var i = 0; i < parts.Count; i++)
        {
            parts[i] = (parts[i].Text, brush);
        }
    }

    public void Add(TexFormula formula)
    {
        parts.AddRange(formula.parts);
    }

    /// <summary>
    /// Draws the text at a font size of <paramref name="scale"/> pixels, offset by x and y, and returns it as PNG bytes.
    /// </summary>
    public byte[] RenderToPng(double scale, double x, double y, string systemTextFontName)
    {
        var typeface = new Typeface(systemTextFontName);
        var visual = new DrawingVisual();
        double width = 0, height = 0;
        using (var context = visual.RenderOpen())
        {
            foreach (var (text, foreground) in parts)
            {
                var formatted = new FormattedText(text, System.Globalization.CultureInfo.InvariantCulture,
                    FlowDirection.LeftToRight, typeface, scale, foreground, 1.0);
                context.DrawText(formatted, new Point(x + width, y));
                width += formatted.WidthIncludingTrailingWhitespace;
                height = Math.Max(height, formatted.Height);
            }
        }

        var bitmap = new RenderTargetBitmap(Math.Max(1, (int)Math.Ceiling(x + width)), Math.Max(1, (int)Math.Ceiling(y + height)),
            96, 96, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(bitmap));
        using var stream = new MemoryStream();
        encoder.Save(stream);
        return stream.ToArray();
    }
}
