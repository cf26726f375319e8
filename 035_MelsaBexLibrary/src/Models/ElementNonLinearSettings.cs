/*
 * Supplies the section forces along one element as functions of position x, together with any
 * destabilizing distributed loads, for building that element's geometric stiffness. Each force is
 * an init-only delegate with a private getter and can be read only through its Get method. Any
 * force left out of the object initializer evaluates to 0 at every x. FEAModel passes the Get
 * methods as delegates to Element.GetGeometricStiffnessMatrix.
 */
using MelsaBex.Library.Models.Loads;

namespace MelsaBex.Library.Models
{
    public class ElementNonLinearSettings : IElementNonLinearSettings
    {
        public ElementNonLinearSettings(Element element)
        {
            Element = element ?? throw new ArgumentNullException(nameof(element));
        }

        public Element Element { get; }

        /// <summary>
        /// Defaults to an empty read-only list, so there is no destabilizing load unless one is
        /// set.
        /// </summary>
        public IEnumerable<DistributedDestabilizingElementLoad> DestabilizingElementLoads { get; init; } = new List<DistributedDestabilizingElementLoad>().AsReadOnly();

        public double GetStrongAxisBendingMoment(double x)
        {
            return StrongAxisBendingMoment.Invoke(x);
        }

        public double GetWeakAxisBendingMoment(double x)
        {
            return WeakAxisBendingMoment.Invoke(x);
        }

        public double GetNormalForce(double x)
        {
            return NormalForce.Invoke(x);
        }

        public double GetStrongAxisShearForce(double x)
        {
            return StrongAxisShearForce.Invoke(x);
        }

        public double GetWeakAxisShearForce(double x)
        {
            return WeakAxisShearForce.Invoke(x);
        }

        public Func<double, double> NormalForce { private get; init; } = new Func<double, double>(x => 0.0);
        public Func<double, double> StrongAxisBendingMoment { private get; init; } = new Func<double, double>(x => 0.0);
        public Func<double, double> WeakAxisBendingMoment { private get; init; } = new Func<double, double>(x => 0.0);
        public Func<double, double> WeakAxisShearForce { private get; init; } = new Func<double, double>(x => 0.0);
        public Func<double, double> StrongAxisShearForce { private get; init; } = new Func<double, double>(x => 0.0);
    }
}
