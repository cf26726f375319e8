/*
 * Computes the four interaction factors kyy, kyz, kzy and kzz from moment factors, the C and mu
 * terms, the design axial force and the critical forces. Each public entry first returns positive
 * infinity when the axial force reaches the relevant critical force or when an input factor is
 * already infinite. It then dispatches by cross-section class. Classes 1 and 2 divide by the
 * matching C factor, and the mixed factors are also scaled by 0.6 times a square-root ratio of wy
 * and wz. Classes 3 and 4 omit these terms, and any other class throws.
 */
using BelveZa.Steel.Library.Enums;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.AnnexA;
internal static class TableA_1_InteractionFactors
{
    internal static double Get_kyy(CrossSectionClassification classification, double Cmy, double CmLT, double Cyy, double mu_y, double NEd, double Ncr_y)
    {

        // Infinity marks that no finite factor exists. For example, NEd 2000 with Ncr_y 2000 gives
        // 1 − 1 = 0, which would otherwise divide by zero below.
        if ((1 - Math.Abs(NEd) / Ncr_y <= 0 || double.IsPositiveInfinity(Cmy) || double.IsPositiveInfinity(CmLT)) || double.IsPositiveInfinity(mu_y)) return double.PositiveInfinity;

        switch (classification)
        {
            case CrossSectionClassification.Class1:
            case CrossSectionClassification.Class2:
                return Get_kyyClass1_2(Cmy, CmLT, Cyy, mu_y, NEd, Ncr_y);
            case CrossSectionClassification.Class3:
            case CrossSectionClassification.Class4:
                return Get_kyyClass3_4(Cmy, CmLT, mu_y, NEd, Ncr_y);
            default:
                throw new Exception("Unknown crossSection class");
        }
    }

    internal static double Get_kyyClass1_2(double Cmy, double CmLT, double Cyy, double mu_y, double NEd, double Ncr_y)
    {
        // Example: Cmy 1, CmLT 1, mu_y 0.9, NEd 500, Ncr_y 2000 and Cyy 0.9 give 0.9 / 0.75 / 0.9
        // ≈ 1.333.
        return Cmy * CmLT * mu_y / (1 - Math.Abs(NEd) / Ncr_y) * (1 / Cyy);
    }

    internal static double Get_kyyClass3_4(double Cmy, double CmLT, double mu_y, double NEd, double Ncr_y)
    {
        return Cmy * CmLT * mu_y / (1 - Math.Abs(NEd) / Ncr_y);
    }

    /// <summary>
    /// Uses Ncr_z in both the guard and the divisor, and unlike kyy it takes no CmLT.
    /// </summary>
    internal static double Get_kyz(CrossSectionClassification classification, double Cmz, double Cyz, double mu_y, double NEd, double Ncr_z, double wy, double wz)
    {
        //Interaction factors kij
        if ((1 - Math.Abs(NEd) / Ncr_z <= 0 || double.IsPositiveInfinity(Cmz)) || double.IsPositiveInfinity(mu_y)) return double.PositiveInfinity;

        switch (classification)
        {
            case CrossSectionClassification.Class1:
            case CrossSectionClassification.Class2:
                return Get_kyzClass1_2(Cmz, Cyz, mu_y, NEd, Ncr_z, wy, wz);

            case CrossSectionClassification.Class3:
            case CrossSectionClassification.Class4:
                return Get_kyzClass3_4(Cmz, mu_y, NEd, Ncr_z);
            default:
                throw new Exception("Unknown crossSection class");
        }
    }

    internal static double Get_kyzClass1_2(double Cmz, double Cyz, double mu_y, double NEd, double Ncr_z, double wy, double wz)
    {
        // When wy equals wz the trailing factor is 0.6, and a larger wz raises it; for example, wz
        // = 4·wy gives 1.2.
        return Cmz * mu_y / (1 - Math.Abs(NEd) / Ncr_z) * (1 / Cyz) * 0.6 * Math.Sqrt(wz / wy);
    }

    internal static double Get_kyzClass3_4(double Cmz, double mu_y, double NEd, double Ncr_z)
    {
        return Cmz * mu_y / (1 - Math.Abs(NEd) / Ncr_z);
    }

    internal static double Get_kzy(CrossSectionClassification classification, double Cmy, double CmLT, double Czy, double mu_z, double NEd, double Ncr_y, double wy, double wz)
    {
        // The guard and divisor use Ncr_y, which pairs with the Cmy moment factor, even though
        // mu_z belongs to the z axis.
        if ((1 - Math.Abs(NEd) / Ncr_y <= 0 || double.IsPositiveInfinity(Cmy) || double.IsPositiveInfinity(CmLT)) || double.IsPositiveInfinity(mu_z)) return double.PositiveInfinity;

        switch (classification)
        {
            case CrossSectionClassification.Class1:
            case CrossSectionClassification.Class2:
                return Get_kzyClass1_2(Cmy, CmLT, Czy, mu_z, NEd, Ncr_y, wy, wz);

            case CrossSectionClassification.Class3:
            case CrossSectionClassification.Class4:
                return Get_kzyClass3_4(Cmy, CmLT, mu_z, NEd, Ncr_y);
            default:
                throw new Exception("Unknown crossSection class");
        }
    }

    internal static double Get_kzyClass1_2(double Cmy, double CmLT, double Czy, double mu_z, double NEd, double Ncr_y, double wy, double wz)
    {
        // The square-root ratio is the inverse of the one in kyz, so here a larger wy raises the
        // factor.
        return Cmy * CmLT * mu_z / (1 - Math.Abs(NEd) / Ncr_y) * (1 / Czy) * 0.6 * Math.Sqrt(wy / wz);
    }

    internal static double Get_kzyClass3_4(double Cmy, double CmLT, double mu_z, double NEd, double Ncr_y)
    {
        return Cmy * CmLT * mu_z / (1 - Math.Abs(NEd) / Ncr_y);
    }
    internal static double Get_kzz(CrossSectionClassification classification, double Cmz, double Czz, double mu_z, double NEd, double Ncr_z)
    {
        // Follows the same guard pattern as kyz, based on Ncr_z.
        if ((1 - Math.Abs(NEd) / Ncr_z <= 0 || double.IsPositiveInfinity(Cmz)) || double.IsPositiveInfinity(mu_z)) return double.PositiveInfinity;

        switch (classification)
        {
            case CrossSectionClassification.Class1:
            case CrossSectionClassification.Class2:
                return Get_kzzClass1_2(Cmz, Czz, mu_z, NEd, Ncr_z);

            case CrossSectionClassification.Class3:
            case CrossSectionClassification.Class4:
                return Get_kzzClass3_4(Cmz, mu_z, NEd, Ncr_z);
            default:
                throw new Exception("Unknown crossSection class");
        }
    }

    internal static double Get_kzzClass1_2(double Cmz, double Czz, double mu_z, double NEd, double Ncr_z)
    {
        return Cmz * mu_z / (1 - Math.Abs(NEd) / Ncr_z) * (1 / Czz);
    }

    internal static double Get_kzzClass3_4(double Cmz, double mu_z, double NEd, double Ncr_z)
    {
        return Cmz * mu_z / (1 - Math.Abs(NEd) / Ncr_z);
    }
}
