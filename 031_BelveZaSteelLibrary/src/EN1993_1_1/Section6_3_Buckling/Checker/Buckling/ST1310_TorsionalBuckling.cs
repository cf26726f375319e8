/*
 * Runs the torsional buckling check for sections of class 1 to 3. All the computation happens in
 * ST_TorsionalBucklingBase. This class supplies the equation number and description, and a
 * relevance test the caller can use before creating it.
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
    public class ST1310_TorsionalBuckling : ST_TorsionalBucklingBase
    {
        public override int EquationNo { get; } = 1310;
        public override string Description { get; } = "Torsional Buckling Resistance (EN 1993-1-1 6.3.1.4)";

        /// <summary>
        /// Passes both critical forces from the beam parameters on, and the base combines them into
        /// one Ncr.
        /// </summary>
        public ST1310_TorsionalBuckling(BeamSection beamSection, double gammaM1, BeamParameters beamParameters) : 
            base(beamSection, gammaM1, beamParameters.Ncr_TF, beamParameters.Ncr_T) { }

        /// <summary>
        /// A section is relevant only if it is class 1, 2 or 3, is in compression (NEd &lt; 0) and
        /// passes Section6_3_1_4's own test. Example: a class 4 section or NEd = 0 returns false.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection, BeamParameters beamParameters)
        {
            if(beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2
                && beamSection.Classification != CrossSectionClassification.Class3)
                return false;
            if (beamSection.SectionalForce.NEd >= 0)
                return false;
            if (Section6_3_1_4.IsCheckRelevant(beamSection) == false)
                return false;
            return true;
        }
    }
}
