/*
 * Immutable sub-panel holding c and t. Code in the same assembly gives c directly, or passes two
 * stress points from which c is computed and stored along with the points. The first constructor
 * leaves both point properties unset.
 */
using System;
using MiviZo.Steel.Library.Models;

namespace MiviZo.Steel.Library.Models.Sections.SubPanels;

public class OutstandFlange : ISubPanel
{
    internal OutstandFlange(double c, double t)
    {
        this.c = c;
        this.t = t;
    }
    /// <summary>
    /// Stress point in --->
    /// </summary>
    /// <param name="stressPoint1"> |<--t-->|</param>
    /// <param name="stressPoint2"> |</param>
    internal OutstandFlange(double t, StressPoint stressPoint1, StressPoint stressPoint2)
    {
        this.t = t;
        StressPoint1 = stressPoint1;
        StressPoint2 = stressPoint2;
        // The order of the two points does not matter, since both differences are squared: points
        // 0.093 apart in Y and level in Z give c = 0.093.
        c = Math.Sqrt(Math.Pow(stressPoint2.Z - stressPoint1.Z, 2) + Math.Pow(stressPoint2.Y - stressPoint1.Y, 2));
    }
    public double c { get; }
    public double t { get; }
    public StressPoint StressPoint1 { get; }
    public StressPoint StressPoint2 { get; }
}
