/*
 * Specializes the linearly varying transverse load for the strong axis. The four strong-axis
 * results forward to the shared formulas of DistributedTransverseLoad, while elongation, normal
 * force, torsion and every weak-axis result are zero. The section properties and equivalent end
 * values it supplies tie those formulas to the strong-axis moment of inertia and shear area, and
 * to the z-displacement and y-rotation entries of the load vector.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Loads;

public class DistributedStrongAxisTransverseLoad : DistributedTransverseLoad
{
    internal DistributedStrongAxisTransverseLoad(FEAVector loadVector, Element element, double forceAtStart, double forceAtEnd)
        : base(loadVector, element, forceAtStart, forceAtEnd)
    {
    }

    internal override double GetPartikularElongation(double x)
    {
        return 0;
    }

    internal override double GetPartikularNormalForce(double x)
    {
        return 0;
    }

    internal override double GetPartikularStrongAxisBendingMoment(double x)
    {
        return this.GetPartikularBendingMoment(x);
    }

    internal override double GetPartikularStrongAxisDeflection(double x)
    {
        return this.GetPartikularDeflection(x);
    }

    internal override double GetPartikularStrongAxisRotation(double x)
    {
        return this.GetPartikularRotation(x);
    }

    internal override double GetPartikularStrongAxisShearForce(double x)
    {
        return this.GetPartikularShearForce(x);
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

    internal override double GetPartikularWeakAxisShearForce(double x)
    {
        return 0;
    }

    internal override double GetPartikularWeakAxisRotation(double x)
    {
        return 0;
    }

    protected override double GetMomentOfInertia()
    {
        return this.Element.CrossSection.StrongAxisMomentOfInertia;
    }

    /// <summary>
    /// Divides the shear-deformation term, which is added only when the element does not ignore
    /// shear deformation.
    /// </summary>
    protected override double GetMomentOfShearArea()
    {
        return this.Element.CrossSection.StrongAxisShearArea;
    }

    protected override double GetEquivalentStartForce()
    {
        // Enumerable.First throws InvalidOperationException if the load vector holds no
        // z-displacement entry for the start node.
        var dofStartZ = this.LoadVector.DegreesOfFreedom.First(item => item.Node == this.Element.StartNode && item.Type == DegreeOfFreedomType.ZDisplacement);
        return this.LoadVector[dofStartZ];
    }

    protected override double GetEquivalentStartMoment()
    {
        // The start and end y-rotation entries are the equivalent end moments that the base class
        // removes from the particular solution.
        var dofStart = this.LoadVector.DegreesOfFreedom.First(item => item.Node == this.Element.StartNode && item.Type == DegreeOfFreedomType.YRotation);
        return this.LoadVector[dofStart];
    }

    protected override double GetEquivalentEndMoment()
    {
        var dofEnd = this.LoadVector.DegreesOfFreedom.First(item => item.Node == this.Element.EndNode && item.Type == DegreeOfFreedomType.YRotation);
        return this.LoadVector[dofEnd];
    }
}
