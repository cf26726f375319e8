/*
 * Computes the plastic moment resistances about y and z, reduced for axial force, and picks the
 * formula by the runtime type of the steel section. Both entry points work out NplRd from fy, γM0
 * and the gross area, then the ratio n = |NEd| / NplRd, before they branch. I-sections use the
 * ratio a with the H-section helpers. Hollow sections use aw or af with the hollow-section
 * helpers. Flat bars use a quadratic reduction, and any other type throws. The two helper classes
 * are stateless static functions that turn a ratio and n into a moment.
 */
using System;
using System.Linq;
using MiviZo.Steel.Library.Models.Sections;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;



namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce
{
    internal static class ReducedPlasticMomentResistance
    { 
        /// <summary>
        /// Works out MplyRd from Wpl_Y through Eq6_13_McRd and passes it to the overload below.
        /// </summary>
        internal static double GetMNyRd(Models.BeamSection beamSection, double gammaM0)
        { 
            double MplyRd = new Section6_2_5_BendingMoment.Eq6_13_McRd(beamSection.Fy, gammaM0, beamSection.Section.Wpl_Y).McRd;
            return GetMNyRd(beamSection, MplyRd, gammaM0);
        }

        /// <summary>
        /// MplyRd comes from the caller, but NplRd and n are still worked out here from the gross
        /// area A.
        /// </summary>
        internal static double GetMNyRd(Models.BeamSection beamSection, double MplyRd, double gammaM0) 
        {
            double NEd = beamSection.SectionalForce.NEd;
            double NplRd = new Section6_2_CrossSection.Section6_2_3_Tension.Eq6_6_NplRd(gammaM0, beamSection.Fy, beamSection.Section.A).NplRd;
            
            // Taking the absolute value of NEd makes tension and compression reduce the moment
            // alike. For example, NEd = −500 with NplRd = 2000 gives n = 0.25.
            double n = Get_n(NEd, NplRd);
            // The switch matches on the runtime type of SteelSection. Each I-section case passes
            // A, b and tf to Get_a.
            switch (beamSection.Section.SteelSection )
            {
                case ParallelFlangeISection Section:
                    double a = ReducedPlasticMomentResistance_HSections.Get_a(Section.A, Section.b, Section.tf);
                    return ReducedPlasticMomentResistance_HSections.Eq6_36_MNyRd(MplyRd, n, a);

                case WeldedISection Section:
                    a = ReducedPlasticMomentResistance_HSections.Get_a(Section.A, Section.b, Section.tf);
                    return ReducedPlasticMomentResistance_HSections.Eq6_36_MNyRd(MplyRd, n, a);

                case TaperedFlangeISection Section:
                    a = ReducedPlasticMomentResistance_HSections.Get_a(Section.A, Section.b, Section.tf);
                    return ReducedPlasticMomentResistance_HSections.Eq6_36_MNyRd(MplyRd, n, a);

                // The circular hollow section passes its diameter d where the rectangular cases
                // pass a width.
                case HotRolledCircularHollowSection Section:
                    double aw = ReducedPlasticMomentResistance_HollowSections.Get_aw(Section.A, Section.d, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_39_MNyRd(MplyRd, n, aw);
                case WeldedRectangularHollowSection Section:
                    aw = ReducedPlasticMomentResistance_HollowSections.Get_aw(Section.A, Section.b, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_39_MNyRd(MplyRd, n, aw);
                
                // This case passes h, not b, to Get_aw.
                case WeldedSquareHollowSection Section:
                    aw = ReducedPlasticMomentResistance_HollowSections.Get_aw(Section.A, Section.h, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_39_MNyRd(MplyRd, n, aw);
                
                case HotRolledRectangularHollowSection Section:
                    aw = ReducedPlasticMomentResistance_HollowSections.Get_aw(Section.A, Section.b, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_39_MNyRd(MplyRd, n, aw);

                case ColdFormedRectangularHollowSection Section:
                    aw = ReducedPlasticMomentResistance_HollowSections.Get_aw(Section.A, Section.b, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_39_MNyRd(MplyRd, n, aw);
                
                case HotRolledSquareHollowSection Section:
                    aw = ReducedPlasticMomentResistance_HollowSections.Get_aw(Section.A, Section.b, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_39_MNyRd(MplyRd, n, aw);
                
                case ColdFormedSquareHollowSection Section:
                    aw = ReducedPlasticMomentResistance_HollowSections.Get_aw(Section.A, Section.b, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_39_MNyRd(MplyRd, n, aw);
                
                // The flat bar takes NEd and NplRd directly and applies its own squared ratio
                // instead of using n.
                case FlatBar Section:
                    return Eq6_32_MNRd_FlatBar(MplyRd, NEd, NplRd);

                // The listed types fall through to default and throw. A null SteelSection matches
                // no type pattern, so it also reaches default and throws.
                case TaperedFlangeChannel: 
                case HotRolledParallelFlangeChannel: 
                case WeldedChannel: 
                case ColdFormedParallelFlangeChannel: 
                case HotRolledEqualLegAngle: 
                case RoundBar:
                case WeldedSinglySymmetricISection:
                default:
                    throw new Exception("Cannot determine MNyRd for section type");
            }
        }


        /// <summary>
        /// Unlike GetMNyRd, this method has no overload that takes a precomputed plastic moment.
        /// MplzRd always comes from Wpl_Z here.
        /// </summary>
        internal static double GetMNzRd(Models.BeamSection beamSection, double gammaM0) 
        {
            double NEd = beamSection.SectionalForce.NEd;
            double NplRd = new Section6_2_CrossSection.Section6_2_3_Tension.Eq6_6_NplRd(gammaM0, beamSection.Fy, beamSection.Section.A).NplRd;
            double n = Get_n(NEd, NplRd);
            double MplzRd = new Section6_2_5_BendingMoment.Eq6_13_McRd(beamSection.Fy, gammaM0, beamSection.Section.Wpl_Z).McRd;
            switch (beamSection.Section.SteelSection)
            {
                case ParallelFlangeISection Section:
                    double a = ReducedPlasticMomentResistance_HSections.Get_a(Section.A, Section.b, Section.tf);
                    // For I-sections about z, Get_MNzRd picks between the full and the reduced
                    // formula by comparing n with a.
                    return ReducedPlasticMomentResistance_HSections.Get_MNzRd(MplzRd, n, a);

                case WeldedISection Section:
                    a = ReducedPlasticMomentResistance_HSections.Get_a(Section.A, Section.b, Section.tf);
                    return ReducedPlasticMomentResistance_HSections.Get_MNzRd(MplzRd, n, a);

                case TaperedFlangeISection Section:
                    a = ReducedPlasticMomentResistance_HSections.Get_a(Section.A, Section.b, Section.tf);
                    return ReducedPlasticMomentResistance_HSections.Get_MNzRd(MplzRd, n, a);

                // The circular case passes diameter d to Get_af, the same argument it passes to
                // Get_aw for the y axis.
                case HotRolledCircularHollowSection Section:
                    double af = ReducedPlasticMomentResistance_HollowSections.Get_af(Section.A, Section.d, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_40_MNzRd(MplzRd, n, af);
                // The rectangular and square hollow cases pass h to Get_af, where several y-axis
                // cases pass b to Get_aw.
                case WeldedRectangularHollowSection Section:
                    af = ReducedPlasticMomentResistance_HollowSections.Get_af(Section.A, Section.h, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_40_MNzRd(MplzRd, n, af);

                case WeldedSquareHollowSection Section:
                    af = ReducedPlasticMomentResistance_HollowSections.Get_af(Section.A, Section.h, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_40_MNzRd(MplzRd, n, af);

                case HotRolledRectangularHollowSection Section:
                    af = ReducedPlasticMomentResistance_HollowSections.Get_af(Section.A, Section.h, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_40_MNzRd(MplzRd, n, af);
                
                case ColdFormedRectangularHollowSection Section:
                    af = ReducedPlasticMomentResistance_HollowSections.Get_af(Section.A, Section.h, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_40_MNzRd(MplzRd, n, af);
                
                case HotRolledSquareHollowSection Section:
                    af = ReducedPlasticMomentResistance_HollowSections.Get_af(Section.A, Section.h, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_40_MNzRd(MplzRd, n, af);
                
                case ColdFormedSquareHollowSection Section:
                    af = ReducedPlasticMomentResistance_HollowSections.Get_af(Section.A, Section.h, Section.t);
                    return ReducedPlasticMomentResistance_HollowSections.Eq6_40_MNzRd(MplzRd, n, af);
                
                // The flat bar uses the same squared-ratio reduction as about y, applied to
                // MplzRd.
                case FlatBar Section:
                    return Eq6_32_MNRd_FlatBar(MplzRd, NEd, NplRd);

                // These types fall through to default and throw, the same as in GetMNyRd.
                case TaperedFlangeChannel:
                case HotRolledParallelFlangeChannel:
                case WeldedChannel:
                case ColdFormedParallelFlangeChannel:
                case HotRolledEqualLegAngle:
                case RoundBar:
                case WeldedSinglySymmetricISection:
                default:
                    throw new Exception("Cannot determine MNyRd for section type");
            }
        }




        /// <summary>
        /// NplRd of zero gives infinity, or NaN when NEd is also zero. Nothing checks the divisor.
        /// </summary>
        internal static double Get_n (double NEd, double NplRd) 
        {
            double n = Math.Abs(NEd) / NplRd;
            return n;
        }



        /// <summary>
        /// MNRd = MplRd × (1 − n²) with n = |NEd| / NplRd. For n = 0.5 this gives 0.75·MplRd. The
        /// result is not clamped, so n &gt; 1 gives a negative value.
        /// </summary>
        private static double Eq6_32_MNRd_FlatBar(double MplRd, double NEd, double NplRd)
        {
            double MNRd = MplRd * (1 - Math.Pow(Math.Abs(NEd) / NplRd, 2));
            return MNRd;
        }





    }



    /// <summary>
    /// Reduction formulas for hollow sections, with the reduction ratio aw for the y axis and af
    /// for the z axis.
    /// </summary>
    internal static class ReducedPlasticMomentResistance_HollowSections 
    {
        /// <summary>
        /// aw = (A − 2·b·t) / A, capped above at 0.5 but with no lower bound. For example, A =
        /// 5000, b = 200 and t = 5 give (5000 − 2000) / 5000 = 0.6, which is capped to 0.5. When
        /// 2·b·t &gt; A the ratio goes negative.
        /// </summary>
        internal static double Get_aw(double A, double b, double tf)
        {
            double a = (A - 2 * b * tf) / A;
            a = Math.Min(a, 0.5);
            return a;
        }
        /// <summary>
        /// This uses the same formula shape as Get_aw, with h and the wall thickness, and the same
        /// 0.5 cap.
        /// </summary>
        internal static double Get_af(double A, double h, double tw)
        {
            double a = (A - 2 * h * tw) / A;
            a = Math.Min(a, 0.5);
            return a;
        }
        /// <summary>
        /// MNyRd = MplyRd × (1 − n) / (1 − 0.5·aw), capped at MplyRd so a small n never raises the
        /// resistance. With aw = 0.4, n = 0.2 gives 0.8 / 0.8 = 1.0, which stays at MplyRd, and n =
        /// 0.3 gives 0.875·MplyRd.
        /// </summary>
        internal static double Eq6_39_MNyRd(double MplyRd, double n, double aw)
        {
            double MNyRd = MplyRd * ((1 - n) / (1 - 0.5 * aw));
            MNyRd = Math.Min(MNyRd, MplyRd);
            return MNyRd;
        }
        /// <summary>
        /// This is the z-axis counterpart of Eq6_39_MNyRd, with af and the same cap at MplzRd.
        /// </summary>
        internal static double Eq6_40_MNzRd(double MplzRd, double n, double af)
        {
            double MNzRd = MplzRd * ((1 - n) / (1 - 0.5 * af));
            MNzRd = Math.Min(MNzRd, MplzRd);
            return MNzRd;
        }
    }

    internal static class ReducedPlasticMomentResistance_HSections 
    {
        /// <summary>
        /// a = (A − 2·b·tf) / A, capped at 0.5. For example, A = 10000, b = 200 and tf = 15 give
        /// (10000 − 6000) / 10000 = 0.4.
        /// </summary>
        internal static double Get_a(double A, double b, double tf)
        {
            double a = (A - 2 * b * tf) / A;
            a = Math.Min(a, 0.5);
            return a;
        }
        /// <summary>
        /// With a = 0.4, n = 0.1 gives 0.9 / 0.8 = 1.125, which the next line caps back to MplyRd.
        /// </summary>
        internal static double Eq6_36_MNyRd(double MplyRd, double n, double a)
        {
            double MNyRd = MplyRd * ((1 - n) / (1 - 0.5 * a)); // Eq 6.36
            MNyRd = Math.Min(MNyRd, MplyRd);
            return MNyRd;
        }
        /// <summary>
        /// While n ≤ a the z moment keeps its full value. Above a, Eq6_38 reduces it. The final
        /// throw is reached only when n or a is NaN, because then both comparisons are false.
        /// </summary>
        internal static double Get_MNzRd(double MplzRd, double n, double a)
        {
            if (n <= a)
            {
                return Eq6_37_MNzRd(MplzRd);
            }
            else if (n > a)
            {
                return Eq6_38_MNzRd(MplzRd, n, a);
            }
            else throw new Exception("MnzRd could not be determined");
        }
        private static double Eq6_37_MNzRd(double MplzRd)
        {
            double MNzRd = MplzRd;
            return MNzRd;
        }
        /// <summary>
        /// MNzRd = MplzRd × (1 − ((n − a) / (1 − a))²). At n = a this equals MplzRd, so it joins
        /// Eq6_37 without a jump, and at n = 1 it is zero. For example, n = 0.6 and a = 0.4 give 1
        /// − (0.2 / 0.6)² ≈ 0.889·MplzRd.
        /// </summary>
        private static double Eq6_38_MNzRd(double MplzRd, double n, double a)
        {
            double MNzRd = MplzRd * (1 - Math.Pow((n - a) / (1-a), 2));
            return MNzRd;
        }
    }
}
