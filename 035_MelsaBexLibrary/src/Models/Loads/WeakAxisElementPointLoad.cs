/*
 * Handles a concentrated force along the element's weak axis. It mirrors the strong-axis version
 * but uses Y displacements, Z rotations and the weak-axis moment of inertia. Its weak-axis
 * overrides forward to the shared ElementPointLoad helpers, and all other results are zero.
 */
using MelsaBex.Library;
using MelsaBex.Library.FEA;
using MelsaBex.Library.Enums;
using System.Linq;

namespace MelsaBex.Library.Models.Loads
{
    public class WeakAxisElementPointLoad : ElementPointLoad
    {
        internal WeakAxisElementPointLoad(FEAVector loadVector, Element element, double force, double relativeLocation) : base(loadVector, element, force, relativeLocation)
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

        internal override double GetPartikularWeakAxisShearForce(double x)
        {
            return GetPartikularShearForce(x);
        }

        /// <summary>
        /// A weak-axis force alone yields no axial, torsional or strong-axis effect here, so these
        /// return zero for any x.
        /// </summary>
        internal override double GetPartikularElongation(double x) => 0;
        internal override double GetPartikularNormalForce(double x) => 0;
        internal override double GetPartikularTorsion(double x) => 0;
        internal override double GetPartikularStrongAxisBendingMoment(double x) => 0;
        internal override double GetPartikularStrongAxisDeflection(double x) => 0;
        internal override double GetPartikularStrongAxisRotation(double x) => 0;
        internal override double GetPartikularStrongAxisShearForce(double x) => 0;

        /// <summary>
        /// Weak-axis inertia, used by the deflection formulas in place of the strong-axis value.
        /// </summary>
        protected override double GetMomentOfInertia()
        {
            return Element.CrossSection.WeakAxisMomentOfInertia;
        }

        /// <summary>
        /// Start force is the load vector's Y displacement entry at the start node; First throws
        /// InvalidOperationException if none exists.
        /// </summary>
        protected override double GetEquivalentStartForce()
        {
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.YDisplacement);
            return LoadVector[dof];
        }

        /// <summary>
        /// Same lookup at the end node.
        /// </summary>
        protected override double GetEquivalentEndForce()
        {
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.EndNode && item.Type == DegreeOfFreedomType.YDisplacement);
            return LoadVector[dof];
        }

        /// <summary>
        /// A released Z rotation at the start node gives a zero end moment, because condensation
        /// has already moved that moment into the other DOFs.
        /// </summary>
        protected override double GetEquivalentStartMoment()
        {
            var released = Element.LocalDegreesOfFreedom.FirstOrDefault(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.ZRotation && item.Released);
            if(released != null) return 0;
            var dof = LoadVector.DegreesOfFreedom.First(item => item.Node == Element.StartNode && item.Type == DegreeOfFreedomType.ZRotation);
            return LoadVector[dof];
        }

        /// <summary>
        /// Same release rule as the start moment, applied to the end node's Z rotation; otherwise
        /// the end node's Z rotation entry is returned.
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
