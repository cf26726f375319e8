/*
 * Shared particular-solution formulas for a transverse load varying linearly from ForceAtStart to
 * ForceAtEnd along a beam element. Deflection, rotation, bending moment and shear force are each
 * built from a simply supported closed form for the uniform and triangular parts. Each is then
 * corrected by the equivalent start force or end moments taken from the load vector. Subclasses
 * choose the axis by supplying the moment of inertia, the shear area, and those equivalent values.
 */
using System;
namespace MelsaBex.Library.Models.Loads;
using FEA;

public abstract class DistributedTransverseLoad : ElementLoad
{
    public double ForceAtStart { get; }
    public double ForceAtEnd { get; }

    private protected DistributedTransverseLoad(FEAVector loadVector, Element element, double forceAtStart, double forceAtEnd)
        : base(loadVector, element)
    {
        ForceAtStart = forceAtStart;
        ForceAtEnd = forceAtEnd;
    }

    protected abstract double GetMomentOfInertia();
    protected abstract double GetMomentOfShearArea();
    protected abstract double GetEquivalentStartForce();
    protected abstract double GetEquivalentStartMoment();
    protected abstract double GetEquivalentEndMoment();

    /// <summary>
    /// Sums the uniform and triangular bending deflections, which vanish at x = 0 and x = l; for a
    /// uniform load q at midspan, the first term is -5ql⁴/(384EI). A shear term, divided by shear
    /// modulus and shear area, is added unless the element ignores shear deformation.
    /// </summary>
    protected double GetPartikularDeflection(double x)
    {
        double l = this.Element.Length;
        double eModul = this.Element.Material.YoungsModulus;
        var iy = GetMomentOfInertia();

        //Integration coefficients
        double cq0 = (((-0.041666666666666664 * ForceAtStart * x * (Math.Pow(l, 3) - 2 * l * Math.Pow(x, 2) + Math.Pow(x, 3))) / (eModul * iy)));
        double cq1 = (((-0.002777777777777778 * (ForceAtEnd - ForceAtStart) * x * (7 * Math.Pow(l, 4) - 10 * Math.Pow(l, 2) * Math.Pow(x, 2) + 3 * Math.Pow(x, 4))) / (l * eModul * iy)));

        double result = cq0 + cq1;

        if (!this.Element.IgnoreShearDeformation)
        {
            var mod = this.Element.Material.ShearModulus;
            var area = GetMomentOfShearArea();

            //Integration coefficients
            var ds0 = (((-0.5 * ForceAtStart * x * (this.Element.Length - x))));
            var ds1 = (((-0.16666666666666666 * (ForceAtEnd - ForceAtStart) * this.Element.Length * x * (1 - Math.Pow(x / this.Element.Length, 2)))));
            var ds = -(-(ds0 + ds1)) / mod / area;
            result += ds;
        }

        // Removes the deflection that the equivalent end moments produce on the same span, which
        // is also zero at both ends.
        return result - GetEquivalentDeflection(x);
    }

    protected double GetPartikularBendingMoment(double x)
    {
        //Integration coefficients
        var csgv0 = (((-0.5 * ForceAtStart * x * (this.Element.Length - x))));
        var csgv1 = (((-0.16666666666666666 * (ForceAtEnd - ForceAtStart) * this.Element.Length * x * (1 - Math.Pow(x / this.Element.Length, 2)))));
        // The span moment of a simply supported beam, zero at both ends, plus a line between the
        // equivalent start moment and the negated end moment. For a uniform q, the first part is
        // -ql²/8 at midspan.
        return csgv0 + csgv1 + GetEquivalentBendingMoment(x);

    }

    protected double GetPartikularShearForce(double x)
    {
        var forceAtX = ForceAtStart + (ForceAtEnd - ForceAtStart) / this.Element.Length * x;

        // x·(ForceAtStart + forceAtX)/2 is the exact area under the linear load from 0 to x; the
        // equivalent start force is subtracted from it.
        return x * (ForceAtStart + forceAtX) / 2 - GetEquivalentShearForce();
    }

    /// <summary>
    /// First derivative of GetPartikularDeflection, term by term.
    /// </summary>
    protected double GetPartikularRotation(double x)
    {
        double l = this.Element.Length;
        double eModul = this.Element.Material.YoungsModulus;
        var iy = GetMomentOfInertia();

        double cq0 = (-0.041666666666666664 * ForceAtStart * (Math.Pow(l, 3) - 6 * l * Math.Pow(x, 2) + 4 * Math.Pow(x, 3))) / (eModul * iy);
        double cq1 = (-0.002777777777777778 * (ForceAtEnd - ForceAtStart) * (7 * Math.Pow(l, 4) - 30 * Math.Pow(l, 2) * Math.Pow(x, 2) + 15 * Math.Pow(x, 4))) / (l * eModul * iy);

        double result = cq0 + cq1;

        if (!this.Element.IgnoreShearDeformation)
        {
            var ds0 = -0.5 * ForceAtStart * (l - 2 * x);
            var ds1 = -0.16666666666666666 * (ForceAtEnd - ForceAtStart) * (l - 3 * Math.Pow(x, 2) / l);
            result += (ds0 + ds1) / this.Element.Material.ShearModulus / GetMomentOfShearArea();
        }

        // This is the derivative of GetEquivalentDeflection, so deflection and rotation must be
        // changed together.
        double equivalentRotation = ((-0.16666666666666666 * GetEquivalentStartMoment() * (2 * Math.Pow(l, 2) - 6 * l * x + 3 * Math.Pow(x, 2))) / (l * eModul * iy)) + ((0.16666666666666666 * GetEquivalentEndMoment() * (Math.Pow(l, 2) - 3 * Math.Pow(x, 2))) / (l * eModul * iy));
        return result - equivalentRotation;
    }

    private double GetEquivalentDeflection(double x)
    {
        double l = this.Element.Length;
        double eModul = this.Element.Material.YoungsModulus;
        var iy = GetMomentOfInertia();

        return ((-0.16666666666666666 * x * GetEquivalentStartMoment() * (l - x) * (2 * l - x)) / (l * eModul * iy)) + ((0.16666666666666666 * x * GetEquivalentEndMoment() * ((Math.Pow(l, 2)) - (Math.Pow(x, 2)))) / (l * eModul * iy));
    }

    private double GetEquivalentBendingMoment(double x)
    {
        return this.GetEquivalentStartMoment() * (this.Element.Length - x) / this.Element.Length - (this.GetEquivalentEndMoment() * x / this.Element.Length);
    }

    private double GetEquivalentShearForce()
    {
        return this.GetEquivalentStartForce();
    }
}
