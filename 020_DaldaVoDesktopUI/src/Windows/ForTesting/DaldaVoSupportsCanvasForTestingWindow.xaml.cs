/*
 * A test window that rebuilds its canvas display with CreateDisplayTestAllSupports when it loads,
 * is resized, or the canvas receives a mouse-up.
 */
using System.Windows;
using System.Windows.Input;

namespace DaldaVo.DesktopUI.Windows.ForTesting;

public partial class DaldaVoSupportsCanvasForTestingWindow : Window
{
    public DaldaVoSupportsCanvasForTestingWindow()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// All three event handlers go through here, so the redraw call lives in one place.
    /// </summary>
    private void updateCanvas()
    {
        canvas.CreateDisplayTestAllSupports();
    }
    
    private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        updateCanvas();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        updateCanvas();
    }

    private void canvas_MouseUp(object sender, MouseButtonEventArgs e)
    {
        updateCanvas();
    }
}
