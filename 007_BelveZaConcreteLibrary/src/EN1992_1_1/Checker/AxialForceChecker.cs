/*
 * Turns beam sections into axial-force checks by the sign of the design axial force NEd. Sections
 * with NEd above zero get a tension check built with gammaS, sections below zero get a compression
 * check built with the design factors, and sections with NEd exactly zero get neither. With
 * calculateAll false, each method keeps only its governing section and so returns at most one
 * check.
 */
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Checker;
internal static class AxialForceChecker
{
    internal static List<TensionCalculation> GetTensionChecks(List<BeamSection> beamSections, double gammaS, bool calculateAll)
    {
        var tensionCalculations = new List<TensionCalculation>();
        var tensionBeamSections = beamSections.FindAll(item => item.SectionalForce.NEd > 0);
        if (!calculateAll && tensionBeamSections != null && tensionBeamSections.Count > 0)
		{
			// The largest positive NEd governs. OrderByDescending is stable, so among equal values
			// the earliest section in the input is kept.
			tensionBeamSections = tensionBeamSections.OrderByDescending(item => item.SectionalForce.NEd).Take(1).ToList();
        }
        //Hier beginnt die eigentliche Zug-Berechnung
        foreach (BeamSection item in tensionBeamSections)
        {
            tensionCalculations.Add(new(item, gammaS));
        }
        return tensionCalculations;
    }
    internal static List<CompressionCalculation> GetCompressionChecks(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, bool calculateAll)
    {
        var compressionCalculations = new List<CompressionCalculation>();
        var compressionBeamSections = beamSections.FindAll(item => item.SectionalForce.NEd < 0);
        if (!calculateAll && compressionBeamSections != null && compressionBeamSections.Count > 0)
        {
            // Ascending order puts the most negative NEd, the largest compression, first; for
            // example, -800 is kept over -200.
            compressionBeamSections = compressionBeamSections.OrderBy(item => item.SectionalForce.NEd).Take(1).ToList();
        }
        foreach (BeamSection beamSection in compressionBeamSections)
        {
            compressionCalculations.Add(new(beamSection, designFactors));
        }
        return compressionCalculations;
    }
}
