/*
 * Derives χLT for the general case by chaining a lookup and three equations in the constructor.
 * Table 6.4 maps the section to a buckling curve, Table 6.3 maps the curve to αLT, and
 * Eq6_56_LambdaLT, Eq6_56_PhiLT and Eq6_56_ChiLT run in that order. Each step needs the result of
 * the one before it. Each equation returns NaN on a NaN input, so a failure at λLT or ΦLT comes
 * out as NaN in ChiLT instead of an exception. Every intermediate object stays exposed for
 * reporting.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_3_ChiLT;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT
{
    public class Section6_3_2_2 : ISection_ChiLT
    {
        public string Description { get; } = "Lateral Torsional Buckling Curves - General Case (EN 1993-1-1 6.3.2.2)";
        public string SectionNo { get; } = "6.3.2.2";

        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (Section6_3_2_3.IsCheckRelevant(beamSection)) { return false; }
            return true;
        }

        internal Section6_3_2_2(BeamSection beamSection, double Wy, double Mcr)
        {
            BeamSection = beamSection;
            Section = BeamSection.Section;
            Fy = BeamSection.Fy;
            this.Mcr = Mcr;
            this.Wy = Wy;
            Table6_4 = new Table6_4_BucklingCurves();
            // Throws when no row of Table 6.4 matches the section type and h/b ratio, so
            // construction fails before any equation runs.
            BucklingCurve = Table6_4.GetBucklingCurve(Section);
            Table6_3 = new Table6_3_ImperfectionFactors();
            AlphaLT = Table6_3.GetAlphaLT(BucklingCurve);
            Eq6_56_LambdaLT = new(Wy, Fy, Mcr);
            LambdaLT = Eq6_56_LambdaLT.LambdaLT;
            Eq6_56_PhiLT = new(AlphaLT, LambdaLT);
            PhiLT = Eq6_56_PhiLT.PhiLT;
            Eq6_56_ChiLT = new(PhiLT, LambdaLT);
            ChiLT = Eq6_56_ChiLT.ChiLT;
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
        public Table6_4_BucklingCurves Table6_4 { get; }
        public Eq6_56_ChiLT Eq6_56_ChiLT { get; }
        public Eq6_56_LambdaLT Eq6_56_LambdaLT { get; }
        public Eq6_56_PhiLT Eq6_56_PhiLT { get; }
    }
}
