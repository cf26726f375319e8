/*
 * Builds the serviceability check lists: deflection checks for simple beams, deflection checks for
 * cantilevers, and an optional natural frequency check. Each method returns a new list that stays
 * empty when its flag is false, so callers can always iterate the result. The two deflection
 * methods use the same filter: a section qualifies only if UyEd or UzEd is nonzero and its
 * BeamType matches. Each qualifying section gets one check object, and every check object receives
 * the same DesignSettings.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
using BelveZa.Timber.Library.EN1995_1_1.Section7_NaturalFrequency;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Settings;

namespace BelveZa.Timber.Library.EN1995_1_1.Checker
{
    internal static class SLSChecker
    {

        internal static List<SE2000_DeflectionBeam> GetSE2000Checks(List<BeamSection> beamSections, bool check_u, DesignSettings designSettings)
        {
            // Sections whose two deflection components are both exactly zero are skipped. The
            // filter runs even when check_u is false.
            var beams = beamSections.FindAll(item => (item.SectionalForce.UyEd != 0 || item.SectionalForce.UzEd != 0) && item.BeamType == Enums.BeamType.Beam);

            List<SE2000_DeflectionBeam> se2000Checks = new List<SE2000_DeflectionBeam>();
            if (check_u)
            {
                foreach (var beam in beams)
                {
                    se2000Checks.Add(new SE2000_DeflectionBeam(beam, designSettings));
                }
            }

            return se2000Checks;
        }

        internal static List<SE2001_DeflectionCantilever> GetSE2001Checks(List<BeamSection> beamSections, bool check_u, DesignSettings designSettings)
        {
            // Same filter as GetSE2000Checks but for Cantilever sections, so a section can land in
            // only one of the two deflection lists.
            var beams = beamSections.FindAll(item => (item.SectionalForce.UyEd != 0 || item.SectionalForce.UzEd != 0) && item.BeamType == Enums.BeamType.Cantilever);

            List<SE2001_DeflectionCantilever> se2001Checks = new List<SE2001_DeflectionCantilever>();
            if (check_u)
            {
                foreach (var beam in beams)
                {
                    se2001Checks.Add(new SE2001_DeflectionCantilever(beam, designSettings));
                }
            }

            return se2001Checks;
        }

        /// <summary>
        /// Returns at most one check; the frequency and its limit are passed through as given.
        /// </summary>
        internal static List<SLS_NaturalFrequency> GetNaturalFrequencyChecks(bool check_fn, double naturalFrequency, double naturalFrequencyLimit)
        {
            List<SLS_NaturalFrequency> naturalFrequencyChecks = new List<SLS_NaturalFrequency>();
            if (check_fn)
            {
                naturalFrequencyChecks.Add(new SLS_NaturalFrequency(naturalFrequency, naturalFrequencyLimit));
            }

            return naturalFrequencyChecks;
        }
    }
}
