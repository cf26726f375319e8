using System;
using System.Numerics;
using System.Security.Cryptography;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;
/// <summary>
/// Holds the design loads and derived, never-zero moments that the equilibrium search works with.
/// </summary>
public class Loads
{
    /// <summary>
    /// Represents a set of loads applied to a structure.
    /// </summary>
    /// <param name="AxialForce">The axial force.</param>
    /// <param name="MX">The bending moment around the X-axis.</param>
    /// <param name="MY">The bending moment around the Y-axis.</param>
    /// <param name="isDefaultLoadAngleMxPositive">
    /// Specifies whether loads with angle = 0 are defined by MX posistive(true) or MY negative(false)
    /// </param>
    /// <remarks>
    /// Loads with angle = 0 can be defined as MX = M and MY = 0, or MX = 0 and MY = -M.
    /// </remarks>
    public Loads(double AxialForce, double MX, double MY, bool isDefaultLoadAngleMxPositive = true)
    {
        this.AxialForce = AxialForce;
        this.MX = MX;
        this.MY = MY;
        MTotal = Math.Sqrt(MY * MY + MX * MX);
        IsDefaultLoadAngleMxPositive = isDefaultLoadAngleMxPositive;
        IsDefaultLoadAngleMyPositive = !isDefaultLoadAngleMxPositive;

        LoadAngle = GetLoadAngle();

        MTotalForEquilibrium = LoadMWithMinimumLimits();

        var (MXForEquilibrium, MYForEquilibrium) = GetMomentsForEquilibrium();
        this.MXForEquilibrium = MXForEquilibrium;
        this.MYForEquilibrium = MYForEquilibrium;
    }

    /// <summary>
    /// Eccentricities add N·e to the given moments before the main constructor runs, e.g. N = 1000,
    /// eccentricityY = 0.02 and MX = 50 give MX = 70.
    /// </summary>
    public Loads(double AxialForce, double eccentricityY, double eccentricityX, double MX, double MY, bool isDefaultLoadAngleMxPositive = true)
        : this(AxialForce, MX + eccentricityY * AxialForce, MY + eccentricityX * AxialForce, isDefaultLoadAngleMxPositive) 
    {
        EccentricityY = eccentricityY;
        EccentricityX = eccentricityX;
    }

    /// <summary>
    /// Gets the axial force, positive in compression.
    /// </summary>
    public double AxialForce { get; }

    /// <summary>
    /// Gets the bending moment around the X-axis.
    /// </summary>
    public double MX { get; }

    /// <summary>
    /// Gets the bending moment around the Y-axis.
    /// </summary>
    public double MY { get; }

    /// <summary>
    /// Gets a value indicating whether the default load angle is positive (default is true).
    /// </summary>
    /// <remarks>
    /// The default load angle is defined 
    ///     - positively if MX is positive (if loads ahas no angle, counter clockwise is considered the positive direction).
    ///     - negatively if MY is negative (if loads only has a moment around the X-axis, clockwise is considered the positive direction).
    /// </remarks>
    internal bool IsDefaultLoadAngleMxPositive { get; }
    internal bool IsDefaultLoadAngleMyPositive { get; }

    /// <summary>
    /// Gets the total bending moment.
    /// </summary>
    public double MTotal { get; }
    public double EccentricityY { get; } = 0;
    public double EccentricityX { get; } = 0;

    /// <summary>
    /// Gets the load angle. Inversely proporitonal to eccentricity = M / N
    /// </summary>
    public double LoadAngle { get; }

    /// <summary>
    /// Equal to MTotal unless MTotal is below 100, in which case it is raised to 100.
    /// </summary>
    internal double MTotalForEquilibrium { get; }
    internal double MXForEquilibrium { get; }
    internal double MYForEquilibrium { get; }

    private readonly double _minimumMomentForEquilibrium = 100;
    /// <summary>
    /// Calculates loads with minimum load
    /// </summary>
    /// <returns>MTotal</returns>
    private double LoadMWithMinimumLimits()
    {
        // A zero or tiny moment gives no usable direction for equilibrium, so a floor of 100 is
        // applied.
        if (MTotal < _minimumMomentForEquilibrium)
            return _minimumMomentForEquilibrium;
        return MTotal;
    }

    private (double MXForEquilibrium, double MYForEquilibrium) GetMomentsForEquilibrium()
    {
        // The exact comparison holds only when no floor was applied; then the given moments are
        // used unchanged.
        if (MTotal == MTotalForEquilibrium)
            return (MX, MY);
        // The floored total is split along LoadAngle, e.g. 100 at 90° gives MX = 0 and MY = -100;
        // rounding to 8 places removes trig noise such as 6e-15.
        var MXForEquilibrium = MTotalForEquilibrium * Math.Cos(LoadAngle * Math.PI / 180d);
        var MYForEquilibrium = -MTotalForEquilibrium * Math.Sin(LoadAngle * Math.PI / 180d);
        return (Math.Round(MXForEquilibrium, 8), Math.Round(MYForEquilibrium, 8));
    }

    /// <summary>
    /// Get the load angle in degrees.
    /// </summary>
    /// <remarks>
    /// The load angle is proportional to the loads eccentricity.
    /// <br/>
    /// Load angle(e=0) = 0°<br/>
    /// Load angle(e=e1) = 90°<br/>
    /// Load angle(e=e2) = 45°<br/>
    /// </remarks>
    /// <returns>angle relative to x-axis</returns>
    /// <exception cref="Exception">Thrown when the load angle cannot be determined.</exception>
    private double GetLoadAngle()
    {

        // With no moment Atan2(-0, 0) gives 0°, or -90° when the angle-0 load is defined by MY, so
        // the floored moment still gets a direction.
        if (MX == 0d && MY == 0d)
        {
            if (IsDefaultLoadAngleMxPositive)
                return Math.Atan2(-MY, MX) * 180 / Math.PI;
            else if (IsDefaultLoadAngleMyPositive)
            {
                return Math.Atan2(-1, 0) * 180 / Math.PI; ;
            }
            throw new Exception("Unknown load angle");
        }
        // MY enters negated so that MX positive gives 0° and MY negative gives 90°.
        return Math.Atan2(-MY, MX) * 180 / Math.PI;
    }
}
