/*
 * Works out the tensile force still to be anchored at a beam section, with every result computed
 * in the constructor and exposed as read-only properties. Shear, bending and torsion are taken as
 * absolute values from the section's sectional force, and z comes from the section's bending
 * calculator. With shear reinforcement, the bending-plus-shear force is MEd/z plus DeltaF_td,
 * capped at MEdMax/z. Without it, the force is MEd/z plus F_E, which is built from al and z. Both
 * paths add twice the torsion force, then subtract the force the AnchoragedForceCalculator
 * reports, flooring the result at zero.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage
{
    public class Section9_2_1_4
    {
        internal Section9_2_1_4(BeamSection beamSection, double gammaC, double gammaS)
        {
            BeamSection = beamSection;
            ConcreteSection = BeamSection.ConcreteSection;
            // Absolute values make the sign of the applied loads irrelevant to every force below.
            VEd = Math.Abs(BeamSection.SectionalForce.VzEd);
            MEd = Math.Abs(BeamSection.SectionalForce.MyEd);
            TEd = Math.Abs(BeamSection.SectionalForce.MxEd);
            MEdMax = Math.Abs(beamSection.MyEdMax);
            GammaC = gammaC;
            GammaS = gammaS;
            CotTheta = BeamSection.CotTheta;

            var ConcreteSectionCalculator = BeamSection.ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType);
            // z is the divisor in every MEd/z term, so a zero z gives infinity or NaN throughout.
            z = ConcreteSectionCalculator.GetForces().Z;

            AnchoragedForceCalculator = new AnchoragedForceCalculator(BeamSection, GammaC, GammaS);

            if (BeamSection.ConcreteSection.IsShearReinforced())
            {
                // This must be assigned before GetNaShearBending runs on the next lines, because
                // that method reads DeltaF_td from it.
                Eq6_18_AdditionalTensileForce = new Eq6_18_AdditionalTensileForce(VEd, CotTheta);
                // Na_Shear is NaN here because the shear share is already inside Na_ShearBending,
                // so readers must not add it to Na.
                Na_Shear = double.NaN;
                Na_ShearBending = GetNaShearBending();
                Eq_AnchorageForceFromTorsion = new(BeamSection, CotTheta);
                Na_Torsion = Eq_AnchorageForceFromTorsion.Na_Torsion;
                // Torsion is counted twice in both branches.
                Na = Na_ShearBending + 2 * Na_Torsion;
            }
            else
            {
                // Eq9_2_Al and Eq9_3_FE stay null in the reinforced branch, while
                // Eq6_18_AdditionalTensileForce stays null in this one.
                Eq9_2_Al = new Eq9_2_al(z, CotTheta);
                Eq9_3_FE = new Eq9_3_FE(VEd, Eq9_2_Al.al, z);
                Na_Shear = Eq9_3_FE.F_E;
                Eq_AnchorageForceFromTorsion = new(BeamSection, CotTheta);
                Na_Torsion = Eq_AnchorageForceFromTorsion.Na_Torsion;
                Na = MEd / z + Na_Shear + 2 * Na_Torsion;
            }

            // For example, Na 120 with 150 already anchored gives 0, not -30.
            EndAnchorageForce = Math.Max(Na - AnchoragedForceCalculator.AnchoragedForce, 0);
        }

        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public double VEd { get; }
        public double MEd { get; }
        public double TEd { get; }
        public double MEdMax { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public double CotTheta { get; }
        public double z { get; }
        public double Na_Shear { get; }
        public double Na_Torsion { get; }
        public double Na { get; }
        public double Na_ShearBending { get; }
        public double EndAnchorageForce { get; }
        public Eq6_18_AdditionalTensileForce Eq6_18_AdditionalTensileForce { get; }
        public Eq9_2_al Eq9_2_Al { get; }
        public Eq9_3_FE Eq9_3_FE { get; }
        public Eq_AnchorageForceFromTorsion Eq_AnchorageForceFromTorsion { get; }
        public AnchoragedForceCalculator AnchoragedForceCalculator { get; }

        /// <summary>
        /// This needs Eq6_18_AdditionalTensileForce, so it only works on a shear-reinforced
        /// instance. Example: MEd 100, z 0.5 and DeltaF_td 40 give 240; MEdMax 220 gives 440, so it
        /// returns 240.
        /// </summary>
        public double GetNaShearBending()
        {
            var Fede = MEd / z + Eq6_18_AdditionalTensileForce.DeltaF_td;
            var Fedmax = MEdMax / z;
            return Math.Min(Fede, Fedmax);
        }
    }
}
