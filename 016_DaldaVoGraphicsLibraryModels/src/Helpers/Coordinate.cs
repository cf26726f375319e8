namespace DaldaVo.Graphics.Library.Helpers;

/// <summary>
/// A point in canvas or model units.
/// </summary>
public class Coordinate
{
    public Coordinate(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }
    public double Y { get; }
}
