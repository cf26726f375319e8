// Stand-in for the ScottPlot.WPF plot control, which no package registry serves here. It is not the
// real control: it holds a ScottPlot (core) Plot, and Refresh renders that plot with ScottPlot's own
// renderer to a PNG that an Image in this control shows. There is no mouse interaction and no
// context menu; only the members that this repository calls, and those IPlotControl needs, are here.
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ScottPlot.Interactivity;

namespace ScottPlot.WPF;

public class WpfPlot : ContentControl, IPlotControl
{
    private readonly System.Windows.Controls.Image _image = new() { Stretch = System.Windows.Media.Stretch.Fill };

    public Plot Plot { get; private set; }

    public IMultiplot Multiplot { get; set; }

    public UserInputProcessor UserInputProcessor { get; }

    public IPlotMenu? Menu { get; set; }

    public SkiaSharp.GRContext? GRContext => null;

    public float DisplayScale { get; set; } = 1;

    public WpfPlot()
    {
        Plot = new Plot { PlotControl = this };
        Multiplot = new Multiplot(Plot);
        UserInputProcessor = new UserInputProcessor(this);
        Content = _image;
        // A new size needs a new image, so the plot is rendered again whenever the control resizes.
        SizeChanged += (s, e) => Refresh();
    }

    /// <summary>
    /// Renders the plot at the control's current size and shows it; nothing is drawn while the
    /// control has no size yet.
    /// </summary>
    public void Refresh()
    {
        int width = (int)ActualWidth;
        int height = (int)ActualHeight;
        if (width <= 0 || height <= 0) return;

        byte[] bytes = Plot.GetImageBytes(width, height, ImageFormat.Png);
        BitmapImage bitmap = new();
        bitmap.BeginInit();
        bitmap.CacheOption = BitmapCacheOption.OnLoad;
        bitmap.StreamSource = new MemoryStream(bytes);
        bitmap.EndInit();
        bitmap.Freeze();
        _image.Source = bitmap;
    }

    public void Reset() => Reset(new Plot());

    public void Reset(Plot plot)
    {
        Plot.PlotControl = null;
        Plot = plot;
        Plot.PlotControl = this;
        Multiplot = new Multiplot(Plot);
    }

    public void ShowContextMenu(Pixel position) { }

    public void SetCursor(Cursor cursor) { }

    public float DetectDisplayScale() => DisplayScale;
}
