/*
 * Superposes a trapezoidal load with end moments on one simply supported span. Element1 carries
 * the load, Element2 the moment at x = L, and Element3 the moment at the start, evaluated at L − x
 * so it acts at x = 0. Only bending quantities are offered; the trapezoidal part is built with
 * zero shear area and modulus.
 */
using System;

namespace MelsaBex.Library.Models.Loads.HelperElements;

internal class SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments
{
    internal SimplySupportedBeamWithTrapezoidalLoadingAndEndMoments(double span, double momentOfInertia, double youngsModulus, double loadAtStart, double loadAtEnd, double momentAtStart, double momentAtEnd)
    {
        this.Span = span;
        this.MomentOfInertia = momentOfInertia;
        this.YoungsModulus = youngsModulus;
        this.LoadAtStart = loadAtStart;
        this.LoadAtEnd = loadAtEnd;
        // Zero shear area and modulus would make Element1's shear deflection divide by zero, so
        // only its bending deflection is used here.
        this.Element1 = new SimplySupportedBeamWithTrapezoidalLoading(this.Span, momentOfInertia, youngsModulus, this.LoadAtStart, loadAtEnd, 0d, 0d);
        this.Element2 = new SimplySupportedBeamWithPointMoment(this.Span, momentOfInertia, youngsModulus, momentAtEnd);
        this.Element3 = new SimplySupportedBeamWithPointMoment(this.Span, momentOfInertia, youngsModulus, momentAtStart);
    }

    internal double Span { get; }

    internal double MomentOfInertia { get; }

    internal double YoungsModulus { get; }

    internal double LoadAtStart { get; }

    internal double LoadAtEnd { get; }

    private SimplySupportedBeamWithTrapezoidalLoading Element1 { get; }

    private SimplySupportedBeamWithPointMoment Element2 { get; }

    private SimplySupportedBeamWithPointMoment Element3 { get; }

    internal double LoadAt(double x)
    {
        // End moments add no distributed load, so only Element1 contributes.
        var loadAt = this.Element1.LoadAt(x);

        return loadAt;
    }

    internal double GetBendingDeflection(double x)
    {
        var deflection = this.Element1.GetBendingDeflection(x) + this.Element2.GetBendingDeflection(x) + this.Element3.GetBendingDeflection(this.Span - x);
        return deflection;
    }

    internal double GetShearForce(double x)
    {
        var shearForce = this.Element1.GetShearForce(x) + this.Element2.GetShearForce(x) - this.Element3.GetShearForce(this.Span - x);
        return shearForce;
    }

    internal double GetBendingMoment(double x)
    {
        // Check at the ends: at x = 0 only Element3 is nonzero and gives momentAtStart; at x = L
        // only Element2 is nonzero and gives momentAtEnd.
        var moment = this.Element1.GetBendingMoment(x) + this.Element2.GetBendingMoment(x) + this.Element3.GetBendingMoment(this.Span - x);
        return moment;
    }

    internal double GetRotation(double x)
    {
        var rotation = this.Element1.GetRotation(x) + this.Element2.GetRotation(x) - this.Element3.GetRotation(this.Span - x);

        return rotation;
    }
}
