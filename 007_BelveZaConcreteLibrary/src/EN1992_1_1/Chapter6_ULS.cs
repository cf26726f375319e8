/*
 * Builds the full set of design checks for the input's beam sections under the ULS settings, in
 * the same sequence as the ALS variant, and returns them sorted by EquationNo in a read-only list.
 * The axial, bending, biaxial, shear and torsion checkers each read BeamSections directly, and
 * none takes another's output. The anchorage methods forward to the same end-anchorage calculation
 * with ULSSettings and the chosen beam end.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Checker;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Services;

namespace BelveZa.Concrete.Library.EN1992_1_1
{
    public static class Chapter6_ULS
    {
        public static IReadOnlyList<IConcreteCalculation> GetAllCalculations(BelveZaer input)
        {
            List<IConcreteCalculation> results = new List<IConcreteCalculation>();

            // Tension checks take only this steel factor rather than the whole ULSSettings object
            // that the other checkers receive.
            double gammaS = input.DesignSettings.ULSSettings.GammaS;

            // Tension and Compression Checks
            results.AddRange(AxialForceChecker.GetTensionChecks(input.BeamSections, gammaS, input.DesignSettings.CalculateAll));
            results.AddRange(AxialForceChecker.GetCompressionChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings.CalculateAll));
            // Bending Moment Checks
            results.AddRange(BendingMomentChecker.GetPosBendingMomentChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings.CalculateAll));
            results.AddRange(BendingMomentChecker.GetNegBendingMomentChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings.CalculateAll));
            // Biaxial Bending and Axial Force Checks
            results.AddRange(BendingMomentChecker.GetBiaxialBendingAndAxialForceChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings.IncludeCombinedBendingAcc5_8_9));
            results.AddRange(BendingMomentChecker.GetBiaxialBendingAndAxialForce_5_8_9Checks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings.IncludeCombinedBendingAcc5_8_9));
            results.AddRange(BendingMomentChecker.GetBiaxialBendingAndAxialForceMinimumCapacityChecks(input.BeamSections, input.DesignSettings.ULSSettings));
            // Shear Design Checks
            Section6_2_Shear.Biaxial.ShearDesigner shearDesigner = new Section6_2_Shear.Biaxial.ShearDesigner(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings);
            results.AddRange(shearDesigner.RelevantShearCalculations);
            // Torsion Checks
            results.AddRange(TorsionChecker.GetTorsionStirrupsChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings));
            results.AddRange(TorsionChecker.GetTorsionLongitudinalChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings));
            results.AddRange(TorsionChecker.GetTorsionShearStirrupChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings));
            results.AddRange(TorsionChecker.GetTorsionShearStirrupConcreteChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings));
            results.AddRange(TorsionChecker.GetTorsionBendingChecks(input.BeamSections, input.DesignSettings.ULSSettings, input.DesignSettings));

            // OrderBy is stable, so equal EquationNo values keep the insertion order from above;
            // the list is wrapped read-only.
            return results.OrderBy(item => item.EquationNo).ToList().AsReadOnly();
        }

        /// <summary>
        /// Start and End anchorage calls differ only in the AnchorageEnd argument.
        /// </summary>
        public static Section9_2_1_4_TensionReinforcmentAnchorage GetAnchorageForcesStart(BelveZaer input)
        {
            return AnchorageForcesChecker.GetEndAnchorageLength(input.BeamSections, input.DesignSettings.ULSSettings, Enums.AnchorageEnd.Start);
        }
        public static Section9_2_1_4_TensionReinforcmentAnchorage GetAnchorageForcesEnd(BelveZaer input)
        {
            return AnchorageForcesChecker.GetEndAnchorageLength(input.BeamSections, input.DesignSettings.ULSSettings, Enums.AnchorageEnd.End);
        }
    }
}
