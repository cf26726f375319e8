/*
 * Builds the serviceability check lists. Each method returns an empty list when its flag is false;
 * otherwise it returns one deflection check per matching section or a single frequency check.
 */
using BelveZa.Steel.Library.Models;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;

internal static class SLSChecker
{
	internal static List<SE2000_DeflectionBeam> GetSE2000Checks(List<BeamSection> beamSections, bool CheckSLS_U, double relativeDeflectionLimit)
	{
		List<SE2000_DeflectionBeam> se2000s = new List<SE2000_DeflectionBeam>();
		if (CheckSLS_U == true)
		{
			// Sections are split by BeamType, so two Beam sections and one Cantilever section give
			// two SE2000 checks and one SE2001 check. Sections of any other type get neither
			// check.
			foreach (BeamSection item in beamSections.Where(item => item.BeamType == Enums.BeamType.Beam))
			{
				se2000s.Add(new SE2000_DeflectionBeam(item, relativeDeflectionLimit));
			}
		}
		return se2000s;
	}
	internal static List<SE2001_DeflectionCantilever> GetSE2001Checks(List<BeamSection> beamSections, bool CheckSLS_U, double relativeDeflectionLimit_Cantilever)
	{
		List<SE2001_DeflectionCantilever> se2001s = new List<SE2001_DeflectionCantilever>();
		if (CheckSLS_U == true)
		{
			foreach (BeamSection item in beamSections.Where(item => item.BeamType == Enums.BeamType.Cantilever))
			{
				se2001s.Add(new SE2001_DeflectionCantilever(item, relativeDeflectionLimit_Cantilever));
			}
		}
		return se2001s;
	}
	internal static List<SE2010_NaturalFrequency> GetSE2010Checks(bool CheckSLS_Fn, double naturalFrequency, double naturalFrequencyLimit)
	{
		List<SE2010_NaturalFrequency> se2010s = new List<SE2010_NaturalFrequency>();
		if (CheckSLS_Fn == true)
		{
			// The frequency check is not tied to a section, so it adds at most one item.
			se2010s.Add(new SE2010_NaturalFrequency(naturalFrequency, naturalFrequencyLimit));
		}
		return se2010s;
	}
}
