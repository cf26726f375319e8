/*
 * Evaluates one beam section against the longitudinal reinforcement limits: minimum steel area
 * (9.1), maximum area (9.2), and whether the characteristic moment resistance reaches the cracking
 * moment. The constructor computes every value once, in dependency order, and stores it in
 * read-only properties; the four flags are derived last from those values. GetAsMax is virtual, so
 * a derived class can replace the maximum limit.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Services;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement
{
    public class Section9_2_1_LongitudinalReinforcement
    {
        internal Section9_2_1_LongitudinalReinforcement(BeamSection beamSection, MomentValueType momentValueType, double GammaS, double GammaC)
        {
            BeamSection = beamSection;
            ConcreteSection = BeamSection.ConcreteSection;
            MomentValueType = momentValueType;

            fctm = ConcreteSection.Material.fctm;
            fyk = GetFyk();
            // bt and d must be set before GetAsMin runs, since it reads these properties rather
            // than taking arguments.
            bt = ConcreteSection.GetBwShearZ();
            d = ConcreteSection.GetMaxD(MomentValueType);
            As_Min = GetAsMin();
            As_Max = GetAsMax();

            // Asl is taken from the tension side found with the design factors GammaC and GammaS,
            // so the steel area counted depends on this calculator's neutral axis depth.
            ConcreteSectionCalculator concreteSectionCalculatorAsl = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, 1);
            Asl = ConcreteSection.GetAslInTension(MomentValueType, concreteSectionCalculatorAsl.GetNeutralAxisDepth());
            CrackingMomentServices crackingMomentServicesMcr = CrackingMomentServices.CreateForCharacteristic(ConcreteSection);
            McrCharacteristic = crackingMomentServicesMcr.GetMcr_Biaxial(BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MzEd);

            // The same calculator with both partial factors set to 1 gives the characteristic
            // resistance MRk, which is later compared with the characteristic cracking moment.
            ConcreteSectionCalculator concreteSectionCalculatorMRk = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(1, 1, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, 1);
            MRk = concreteSectionCalculatorMRk.GetReactions().MTotal;

            // These three flags must be set before IsNormalReinforced, which reads them.
            IsBelowMinimumReinforcement = GetIsBelowMinimumReinforcement();
            IsAboveMaximumReinforcement = GetIsAboveMaximumReinforcement();
            IsMRdBelowCrackingMoment = GetIsMRdBelowCrackingMoment();
            IsNormalReinforced = GetIsNormalReinforced();
        }

        #region Properties
        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public MomentValueType MomentValueType { get; }
        public double fctm { get; }
        public double fyk { get; }
        public double bt { get; }
        public double d { get; }
        public double Asl { get; }
        public double As_Min { get; }
        public double As_Max { get; }
        public double MRk { get; }
        public double McrCharacteristic { get; }
        /// <summary>
        /// Bewehrt wie gewohnt, wenn: As,min &lt;= Asl &lt;= As,max
        /// </summary>
        public bool IsNormalReinforced { get; }
        public bool IsBelowMinimumReinforcement { get; }
        public bool IsAboveMaximumReinforcement { get; }
        public bool IsMRdBelowCrackingMoment { get; } 
        #endregion

        #region Minimum Reinforcement
        /// <summary>
        /// (9.2)
        /// </summary>
        protected virtual double GetAsMax()
        {
            double asMax = 0.04 * ConcreteSection.Ac;

            return asMax;
        }
        /// <summary>
        /// (9.1)
        /// </summary>
        private double GetAsMin()
        {
            // Example: fctm 2.9e6, fyk 500e6, bt 0.3, d 0.5 gives 0.26*2.9e6/500e6*0.15 = 2.262e-4
            // against 0.0013*0.15 = 1.95e-4, so As_Min = 2.262e-4. Only the ratio fctm/fyk enters,
            // so both strengths need the same unit.
            double firstPart = (0.26 * fctm) / fyk * bt * d;
            double secondPart = 0.0013 * bt * d;
            return Math.Max(firstPart, secondPart);
        }
        #endregion

        private double GetFyk()
        {
            List<ReinforcementMaterial> reinforcementMaterials = ConcreteSection.LongitudinalReinforcements.Select(item => item.Material).ToList();
            if (reinforcementMaterials != null && reinforcementMaterials.Count > 0)
            {
                // With several longitudinal bar materials the highest fyk is used; with none the
                // result is NaN, which makes As_Min NaN and IsBelowMinimumReinforcement true.
                double fyk = reinforcementMaterials.Max(item => item.fyk);
                return fyk;
            }
            return double.NaN;
        }

        private bool GetIsBelowMinimumReinforcement()
        {
            // The flag is false only when As_Min and Asl are both positive, not NaN, and Asl
            // reaches As_Min; a zero or NaN on either side counts as below minimum.
            if ((!double.IsNaN(As_Min) && As_Min > 0) &&
                (!double.IsNaN(Asl) && Asl > 0 && Asl >= As_Min))
            {
                return false;//==satisfied
            }
            return true;
        }
        private bool GetIsAboveMaximumReinforcement()
        {
            if ((!double.IsNaN(As_Max) && As_Max > 0) &&
                (!double.IsNaN(Asl) && Asl > 0 && Asl <= As_Max))
            {
                return false;//==satisfied
            }
            return true;
        }
        private bool GetIsMRdBelowCrackingMoment()
        {
            // Absolute values let negative moments be compared by size; a zero or NaN cracking
            // moment or resistance sets the flag to true.
            double crackingMoment = Math.Abs(McrCharacteristic);
            double moment = Math.Abs(MRk);
            if ((!double.IsNaN(crackingMoment) && crackingMoment > 0) &&
                (!double.IsNaN(moment) && moment > 0 && moment >= crackingMoment))
            {
                return false;//==satisfied
            }
            return true;
        }
        private bool GetIsNormalReinforced()
        {
            // Normal reinforcement requires all three checks to be satisfied.
            if (IsBelowMinimumReinforcement == false &&
                IsAboveMaximumReinforcement == false &&
                IsMRdBelowCrackingMoment == false)
            {
                return true;
            }
            return false;
        }
    }
}
