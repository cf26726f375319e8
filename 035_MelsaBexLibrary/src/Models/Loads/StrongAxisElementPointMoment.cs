/*
 * Handles a concentrated moment about the strong axis. Bending moment and deflection come from the
 * ElementPointMoment helpers with the strong-axis moment of inertia. Shear comes straight from the
 * load vector, and every weak-axis, axial and torsional result is zero.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Enums;
using System;
using System.Linq;

namespace MelsaBex.Library.Models.Loads
{
    public class StrongAxisElementPointMoment : ElementPointMoment
    {
        internal StrongAxisElementPointMoment(FEAVector loadVector, Element element, double force, double relativeLocation) : base(loadVector, element, force, relativeLocation)
        {
        }

        internal override double GetPartikularStrongAxisBendingMoment(double x)
        {
            return GetPartikularBendingMoment(x);
        }

        internal override double GetPartikularStrongAxisDeflection(double x)
        {
            return GetPartikularDeflection(x);
        }

        internal override double GetPartikularStrongAxisRotation(double x)
        {
            return GetPartikularRotation(x);
        }

        /// <summary>
        /// Same value for any x: minus the load vector's Z displacement entry at the start node, in
        /// place of the base class shear helper.
        /// </summary>
        internal override double GetPartikularStrongAxisShearForce(double x)
        {
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.ZDisplacement);
            return -LoadVector[dof];
        }

        internal override double GetPartikularElongation(double x) => 0;
        internal override double GetPartikularNormalForce(double x) => 0;
        internal override double GetPartikularTorsion(double x) => 0;
        internal override double GetPartikularWeakAxisBendingMoment(double x) => 0;
        internal override double GetPartikularWeakAxisDeflection(double x) => 0;
        internal override double GetPartikularWeakAxisRotation(double x) => 0;
        internal override double GetPartikularWeakAxisShearForce(double x) => 0;

        protected override double GetMomentOfInertia()
        {
            return Element.CrossSection.StrongAxisMomentOfInertia;
        }

        /// <summary>
        /// Reads the Y rotation entry at the start node, or returns zero when that rotation is
        /// released; First throws if the entry is missing.
        /// </summary>
        protected override double GetEquivalentStartMoment()
        {
            var released = Element.LocalDegreesOfFreedom.FirstOrDefault(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.YRotation && item.Released);
            if (released != null) return 0;
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.YRotation);
            return LoadVector[dof];
        }

        /// <summary>
        /// End-node counterpart; it feeds the linear end-moment correction in the base class.
        /// </summary>
        protected override double GetEquivalentEndMoment()
        {
            var released = Element.LocalDegreesOfFreedom.FirstOrDefault(item => item.Node == Element.EndNode && item.Type == DegreeOfFreedomType.YRotation && item.Released);
            if (released != null) return 0;
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.EndNode && item.Type == DegreeOfFreedomType.YRotation);
            return LoadVector[dof];
        }
    }
}
