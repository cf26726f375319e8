/*
 * Checks the shear reinforcement of a concrete section against the limits tagged (9.4), (9.6N) and
 * (9.7N), plus a combined maximum spacing. When the section carries no shear reinforcement, the
 * constructor marks it as normal and leaves every ratio and spacing at zero. Otherwise it reads
 * the spacing and leg distance, derives the ratios and limits in dependency order, and sets the
 * flags from them. The limit methods are virtual, so a subclass can substitute other formulas.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement
{
    public class Section9_2_2_ShearReinforcement
    {
        internal Section9_2_2_ShearReinforcement(IConcreteSection concreteSection, MomentValueType momentValueType)
        {
            ConcreteSection = concreteSection;
            MomentValueType = momentValueType;

            fck = ConcreteSection.Material.fck;
            fyk = ConcreteSection.GetfykShear();
            IsCheckRelevant = ConcreteSection.IsShearReinforced();

            // The early return leaves S, rho_w, rho_w_Min and all spacing limits at their default
            // 0, so callers should consult IsCheckRelevant before reading them.
            if (IsCheckRelevant == false)
            {
                IsBelowMinimumReinforcement = false;
                IsAboveMaximumSpacing = false;
                IsAboveMaximumTransverseSpacing = false;
                IsNormalReinforced = true;
                return;
            }

            S = ConcreteSection.GetS();
            DistanceBetweenLegs = ConcreteSection.GetMaxDistanceBetweenShearReinforcementLegs();
            // rho_w_Min and s_l_Max must be set before GetSMax, which reads both.
            rho_w_Min = GetRhow_Min();
            rho_w = GetRhow();
            s_l_Max = GetSl_Max();
            s_t_Max = GetSt_Max();
            s_Max = GetSMax();

            IsBelowMinimumReinforcement = GetIsBelowMinimumReinforcement();
            IsAboveMaximumSpacing = GetIsAboveMaximumSpacing();
            IsAboveMaximumTransverseSpacing = GetIsAboveMaximumTransverseSpacing();
            IsNormalReinforced = GetIsNormalReinforced();
        }

        #region Properties
        public IConcreteSection ConcreteSection { get; }
        public MomentValueType MomentValueType { get; }
        public double fck { get; }
        public double fyk { get; }
        public double S { get; }
        /// <summary>
        /// (9.4)
        /// </summary>
        public double rho_w_Min { get; }
        /// <summary>
        /// Spacing of shear reinforcement in the longitudinal direction (9.6N)
        /// </summary>
        public double s_l_Max { get; }
        /// <summary>
        /// Spacing of shear reinforcement in the transverse direction (9.7N)
        /// </summary>
        public double s_t_Max { get; }
        public double DistanceBetweenLegs { get; }
        /// <summary>
        /// (9.8), Fig.9.8
        /// </summary>
        public double s_Max { get; }
        public double rho_w { get; }
        public bool IsCheckRelevant { get; }
        public bool IsNormalReinforced { get; }
        public bool IsBelowMinimumReinforcement { get; }
        /// <summary>
        /// Spacing of shear reinforcement in the longitudinal direction (9.6N)
        /// </summary>
        public bool IsAboveMaximumSpacing { get; }
        /// <summary>
        /// Spacing of shear reinforcement in the transverse direction (9.7N)
        /// </summary>
        public bool IsAboveMaximumTransverseSpacing { get; }
        #endregion

        private bool GetIsBelowMinimumReinforcement()
        {
            // A zero or NaN on either side counts as failing; only positive values with rho_w at
            // or above rho_w_Min give false.
            if ((!double.IsNaN(rho_w_Min) && rho_w_Min > 0) &&
                (!double.IsNaN(rho_w) && rho_w > 0 && rho_w >= rho_w_Min))
            {
                return false;//==satisfied
            }
            return true;
        }
        private bool GetIsAboveMaximumSpacing()
        {
            if ((!double.IsNaN(s_l_Max) && s_l_Max > 0) &&
                (!double.IsNaN(S) && S > 0 && S <= s_l_Max))
            {
                return false;//==satisfied
            }
            return true;
        }
        private bool GetIsAboveMaximumTransverseSpacing()
        {

            if ((!double.IsNaN(s_t_Max) && s_t_Max > 0) &&
                (!double.IsNaN(DistanceBetweenLegs) && DistanceBetweenLegs > 0 && DistanceBetweenLegs <= s_t_Max))
            {
                return false;//==satisfied
            }
            return true;
        }
        /// <summary>
        /// Combines the minimum-ratio flag and the longitudinal-spacing flag.
        /// </summary>
        private bool GetIsNormalReinforced()
        {
            if (IsBelowMinimumReinforcement == false &&
                IsAboveMaximumSpacing == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// (9.4)
        /// </summary>
        protected virtual double GetRhow_Min()
        {
            // The strengths are divided by 1e6 before the square root, since sqrt does not scale
            // linearly. Example: fck 30e6 gives sqrt(30) = 5.477, times 0.08 is 0.438, and divided
            // by 500 (fyk 500e6) gives rho_w_Min ≈ 8.76e-4.
            double fckMPa = fck / 1e6;
            double fykMPa = fyk / 1e6;

            double rho_w_Min = (0.08 * Math.Sqrt(fckMPa)) / fykMPa;
            return rho_w_Min;
        }

        private double GetRhow()
        {
            double bw = ConcreteSection.GetBwShearZ();
            double s = ConcreteSection.GetS();
            // alpha is fixed at 90 degrees, so sin(alpha) is 1 and rho_w = Asw/(s*bw); for
            // example, Asw 1e-4, s 0.2, bw 0.3 gives 1.667e-3.
            double alpha = (90 * Math.PI) / 180.0;
            double aswz = ConcreteSection.GetAswZShear();
            double rho_w = (aswz / (s * bw)) * Math.Sin(alpha);
            return rho_w;
        }
        /// <summary>
        /// (9.6N)
        /// </summary>
        protected virtual double GetSl_Max()
        {
            double alpha = (90 * Math.PI) / 180.0;
            double d = ConcreteSection.GetMaxD(MomentValueType);

            // With alpha at 90 degrees, cot_alpha is about 6e-17 rather than exactly 0, so sl_Max
            // is effectively 0.75*d, for example 0.375 for d 0.5.
            double cot_alpha = Math.Cos(alpha) / Math.Sin(alpha);
            double sl_Max = 0.75 * d * (1 + cot_alpha);
            return sl_Max;
        }
        /// <summary>
        /// (9.7N)
        /// </summary>
        protected virtual double GetSt_Max()
        {
            double d = ConcreteSection.GetMaxD(MomentValueType);
            double st_Max = 0.75 * d;
            // d 1.0 gives 0.75, capped to 0.6; d 0.5 gives 0.375, which stays.
            st_Max = Math.Min(st_Max, 0.6);// 600mm
            return st_Max;
        }

        private double GetSMax()
        {
            //Shear Reinforcement
            double bw = ConcreteSection.GetBwShearZ();
            double alpha = (90 * Math.PI) / 180.0;
            double aswz = ConcreteSection.GetAswZShear();
            // S1*S2 equals Asw/(bw*rho_w_Min), the spacing at which rho_w would equal the minimum.
            // For example, Asw 1e-4, bw 0.3 and rho_w_Min 8.76e-4 give about 0.381, and the
            // smaller of this and s_l_Max (0.375 for d 0.5) is returned.
            double S1 = 1 / rho_w_Min;
            double S2 = (aswz / bw) * Math.Sin(alpha);
            double s_Max = S1 * S2;
            return Math.Min(s_l_Max, s_Max);
        }
    }
}
