/*
 * Builds the lists of combined bending-and-axial-force checks for the three FR306x check types
 * from a set of beam sections. Each Get method first keeps only sections whose sectional force has
 * at least two nonzero components among MyEd, MzEd and NEd. It then passes each kept section, with
 * the same gammaMFi and ky_theta, to that check class's IsCheckRelevant, and creates a check
 * object only for sections that pass. The input order is kept in each output list, and an empty
 * input yields an empty list.
 */
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndAxialForce;

/// <summary>
/// Checker for fire bending and compression per EN 1993-1-2 4.2.3.5.
/// </summary>
internal static class BendingAndCompressionChecker
{
    internal static List<FR3060_BendingAndAxialForce> GetCS1060Checks(List<BeamSection> beamSections, double gammaMFi,
        double ky_theta)
    {
        // FindAll returns a new list, so the caller's list is not changed by the filtering.
        List<BeamSection> topFlangeLoadedBeamSections =
            beamSections.FindAll(item => IsRelevantSectionalForce(item.SectionalForce));
        List<FR3060_BendingAndAxialForce> cs1060Checks = [];

        foreach (BeamSection beamSection in topFlangeLoadedBeamSections)
        {
            // A section that passed the force filter can still be rejected here, so both tests
            // must hold for a check to be created.
            if (FR3060_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaMFi, ky_theta))
            {
                cs1060Checks.Add(new FR3060_BendingAndAxialForce(beamSection, gammaMFi,
                    ky_theta));
            }
        }
        return cs1060Checks;
    }

    internal static List<FR3061_BendingAndAxialForce> GetCS1061Checks(List<BeamSection> beamSections,
        double gammaMFi,
        double ky_theta)
    {
        List<BeamSection> topFlangeLoadedBeamSections =
            beamSections.FindAll(item => IsRelevantSectionalForce(item.SectionalForce));
        List<FR3061_BendingAndAxialForce> cs1061Checks = [];

        foreach (BeamSection beamSection in topFlangeLoadedBeamSections)
        {
            if (FR3061_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaMFi, ky_theta))
            {
                cs1061Checks.Add(new FR3061_BendingAndAxialForce(beamSection, gammaMFi,
                    ky_theta));
            }
        }
        return cs1061Checks;
    }

    internal static List<FR3062_BendingAndAxialForce> GetCS1062Checks(List<BeamSection> beamSections,
        double gammaMFi,
        double ky_theta)
    {
        List<BeamSection> topFlangeLoadedBeamSections =
            beamSections.FindAll(item => IsRelevantSectionalForce(item.SectionalForce));
        List<FR3062_BendingAndAxialForce> cs1062Checks = [];

        foreach (BeamSection beamSection in topFlangeLoadedBeamSections)
        {
            if (FR3062_BendingAndAxialForce.IsCheckRelevant(beamSection, gammaMFi, ky_theta))
            {
                cs1062Checks.Add(new FR3062_BendingAndAxialForce(beamSection, gammaMFi,
                    ky_theta));
            }
        }
        return cs1062Checks;
    }

    // Helper: Prüft ob SectionalForce für relevante Checks in Frage kommt
    // Combined Bending and Compression check only when *at least two* loads are nonzero
    private static bool IsRelevantSectionalForce(this SectionalForce sectionalForce)
    {
        // NaN compares unequal to zero, so a NaN component counts as present. Example: MyEd = 12,
        // MzEd = 0, NEd = -40 gives count 2 and the section is kept, while MyEd = 12 alone gives 1
        // and the section is dropped.
        bool hasMyEd = sectionalForce.MyEd != 0;
        bool hasMzEd = sectionalForce.MzEd != 0;
        bool hasNEd = sectionalForce.NEd != 0;

        int count = 0;
        if (hasMyEd) count++;
        if (hasMzEd) count++;
        if (hasNEd) count++;

        return count > 1;
    }
}
