using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models.Reinforcement;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion
{

    /// <summary>
    ///  EN 1992-1-1 | 6.28 (1)
    /// </summary>
    public class Eq6_28_TRd_Longitudinal
    {
        #region initialization

        internal Eq6_28_TRd_Longitudinal(List<LongitudinalReinforcement> perimeterReinforcement, double  gamma_s, double Ak, double uk, double CotTheta)
        {


            this.GammaS = gamma_s;
            this.Ak = Ak;
            this.uk = uk;
            this.CotTheta = CotTheta;
            this.PerimeterReinforcement = perimeterReinforcement;

            this.TRd = GetTRd();

        }

        #endregion



        #region Properties


        /// <summary>
        /// Partial safety factor for the longitudinal torsional steel.
        /// </summary>
        public double GammaS { get; }



        /// <summary>
        /// Longitudinal reinforcement along the perimeter of the concrete section.
        /// </summary>
        public List<LongitudinalReinforcement> PerimeterReinforcement { get; }



        /// <summary>
        /// Perimeter of the concrete section - defined in 6.26 and 6.27;
        /// </summary>
        public double uk { get; }



        /// <summary>
        /// z arm.
        /// </summary>
        public double z { get; }




        /// <summary>
        /// Strut inclination used in the design.
        /// </summary>
        public double CotTheta { get; }

        /// <summary>
        /// Area enclosed by the centre-line of the connecting walls, including inner hollow areas.
        /// </summary>
        public double Ak { get; }



        /// <summary>
        /// Final output of this class.
        /// </summary>
        public double TRd { get; }


        /// <summary>
        /// The string representation of the formula: "T_{Rd} = \frac{\sum A_{sl} \cdot f_{yd}}{u_k} \cdot 2 \cdot A_k \frac{1}{cot(\theta)}".
        /// </summary>
        public string EquationLatexString { get; } = "T_{Rd} = \\frac{\\sum A_{sl} \\cdot f_{yd}}{u_k} \\cdot 2 \\cdot A_k \\frac{1}{cot(\\theta)}";


        #endregion




        #region public methods

        /// <summary>
        /// Returns Fyd string.
        /// </summary>
        /// <param name="stressConverter">Stress unit converter.</param>
        /// <returns>Fyd string.</returns>
        public string GetFydString(IUnitConverter<Stress> stressConverter)
        {
            // Each bar's fyk is divided by GammaS, so different grades appear as a range. Max and
            // Min throw on an empty bar list.
            double fyd_max = PerimeterReinforcement.Max(item => item.Material.fyk) / GammaS;
            double fyd_min = PerimeterReinforcement.Min(item => item.Material.fyk) / GammaS;

            string fydString = "";

            if (fyd_min != fyd_max)
            {
                fydString =
                stressConverter.GetDisplayString(fyd_min)
                + " - "
                + stressConverter.GetDisplayString(fyd_max);
            }
            else
            {
                fydString = stressConverter.GetDisplayString(fyd_min);
            }

            return fydString;
        }


        #endregion


        #region private methods

        private double GetTRd()
        {
            double fyk_Asl = 0d;

            foreach (LongitudinalReinforcement item in PerimeterReinforcement)
            {
                // Each bar contributes its own As times fyk / γs, so mixed steel grades add up
                // correctly.
                fyk_Asl = fyk_Asl + item.Rebar.As * item.Material.fyk / GammaS;
            }


            // Inverse of Eq. 6.28. Example: ΣAsl·fyd 120, uk 1.2, Ak 0.1, cot theta 1 give 120 /
            // 1.2 × 0.2 = 20. A zero uk or cot theta gives infinity or NaN.
            double out_ = (fyk_Asl/uk) * 2 * Ak * 1 / CotTheta;

            return out_;
        }


        #endregion
    }
}
