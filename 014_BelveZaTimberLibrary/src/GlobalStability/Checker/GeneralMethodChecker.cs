/*
 * Builds one stability check per beam section that carries compression or bending, in two
 * versions: a normal design check and a fire design check. Both methods use the same filter and
 * return the checks in the input order. The normal version also looks up each section's gammaM and
 * kmod entries from lists that run alongside the sections.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.GlobalStability.Checker;

public static class GeneralMethodChecker
{
    public static IReadOnlyList<DecoupledGeneralMethod> GetGenerealMethodChecks(List<BeamSection> beamSections, BeamParameters beamParameters, List<(double gammaM, BeamSection beamSection)> gammaMValues, List<Eq_Kmod> eq_Kmods)
    {
        // Keeps a section if NEd is compressive (below zero), if MyEd is non-zero, or if MzEd is
        // non-zero for first-order forces only. For example, NEd = +10, MyEd = 0 and MzEd = 5 from
        // second-order forces is dropped.
        List<BeamSection> filteredList = beamSections.FindAll(item => (item.SectionalForce.NEd < 0 || item.SectionalForce.MyEd != 0) || (item.SectionalForce.MzEd != 0 && item.SectionalForce.SectionalForceType == Enums.SectionalForceType.FirstOrder ));
        List<DecoupledGeneralMethod> CheckResults = [];
        double gammaM;
        Eq_Kmod eq_Kmod;
        foreach ( BeamSection item in filteredList)
        {
            // Matching uses ==. Find returns the default tuple when no pair matches, so such a
            // section gets gammaM = 0.
            gammaM = gammaMValues.Find(item2 => item2.beamSection == item).gammaM;
            // The ! only silences the nullable warning. A section with no matching Eq_Kmod entry
            // passes null to the check.
            eq_Kmod = eq_Kmods.Find(item2 => item2.BeamSection == item)!;
            CheckResults.Add(new(item, beamParameters, gammaM, eq_Kmod));
        }
        return CheckResults;
    }

    public static IReadOnlyList<DecoupledGeneralMethodFire> GetGenerealMethodFireChecks(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMFi, Section4_2_2Base reducedTimberSectionCalculator)
    {
        List<BeamSection> filteredList = beamSections.FindAll(item => (item.SectionalForce.NEd < 0 || item.SectionalForce.MyEd != 0) || (item.SectionalForce.MzEd != 0 && item.SectionalForce.SectionalForceType == Enums.SectionalForceType.FirstOrder ));
        List<DecoupledGeneralMethodFire> CheckResults = [];
        foreach ( BeamSection item in filteredList)
        {
            CheckResults.Add(new(item, beamParameters, gammaMFi, reducedTimberSectionCalculator));
        }
        return CheckResults;
    }
}
