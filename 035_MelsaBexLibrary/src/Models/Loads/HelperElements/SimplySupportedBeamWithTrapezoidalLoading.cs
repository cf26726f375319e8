/*
 * Builds the trapezoidal load case by superposing two triangular cases. Element1 rises to
 * LoadAtEnd at x = L. Element2 rises to LoadAtStart but is evaluated at L − x, so its peak lands
 * at x = 0. Load, moment and deflections add directly; shear force and rotation subtract the
 * mirrored part, because mirroring the coordinate flips the sign of a first derivative.
 */
using System;

namespace MelsaBex.Library.Models.Loads.HelperElements;

internal class SimplySupportedBeamWithTrapezoidalLoading
{
    internal SimplySupportedBeamWithTrapezoidalLoading(double span, double momentOfInertia, double youngsModulus, double loadAtStart, double loadAtEnd, double shearArea, double shearModulus)
    {
        this.Span = span;
        this.MomentOfInertia = momentOfInertia;
        this.YoungsModulus = youngsModulus;
        this.LoadAtStart = loadAtStart;
        this.LoadAtEnd = loadAtEnd;
        this.ShearArea = shearArea;
        this.ShearModulus = shearModulus;
        this.Element1 = new SimplySupportedBeamWithTriangularLoading(this.Span, momentOfInertia, youngsModulus, loadAtEnd, this.ShearArea, shearModulus);
        // Element2 takes loadAtStart and is always queried at the mirrored coordinate L − x.
        this.Element2 = new SimplySupportedBeamWithTriangularLoading(this.Span, momentOfInertia, youngsModulus, loadAtStart, this.ShearArea, shearModulus);
    }

    internal double Span { get; }

    internal double MomentOfInertia { get; }

    internal double YoungsModulus { get; }

    internal double ShearArea { get; }

    internal double ShearModulus { get; }

    internal double LoadAtStart { get; }

    internal double LoadAtEnd { get; }

    private SimplySupportedBeamWithTriangularLoading Element1 { get; }

    private SimplySupportedBeamWithTriangularLoading Element2 { get; }

    internal double LoadAt(double x)
    {
        // Example: L = 4, start 2, end 6, x = 1 gives 6/4·1 + 2/4·3 = 3, matching linear
        // interpolation between 2 and 6.
        var loadAt = this.Element1.LoadAt(x) + this.Element2.LoadAt(this.Span - x);

        return loadAt;
    }

    internal double GetBendingDeflection(double x)
    {
        return this.Element1.GetBendingDeflection(x) + this.Element2.GetBendingDeflection(this.Span - x);
    }

    internal double GetShearDeflection(double x)
    {
        var shearDeflection = this.Element1.GetShearDeflection(x) + this.Element2.GetShearDeflection(this.Span - x);

        return shearDeflection;
    }

    internal double GetDeflection(double x)
    {
        return this.Element1.GetDeflection(x) + this.Element2.GetDeflection(this.Span - x);
    }

    internal double GetBendingMoment(double x)
    {
        var moment = this.Element1.GetBendingMoment(x) + this.Element2.GetBendingMoment(this.Span - x);

        return moment;
    }

    internal double GetShearForce(double x)
    {
        // Minus because the derivative of a function of L − x carries a factor of −1.
        var shearForce = this.Element1.GetShearForce(x) - this.Element2.GetShearForce(this.Span - x);

        return shearForce;
    }

    internal double GetRotation(double x)
    {
        var rotation = this.Element1.GetRotation(x) - this.Element2.GetRotation(this.Span - x);

        return rotation;
    }
}
