/*
 * Builds the list of timber design checks for a beam, using the ULS settings' partial factors
 * chosen per section by material: GammaMSolid, GammaMGlued or GammaMLVL. GetAllCalculations pairs
 * each beam section with its factor and with an Eq_Kmod from the service class and load duration,
 * then passes those parallel lists to the ULSChecker cross-section checks. For stability it uses
 * buckling lengths and Mcr when both critical load factors are NaN. Otherwise it uses the general
 * method on the first-order out-of-plane sections plus linear-summation imperfection checks.
 * GetCompressionBendingChecks reuses the same factor and kmod lists for the combined
 * bending-compression check alone.
 */
using BelveZa.Timber.Library.EN1995_1_1.Checker;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.GlobalStability.Checker;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1;

public static class Chapter6_ULSChecker
{
    /// <summary>
    /// Returns all checks ordered by equation number. The factor lists are built first, so an
    /// unsupported material throws before any check is computed.
    /// </summary>
    public static IReadOnlyList<ITimberCalculation> GetAllCalculations(BelveZaer input)
    {
        var result = new List<ITimberCalculation>();

        // Holds one (factor, section) pair per section in BeamSections order, so a beam that mixes
        // materials gets a different factor on each section.
        var gammaMs = GetGammaMValues(input);

        var eq_kmods = GetEq_Kmods(input);

        // This is the longest length between sections, and only the tension and combined
        // bending-tension checks use it.
        var maxMemberLength = input.BeamSections.GetMaxLengthBetweenBeamSections();

        var moistureControlled = input.DesignSettings.FullyOrPartiallyExposedToPrecipitationAndSolarRadiation;

        result.AddRange(ULSChecker.GetTensionChecks(input.BeamSections, gammaMs, eq_kmods,  maxMemberLength));
        result.AddRange(ULSChecker.GetCompressionChecks(input.BeamSections, gammaMs, eq_kmods));
        result.AddRange(ULSChecker.GetBendingChecks(input.BeamSections, gammaMs, eq_kmods, input.BeamParameters));
        result.AddRange(ULSChecker.GetShearZAxisChecks(input.BeamSections, gammaMs, eq_kmods, input.DesignSettings.DesignCode, moistureControlled));
        result.AddRange(ULSChecker.GetShearYAxisChecks(input.BeamSections, gammaMs, eq_kmods, input.DesignSettings.DesignCode, moistureControlled));
        result.AddRange(ULSChecker.GetCombinedShearChecks(input.BeamSections, gammaMs, eq_kmods, input.DesignSettings.DesignCode, moistureControlled));
        result.AddRange(ULSChecker.GetTorsionChecks(input.BeamSections, gammaMs, eq_kmods, input.DesignSettings.DesignCode));
        result.AddRange(ULSChecker.GetCombinedTorsionShearChecks(input.BeamSections, gammaMs, eq_kmods, input.DesignSettings.DesignCode, moistureControlled));
        result.AddRange(ULSChecker.GetCombinedBendingTensionChecks(input.BeamSections, gammaMs, eq_kmods, maxMemberLength, input.BeamParameters.TaperingProperties));
        result.AddRange(ULSChecker.GetCombinedBendingCompressionChecks(input.BeamSections, gammaMs, eq_kmods, input.BeamParameters.TaperingProperties));

        // The buckling-length route is taken only when neither critical load factor is given, that
        // is, both are NaN. A number in either one, zero included, switches to the general method.
        if (Double.IsNaN(input.BeamParameters.AlphaCr_z) && Double.IsNaN(input.BeamParameters.AlphaCr_LTB))
        {
            // Tapered beams are rejected on this route, so a tapered beam must supply AlphaCr_z or
            // AlphaCr_LTB to be checked. The cross-section checks already collected above are lost
            // with the exception.
            if (input.BeamParameters.TaperingProperties is not null)
            {
                throw new Exception("Tapering properties are not supported using buckling lengths.");
            }

            result.AddRange(ULSChecker.GetCombinedBendingBucklingChecks(input.BeamSections, gammaMs, eq_kmods, input.BeamParameters));
            result.AddRange(ULSChecker.GetLTBChecks(input.BeamSections, gammaMs, input.BeamParameters.Mcr, eq_kmods));
            result.AddRange(ULSChecker.GetLTBAndBucklingChecks(input.BeamSections, gammaMs, input.BeamParameters, eq_kmods));
            result.AddRange(ULSChecker.GetLTBAndBucklingGermanNAChecks(input.BeamSections, gammaMs, input.BeamParameters, eq_kmods));
        }
        else
        {
            // General-method inputs are built over FirstOrderOutOfPlaneBeamSections, while the
            // linear-summation check below keeps the in-plane BeamSections lists.
            var gammaMsForOutOfPlane = GetGammaMValuesForOutOfPlane(input);

            var eq_kmodsForOutOfPlane = GetEq_KmodsForOutOfPlane(input);

            result.AddRange(GeneralMethodChecker.GetGenerealMethodChecks(input.FirstOrderOutOfPlaneBeamSections, input.BeamParameters, gammaMsForOutOfPlane, eq_kmodsForOutOfPlane));
            result.AddRange(ImperfectionChecker.GetLinearSummationChecks(input.BeamSections, input.BeamParameters, gammaMs, eq_kmods));
        }

        // If sections exist but no checks were produced, one EmptyCheck per section keeps the
        // output non-empty. With no sections the list stays empty.
        if (!result.Any() && input.BeamSections.Any()) result.AddRange(input.BeamSections.Select(item => new EmptyCheck(item, EquationType.CrossSectionCheck)));

        // OrderBy is a stable sort, so equal EquationNo values keep their insertion order. For
        // example, numbers 7, 3, 3 come out as 3, 3, 7, with the two 3s in their original order.
        return result.OrderBy(item => item.EquationNo).ToList().AsReadOnly();
    }

