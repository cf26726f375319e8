namespace MiviZo.Steel.Library.Models.Geometry;

/// <summary>
/// Coordinate is simple class to store coordinates.
/// </summary>
public class Coordinate
{
    /// <summary>
    /// The setters are private, so values change only through Move inside this assembly.
    /// </summary>
    public Coordinate(double y, double z)
    {
        this.y = y;
        this.z = z;
    }

    public double y { get; private set; }
    public double z { get; private set; }

    /// <summary>
    /// Changes coordinates based on the offset provided
    /// </summary>
    /// <param name="ey">y-offset</param>
    /// <param name="ez">z-offset</param>
    internal void Move(double ey, double ez)
    {
        // Move changes this object in place, so every holder of the same instance sees the shift.
        y += ey;
        z += ez;
    }

    public override string ToString()
    {
        return $"y:{y}; z:{z}";
    }
}
