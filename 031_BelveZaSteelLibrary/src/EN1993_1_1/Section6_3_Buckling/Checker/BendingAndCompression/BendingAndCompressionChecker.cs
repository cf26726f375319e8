/*
 * Decides which beam sections get combined bending and compression checks and builds those check
 * objects. The two per-axis methods first ask the general method whether it applies to the whole
 * section list. Only when it does not do they keep the compressed sections that have any bending,
 * and they create one Y-axis or Z-axis check for each. GetST1330Checks filters the sections by its
 * own rule and returns at most one general-method check covering all of them.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using System.Collections.Generic;
using System.Linq;
using Force = GarveZa.Library.Units.Force;
using Number = GarveZa.Library.Units.Number;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression
{
    internal static class BendingAndCompressionChecker
    {
        internal static List<ST1320_BendingAndCompressionYAxis> GetST1320Checks(
            List<BeamSection> beamSections, double gammaM0, double gammaM1, BeamParameters beamParameters)
        {
            List<ST1320_BendingAndCompressionYAxis> list = new List<ST1320_BendingAndCompressionYAxis>();

            // Per-axis checks are built only when the general check reports itself not relevant.
            // It is asked about all sections with both flags false, whatever options
            // GetST1330Checks receives.
            if (ST1330_LB_LTBGeneral.IsCheckRelevant(beamSections, false, false) == false)
            {
                var bss = GetRelevantBeamSections(beamSections);
                // Forces are taken from every section, not only the filtered ones, so each check
                // receives the force distribution along the whole beam.
                var sectionalForces = beamSections.Select(item => item.SectionalForce).ToList();
                foreach (var bs in bss)
                {
                    list.Add(new ST1320_BendingAndCompressionYAxis(bs, sectionalForces, beamParameters, gammaM0, gammaM1));
                }
            }                

            return list;
        }
        internal static List<ST1321_BendingAndCompressionZAxis> GetST1321Checks(
            List<BeamSection> beamSections, double gammaM0, double gammaM1, BeamParameters beamParameters)
        {
            List<ST1321_BendingAndCompressionZAxis> list = new List<ST1321_BendingAndCompressionZAxis>();

            if (ST1330_LB_LTBGeneral.IsCheckRelevant(beamSections, false, false) == false)
            {
                var bss = GetRelevantBeamSections(beamSections);
                var sectionalForces = beamSections.Select(item => item.SectionalForce).ToList();
                foreach (var bs in bss)
                {
                    list.Add(new ST1321_BendingAndCompressionZAxis(bs, sectionalForces, beamParameters, gammaM0, gammaM1));
                }
            }

            return list;
        }

        internal static List<ST1330_LB_LTBGeneral> GetST1330Checks(
            List<BeamSection> beamSections, BeamParameters beamParameters, double gammaM1, bool useGeneralMethodCheckWithAllSectionsTypes)
        {
            List<BeamSection> bss = new List<BeamSection>();

            // With the flag set, a section qualifies if it is compressed or bent about the
            // governing axis (MzEd when the cross-section is rotated, else MyEd). Without the flag
            // it needs both compression and a nonzero MyEd. Example: NEd = 0, MyEd = 12 qualifies
            // only with the flag.
            if (useGeneralMethodCheckWithAllSectionsTypes)
                bss = beamSections.FindAll(item => item.SectionalForce.NEd < 0 || (beamParameters.IsCrossSectionRotated ? item.SectionalForce.MzEd : item.SectionalForce.MyEd) != 0);
            else
                bss = beamSections.FindAll(item => item.SectionalForce.NEd < 0 && item.SectionalForce.MyEd != 0);


            List<ST1330_LB_LTBGeneral> list = new List<ST1330_LB_LTBGeneral>();

            // A frame element with a given Mcr never gets this check; otherwise one check is added
            // when the selection is non-empty and relevant.
            if (bss.Any() 
                && ST1330_LB_LTBGeneral.IsCheckRelevant(bss, useGeneralMethodCheckWithAllSectionsTypes, beamParameters.IsCrossSectionRotated) 
                && (double.IsNaN(beamParameters.Mcr) || beamParameters.IsFrameElement == false) )
            {
                list.Add(new ST1330_LB_LTBGeneral(bss, beamParameters, gammaM1));
            }

            return list;
        }

        /// <summary>
        /// Negative NEd is compression. Example: NEd = -50, MyEd = 0, MzEd = 3 is kept; NEd = 50 is
        /// dropped whatever its moments.
        /// </summary>
        private static List<BeamSection> GetRelevantBeamSections(List<BeamSection> beamSections)
        {
            return beamSections.FindAll(item => item.SectionalForce.NEd < 0 && (item.SectionalForce.MyEd != 0 || item.SectionalForce.MzEd != 0));
        }
    }
}
