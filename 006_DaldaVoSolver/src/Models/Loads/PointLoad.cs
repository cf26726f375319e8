/*
 * A single force at one x position with a direction; the position is validated then rounded to
 * five decimals, e.g. 1.234567 becomes 1.23457, while the force is validated and stored as given.
 */
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.LoadCases;
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.Loads;

public class PointLoad : Load
{
    public PointLoad(double locationOnXAxis, double force, LoadDirection loadDirection)
    {
        if (double.IsNaN(locationOnXAxis) || locationOnXAxis <= double.MinValue || locationOnXAxis >= double.MaxValue)
            throw new ArgumentException($"'{locationOnXAxis}' is not a valid input for {nameof(locationOnXAxis)}");
        LocationOnXAxis = Math.Round(locationOnXAxis, 5);

        if (double.IsNaN(force) || force <= double.MinValue || force >= double.MaxValue)
            throw new ArgumentException($"'{force}' is not a valid input for {nameof(force)}");
        Force = force;
        LoadDirection = loadDirection;
    }
    public double LocationOnXAxis { get; }
    public double Force { get; }
    public LoadDirection LoadDirection { get; }

    /// <summary>
    /// The override returns PointLoad directly; the copy reruns validation, so a scaled force
    /// reaching infinity throws ArgumentException.
    /// </summary>
    internal override PointLoad GetCopyMultiplyedByFactor(double factor)
    {
        return new PointLoad(this.LocationOnXAxis, this.Force * factor, this.LoadDirection);
    }

    internal override IReadOnlyList<double> GetXCoordinates()
    {
        List<double> result = new List<double> { this.LocationOnXAxis };
        return result.AsReadOnly();
    }
}
