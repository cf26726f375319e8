/*
 * A linearly varying line load between two positions on the x axis, acting in a given direction.
 * Positions are validated, required in strictly increasing order, then rounded to five decimals;
 * the start and end forces are validated but kept exactly as given.
 */
using System;
using System.Collections.Generic;

using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Loads;

public class DistributedLoad : Load
{
    public DistributedLoad(double startLocationOnXAxis, double endLocationOnXAxis, double startForce, double endForce, LoadDirection loadDirection)
    {
        if (double.IsNaN(startLocationOnXAxis) || startLocationOnXAxis <= double.MinValue || startLocationOnXAxis >= double.MaxValue)
            throw new ArgumentException($"'{startLocationOnXAxis}' is not a valid input for {nameof(startLocationOnXAxis)}");

        if (double.IsNaN(endLocationOnXAxis) || endLocationOnXAxis <= double.MinValue || endLocationOnXAxis >= double.MaxValue)
            throw new ArgumentException($"'{endLocationOnXAxis}' is not a valid input for {nameof(endLocationOnXAxis)}");

        // Ordering is checked on the raw values before rounding; equal positions throw, as does an
        // end before the start.
        if (startLocationOnXAxis >= endLocationOnXAxis)
            throw new ArgumentException("endLocationOnXAxis must be larger than startLocationOnXAxis");

        StartLocationOnXAxis = Math.Round(startLocationOnXAxis, 5);
        EndLocationOnXAxis = Math.Round(endLocationOnXAxis, 5);

        if (double.IsNaN(startForce) || startForce <= double.MinValue || startForce >= double.MaxValue)
            throw new ArgumentException($"'{startForce}' is not a valid input for {nameof(startForce)}");
        StartForce = startForce;

        if (double.IsNaN(endForce) || endForce <= double.MinValue || endForce >= double.MaxValue)
            throw new ArgumentException($"'{endForce}' is not a valid input for {nameof(endForce)}");
        EndForce = endForce;
        LoadDirection = loadDirection;
    }

    public double StartLocationOnXAxis { get; }

    public double EndLocationOnXAxis { get; }

    public double StartForce { get; }

    public double EndForce { get; }

    public LoadDirection LoadDirection { get; }

    internal override Load GetCopyMultiplyedByFactor(double factor)
    {
        // Scales both forces and keeps positions and direction; the copy goes through the
        // constructor again, so a factor that drives a force to infinity makes this throw.
        DistributedLoad result = new DistributedLoad(this.StartLocationOnXAxis, this.EndLocationOnXAxis, this.StartForce * factor, this.EndForce * factor, this.LoadDirection);

        return result;
    }

    internal override IReadOnlyList<double> GetXCoordinates()
    {
        // Reports both ends, start first.
        List<double> result = new List<double> { this.StartLocationOnXAxis, this.EndLocationOnXAxis };
        return result.AsReadOnly();
    }

    internal double GetLoadAtLocationOnXAxis(double locationOnXAxis)
    {
        double result;
        // Both ends count as inside; example: from 0 to 4 with forces 2 and 6, location 1 gives 2
        // + (6 − 2) / 4 × 1 = 3, and location 5 gives 0.
        if (locationOnXAxis >= StartLocationOnXAxis && locationOnXAxis <= EndLocationOnXAxis)
        {
            result = StartForce + ((EndForce - StartForce) / (EndLocationOnXAxis - StartLocationOnXAxis) * (locationOnXAxis - StartLocationOnXAxis));
        }
        else
        {
            result = 0;
        }

        return result;
    }
}
