/*
 * Decides whether a wall-type section needs transverse reinforcement. It applies only to sections
 * without shear reinforcement in which at least one longitudinal bar is used in compression. In
 * that case it checks two rules: the longitudinal area exceeding 2% of the concrete area, and the
 * bar diameter compared with the concrete cover. In every other case both results are false and
 * the geometric properties stay at zero.
 */
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement
{
    public class Section9_6_4_TransverseReinforcement
    {
        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public double Asl {  get; }
        public double ConcreteCover { get; }
        public double Diameter { get; }
        public double As_MaxLimit {  get; }
        /// <summary>
        /// Assumption!!!
        /// </summary>
        public bool MainReinforcementClosestToWallFace {  get; }
        public bool TransverseReinforcementShouldBeUsedAcc9_6_4_1 {  get; }
        public bool TransverseReinforcementShouldBeUsedAcc9_6_4_2 {  get; }

        internal Section9_6_4_TransverseReinforcement(BeamSection beamSection)
        {
            BeamSection = beamSection;
            ConcreteSection = BeamSection.ConcreteSection;

            // This reads UseInCompression as already set, for example by the compression-allowance
            // step for bars in Auto mode.
            bool isCompressionAllowed = ConcreteSection.LongitudinalReinforcements
                .Any(item => item.UseInCompression == true);

            if (ConcreteSection.IsShearReinforced() == false
                && isCompressionAllowed == true)
            {
                As_MaxLimit = GetAsMaxLimit();
                Asl = ConcreteSection.LongitudinalReinforcements.Sum(item => item.Rebar.As);
                // Max cannot meet an empty list here, because the condition above requires at
                // least one bar.
                Diameter = ConcreteSection.LongitudinalReinforcements.Max(item => item.Rebar.GetActualDiameter());
                ConcreteCover = ConcreteSection.MinimumConcreteCover;
                MainReinforcementClosestToWallFace = true;

                TransverseReinforcementShouldBeUsedAcc9_6_4_1 = GetTransverseReinforcementShouldBeUsedAcc9_6_4_1();
                TransverseReinforcementShouldBeUsedAcc9_6_4_2 = GetTransverseReinforcementShouldBeUsedAcc9_6_4_2();
            }
            else
            {
                // In this branch Asl, Diameter, ConcreteCover, As_MaxLimit and
                // MainReinforcementClosestToWallFace keep their default values.
                TransverseReinforcementShouldBeUsedAcc9_6_4_1 = false;
                TransverseReinforcementShouldBeUsedAcc9_6_4_2 = false;
            }
        }

        private double GetAsMaxLimit()
        {
            double As_MaxLimit = 0.02 * ConcreteSection.Ac;
            return As_MaxLimit;
        }

        private bool GetTransverseReinforcementShouldBeUsedAcc9_6_4_1()
        {
            // Example: Ac = 0.2 gives a limit of 0.004, so Asl = 0.005 returns true.
            if (Asl > As_MaxLimit)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool GetTransverseReinforcementShouldBeUsedAcc9_6_4_2()
        {
            if (MainReinforcementClosestToWallFace == false)
            {
                return false;
            }
            else if (Diameter <= 0.016 && ConcreteCover > 2 * Diameter)
            {
                return false;
            }
            else
                return true;
        }
    }
}
