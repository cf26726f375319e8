/*
 * Base for loads tied to one element: it adds a non-null element reference to the load vector kept
 * by Load. LoadCollection selects these loads per element by comparing that reference. Subclasses
 * supply Partikular values of each displacement, rotation and internal force.
 */
using System;

namespace MelsaBex.Library.Models.Loads
{
    public abstract class ElementLoad : Load
    {
        private protected ElementLoad(FEA.FEAVector loadVector, Element element) : base(loadVector)
            => Element = element ?? throw new ArgumentNullException(nameof(element));

        public Element Element { get; }
        /// <summary>
        /// Each member below returns one quantity for the position x passed in.
        /// </summary>
        internal abstract double GetPartikularElongation(double x);
        internal abstract double GetPartikularStrongAxisDeflection(double x);
        internal abstract double GetPartikularWeakAxisDeflection(double x);
        internal abstract double GetPartikularStrongAxisRotation(double x);
        internal abstract double GetPartikularNormalForce(double x);
        internal abstract double GetPartikularWeakAxisShearForce(double x);
        internal abstract double GetPartikularStrongAxisShearForce(double x);
        internal abstract double GetPartikularTorsion(double x);
        internal abstract double GetPartikularStrongAxisBendingMoment(double x);
        internal abstract double GetPartikularWeakAxisBendingMoment(double x);
        internal abstract double GetPartikularWeakAxisRotation(double x);
    }
}
