using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression
{
    /// <summary>
    /// Checks DESIGN ULTIMATE LIMIT STATES according to Eurocode EN 1993-1-1 - Section: 6.2 - Cross-section checks - 6.2.4 Compression
    /// </summary>
    public class CS1011_Compression : CS_CompressionBase
    {
        /// <summary>
        /// Gets or sets the equation number.
        /// </summary>
        public override int EquationNo { get; protected set; } = 1011;

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public override string Description { get; protected set; } = "Compression (EN 1993-1-1 6.2.4) - Class 4";

        /// <summary>
        /// Covers compression in Class 4 sections only, which use the effective area Aeff.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null) return false;
            // Classes 1 to 3 are left to CS1010, so each compressed section falls under exactly
            // one of the two checks.
            if (beamSection.Classification != CrossSectionClassification.Class4) return false;
            if (beamSection.SectionalForce.NEd >= 0) return false;

            return true;
        }

        internal CS1011_Compression(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
        {
        }

        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;

            // An effective area that is non-positive or NaN makes the resistance meaningless, so
            // it is rejected before the base checks run.
            if (BeamSection.Aeff <= 0) return false;
            if (double.IsNaN(BeamSection.Aeff)) return false;

            return base.CheckInput();
        }
    }
}
