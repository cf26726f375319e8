/*
 * Closed-form response of a simply supported beam of span L loaded by a moment M at x = L. The
 * moment grows linearly from 0 to M, shear is the constant M/L and bending deflection is zero at
 * both supports.
 */
using System;

namespace MelsaBex.Library.Models.Loads.HelperElements;

internal class SimplySupportedBeamWithPointMoment
{
    internal SimplySupportedBeamWithPointMoment(double span, double momentOfInertia, double youngsModulus, double momentAtEnd)
    {
        Span = span;
        MomentOfInertia = momentOfInertia;
        YoungsModulus = youngsModulus;
        MomentAtEnd = momentAtEnd;
    }

    internal double Span { get; }

    internal double MomentOfInertia { get; }

    internal double YoungsModulus { get; }

    internal double ShearArea { get; }

    internal double ShearModulus { get; }

    internal double MomentAtEnd { get; }

    internal double GetBendingDeflection(double x)
    {
        // Example: L = 2, M = 6, EI = 1, x = 1 gives 1/6·6·1·2·(1 − 0.25) = 1.5.
        var deflection = 1d / 6d * this.MomentAtEnd * x * this.Span / this.YoungsModulus / this.MomentOfInertia * (1 - (Math.Pow(x / this.Span, 2)));

        return deflection;
    }

    internal double GetDeflection(double x)
    {
        // Same expression as GetBendingDeflection, with no shear term.
        var deflection = 1d / 6d * this.MomentAtEnd * x * this.Span / this.YoungsModulus / this.MomentOfInertia * (1 - (Math.Pow(x / this.Span, 2)));

        return deflection;
    }

    internal double GetBendingMoment(double x)
    {
        var moment = (this.MomentAtEnd / this.Span) * x;

        return moment;
    }

    internal double GetShearForce(double x)
    {
        var shearForce = (this.MomentAtEnd / this.Span);
        return shearForce;
    }

    internal double GetRotation(double x)
    {
        // Derivative of the deflection: at x = 0 it is ML/6EI and at x = L it is −ML/3EI.
        var rotation = -this.MomentAtEnd * (3d * Math.Pow(x, 2) - Math.Pow(this.Span, 2)) / (6 * this.YoungsModulus * this.MomentOfInertia * this.Span);
        return rotation;
    }
}
