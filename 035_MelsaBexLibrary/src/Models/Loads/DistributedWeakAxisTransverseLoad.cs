/*
 * The weak-axis counterpart of the strong-axis transverse load. The four weak-axis results forward
 * to the shared DistributedTransverseLoad formulas, while elongation, normal force, torsion and
 * every strong-axis result are zero. It feeds those formulas the weak-axis moment of inertia and
 * shear area, and reads the equivalent start force and end moments from the y-displacement and
 * z-rotation entries of the load vector.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using System;
using System.Linq;

namespace MelsaBex.Library.Models.Loads;

public class DistributedWeakAxisTransverseLoad : DistributedTransverseLoad
{
    internal DistributedWeakAxisTransverseLoad(FEAVector loadVector, Element element, double forceAtStart, double forceAtEnd)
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
        return this.GetPartikularBendingMoment(x);
    }

    internal override double GetPartikularWeakAxisDeflection(double x)
    {
        return this.GetPartikularDeflection(x);
    }

    internal override double GetPartikularWeakAxisShearForce(double x)
    {
        return this.GetPartikularShearForce(x);
    }

    internal override double GetPartikularWeakAxisRotation(double x)
    {
        return this.GetPartikularRotation(x);
    }

    protected override double GetMomentOfInertia()
    {
        return this.Element.CrossSection.WeakAxisMomentOfInertia;
    }

    protected override double GetMomentOfShearArea()
    {
        // Divides the shear-deformation term, which is used only when the element does not ignore
        // shear deformation.
        return this.Element.CrossSection.WeakAxisShearArea;
    }
    protected override double GetEquivalentStartForce()
    {
        // Enumerable.First throws InvalidOperationException when no y-displacement entry exists
        // for the start node.
        var dofStartY = this.LoadVector.DegreesOfFreedom.First(item => item.Node == this.Element.StartNode && item.Type == DegreeOfFreedomType.YDisplacement);
        return this.LoadVector[dofStartY];
    }

    protected override double GetEquivalentStartMoment()
    {
        // The z-rotation entries at the start and end nodes give the equivalent end moments that
        // the base formulas subtract.
        var dofStart = this.LoadVector.DegreesOfFreedom.First(item => item.Node == this.Element.StartNode && item.Type == DegreeOfFreedomType.ZRotation);
        return this.LoadVector[dofStart];
    }

    protected override double GetEquivalentEndMoment()
    {
        var dofEnd = this.LoadVector.DegreesOfFreedom.First(item => item.Node == this.Element.EndNode && item.Type == DegreeOfFreedomType.ZRotation);
        return this.LoadVector[dofEnd];
    }
}
