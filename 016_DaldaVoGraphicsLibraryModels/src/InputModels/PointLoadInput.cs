/*
 * Holds a point load at one position with two force components, N and F, and an optional
 * eccentricity sign. Its bounds collapse to that position vertically and to 0 horizontally.
 */
namespace DaldaVo.Graphics.Library.Models.InputModels;

public class PointLoadInput : IDataInput
{
    /// <summary>
    /// Values are stored as given, with no reordering or checks.
    /// </summary>
    public PointLoadInput(double location, double forceN, double forceF, bool? positiveEccentricity = default)
    {
        this.Location = location;
        this.ForceN = forceN;
        this.ForceF = forceF;
        this.PositiveEccentricity = positiveEccentricity;
    }

    public double Location
    {
        get;
    }
    public double ForceN
    {
        get;
    }

    public double ForceF
    {
        get;
    }
    public bool? PositiveEccentricity
    {
        get;
    }

    double IDataInput.GetXMax()
        => 0;

    double IDataInput.GetXMin()
        => 0;

    double IDataInput.GetYMax()
        => this.Location;

    double IDataInput.GetYMin()
        => this.Location;
}
