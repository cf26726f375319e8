/*
 * Checks shear combined with torsion. The constructor reads VzEd, both torques, fy and the section
 * from a BeamSection and validates them. It then chooses a torsion-reduced plastic shear
 * resistance by section type and passes VEd and that resistance to Eq6_25 for the utilization.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear
{
    public class Section6_2_7_9 : ISectionCalculator
    {
        public bool Calculated { get; } = false;
        public string Description { get; } = "Torsion and Shear (EN 1993-1-1 6.2.7(9))";
        public string SectionNo { get; } = "6.2.7(9)";
        public double VEd { get; }
        public double TtEd { get; }
        public double TwEd { get; }
        public BeamSection BeamSection { get; }
        public double Fy { get; }
        public double GammaM0 { get; }
        public Section Section { get; }
        public double VplTRd { get; }
        public double Utilization { get; }
        public Eq6_25_TorsionShearUtilization Eq6_25 { get; }
        public IEq_VplTRd Eq_VplTRd { get; }
        internal Section6_2_7_9(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            VEd = BeamSection.SectionalForce.VzEd;
            TtEd = BeamSection.SectionalForce.TtEd;
            TwEd = BeamSection.SectionalForce.TwEd;
            Fy = BeamSection.Fy;
            GammaM0 = gammaM0;
            Section = BeamSection.Section;
            checkInput();
            // With the base checkInput, only the section types that getEq_VplTRd handles get this
            // far, so its null default is not reached and reading VplTRd on the next line does not
            // fail.
            Eq_VplTRd = getEq_VplTRd();
            VplTRd = Eq_VplTRd.VplTRd;
            Eq6_25 = new Eq6_25_TorsionShearUtilization(VEd, VplTRd);
            Utilization = Eq6_25.Utilization;
            // Calculated is assigned only here, and stays false when Eq6_25 yields a NaN
            // utilization.
            if (!double.IsNaN(Utilization)) Calculated = true;
        }

        private IEq_VplTRd? getEq_VplTRd()
        {
            // H and mono-symmetric H sections use Eq. 6.26, U sections use Eq. 6.27, and RHS and
            // HSQ sections use Eq. 6.28. Each receives the whole BeamSection.
            switch (Section.SectionType)
            {
                case SectionType.HSection:
                case SectionType.MonoSymmetricHSection:
                    return new Eq6_26_VplTRd(Fy, BeamSection, GammaM0);
                case SectionType.USection:
                    return new Eq6_27_VplTRd(Fy, BeamSection, GammaM0);
                case SectionType.RHS:
                case SectionType.HSQSection:
                    return new Eq6_28_VplTRd(Fy, BeamSection, GammaM0);
                default:
                    return null;
            }
        }
        /// <summary>
        /// This method is virtual, so a derived check can change the accepted inputs. An override
        /// that admits another section type would make getEq_VplTRd return null.
        /// </summary>
        protected virtual void checkInput()
        {
            if (Fy <= 0) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM0 <= 0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
            if (Section == null) throw new ArgumentException($"Section is not set");
            if (BeamSection.Classification != CrossSectionClassification.Class1 && BeamSection.Classification != CrossSectionClassification.Class2) throw new ArgumentException($"Classification is out of range {BeamSection.Classification}");
            if (Section.SectionType != SectionType.HSection
                            && Section.SectionType != SectionType.MonoSymmetricHSection
                            && Section.SectionType != SectionType.USection
                            && Section.SectionType != SectionType.HSQSection
                            && Section.SectionType != SectionType.RHS) throw new ArgumentException("Wrong section Type");
        }
    }
}
