/*
 * Handles a concentrated moment about the weak axis. Moment and deflection come from
 * ElementPointMoment with the weak-axis moment of inertia and end moments read at Z rotations.
 * Shear comes straight from the load vector, and every strong-axis, axial and torsional result is
 * zero.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.Enums;
using System;
using System.Linq;

namespace MelsaBex.Library.Models.Loads
{
    internal class WeakAxisElementPointMoment : ElementPointMoment
    {
        internal WeakAxisElementPointMoment(FEAVector loadVector, Element element, double force, double relativeLocation) : base(loadVector, element, force, relativeLocation)
        {
        }

        internal override double GetPartikularWeakAxisBendingMoment(double x)
        {
            return GetPartikularBendingMoment(x);
        }

        internal override double GetPartikularWeakAxisDeflection(double x)
        {
            return GetPartikularDeflection(x);
        }

        internal override double GetPartikularWeakAxisRotation(double x)
        {
            return GetPartikularRotation(x);
        }

        /// <summary>
        /// Same value for any x: minus the Y displacement entry at the start node.
        /// </summary>
        internal override double GetPartikularWeakAxisShearForce(double x)
        {
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.YDisplacement);
            return -LoadVector[dof];
        }

        internal override double GetPartikularElongation(double x) => 0;
        internal override double GetPartikularNormalForce(double x) => 0;
        internal override double GetPartikularTorsion(double x) => 0;
        internal override double GetPartikularStrongAxisBendingMoment(double x) => 0;
        internal override double GetPartikularStrongAxisDeflection(double x) => 0;
        internal override double GetPartikularStrongAxisRotation(double x) => 0;
        internal override double GetPartikularStrongAxisShearForce(double x) => 0;

        protected override double GetMomentOfInertia()
        {
            return Element.CrossSection.WeakAxisMomentOfInertia;
        }

        /// <summary>
        /// Zero when the start Z rotation is released; otherwise the start node's Z rotation entry,
        /// and First throws if it is missing.
        /// </summary>
        protected override double GetEquivalentStartMoment()
        {
            var released = Element.LocalDegreesOfFreedom.FirstOrDefault(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.ZRotation && item.Released);
            if(released != null) return 0;
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.ZRotation);
            return LoadVector[dof];
        }

        /// <summary>
        /// End-node counterpart, used by the base class end-moment correction.
        /// </summary>
        protected override double GetEquivalentEndMoment()
        {
            var released = Element.LocalDegreesOfFreedom.FirstOrDefault(item => item.Node == Element.EndNode && item.Type == DegreeOfFreedomType.ZRotation && item.Released);
            if (released != null) return 0;
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.EndNode && item.Type == DegreeOfFreedomType.ZRotation);
            return LoadVector[dof];
        }
    }
}
