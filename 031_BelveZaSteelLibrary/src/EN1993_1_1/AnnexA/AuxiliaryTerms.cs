/*
 * Static formulas for the Annex A interaction terms of combined bending and axial compression.
 * They cover the mu ratios, w, npl and aLT, the bLT to eLT lateral-torsional terms, the Cyy, Cyz,
 * Czy and Czz factors, and the Cmy, Cmz and CmLT moment factors. The functions hold no state, and
 * callers combine them: w, npl, LambdaMax and the LT terms feed the C factors, while
 * GetLambda0Limit feeds both GetCmy and GetCmLT. Axial force is always taken as an absolute value,
 * so the sign convention of NEd does not change any result.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression;
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.AnnexA
{
    internal static class AuxiliaryTerms
    {
        /// <summary>
        /// Computes (1 - N/Ncr) / (1 - chi·N/Ncr) and floors it at 0, so a force above Ncr_y gives
        /// 0 rather than a negative value; e.g. ChiY=0.8, NEd=-500, Ncr_y=1000 gives 0.5/0.6 =
        /// 0.833.
        /// </summary>
        internal static double GetMu_Y(double ChiY, double NEd, double Ncr_y)
        {
            double mu_y = (1 - Math.Abs(NEd) / Ncr_y) / (1 - ChiY * Math.Abs(NEd) / Ncr_y);
            return Math.Max(mu_y, 0);
        }
        /// <summary>
        /// Same ratio as GetMu_Y, for the z axis.
        /// </summary>
        internal static double GetMu_Z(double ChiZ, double NEd, double Ncr_z)
        {
            double mu_z = (1 - Math.Abs(NEd) / Ncr_z) / (1 - ChiZ * Math.Abs(NEd) / Ncr_z);
            return Math.Max(mu_z, 0);
        }

        /// <summary>
        /// Plastic-to-elastic modulus ratio capped at 1.5; e.g. Wpl=1.14·Wel gives 1.14, while
        /// Wpl=1.7·Wel gives 1.5.
        /// </summary>
        internal static double Get_wy(double Wpl_y, double Wel_y)
        {
            //Eq 6.54
            double Wy = Math.Min(Wpl_y / Wel_y, 1.5);
            return Wy;
        }
        internal static double Get_wz(double Wpl_z, double Wel_z)
        {
            //Eq 6.54
            double Wz = Math.Min(Wpl_z / Wel_z, 1.5);
            return Wz;
        }
        /// <summary>
        /// Ratio of |NEd| to the design resistance NRk/gammaM0; e.g. NEd=-300, NRk=1000, gammaM0=1
        /// gives 0.3.
        /// </summary>
        internal static double Get_npl(double NEd, double NRk, double gammaM0)
        {
            //Eq 6.55
            return Math.Abs(NEd) / (NRk / gammaM0);
        }
        /// <summary>
        /// Floored at 0, so any section with IT ≥ Iy gets aLT=0, and Get_bLT, Get_cLT, Get_dLT and
        /// Get_eLT then all return 0.
        /// </summary>
        internal static double Get_aLT(double IT, double Iy)
        {
            //Eq 6.57
            double aLT = Math.Max(1 - IT / Iy, 0);
            return aLT;
        }
        /// <summary>
        /// When wy is 1 the bracket is cancelled and Cyy is 1 before the floor; the result is never
        /// below Wely/Wply.
        /// </summary>
        internal static double GetCyy(double wy, double Cmy, double LambdaMax, double npl, double bLT, double Wely, double Wply)
        {
            //Eq A.13
            double c = Math.Pow(Cmy, 2);
            double l = Math.Pow(LambdaMax, 2);
            double Cyy = 1 + (wy - 1) * ((2 - 1.6 / wy * c * LambdaMax - 1.6 / wy * c * l) * npl - bLT);
            Cyy = Math.Max(Cyy, Wely / Wply);
            return Cyy;
        }
        /// <summary>
        /// The bracket is divided by wz to the fifth power, and the result is floored at
        /// 0.6·sqrt(wz/wy · Welz/Wplz); with wz=1 the bracket vanishes and Cyz starts from 1.
        /// </summary>
        internal static double GetCyz(double Cmz, double LambdaMax, double npl, double cLT, double wy, double wz, double Welz, double Wplz)
        {
            //Eq A.16
            double t = Math.Pow(Cmz, 2);
            double l = Math.Pow(LambdaMax, 2);
            double y = Math.Pow(wz, 5);
            double Cyz = 1 + (wz - 1) * ((2 - 14 * t * l / y) * npl - cLT);
            Cyz = Math.Max(Cyz, 0.6 * Math.Sqrt(wz / wy * Welz / Wplz));
            return Cyz;
        }
        /// <summary>
        /// Mirror of GetCyz with the y and z roles swapped: wy to the fifth power divides the
        /// bracket, dLT is subtracted, and the floor uses wy/wz · Wely/Wply.
        /// </summary>
        internal static double GetCzy(double Cmy, double LambdaMax, double npl, double dLT, double wy, double wz, double Wely, double Wply)
        {
            //Eq A.14
            double t = Math.Pow(Cmy, 2);
            double l = Math.Pow(LambdaMax, 2);
            double y = Math.Pow(wy, 5);
            double Czy = 1 + (wy - 1) * ((2 - 14 * t * l / y) * npl - dLT);
            Czy = Math.Max(Czy, 0.6 * Math.Sqrt(wy / wz * Wely / Wply));
            return Czy;
        }
        /// <summary>
        /// Lower bound is Welz/Wplz, so a section with equal elastic and plastic moduli gets at
        /// least 1.
        /// </summary>
        internal static double GetCzz(double wz, double Cmz, double LambdaMax, double npl, double eLT, double Welz, double Wplz)
        {

            //Eq A.15
            double g = Math.Pow(Cmz, 2);
            double l = Math.Pow(LambdaMax, 2);
            double Czz = 1 + (wz - 1) * ((2 - 1.6 / wz * g * LambdaMax - 1.6 / wz * g * l - eLT) * npl);
            Czz = Math.Max(Czz, Welz / Wplz);
            return Czz;
        }
        /// <summary>
        /// An exact zero in aLt, Lambda0 or either moment short-circuits to 0. Otherwise the result
        /// uses Lambda0 squared times both moment ratios, each moment taken as an absolute value.
        /// </summary>
        internal static double Get_bLT(double aLt, double Lambda0, double MyEd, double ChiLT, double MplyRd, double MzEd, double MplzRd)
        {
            if (aLt == 0 || Lambda0 == 0 || MyEd == 0 || MzEd == 0)
                return 0;
            else
            {
                //Eq A.5
                double p = Math.Pow(Lambda0, 2);
                double bLT = 0.5 * aLt * p * Math.Abs(MyEd) / (ChiLT * MplyRd) * Math.Abs(MzEd) / MplzRd;
                return bLT;
            }
        }
        /// <summary>
        /// Needs only the y moment. The slenderness enters as Lambda0 squared over (5 + Lambda_z to
        /// the fourth), and Cmy and ChiLT reduce the y resistance in the divisor.
        /// </summary>
        internal static double Get_cLT(double aLt, double Lambda0, double Lambda_z, double Cmy, double MyEd, double ChiLT, double MplyRd)
        {
            if (aLt == 0 || Lambda0 == 0 || MyEd == 0)
                return 0;
            else
            {
                //Eq A.10
                double p = Math.Pow(Lambda0, 2);
                double u = Math.Pow(Lambda_z, 4);
                double cLT = 10 * aLt * p / (5 + u) * Math.Abs(MyEd) / (Cmy * ChiLT * MplyRd);
                return cLT;
            }
        }
        /// <summary>
        /// Uses Lambda0 unsquared over (0.1 + Lambda_z to the fourth) and both moment ratios. Any
        /// exact zero among aLt, Lambda0, MyEd or MzEd returns 0.
        /// </summary>
        internal static double Get_dLT(double aLt, double Lambda0, double Lambda_z, double Cmy, double Cmz, double MyEd, double MzEd, double ChiLT, double MplyRd, double MplzRd)
        {
            if (aLt == 0 || Lambda0 == 0 || MyEd == 0 || MzEd == 0)
                return 0;
            else
            {
                //Eq A.11
                double u = Math.Pow(Lambda_z, 4);
                double dLT = 2 * aLt * Lambda0 / (0.1 + u) * Math.Abs(MyEd) / (Cmy * ChiLT * MplyRd) * Math.Abs(MzEd) / (Cmz * MplzRd);
                return dLT;
            }
        }
        /// <summary>
        /// Same form as Get_dLT with factor 1.7, using only the y moment ratio.
        /// </summary>
        internal static double Get_eLT(double aLt, double Lambda0, double Lambda_z, double Cmy, double MyEd, double ChiLT, double MplyRd)
        {
            if (aLt == 0 || Lambda0 == 0 || MyEd == 0)
                return 0;
            else
            {
                //Eq A.12
                double u = Math.Pow(Lambda_z, 4);
                double eLT = 1.7 * aLt * Lambda0 / (0.1 + u) * Math.Abs(MyEd) / (Cmy * ChiLT * MplyRd);
                return eLT;
            }
        }
        /// <summary>
        /// Larger of the two axis slendernesses, the value the C factors take as LambdaMax.
        /// </summary>
        internal static double GetLambdaMax(double Lambda_y, double Lambda_z)
        {
            return Math.Max(Lambda_y, Lambda_z);
        }
        /// <summary>
        /// Class 1 to 3 use the gross area and elastic modulus, and Class 4 uses the effective
        /// ones; Unknown and any other value throw.
        /// </summary>
        internal static double GetEpsilonY(CrossSectionClassification classification, double MyEd, double NEd, double A, double Aeff, double Wely, double Weffy)
        {
            switch (classification)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                case CrossSectionClassification.Class3:
                    return GetEpsilonY(MyEd, NEd, A, Wely);
                case CrossSectionClassification.Class4:
                    return GetEpsilonYClass4(MyEd, NEd, Aeff, Weffy);
                
                case CrossSectionClassification.Unknown:
                default:
                    throw new Exception("Unknown crossSection class");
            }
            
        }
        internal static double GetEpsilonY(double MyEd, double NEd, double A, double Wely)
        {
            // With NEd zero and a nonzero moment this is positive infinity, the case GetCmy tests
            // for; e.g. M=50, N=-500, A=10, W=2 gives 0.1·5 = 0.5.
            double eY = Math.Abs(MyEd) / Math.Abs(NEd) * A / Wely;
            return eY;
        }
        internal static double GetEpsilonYClass4(double MyEd, double NEd, double Aeff, double Weffy)
        {
            double eY = Math.Abs(MyEd) / Math.Abs(NEd) * Aeff / Weffy;
            return eY;
        }
        /// <summary>
        /// Returns 0 when |NEd| exceeds either critical force, so every positive Lambda0 then
        /// counts as above the limit. Otherwise it is 0.2·sqrt(C1) times the fourth root of the
        /// product of both reductions; e.g. C1=1 with both ratios 0.5 gives 0.2·0.25^0.25 = 0.141.
        /// A negative C1 makes the root NaN, which throws.
        /// </summary>
        internal static double GetLambda0Limit(double C1, double NEd, double Ncr_z, double Ncr_TF)
        {
            if (Math.Abs(NEd) / Ncr_z > 1 || Math.Abs(NEd) / Ncr_TF > 1)
            {
                return 0;
            }
            double l = 0.2 * Math.Sqrt(C1) * Math.Pow((1 - Math.Abs(NEd) / Ncr_z) * (1 - Math.Abs(NEd) / Ncr_TF), 0.25);
            if (double.IsNaN(l))
                throw new ArgumentOutOfRangeException($"Lambda0Limit is out of range - Lambda0Limit = {l}", "Lambda0Limit");

            return l;
        }
        /// <summary>
        /// At or below the limit, Cmy_0 is returned unchanged. Above it, Cmy rises toward 1 as
        /// sqrt(epsilonY)·aLT grows; e.g. Cmy_0=0.6, epsilonY=4, aLT=0.5 gives 0.6 + 0.4·1/2 = 0.8.
        /// </summary>
        internal static double GetCmy(double Cmy_0, double Lambda0, double C1, double NEd, double Ncr_z, double Ncr_TF, double epsilonY, double aLT)
        {
            //Eq 6.56
            double lambda0Limit = GetLambda0Limit(C1, NEd, Ncr_z, Ncr_TF);
            if (Lambda0 <= lambda0Limit)
            {
                return Cmy_0;
            }
            else if (Lambda0 > lambda0Limit)
            {
                // An infinite epsilonY would make the formula ∞/∞, so the limit is returned
                // directly: 1 when aLT > 0, or Cmy_0 when aLT is 0.
                if (double.IsPositiveInfinity(epsilonY))
                    return aLT > 0 ? 1 : Cmy_0;
                double Cmy = Cmy_0 + (1 - Cmy_0) * Math.Sqrt(epsilonY) * aLT / (1 + Math.Sqrt(epsilonY) * aLT);
                return Cmy;
            }
            // Reached only when Lambda0 is NaN, because NaN fails both comparisons.
            throw new Exception("Lambda0 is out of range");
        }
        internal static double GetCmz(double Cmz_0)
        {
            return Cmz_0;
        }
        /// <summary>
        /// Below the limit the result is 1. Above it, the result is Cmy²·aLT over the root of both
        /// force reductions, floored at 1; e.g. Cmy=0.8, aLT=0.9 and both ratios 0.5 give 0.576/0.5
        /// = 1.152.
        /// </summary>
        internal static double GetCmLT(double Cmy, double Lambda0, double C1, double NEd, double Ncr_z, double Ncr_TF, double Ncr_T, double aLT)
        {
            //Eq 6.58
            double lambda0Limit = GetLambda0Limit(C1, NEd, Ncr_z, Ncr_TF);
            if (Lambda0 <= lambda0Limit)
            {
                return 1;
            }
            else if (Lambda0 > lambda0Limit)
            {
                // At or beyond either critical force the root would be zero or imaginary, so
                // positive infinity is returned instead.
                if (Math.Abs(NEd) / Ncr_z >= 1 || Math.Abs(NEd) / Ncr_T >= 1)
                {
                    return double.PositiveInfinity;
                }
                double p = (Math.Pow(Cmy, 2) * aLT) / Math.Sqrt((1 - Math.Abs(NEd) / Ncr_z) * (1 - Math.Abs(NEd) / Ncr_T));
                // Math.Max passes NaN through, so the next test still catches a NaN result.
                p = Math.Max(p, 1);
                if (double.IsNaN(p) || p < 1)
                    throw new ArgumentOutOfRangeException($"CmLT is out of range - CmLT = {p}", "CmLT");

                return p;
            }
            throw new Exception("Lambda0 is out of range");
        }
    }
}
