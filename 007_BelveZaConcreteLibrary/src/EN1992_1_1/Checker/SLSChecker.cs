/*
 * Builds the serviceability checks for stress limitation, crack width, natural frequency and
 * deflection. Each is switched on by its own flag, and a false flag yields an empty list. Stress
 * and crack-width checks share a reduced set of sections, one per rounded bending direction,
 * chosen by GetRelevantBeamSectionsForSigmaAndWk. Deflection checks are split by beam type, with
 * beams and cantilevers going to separate check classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_NaturalFrequency;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1.Checker;

internal static class SLSChecker
{
    internal static List<Section7_2> GetStressLimitationChecks(List<BeamSection> beamSections, bool check_SigmaS, Models.Settings.SLSSettings slsSettings)
    {
        var stressLimitChecks = new List<Section7_2>();
        if (check_SigmaS)
        {
            var relevantBeamSectionsForSigmaAndWk = GetRelevantBeamSectionsForSigmaAndWk(beamSections);
            foreach (var item in relevantBeamSectionsForSigmaAndWk)
            {
                // The SLS forces are taken as quasi-permanent, so M0,Eqp / M0,Ed = 1.
                stressLimitChecks.Add(Section7_2.Create(item, slsSettings, 1));
            }
        }
        return stressLimitChecks;
    }
    internal static List<Section7_3_4> GetCrackWidthChecks(List<BeamSection> beamSections, bool check_wk, Models.Settings.DesignSettings designSettings)
    {
        var crackWidthChecks = new List<Section7_3_4>();
        if (check_wk)
        {
            var relevantBeamSectionsForSigmaAndWk = GetRelevantBeamSectionsForSigmaAndWk(beamSections);
            foreach (var item in relevantBeamSectionsForSigmaAndWk)
            {
                // The crack-width calculation is delegated to the design code object held in the
                // settings, so that object decides how the check is computed.
                crackWidthChecks.Add(designSettings.DesignCode.GetSection7_3_4_CrackWidths(item, designSettings.SLSSettings));
            }
        }
        return crackWidthChecks;
    }
    internal static List<SLS_NaturalFrequency> GetNaturalFrequencyChecks(bool check_fn, double? naturalFrequency, double naturalFrequencyLimit)
    {
        var naturalFrequencyChecks = new List<SLS_NaturalFrequency>();
        // At most one check is produced. None is produced when no frequency value was supplied,
        // even if check_fn is set.
        if (check_fn && naturalFrequency.HasValue)
        {
            naturalFrequencyChecks.Add(new(naturalFrequency.Value, naturalFrequencyLimit));
        }
        return naturalFrequencyChecks;
    }
    internal static List<SE2000_DeflectionBeam> GetSE2000Checks(List<BeamSection> beamSections, bool check_u, Models.Settings.DesignSettings designSettings)
    {
        var se2000ChecksList = new List<SE2000_DeflectionBeam>();
        if (check_u)
        {
            // Only sections typed as Beam are taken here. Cantilevers get SE2001 checks in the
            // next method, and any other beam type gets no deflection check.
            foreach (var item in beamSections.Where(item => item.BeamType == BeamType.Beam))
            {
                se2000ChecksList.Add(new(item,designSettings.SLSSettings));
            }
        }
        return se2000ChecksList;
    }
    internal static List<SE2001_DeflectionCantilever> GetSE2001Checks(List<BeamSection> beamSections, bool check_u, Models.Settings.DesignSettings designSettings)
    {
        var se2001ChecksList = new List<SE2001_DeflectionCantilever>();
        if (check_u)
        {
            foreach (var item in beamSections.Where(item => item.BeamType == BeamType.Cantilever))
            {
                se2001ChecksList.Add(new(item, designSettings.SLSSettings));
            }
        }
        return se2001ChecksList;
    }
    /// <summary>
    /// Picks, for each bending direction, the section with the largest resultant moment. Sections
    /// with no moment about either axis are left out entirely.
    /// </summary>
    private static List<BeamSection> GetRelevantBeamSectionsForSigmaAndWk(List<BeamSection> beamSections)
    {
        var myOrMzEdNeZero = beamSections.FindAll(item => !(item.SectionalForce.MyEd == 0 && item.SectionalForce.MzEd == 0));
        var angleMagnitudString = new List<(double Angle, double Magnitude, BeamSection BeamSection)>();

        foreach (var item in myOrMzEdNeZero)
        {
            // Gives the direction of the moment vector in whole degrees from atan2(MzEd, MyEd).
            // For example, MyEd 0 and MzEd -30 gives -90, which is shifted to 270; MyEd 100 and
            // MzEd 1 gives 0.57, which rounds to 1.
            var angle = Math.Round(Math.Atan2(item.SectionalForce.MzEd, item.SectionalForce.MyEd) * 180 / Math.PI, 0);
            angle = angle < 0 ? angle + 360 : angle;
            // Length of the resultant moment; for example, MyEd 30 and MzEd 40 gives 50.
            var magnitude = Math.Sqrt(item.SectionalForce.MyEd * item.SectionalForce.MyEd + item.SectionalForce.MzEd * item.SectionalForce.MzEd);
            angleMagnitudString.Add((angle, magnitude, item));
        }
        // Grouping on the rounded angle keeps one section per direction, the one with the largest
        // magnitude. Ties in magnitude keep the earliest section, and the groups come out in order
        // of first occurrence.
        var result2 = angleMagnitudString
            .GroupBy(v => v.Angle)
            .Select(g => g.OrderByDescending(v => v.Magnitude).First()).ToList();

        return result2.Select(v => v.BeamSection).ToList();
    }
}