    /// <summary>
    /// Returns only the combined bending-compression checks, unsorted, using the same per-section
    /// factors and kmods as GetAllCalculations.
    /// </summary>
    public static IReadOnlyList<ITimberCalculation> GetCompressionBendingChecks(BelveZaer input)
    {
        var result = new List<ITimberCalculation>();

        var gammaMs = GetGammaMValues(input);

        var eq_kmods = GetEq_Kmods(input);

        result.AddRange(ULSChecker.GetCombinedBendingCompressionChecks(input.BeamSections, gammaMs, eq_kmods, input.BeamParameters.TaperingProperties));

        return result;
    }


    /// <summary>
    /// Maps each section's material to its ULS partial factor; for example, a glulam section gets
    /// GammaMGlued. Any other material type throws NotImplementedException.
    /// </summary>
    private static List<(double, BeamSection)> GetGammaMValues(BelveZaer input)
    {
        var result = new List<(double, BeamSection)>();

        foreach (var beamSection in input.BeamSections)
        {
            switch (beamSection.TimberMaterial.Type)
            {
                case MaterialType.SolidTimber:
                    result.Add((input.DesignSettings.ULSSettings.GammaMSolid, beamSection));
                    break;
                case MaterialType.GluedLaminatedTimber:
                    result.Add((input.DesignSettings.ULSSettings.GammaMGlued, beamSection));
                    break;
                case MaterialType.LVL:
                    result.Add((input.DesignSettings.ULSSettings.GammaMLVL, beamSection));
                    break;
                default:
                    throw new NotImplementedException("Material type is not implemented - " + beamSection.TimberMaterial.Type.ToString());
            }
        }

        return result;
    }

    /// <summary>
    /// Builds one Eq_Kmod per section in input order, all sharing the design settings' service
    /// class and load duration.
    /// </summary>
    private static List<Eq_Kmod> GetEq_Kmods(BelveZaer input)
    {
        var result = new List<Eq_Kmod>();

        foreach (var beamSection in input.BeamSections)
        {
            result.Add(new Eq_Kmod(beamSection, input.DesignSettings.ServiceClass, input.DesignSettings.LoadDuration));
        }

        return result;
    }

    /// <summary>
    /// Applies the same material-to-factor mapping as GetGammaMValues to
    /// FirstOrderOutOfPlaneBeamSections.
    /// </summary>
    private static List<(double, BeamSection)> GetGammaMValuesForOutOfPlane(BelveZaer input)
    {
        var result = new List<(double, BeamSection)>();

        foreach (var beamSection in input.FirstOrderOutOfPlaneBeamSections)
        {
            switch (beamSection.TimberMaterial.Type)
            {
                case MaterialType.SolidTimber:
                    result.Add((input.DesignSettings.ULSSettings.GammaMSolid, beamSection));
                    break;
                case MaterialType.GluedLaminatedTimber:
                    result.Add((input.DesignSettings.ULSSettings.GammaMGlued, beamSection));
                    break;
                case MaterialType.LVL:
                    result.Add((input.DesignSettings.ULSSettings.GammaMLVL, beamSection));
                    break;
                default:
                    throw new NotImplementedException("Material type is not implemented - " + beamSection.TimberMaterial.Type.ToString());
            }
        }

        return result;
    }

    private static List<Eq_Kmod> GetEq_KmodsForOutOfPlane(BelveZaer input)
    {
        var result = new List<Eq_Kmod>();

        foreach (var beamSection in input.FirstOrderOutOfPlaneBeamSections)
        {
            result.Add(new Eq_Kmod(beamSection, input.DesignSettings.ServiceClass, input.DesignSettings.LoadDuration));
        }

        return result;
    }
}
