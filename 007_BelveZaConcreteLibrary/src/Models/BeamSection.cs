using BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.Models
{
    /// <summary>
    /// Pairs a concrete section with the sectional force at one position of the member, and with
    /// the member data the checks need there: reference length, beam type, cot(θ), anchorage
    /// length, the forces along the whole member and the distances to the supports.
    /// </summary>
    public class BeamSection
    {
        public BeamSection(SectionalForce sectionalForce,
            IConcreteSection concreteSection,
            double referenceLength = double.NaN,
            BeamType beamType = BeamType.Unknown,
            double cotTheta = 2.5,
            double anchoragedLength = double.NaN,
            IEnumerable<SectionalForce> sectionalForces = null,
            double distanceToSupportYAxis = double.NaN,
            double distanceToSupportZAxis = double.NaN)
        {
            SectionalForce = sectionalForce;
            ConcreteSection = concreteSection;
            ReferenceLength = referenceLength;
            BeamType = beamType;
            CotTheta = cotTheta;
            AnchoragedLength = anchoragedLength;
            // Without the member's forces, this section's own force stands for the whole member.
            SectionalForces = sectionalForces?.ToList() ?? new List<SectionalForce>() { sectionalForce };
            DistanceToSupportYAxis = distanceToSupportYAxis;
            DistanceToSupportZAxis = distanceToSupportZAxis;
        }

        public SectionalForce SectionalForce { get; }

        public IConcreteSection ConcreteSection { get; private set; }

        /// <summary>
        /// Length used for the deflection limit (span or cantilever length).
        /// </summary>
        public double ReferenceLength { get; }

        public BeamType BeamType { get; }

        public double CotTheta { get; }

        /// <summary>
        /// Length over which the tension bars are anchored from this section.
        /// </summary>
        public double AnchoragedLength { get; }

        /// <summary>
        /// Forces at all positions of the member.
        /// </summary>
        public IReadOnlyList<SectionalForce> SectionalForces { get; }

        /// <summary>
        /// Distance to the nearest support fixed in y (NaN when none).
        /// </summary>
        public double DistanceToSupportYAxis { get; }

        /// <summary>
        /// Distance to the nearest support fixed in z (NaN when none).
        /// </summary>
        public double DistanceToSupportZAxis { get; }

        /// <summary>
        /// The member's MyEd of largest magnitude, with its sign.
        /// </summary>
        public double MyEdMax => SectionalForces.OrderByDescending(item => Math.Abs(item.MyEd)).First().MyEd;

        internal void SetConcreteSection(IConcreteSection concreteSection)
        {
            ConcreteSection = concreteSection;
        }

        internal TensileForceValue CalculateTensileForce(IConcreteDesignFactors designFactors)
        {
            return new TensileForceValue(this, designFactors);
        }

        /// <summary>
        /// The section is cloned, so the copy's section can be replaced or changed on its own; the
        /// forces are shared.
        /// </summary>
        public BeamSection Clone()
        {
            return new BeamSection(SectionalForce, ConcreteSection.Clone(), ReferenceLength, BeamType, CotTheta, AnchoragedLength, SectionalForces, DistanceToSupportYAxis, DistanceToSupportZAxis);
        }
    }
}
