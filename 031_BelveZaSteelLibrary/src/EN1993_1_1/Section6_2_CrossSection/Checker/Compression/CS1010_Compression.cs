using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression
{
    /// <summary>
    /// Checks DESIGN ULTIMATE LIMIT STATES according to Eurocode EN 1993-1-1 - Section: 6.2 - Cross-section checks - 6.2.4 Compression
    /// </summary>
    public class CS1010_Compression : CS_CompressionBase
    {
        /// <summary>
        /// Gets or sets the equation number.
        /// </summary>
        public override int EquationNo { get; protected set; } = 1010;

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public override string Description { get; protected set; } = "Compression (EN 1993-1-1 6.2.4)";

        /// <summary>
        /// Covers compression in Class 1 to 3 sections, which use the gross area. Class 4 sections
        /// go to CS1011 instead.
        /// </summary>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.Section == null) return false;
            if (beamSection.Classification != CrossSectionClassification.Class1
                && beamSection.Classification != CrossSectionClassification.Class2
                && beamSection.Classification != CrossSectionClassification.Class3) return false;
            // A zero or tensile axial force gives nothing to check in compression.
            if (beamSection.SectionalForce.NEd >= 0) return false;

            return true;
        }

        internal CS1010_Compression(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
        {
        }

        protected override bool CheckInput()
        {
            // Relevance is tested again because the constructor can also be reached without going
            // through the checker.
            if (!IsCheckRelevant(BeamSection)) return false;

            return base.CheckInput();
        }
    }
}
