/*
 * Holds a point's Y and Z; WithRespectTo overwrites them in place with center minus the point, so
 * center (5, 3) and point (2, 1) give (3, 2).
 */
namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models;

public class Coordinate
{
    internal Coordinate(double y, double z)
    {
        Y = y;
        Z = z;
    }

    public double Y { get; private set; }
    public double Z { get; private set; }

    public override string ToString()
    {
        return $"(Y:{Y}, Z:{Z})";
    }

    internal Coordinate WithRespectTo(Coordinate center)
    {
        Y = center.Y - Y;
        Z = center.Z - Z;
        return this;
    }
}
