/*
 * Holds a distributed load along a member. It stores a start and end position, two force
 * components (N and F) given at each end, and an optional eccentricity sign. The positions are
 * reported as the vertical bounds, and both horizontal bounds are 0.
 */
namespace DaldaVo.Graphics.Library.Models.InputModels;

using System;

public class DistributedLoadInput : IDataInput
{
    public DistributedLoadInput(double locationStart, double locationEnd, double forceNStart, double forceNEnd, double forceFStart, double forceFEnd, bool? positiveEccentricity = default)
    {
        if (locationEnd >= locationStart)
        {
            this.LocationStart = locationStart;
            this.LocationEnd = locationEnd;

            this.ForceNStart = forceNStart;
            this.ForceNEnd = forceNEnd;

            this.ForceFStart = forceFStart;
            this.ForceFEnd = forceFEnd;
        }
        else if (locationEnd < locationStart)
        {
            // Reversed input is swapped so that LocationStart is the smaller position, and each
            // force moves with its end: start 5, end 2 with N from 10 to 20 becomes start 2, end 5
            // with N from 20 to 10.
            this.LocationStart = locationEnd;
            this.LocationEnd = locationStart;

            this.ForceNStart = forceNEnd;
            this.ForceNEnd = forceNStart;

            this.ForceFStart = forceFEnd;
            this.ForceFEnd = forceFStart;
        }

        this.PositiveEccentricity = positiveEccentricity;

        if (this.LocationEnd < this.LocationStart)
            throw new Exception($"{nameof(this.LocationEnd)} = {this.LocationEnd} is less than {nameof(this.LocationStart)} = {this.LocationStart}");
    }

    public double LocationStart
    {
        get;
    }

    public double LocationEnd
    {
        get;
    }
    public double ForceNStart
    {
        get;
    }

    public double ForceNEnd
    {
        get;
    }

    public double ForceFStart
    {
        get;
    }

    public double ForceFEnd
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
        => this.LocationEnd;

    double IDataInput.GetYMin()
        => this.LocationStart;
}
