/*
 * Closed-form response of a simply supported beam under a load rising linearly from 0 at x = 0 to
 * LoadAtEnd at x = L. It gives bending deflection, rotation, moment and shear in closed form, with
 * shear deflection taken as M/(G·A).
 */
using System;

namespace MelsaBex.Library.Models.Loads.HelperElements;

internal class SimplySupportedBeamWithTriangularLoading
{
    internal SimplySupportedBeamWithTriangularLoading(double span, double momentOfInertia, double youngsModulus, double loadAtEnd, double shearArea, double shearModulus)
    {
        this.Span = span;
        this.MomentOfInertia = momentOfInertia;
        this.YoungsModulus = youngsModulus;
        this.LoadAtEnd = loadAtEnd;
        this.ShearArea = shearArea;
        this.ShearModulus = shearModulus;
    }

    internal double Span { get; }

    internal double MomentOfInertia { get; }

    internal double YoungsModulus { get; }

    internal double ShearArea { get; }

    internal double ShearModulus { get; }

    internal double LoadAtEnd { get; }

    internal double LoadAt(double x)
    {
        var loadAt = (this.LoadAtEnd / this.Span) * x;

        return loadAt;
    }

    internal double GetBendingDeflection(double x)
    {
        // poly holds the span, data Young's modulus and moment the moment of inertia.
        var poly = this.Span;
        var data = this.YoungsModulus;
        var moment = this.MomentOfInertia;

        var deflection = 1 / 360d * this.LoadAtEnd * x * ((7d * Math.Pow(poly, 4)) - (10d * Math.Pow(poly, 2) * Math.Pow(x, 2)) + (3d * Math.Pow(x, 4))) / (poly * data * moment);
        return deflection;
    }

    internal double GetShearDeflection(double x)
    {
        var moment = this.GetBendingMoment(x);
        // A zero shear modulus or area gives an infinite or NaN result.
        var shearDeflection = moment / this.ShearModulus / this.ShearArea;

        return shearDeflection;
    }

    internal double GetDeflection(double x)
    {
        var deflection = this.GetBendingDeflection(x) + this.GetShearDeflection(x);

        return deflection;
    }

    internal double GetBendingMoment(double x)
    {
        // Example: L = 3, q = 6, x = 1 gives 1/6·6·3·1·(1 − 1/9) ≈ 2.67; the moment is zero at
        // both supports.
        var moment = 1 / 6d * this.LoadAtEnd * this.Span * x * (1 - (Math.Pow(x / this.Span, 2)));

        return moment;
    }

    internal double GetShearForce(double x)
    {
        // Starts at the left reaction qL/6 and falls to −qL/3 at x = L. With q = 6 and L = 3 that
        // is 3 and −6, whose sizes sum to the total load qL/2 = 9.
        var shearForce = (1d / 6d * this.LoadAtEnd * this.Span) - (x * this.LoadAt(x) / 2d);
        return shearForce;
    }

    internal double GetRotation(double x)
    {
        var poly = this.Span;
        var data = this.YoungsModulus;
        var moment = this.MomentOfInertia;

        var rotation = this.LoadAtEnd * ((15 * Math.Pow(x, 4)) - (30 * Math.Pow(poly, 2) * Math.Pow(x, 2)) + (7 * Math.Pow(poly, 4))) / (360 * data * moment * poly);
        return rotation;
    }
}
