/*
 * An axial distributed load whose magnitude varies linearly from ForceAtStart to ForceAtEnd along
 * its element. Of its particular-solution overrides, only the normal force depends on the load,
 * and every bending, shear, deflection, rotation and torsion result is zero.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Loads;

public class DistributedAxialLoad : ElementLoad
{
    public double ForceAtStart { get; }
    public double ForceAtEnd { get; }

    internal DistributedAxialLoad(FEAVector loadVector, Element element, double forceAtStart, double forceAtEnd)
        : base(loadVector, element)
    {
        ForceAtStart = forceAtStart;
        ForceAtEnd = forceAtEnd;
    }

    internal override double GetPartikularElongation(double x)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Sums a uniform part, ForceAtStart times (l/2 - x), and a linear part, (ForceAtEnd -
    /// ForceAtStart)(l² - 3x²)/(6l). For a uniform load of 2 on l = 4, this gives 4 at x = 0, 0 at
    /// midspan and -4 at x = 4.
    /// </summary>
    internal override double GetPartikularNormalForce(double x)
    {
        var l = this.Element.Length;

        //Integration coefficients
        var cq0 = -(((-0.5 * ForceAtStart * l + ForceAtStart * x)));
        var cq1 = -(((-0.16666666666666666 * (ForceAtEnd - ForceAtStart) * (Math.Pow(l, 2) - 3 * Math.Pow(x, 2)) / l)));


        return cq0 + cq1;
    }

    internal override double GetPartikularStrongAxisBendingMoment(double x)
    {
        return 0;
    }

    internal override double GetPartikularStrongAxisDeflection(double x)
    {
        return 0;
    }

    internal override double GetPartikularStrongAxisRotation(double x)
    {
        return 0;
    }

    internal override double GetPartikularStrongAxisShearForce(double x)
    {
        return 0;
    }

    internal override double GetPartikularTorsion(double x)
    {
        return 0;
    }

    internal override double GetPartikularWeakAxisBendingMoment(double x)
    {
        return 0;
    }

    internal override double GetPartikularWeakAxisDeflection(double x)
    {
        return 0;
    }

    internal override double GetPartikularWeakAxisRotation(double x)
    {
        return 0;
    }

    internal override double GetPartikularWeakAxisShearForce(double x)
    {
        return 0;
    }
}
