/*
 * Runs the lateral torsional buckling check for one beam section. It validates the inputs, picks
 * the section modulus Wy from the cross-section class, and passes Wy and Mcr to a χLT calculator
 * chosen by section type. χLT then goes into Eq6_55 to give MbRd, and MbRd with MEd goes into
 * Eq6_54 to give the utilization. All work happens in the constructor, so every result property is
 * fixed once the object exists.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_3_ChiLT;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling
{
    public class Section6_3_2 : ISectionCalculator
    {
        /// <summary>
        /// Set to true in the constructor when the utilization comes back as a number; if
        /// Utilization is NaN it stays false.
        /// </summary>
        public bool Calculated { get; } = false;
        public string Comment { get; private set; } = "";
        public string Description { get; } = "Lateral Torsional Buckling (EN 1993-1-1 6.3.2)";
        public string SectionNo { get; } = "6.3.2";

        internal Section6_3_2(BeamSection beamSection, double gammaM1, double Mcr)
        {
            BeamSection = beamSection;
            MEd = BeamSection.SectionalForce.MyEd;
            this.Mcr = Mcr;
            Fy = BeamSection.Fy;
            GammaM1 = gammaM1;
            Section = BeamSection.Section;
            // Runs before getWy because getWy reads members of Section; Section has to be assigned
            // first so this check can see it.
            checkInput();
            // Wy must be known before the χLT calculator is built, because both calculators
            // receive it as a constructor argument.
            Wy = getWy();
            Section_ChiLT = getChiLTCalculator();
            ChiLT = Section_ChiLT.ChiLT;
            Eq6_55 = new(Fy, GammaM1, ChiLT, BeamSection);
            MbRd = Eq6_55.MbRd;
            Eq6_54 = new(MEd, MbRd);
            Utilization = Eq6_54.Utilization;
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }

        public double MEd { get; }
        public double Mcr { get; }
        public BeamSection BeamSection { get; }
        public double Fy { get; }
        public double GammaM1 { get; }
        public Section Section { get; }
        public double MbRd { get; }
        public double Wy { get; }
        public double ChiLT { get; }
        public double Utilization { get; }
        public Eq6_54_LTBucklingUtilization Eq6_54 { get; }
        public Eq6_55_MbRd Eq6_55 { get; }
        public ISection_ChiLT Section_ChiLT { get; }

        private ISection_ChiLT getChiLTCalculator()
        {
            // Section6_3_2_2 reports itself relevant exactly when Section6_3_2_3 does not, so
            // rolled or welded I-sections land in the second branch and every other section type
            // in the first.
            if (Section6_3_2_2.IsCheckRelevant(BeamSection))
            {
                return new Section6_3_2_2(BeamSection, Wy, Mcr);
            }
            else if (Section6_3_2_3.IsCheckRelevant(BeamSection))
            {
                return new Section6_3_2_3(BeamSection, Wy, Mcr);
            }
            {
                throw new Exception("Unknown Buckling Check");
            }
        }

        private void checkInput()
        {
            if (Fy <= 0) { throw new ArgumentException($"Fy value out of range - {Fy}"); }
            if (GammaM1 <= 0) { throw new ArgumentException($"γM1 value out of range - {GammaM1}"); }
            if (Section == null) { throw new ArgumentException($"Section is not set"); }
        }

        private double getWy()
        {
            // Class 1 and 2 use the plastic modulus, Class 3 the minimum elastic modulus, and
            // Class 4 an effective modulus read from BeamSection rather than Section; any other
            // class throws.
            switch (BeamSection.Classification)
            {
                case Enums.CrossSectionClassification.Class1:
                case Enums.CrossSectionClassification.Class2:
                    return Section.Wpl_Y;
                case Enums.CrossSectionClassification.Class3:
                    return Section.Welmin_Y;
                case Enums.CrossSectionClassification.Class4:
                    return BeamSection.Weffmin_Y;
                default:
                    throw new Exception("Unknown Section Class");
            }
        }
    }
}
