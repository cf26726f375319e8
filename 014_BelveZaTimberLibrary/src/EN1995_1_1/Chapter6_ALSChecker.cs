/*
 * Builds the list of timber design checks for a beam, using the ALS settings' GammaMAcc partial
 * factor for every supported material. GetAllCalculations pairs each beam section with its factor
 * and with an Eq_Kmod built from the service class and load duration, then passes those parallel
 * lists to the ULSChecker cross-section checks. Stability is handled one of two ways. When both
 * critical load factors are NaN it uses buckling lengths and Mcr; otherwise it uses the general
 * method on the first-order out-of-plane sections plus linear-summation imperfection checks. The
 * result is ordered by equation number.
 */
using BelveZa.Timber.Library.EN1995_1_1.Checker;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.GlobalStability.Checker;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1;
public static class Chapter6_ALSChecker
{
    /// <summary>
    /// Runs every applicable check and returns them sorted. The partial factor lists are built
    /// first, so an unsupported material type on any section throws before any check is computed.
    /// </summary>
    public static IReadOnlyList<ITimberCalculation> GetAllCalculations(BelveZaer input)
    {
        var result = new List<ITimberCalculation>();

        // Holds one (factor, section) pair per section, in the order of input.BeamSections, so the
        // downstream checks can match each factor to its section.
        var gammaMs = GetGammaMValues(input);

        var eq_kmods = GetEq_Kmods(input);

        // Only the tension checks and the combined bending-tension checks take this length.
        var maxMemberLength = input.BeamSections.GetMaxLengthBetweenBeamSections();

        // The exposure setting goes under this name to the shear, combined shear and torsion-shear
        // checks.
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

        // The buckling-length route runs only when both critical load factors are NaN. If either
        // one holds a number, zero included, the general-method branch runs instead.
        if (Double.IsNaN(input.BeamParameters.AlphaCr_z) && Double.IsNaN(input.BeamParameters.AlphaCr_LTB))
        {
            result.AddRange(ULSChecker.GetCombinedBendingBucklingChecks(input.BeamSections, gammaMs, eq_kmods, input.BeamParameters));
            result.AddRange(ULSChecker.GetLTBChecks(input.BeamSections, gammaMs, input.BeamParameters.Mcr, eq_kmods));
            result.AddRange(ULSChecker.GetLTBAndBucklingChecks(input.BeamSections, gammaMs, input.BeamParameters, eq_kmods));
            result.AddRange(ULSChecker.GetLTBAndBucklingGermanNAChecks(input.BeamSections, gammaMs, input.BeamParameters, eq_kmods));
        }
        else
        {
            // Separate factor and kmod lists are built over FirstOrderOutOfPlaneBeamSections,
            // because the general method works on that section set rather than on BeamSections.
            var gammaMsForOutOfPlane = GetGammaMValuesForOutOfPlane(input);

            var eq_kmodsForOutOfPlane = GetEq_KmodsForOutOfPlane(input);

            result.AddRange(GeneralMethodChecker.GetGenerealMethodChecks(input.FirstOrderOutOfPlaneBeamSections, input.BeamParameters, gammaMsForOutOfPlane, eq_kmodsForOutOfPlane));
            result.AddRange(ImperfectionChecker.GetLinearSummationChecks(input.BeamSections, input.BeamParameters, gammaMs, eq_kmods));
        }

        // Fallback: if sections exist but no checks were produced, one EmptyCheck is added per
        // section. With no sections the result stays empty.
        if (!result.Any() &&  input.BeamSections.Any()) result.AddRange(input.BeamSections.Select(item => new EmptyCheck(item, EquationType.CrossSectionCheck)));

        // OrderBy is a stable sort, so equal EquationNo values keep their insertion order. For
        // example, checks numbered 5, 2, 2 come out as 2, 2, 5, with the two 2s unchanged relative
        // to each other.
        return result.OrderBy(item => item.EquationNo).ToList().AsReadOnly();
    }


    /// <summary>
    /// Every supported material gets the same GammaMAcc here, so the switch's only effect is to
    /// reject other material types with NotImplementedException.
    /// </summary>
    private static List<(double, BeamSection)> GetGammaMValues(BelveZaer input)
    {
        var result = new List<(double, BeamSection)>();

        foreach (var beamSection in input.BeamSections)
        {
            switch (beamSection.TimberMaterial.Type)
            {
                case MaterialType.SolidTimber:
                    result.Add((input.DesignSettings.ALSSettings.GammaMAcc, beamSection));
                    break;
                case MaterialType.GluedLaminatedTimber:
                    result.Add((input.DesignSettings.ALSSettings.GammaMAcc, beamSection));
                    break;
                case MaterialType.LVL:
                    result.Add((input.DesignSettings.ALSSettings.GammaMAcc, beamSection));
                    break;
                default:
                    throw new NotImplementedException("Material type is not implemented - " + beamSection.TimberMaterial.Type.ToString());
            }
        }

        return result;
    }

    /// <summary>
    /// Applies the same rule as GetGammaMValues to FirstOrderOutOfPlaneBeamSections.
    /// </summary>
    private static List<(double, BeamSection)> GetGammaMValuesForOutOfPlane(BelveZaer input)
    {
        var result = new List<(double, BeamSection)>();

        foreach (var beamSection in input.FirstOrderOutOfPlaneBeamSections)
        {
            switch (beamSection.TimberMaterial.Type)
            {
                case MaterialType.SolidTimber:
                    result.Add((input.DesignSettings.ALSSettings.GammaMAcc, beamSection));
                    break;
                case MaterialType.GluedLaminatedTimber:
                    result.Add((input.DesignSettings.ALSSettings.GammaMAcc, beamSection));
                    break;
                case MaterialType.LVL:
                    result.Add((input.DesignSettings.ALSSettings.GammaMAcc, beamSection));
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
