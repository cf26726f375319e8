/*
 * Gives callers outside the library a section drawer's canvas coordinate conversion and figure
 * size by forwarding each call to the wrapped drawer.
 */
using System.Windows;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Helper;

public class ExternalCanvasDrawingHelpers
{
    private ConcreteSectionDrawer _sectionDrawer;

    /// <summary>
    /// Internal, so only library code can wrap a drawer.
    /// </summary>
    internal ExternalCanvasDrawingHelpers(ConcreteSectionDrawer sectionDrawer)
    {
        _sectionDrawer = sectionDrawer;
    }

    public Point XYCoordinateToCanvasPoint(double x, double y)
        => _sectionDrawer.XYCoordinateToCanvasPoint(x, y);

    public double GetFigureHeight()
        => _sectionDrawer.GetFigureHeight();

    public double GetFigureWidth()
        => _sectionDrawer.GetFigureWidth();
}
