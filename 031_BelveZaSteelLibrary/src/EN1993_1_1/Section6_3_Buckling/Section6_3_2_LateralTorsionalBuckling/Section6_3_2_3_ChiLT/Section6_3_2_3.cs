/*
 * Derives χLT for rolled and welded I-sections in the constructor. Table 6.5 picks the buckling
 * curve, Table 6.3 gives αLT, and Eq6_56_LambdaLT computes λLT with the same slenderness formula
 * as the general case. Eq6_57_PhiLT and Eq6_57_ChiLT then finish with λLT,0 and β. A NaN at any
 * equation step comes out as NaN in ChiLT, while a failed curve lookup throws.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_3_ChiLT
{
    public class Section6_3_2_3 : ISection_ChiLT
    {
        public string Description { get; } = "Lateral Torsional Buckling Curves - Rolled or Welded Sections (EN 1993-1-1 6.3.2.3)";
        public string SectionNo { get; } = "6.3.2.3";
        /// <summary>
        /// Property initializers run before the constructor body, so LambdaLT0 and Beta already
        /// hold these values when the equations below read them.
        /// </summary>
        public double LambdaLT0 { get; } = 0.4; //Recommended value, EN 1993-1-1 6.3.2.3 (1)
        public double Beta { get; } = 0.75; //Recommended value, EN 1993-1-1 6.3.2.3 (1)

        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            // A missing section makes this method answer false, so the general-case calculator is
            // chosen instead.
            if (beamSection.Section == null) { return false; }
            // Rolled sections of I-section with : h/b ≤ 2 or h/b > 2; 
            // Welded sections of I-section with : h/b ≤ 2 or h/b > 2;
            if (!(beamSection.Section.Table6_4_CrossSectionType == Table6_4_CrossSectionType.RolledISection || beamSection.Section.Table6_4_CrossSectionType == Table6_4_CrossSectionType.WeldedISection)) { return false; }
            return true;
        }

        internal Section6_3_2_3(BeamSection beamSection, double Wy, double Mcr)
        {
            BeamSection = beamSection;
            Section = BeamSection.Section;
            Fy = BeamSection.Fy;
            this.Mcr = Mcr;
            this.Wy = Wy;
            Table6_5 = new Table6_5_BucklingCurves();
            // Uses Table 6.5, not Table 6.4, so a rolled section with h/b ≤ 2 gets curve b here
            // rather than curve a.
            BucklingCurve = Table6_5.GetBucklingCurve(Section);
            Table6_3 = new Table6_3_ImperfectionFactors();
            AlphaLT = Table6_3.GetAlphaLT(BucklingCurve);
            Eq6_56_LambdaLT = new(Wy, Fy, Mcr);
            LambdaLT = Eq6_56_LambdaLT.LambdaLT;
            Eq6_57_PhiLT = new(AlphaLT, LambdaLT, Beta, LambdaLT0);
            PhiLT = Eq6_57_PhiLT.PhiLT;
            Eq6_57_ChiLT = new(PhiLT, LambdaLT, Beta);
            ChiLT = Eq6_57_ChiLT.ChiLT;
        }

        public BeamSection BeamSection { get; }
        public double Fy { get; }
        public Section Section { get; }
        public double Mcr { get; }
        public double Wy { get; }
        public double AlphaLT { get; }
        public double ChiLT { get; }
        public double PhiLT { get; }
        public double LambdaLT { get; }
        public BucklingCurve BucklingCurve { get; }
        public Table6_3_ImperfectionFactors Table6_3 { get; }
        public Table6_5_BucklingCurves Table6_5 { get; }
        public Eq6_57_ChiLT Eq6_57_ChiLT { get; }
        public Eq6_56_LambdaLT Eq6_56_LambdaLT { get; }
        public Eq6_57_PhiLT Eq6_57_PhiLT { get; }
    }
}
