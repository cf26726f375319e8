/*
 * Gathers the design checks for every beam section in the input under the ALS settings and returns
 * them as one read-only list sorted by EquationNo. Each checker family (axial, bending, biaxial,
 * shear, torsion) reads the same BeamSections on its own, so the order of the AddRange calls only
 * matters for checks that share an EquationNo. The two anchorage methods return the end-anchorage
 * result for the start or the end of the beam from the same settings.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Checker;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1
{
    public static class Chapter6_ALS
    {
        public static IReadOnlyList<IConcreteCalculation> GetAllCalculations(BelveZaer input)
        {
            List<IConcreteCalculation> calculations = new List<IConcreteCalculation>();

            // Only the steel partial factor is pulled out here because the tension checks take
            // gammaS alone; every other checker receives the whole ALSSettings object.
            double gammaS = input.DesignSettings.ALSSettings.GammaS;

            // Tension and Compression Checks
            calculations.AddRange(AxialForceChecker.GetTensionChecks(input.BeamSections, gammaS, input.DesignSettings.CalculateAll));
            calculations.AddRange(AxialForceChecker.GetCompressionChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings.CalculateAll));
            // Bending Moment Checks
            calculations.AddRange(BendingMomentChecker.GetPosBendingMomentChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings.CalculateAll));
            calculations.AddRange(BendingMomentChecker.GetNegBendingMomentChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings.CalculateAll));
            // Biaxial Bending and Axial Force Checks
            calculations.AddRange(BendingMomentChecker.GetBiaxialBendingAndAxialForceChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings.IncludeCombinedBendingAcc5_8_9));
            calculations.AddRange(BendingMomentChecker.GetBiaxialBendingAndAxialForce_5_8_9Checks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings.IncludeCombinedBendingAcc5_8_9));
            calculations.AddRange(BendingMomentChecker.GetBiaxialBendingAndAxialForceMinimumCapacityChecks(input.BeamSections, input.DesignSettings.ALSSettings));
            // Shear Design Checks
            Section6_2_Shear.Biaxial.ShearDesigner designer = new Section6_2_Shear.Biaxial.ShearDesigner(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings);
            calculations.AddRange(designer.RelevantShearCalculations);
            // Torsion Checks
            calculations.AddRange(TorsionChecker.GetTorsionStirrupsChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings));
            calculations.AddRange(TorsionChecker.GetTorsionLongitudinalChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings));
            calculations.AddRange(TorsionChecker.GetTorsionShearStirrupChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings));
            calculations.AddRange(TorsionChecker.GetTorsionShearStirrupConcreteChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings));
            calculations.AddRange(TorsionChecker.GetTorsionBendingChecks(input.BeamSections, input.DesignSettings.ALSSettings, input.DesignSettings));

            // Enumerable.OrderBy is a stable sort, so checks with equal EquationNo keep the order
            // in which they were added above; AsReadOnly stops callers from changing the returned
            // list.
            return calculations.OrderBy(item => item.EquationNo).ToList().AsReadOnly();
        }

        /// <summary>
        /// Start and End differ only in the AnchorageEnd value passed on; both read ALSSettings.
        /// </summary>
        public static Section9_2_1_4_TensionReinforcmentAnchorage GetAnchorageForcesStart(BelveZaer input)
        {
            Section9_2_1_4_TensionReinforcmentAnchorage anchorage = AnchorageForcesChecker.GetEndAnchorageLength(input.BeamSections, input.DesignSettings.ALSSettings, Enums.AnchorageEnd.Start);

            return anchorage;
        }
        public static Section9_2_1_4_TensionReinforcmentAnchorage GetAnchorageForcesEnd(BelveZaer input)
        {
            Section9_2_1_4_TensionReinforcmentAnchorage anchorage = AnchorageForcesChecker.GetEndAnchorageLength(input.BeamSections, input.DesignSettings.ALSSettings, Enums.AnchorageEnd.End);

            return anchorage;
        }
    }
}
