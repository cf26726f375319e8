/*
 * Builds the fire-design checks for a beam whose sections all share one concrete section. A caller
 * gets the Annex A temperature object first and passes it to GetDamagedZonesCalculator. It then
 * passes both results to GetReducedConcreteSectionHelpers, and hands those helpers to
 * GetAllCalculations and the two anchorage methods; each step needs the previous step's output, so
 * this order is fixed. Settings and the design code are read from the input's DesignSettings on
 * every call and are not cached. ShearDesignerFire plugs fire-specific shear calculations into the
 * shared ShearDesigner.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Checker;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_3_ReinforcingSteel;
using BelveZa.Concrete.Library.EN1992_1_2.Section9_2_Anchorage;

using BelveZa.Concrete.Library.Enums;

using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;


namespace BelveZa.Concrete.Library.EN1992_1_2;

public class EN1992_1_2_Fire
{
    /// <summary>
    /// Asks the design code for its Annex A temperature object for the single concrete section;
    /// GetConcreteSection throws first unless exactly one distinct section is present.
    /// </summary>
    public AnnexA GetAnnexA_Temperature(BelveZaer input)
    {
        return input.DesignSettings.DesignCode.GetAnnexA(GetConcreteSection(input), input.DesignSettings.FireSettings);
    }

    public IDamagedZonesCalculator GetDamagedZonesCalculator(BelveZaer input, AnnexA annexA_Temperature)
    {
        // Lets the interface's factory choose the calculator from the temperature object, the
        // single concrete section, the fire settings and the design code's concrete fire
        // parameters.
        return IDamagedZonesCalculator.DamagedZonesCalculatorFactory(
            annexA_Temperature, GetConcreteSection(input),
            input.DesignSettings.FireSettings, null, input.DesignSettings.DesignCode.GetSection3_2_2_ConcreteFireParameters());
    }

    public ReducedConcreteSectionHelpers GetReducedConcreteSectionHelpers(BelveZaer input, AnnexA annexA_Temperature, IDamagedZonesCalculator damagedZonesCalculator)
    {
        Section3_2_3 section3_2_3 = input.DesignSettings.DesignCode.GetSection3_2_3();
        // First throws InvalidOperationException when BeamSections is empty, so an empty beam
        // never reaches the helpers.
        var firstConcreteSection = input.BeamSections.First().ConcreteSection;
        // Requires every beam section to hold the very same section object, not merely an equal
        // one; otherwise the generic exception below is thrown.
        var allBeamSectionsHaveTheSameConcreteSection = input.BeamSections.TrueForAll(item => ReferenceEquals(item.ConcreteSection, firstConcreteSection));
        if (allBeamSectionsHaveTheSameConcreteSection)
        {
            // The helpers are built from the first section alone, which is why the identity check
            // above must pass first.
            return new ReducedConcreteSectionHelpers(annexA_Temperature, damagedZonesCalculator, section3_2_3, firstConcreteSection, input.DesignSettings.DesignCode.GetSection3_2_2_ConcreteFireParameters());
        }
        else throw new Exception("Some concrete sections are different");
    }


    /// <summary>
    /// Collects every fire check into one list, then sorts it by equation number; OrderBy is
    /// stable, so checks that share a number keep the order in which they are added here.
    /// </summary>
    public IReadOnlyList<IConcreteCalculation> GetAllCalculations(BelveZaer input, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
    {
        var calculations = new List<IConcreteCalculation>();

        var gammaSfi = input.DesignSettings.FireSettings.GammaSfi;
        var beamSections = input.BeamSections;

        var designSettings = input.DesignSettings;

        // The axial and uniaxial bending groups are controlled by CalculateAll, while the two
        // biaxial groups below are controlled by IncludeCombinedBendingAcc5_8_9Fire instead.
        // Tension receives only the partial factor gammaSfi rather than the whole fire settings.
        calculations.AddRange(AxialForceChecker.GetTensionChecks(beamSections, gammaSfi, reducedConcreteSectionHelpers, designSettings.CalculateAll));
        calculations.AddRange(AxialForceChecker.GetCompressionChecks(beamSections, designSettings.FireSettings, reducedConcreteSectionHelpers, designSettings.CalculateAll));

        calculations.AddRange(BendingMomentChecker.GetPosBendingMomentChecks(beamSections, designSettings.FireSettings, reducedConcreteSectionHelpers, designSettings.CalculateAll));

        calculations.AddRange(BendingMomentChecker.GetNegBendingMomentChecks(beamSections, designSettings.FireSettings, reducedConcreteSectionHelpers, designSettings.CalculateAll));

        calculations.AddRange(BendingMomentChecker.GetBiaxialBendingAndAxialForceChecks(beamSections, designSettings.FireSettings, reducedConcreteSectionHelpers, designSettings.IncludeCombinedBendingAcc5_8_9Fire));

        calculations.AddRange(BendingMomentChecker.GetBiaxialBendingAndAxialForce_5_8_9Checks(beamSections, designSettings.FireSettings, reducedConcreteSectionHelpers, designSettings.IncludeCombinedBendingAcc5_8_9Fire));

        // Shear goes through ShearDesignerFire so that the base designer's selection yields the
        // fire variants; only the calculations it reports as relevant are added.
        var shearDesigner = new ShearDesignerFire(input.BeamSections, input.DesignSettings.FireSettings, input.DesignSettings, reducedConcreteSectionHelpers);
        calculations.AddRange(shearDesigner.RelevantShearCalculations);

        // All five torsion groups take both the fire settings and the full design settings.
        calculations.AddRange(TorsionChecker.GetTorsionStirrupsChecks(beamSections, designSettings.FireSettings, designSettings, reducedConcreteSectionHelpers));
        calculations.AddRange(TorsionChecker.GetTorsionLongitudinalChecks(beamSections, designSettings.FireSettings, designSettings, reducedConcreteSectionHelpers));
        calculations.AddRange(TorsionChecker.GetTorsionShearStirrupChecks(beamSections, designSettings.FireSettings, designSettings, reducedConcreteSectionHelpers));
        calculations.AddRange(TorsionChecker.GetTorsionShearStirrupConcreteChecks(beamSections, designSettings.FireSettings, designSettings, reducedConcreteSectionHelpers));
        calculations.AddRange(TorsionChecker.GetTorsionBendingChecks(beamSections, designSettings.FireSettings, designSettings, reducedConcreteSectionHelpers));

        return calculations.OrderBy(item => item.EquationNo).ToList().AsReadOnly();
    }


    /// <summary>
    /// Runs the end-anchorage check for the start end; GetAnchorageForcesEnd is identical except
    /// that it passes AnchorageEnd.End.
    /// </summary>
    public Section9_2_1_4_TensionReinforcementAnchorage_Fire GetAnchorageForcesStart(BelveZaer input, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
    {
        var anchorage = Checker.EndAnchorageChecker.GetEndAnchorageChecks(
            input.BeamSections, input.DesignSettings.FireSettings, AnchorageEnd.Start, reducedConcreteSectionHelpers);

        return anchorage;

    }

    public Section9_2_1_4_TensionReinforcementAnchorage_Fire GetAnchorageForcesEnd(BelveZaer input, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
    {
        var anchorage = Checker.EndAnchorageChecker.GetEndAnchorageChecks(
            input.BeamSections, input.DesignSettings.FireSettings, AnchorageEnd.End, reducedConcreteSectionHelpers);

        return anchorage;

    }


    /// <summary>
    /// Returns the one concrete section shared by the beam sections, compared through Distinct with
    /// the section type's own equality. A null input, null or empty BeamSections, or two or more
    /// distinct sections all end in the same exception.
    /// </summary>
    private static IConcreteSection GetConcreteSection(BelveZaer input)
    {
        var concreteSections = input?.BeamSections?.Select(item => item.ConcreteSection).
            Distinct().ToList();
        if (concreteSections == null || concreteSections.Count != 1)
        {
            throw new Exception("Multiple ConcreteSections is not Implemented");
        }
        return concreteSections.First();
    }
}



/// <summary>
/// Reuses ShearDesigner and overrides its per-section factory methods, so that wherever the base
/// calls them it gets fire versions built with the reduced-section helpers. The two
/// without-stirrups axis checks come from the design code, which lets a code substitute its own;
/// the rest are constructed directly, and only the concrete-strut variants receive the design code.
/// </summary>
internal class ShearDesignerFire(List<BeamSection> beamSections,
            FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) : ShearDesigner(beamSections, fireSettings, designSettings)
{
    private FireSettings FireSettings { get; } = fireSettings;

    private ReducedConcreteSectionHelpers ReducedConcreteSectionHelpers { get; } = reducedConcreteSectionHelpers;


    protected override IConcreteCalculation GetSection6_2_2_WithoutStirrups_YAxis(BeamSection beamSection)
        => DesignSettings.DesignCode.GetSection6_2_2_WithoutStirrups_YAxis_Fire(beamSection, FireSettings, DesignSettings, ReducedConcreteSectionHelpers);

    protected override IConcreteCalculation GetSection6_2_2_WithoutStirrups_ZAxis(BeamSection beamSection)
        => DesignSettings.DesignCode.GetSection6_2_2_WithoutStirrups_ZAxis_Fire(beamSection, FireSettings, DesignSettings, ReducedConcreteSectionHelpers);

    protected override IConcreteCalculation GetSection6_2_2_WithoutStirrups_BiaxialShear(BeamSection beamSection)
        => new Section6_2_2_WithoutStirrups_BiaxialShear_Fire(beamSection, FireSettings, DesignSettings, ReducedConcreteSectionHelpers);

    protected override IConcreteCalculation GetSection6_2_3_WithStirrups_YAxis(BeamSection beamSection)
        => new Section6_2_3_WithStirrups_YAxis_Fire(beamSection, FireSettings, ReducedConcreteSectionHelpers);


    protected override IConcreteCalculation GetSection6_2_3_WithStirrups_ZAxis(BeamSection beamSection)
        => new Section6_2_3_WithStirrups_ZAxis_Fire(beamSection, FireSettings, ReducedConcreteSectionHelpers);


    protected override IConcreteCalculation GetSection6_2_3_WithStirrups_BiaxialShear(BeamSection beamSection)
        => new Section6_2_3_WithStirrups_BiaxialShear_Fire(beamSection, FireSettings, ReducedConcreteSectionHelpers);


    protected override IConcreteCalculation GetSection6_2_3_WithStirrupsConcrete_YAxis(BeamSection beamSection)
        => new Section6_2_3_WithStirrupsConcrete_YAxis_Fire(beamSection, FireSettings, DesignSettings.DesignCode, ReducedConcreteSectionHelpers);


    protected override IConcreteCalculation GetSection6_2_3_WithStirrupsConcrete_ZAxis(BeamSection beamSection)
        => new Section6_2_3_WithStirrupsConcrete_ZAxis_Fire(beamSection, FireSettings, DesignSettings.DesignCode, ReducedConcreteSectionHelpers);

    protected override IConcreteCalculation GetSection6_2_3_WithStirrupsConcrete_BiaxialShear(BeamSection beamSection)
        => new Section6_2_3_WithStirrupsConcrete_BiaxialShear_Fire(beamSection, FireSettings, DesignSettings.DesignCode, ReducedConcreteSectionHelpers);
}
