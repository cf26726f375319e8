/*
 * Derives a bending resistance for a beam section under shear, based on its fire classification.
 * The constructor first reduces Fy by rho through Eq6_29_ReducedFy and then builds at most one of
 * three calculators. It uses Eq6_30_MyVRd when that reports itself relevant, otherwise Eq_MvRd
 * with a rho-reduced plastic modulus, otherwise a class-dependent IEq_McRd on the reduced yield
 * strength. MRdReducedFy is read from whichever calculator was built, or is NaN if none was.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndShearResistance
{
    public class Eq_BendingAndShearCapacity
    {
        public BeamSection BeamSection { get; }

        public double Fy { get; }

        public double rho { get; }

        public double GammaM0 { get; }


        public double FyReduced { get; }

        public double MRdReducedFy { get; }

        public Eq6_29_ReducedFy Eq6_29_ReducedFy { get; }

        public Eq6_30_MyVRd Eq6_30_MyVRd { get; } = null;

        public IEq_McRd Eq_McRd { get; } = null;

        public Eq_MvRd Eq_MvRd { get; } = null;



        public Eq_BendingAndShearCapacity(BeamSection beamSection, double Fy, double rho, double gammaM0)
        {
            this.BeamSection = beamSection;
            this.Fy = Fy;
            this.rho = rho;
            this.GammaM0 = gammaM0;

            Eq6_29_ReducedFy = new Eq6_29_ReducedFy(Fy, rho);
            FyReduced = Eq6_29_ReducedFy.FyReduced;

            if (Eq6_30_MyVRd.IsEquationRelevant(BeamSection, BeamSection.ClassificationFire))
            {
                Eq6_30_MyVRd = new Eq6_30_MyVRd(Fy, rho, GammaM0, BeamSection);
            }
            else if (Section6_2_8_ReducedfyOnShearAreaClass1OrClass2.IsSectionRelevant(BeamSection, BeamSection.ClassificationFire))
            {
                // In this branch the full Fy is kept, and rho reduces the plastic modulus instead
                // of the yield strength.
                double wply = Section6_2_8_ReducedfyOnShearAreaClass1OrClass2.GetReducedWply(BeamSection.Section, rho);               
                Eq_MvRd = new Eq_MvRd(Fy, gammaM0, wply);
            }
            else
            {
                // A zero, negative or NaN reduced yield strength builds no McRd object, which
                // leaves MRdReducedFy as NaN.
                if (FyReduced > 0 && !double.IsNaN(FyReduced))
                {
                    if (beamSection.ClassificationFire == Enums.CrossSectionClassification.Class1 || beamSection.ClassificationFire == Enums.CrossSectionClassification.Class2)
                    {
                        Eq_McRd = new Eq6_13_McRd(FyReduced, GammaM0, beamSection.Section.Wpl_Y);
                    }
                    else if (beamSection.ClassificationFire == Enums.CrossSectionClassification.Class3)
                    {
                        Eq_McRd = new Eq6_14_McRd(FyReduced, GammaM0, beamSection.Section.Welmin_Y);
                    }
                    else if (beamSection.ClassificationFire == Enums.CrossSectionClassification.Class4)
                    {
                        // Class 4 reuses Eq6_14_McRd, with Weffmin_Y taken from the beam section
                        // rather than from its Section.
                        Eq_McRd = new Eq6_14_McRd(FyReduced, GammaM0, beamSection.Weffmin_Y);
                    }
                }
            }

            // At most one object was built above, so the order of these tests does not change
            // which value is taken.
            if (Eq_McRd != null)
            {
                MRdReducedFy = Eq_McRd.McRd;
            }
            else if (Eq6_30_MyVRd != null)
            {
                MRdReducedFy = Eq6_30_MyVRd.MyVRd;
            }
            else if (Eq_MvRd != null)
            {
                MRdReducedFy = Eq_MvRd.MvRd;
            }
            else
            {
                MRdReducedFy = double.NaN;
            }
        }
    }
}
