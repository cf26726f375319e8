/*
 * Runs the torsional buckling check for class 4 sections. It shares all of its computation with
 * ST_TorsionalBucklingBase. It adds the equation number and description, and a relevance test that
 * admits class 4 only.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_4_TorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling
{
    public class ST1311_TorsionalBuckling : ST_TorsionalBucklingBase
    {
        public override int EquationNo { get; } = 1311;
        public override string Description { get; } = "Torsional Buckling Resistance (EN 1993-1-1 6.3.1.4) - Class 4";

        /// <summary>
        /// Hands Ncr_TF and Ncr_T to the base, which derives the governing Ncr from them.
        /// </summary>
        public ST1311_TorsionalBuckling(BeamSection beamSection, 
            double gammaM1, BeamParameters beamParameters) : 
            base(beamSection, gammaM1, beamParameters.Ncr_TF, beamParameters.Ncr_T) { }

        /// <summary>
        /// A section is relevant only if it is class 4, compressed (NEd &lt; 0) and accepted by
        /// Section6_3_1_4. Example: a class 2 section returns false here and is handled by ST1310.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, BeamParameters beamParameters)
        {
            if (beamSection.Classification != CrossSectionClassification.Class4)
                return false;
            if (beamSection.SectionalForce.NEd >= 0)
                return false;
            if (Section6_3_1_4.IsCheckRelevant(beamSection) == false)
                return false;
            return true;
        }
    }
}
