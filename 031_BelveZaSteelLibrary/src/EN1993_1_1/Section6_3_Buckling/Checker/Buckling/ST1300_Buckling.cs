/*
 * Four flexural buckling checks for compressed members, split by cross-section class (1 to 3, or
 * 4) and by axis (Y or Z). Each class has a static IsCheckRelevant filter, which BucklingChecker
 * calls before constructing the check. Each constructor hands the shared base the matching
 * critical force from BeamParameters and a flag for the axis. A compressed section of class 1 to 4
 * therefore gets exactly one Y-axis check and one Z-axis check.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Helpers;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling
{
    public class ST1300_Buckling : ST_BucklingBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, BeamParameters beamParameters)
        {
            // Classes 1, 2 and 3 pass; class 4 and any other classification value return false
            // here.
            if(beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2 && beamSection.Classification != CrossSectionClassification.Class3) return false;
            // Compression is negative in this code, so an NEd of zero or a tensile NEd such as +50
            // gives false, while -50 passes.
            if(beamSection.SectionalForce.NEd >= 0) return false;
            return true;
        }
        public override int EquationNo { get; } = 1300;
        public override string Description { get; } = $"Buckling Resistance Y-Axis (EN 1993-1-1 6.3.1)";
        /// <summary>
        /// Ncr_y together with true selects the Y-axis; the Z-axis classes pass Ncr_z with false
        /// instead.
        /// </summary>
        public ST1300_Buckling(BeamSection beamSection, double gammaM1, BeamParameters beamParameters)
            : base(beamSection, gammaM1, beamParameters.Ncr_y, true) { }
    }


    public class ST1301_Buckling : ST_BucklingBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, BeamParameters beamParameters)
        {
            // This is the complement of ST1300's class filter, so a compressed class 1 to 4
            // section never gets both Y-axis checks.
            if (beamSection.Classification != CrossSectionClassification.Class4) return false;
            if (beamSection.SectionalForce.NEd >= 0) return false;
            return true;
        }

        public override int EquationNo { get; } = 1301;
        public override string Description { get; } = $"Buckling Resistance Y-Axis (EN 1993-1-1 6.3.1) - Class 4";
        public ST1301_Buckling(BeamSection beamSection, double gammaM1, BeamParameters beamParameters)
            : base(beamSection, gammaM1, beamParameters.Ncr_y, true) { }
    }

    public class ST1302_Buckling : ST_BucklingBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, BeamParameters beamParameters)
        {
            // Same class and sign filter as ST1300; class 4 sections go to ST1303 for the Z-axis.
            if (beamSection.Classification != CrossSectionClassification.Class1 && beamSection.Classification != CrossSectionClassification.Class2 && beamSection.Classification != CrossSectionClassification.Class3) return false;
            if (beamSection.SectionalForce.NEd >= 0) return false;
            return true;
        }
        public override int EquationNo { get; } = 1302;
        public override string Description { get; } = $"Buckling Resistance Z-Axis (EN 1993-1-1 6.3.1)";
        public ST1302_Buckling(BeamSection beamSection, double gammaM1, BeamParameters beamParameters)
            : base(beamSection, gammaM1, beamParameters.Ncr_z, false) { }
    }


    public class ST1303_Buckling : ST_BucklingBase
    {
        internal static bool IsCheckRelevant(BeamSection beamSection, BeamParameters beamParameters)
        {
            if (beamSection.Classification != CrossSectionClassification.Class4) return false;
            if (beamSection.SectionalForce.NEd >= 0) return false;
            return true;
        }

        public override int EquationNo { get; } = 1303;
        public override string Description { get; } = $"Buckling Resistance Z-Axis (EN 1993-1-1 6.3.1) - Class 4";
        /// <summary>
        /// Only the critical force and axis flag differ from ST1302.
        /// </summary>
        public ST1303_Buckling(BeamSection beamSection, double gammaM1, BeamParameters beamParameters)
            : base(beamSection, gammaM1, beamParameters.Ncr_z, false) { }
    }
    


}
