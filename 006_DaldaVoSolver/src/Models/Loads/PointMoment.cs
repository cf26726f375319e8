/*
 * A concentrated moment at one x position with a direction; the position is validated and rounded
 * to five decimals while the moment value is kept unrounded.
 */
using DaldaVo.Solver.Enums;
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.Loads;
public class PointMoment : Load
{
    public PointMoment(double locationOnXAxis, double moment, MomentDirection momentDirection)
    {
        if (double.IsNaN(locationOnXAxis) || locationOnXAxis <= double.MinValue || locationOnXAxis >= double.MaxValue)
            throw new ArgumentException($"'{locationOnXAxis}' is not a valid input for {nameof(locationOnXAxis)}");
        LocationOnXAxis = Math.Round(locationOnXAxis, 5);

        if (double.IsNaN(moment) || moment <= double.MinValue || moment >= double.MaxValue)
            throw new ArgumentException($"'{moment}' is not a valid input for {nameof(moment)}");
        Moment = moment;
        MomentDirection = momentDirection;
    }
    public double LocationOnXAxis { get; }
    public double Moment { get; }
    public MomentDirection MomentDirection { get; }

    /// <summary>
    /// Scales only the moment and keeps position and direction; because the copy is built through
    /// the constructor, a product reaching MaxValue or infinity throws.
    /// </summary>
    internal override PointMoment GetCopyMultiplyedByFactor(double factor)
    {
        return new PointMoment(this.LocationOnXAxis, this.Moment * factor, this.MomentDirection);
    }

    internal override IReadOnlyList<double> GetXCoordinates()
    {
        List<double> result = new List<double> { this.LocationOnXAxis };
        return result.AsReadOnly();
    }
}
