/*
 * Overrides only the effective tension depth in the crack-width check. The tension-side depth is
 * measured from the deepest tensile bar, taking the largest diameter found in that layer.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Services;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.Section7_3_CrackControl
{
    public class Section7_3_4_NONA : EN1992_1_1.Section7_3_CrackControl.Section7_3_4
    {
        internal Section7_3_4_NONA(BeamSection beamSection, SLSSettings slsSettings) : base(beamSection, slsSettings)
        {
        }

        protected override EN1992_1_1.Section7_3_CrackControl.Eq7_3_2_3_hc_eff GetEq_hcEff()
        {
            //--------------------------This one different from EC2 base-------------------------------------
            double hcEff = ConcreteSectionCalculator.GetTotalRotatedConcreteSectionDepth();

            double h = ConcreteSectionCalculator.GetForces().DepthTension;
            double maxDiameter = GetOuterTensionLayerDiameter();
            // Without tensile bars this term is 0. For example, with a total depth of 0.50,
            // DepthTension of 0.45 and a 0.020 bar: 0.05 + 0.03 = 0.08.
            double depthTensionSide = double.IsNaN(maxDiameter) ? 0 : hcEff - h + 1.5 * maxDiameter; // Find maximum diameter
                                                                                                     //--------------------------------------------------------------

            return new EN1992_1_1.Section7_3_CrackControl.Eq7_3_2_3_hc_eff(hcEff, h, x, depthTensionSide);
        }

        /// <summary>
        /// Returns NaN when no contribution has a negative force, meaning no tensile bars.
        /// Otherwise it returns the largest diameter among the bars at the greatest depth.
        /// </summary>
        private double GetOuterTensionLayerDiameter()
        {
            List<global::BelveZa.Concrete.BendingMomentCapacity.Library.Models.ReinforcementContribution> contributions = ConcreteSectionCalculator.GetReinforcementContribution().Where(item => item.Force < 0).ToList();

            if (contributions.Count == 0) return double.NaN;

            // Depths are rounded to 8 decimals so that bars in the same layer compare equal
            // despite floating-point noise.
            double maxDepth = contributions.Max(item => Math.Round(item.Depth, 8));

            double diameter = contributions.Where(item => Math.Round(item.Depth, 8) == maxDepth).Max(item => item.LongitudinalReinforcement.Diameter);
            return diameter;
        }
    }
}
