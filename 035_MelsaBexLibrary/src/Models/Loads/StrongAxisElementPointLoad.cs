/*
 * Handles a concentrated force along the element's strong axis. The strong-axis overrides forward
 * to the shared helpers of ElementPointLoad, and every other internal force and displacement is
 * zero. Those helpers get their axis data through the protected overrides below. The overrides use
 * the strong-axis moment of inertia and read equivalent end values from the load vector: Z
 * displacements for forces and Y rotations for moments.
 */
using MelsaBex.Library;
using MelsaBex.Library.FEA;
using MelsaBex.Library.Enums;
using System;
using System.Linq;

namespace MelsaBex.Library.Models.Loads
{
    public class StrongAxisElementPointLoad : ElementPointLoad
    {
        internal StrongAxisElementPointLoad(FEAVector loadVector, Element element, double force, double relativeLocation) : base(loadVector, element, force, relativeLocation)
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

        internal override double GetPartikularStrongAxisShearForce(double x)
        {
            return GetPartikularShearForce(x);
        }

        /// <summary>
        /// A strong-axis force alone yields no axial, torsional or weak-axis effect here, so these
        /// return zero for any x.
        /// </summary>
        internal override double GetPartikularElongation(double x) => 0;
        internal override double GetPartikularNormalForce(double x) => 0;
        internal override double GetPartikularTorsion(double x) => 0;
        internal override double GetPartikularWeakAxisBendingMoment(double x) => 0;
        internal override double GetPartikularWeakAxisDeflection(double x)  => 0;
        internal override double GetPartikularWeakAxisRotation(double x) => 0;
        internal override double GetPartikularWeakAxisShearForce(double x) => 0;

        protected override double GetMomentOfInertia()
        {
            return Element.CrossSection.StrongAxisMomentOfInertia;
        }

        /// <summary>
        /// First throws InvalidOperationException if the load vector holds no Z displacement DOF
        /// for the start node.
        /// </summary>
        protected override double GetEquivalentStartForce()
        {
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.ZDisplacement);
            return LoadVector[dof];
        }

        /// <summary>
        /// Same lookup as the start force, at the end node.
        /// </summary>
        protected override double GetEquivalentEndForce()
        {
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.EndNode && item.Type == DegreeOfFreedomType.ZDisplacement);
            return LoadVector[dof];
        }

        protected override double GetEquivalentStartMoment()
        {
            // A released Y rotation at the start node returns zero without reading the load
            // vector; otherwise the start node's Y rotation entry is returned.
            var released = Element.LocalDegreesOfFreedom.FirstOrDefault(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.YRotation && item.Released);
            if(released != null) return 0;
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.YRotation);
            return LoadVector[dof];
        }

        protected override double GetEquivalentEndMoment()
        {
            // Same release rule, applied to the end node's Y rotation.
            var released = Element.LocalDegreesOfFreedom.FirstOrDefault(item => item.Node == Element.EndNode && item.Type == DegreeOfFreedomType.YRotation && item.Released);
            if (released != null) return 0;
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.EndNode && item.Type == DegreeOfFreedomType.YRotation);
            return LoadVector[dof];
        }
    }
}
