using BelveZa.Concrete.Library.Helpers;
namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion
{

    /// <summary>
    /// EN 1992-1-1 | 6.28 (2)
    /// </summary>
    public class Eq_TRd_Stirrups
    {

        #region Initialization

        internal Eq_TRd_Stirrups(double fyk, double  gamma_s, double Asw, double s, double CotTheta, double Ak)
        {

           
            this.fyk = fyk;
            this.GammaS = gamma_s;
            this.Ak = Ak;
            this.Asw = Asw;
            this.s = s;
            this.CotTheta = CotTheta;


            // The design yield strength is fyk / γs. Example: 500 / 1.15 is about 434.8.
            this.fywd=fyk/ GammaS;
            this.TRd_s = GetTRd();
        }

        #endregion





        #region Properties


        /// <summary>
        /// Characteristic yield strength of reinforcement.
        /// </summary>
        public double fyk { get; }



        /// <summary>
        /// Partial safety factor.
        /// </summary>
        public double GammaS { get; }


        /// <summary>
        /// Area of stirrups.
        /// </summary>
        public double Asw { get; }



        /// <summary>
        /// Spacing of stirrups.
        /// </summary>
        public double s { get; }



        /// <summary>
        /// Strut inclination.
        /// </summary>
        public double CotTheta { get; }



        /// <summary>
        /// Area, enclosed by the centre-line of the connecting walls, including inner hollow areas.
        /// </summary>
        public double Ak { get; }



        /// <summary>
        /// Fydw, Design value of the yield strength of the shear reinforcement. Note that fyd is used here.
        /// </summary>
        public double fywd { get; }



        /// <summary>
        /// TRd.
        /// </summary>
        public double TRd_s { get; }


        /// <summary>
        /// The string representation of the formula: "T_{Rd} = \frac{A_{sw} \cdot f_{yd}}{s} \cdot 2 \cdot A_k \cdot cot(\theta)".
        /// </summary>
        public string EquationLatexString { get; } = "T_{Rd} = \\frac{A_{sw} \\cdot f_{yd}}{s} \\cdot 2 \\cdot A_k \\cdot cot(\\theta)";




        #endregion




        #region private methods

        private double GetTRd()
        {
            // Example: Asw/s 0.001, fywd 434.8, Ak 0.1, cot theta 1 give 0.001 × 434.8 × 0.2 =
            // 0.087. A spacing of zero gives infinity.
            double out_ = (Asw / s) * fywd * 2 * Ak * CotTheta;

            return out_;
        }



        #endregion
    }
}
