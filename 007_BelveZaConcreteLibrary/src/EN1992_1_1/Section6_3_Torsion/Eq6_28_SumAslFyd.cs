using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion
{

    /// <summary>
    /// EN 1992-1-1 | 6.28
    /// (8) The area of longitudinal steel for torsional reinforcement is given in the following equation:
    /// </summary>
    public class Eq6_28_SumAslFyd
    {
        #region initialization

        internal Eq6_28_SumAslFyd(double  gamma_s, double Ak, double uk, double CotTheta, double TEd)
        {
            this.TEd = TEd;
            this.GammaS = gamma_s;
            this.Ak = Ak;
            this.uk = uk;
            this.CotTheta = CotTheta;

            this.Ft = GetSumAslFyd();

        }

        #endregion




        #region Properties




        /// <summary>
        /// Design torsion moment of cross-section.
        /// </summary>
        public double TEd { get; }


        /// <summary>
        /// Perimeter of the concrete section - defined in 6.26 and 6.27
        /// </summary>
        public double uk { get; }


        /// <summary>
        /// Strut inclination used in the design.
        /// </summary>
        public double CotTheta { get; }



        /// <summary>
        /// Area enclosed by the centre-line of the connecting walls, including inner hollow areas.
        /// </summary>
        public double Ak { get; }


        /// <summary>
        /// Final output of this class
        /// </summary>
        public double Ft { get; }



        /// <summary>
        /// The string representation of the formula: "\sum A_{sl} \cdot f_{yd} = \frac{T_{Ed}}{2 \cdot A_k} \cdot u_k \cdot cot(\theta)".
        /// </summary>
        public string EquationLatexString { get; } = "\\sum A_{sl} \\cdot f_{yd} = \\frac{T_{Ed}}{2 \\cdot A_k} \\cdot u_k \\cdot cot(\\theta)";


        /// <summary>
        /// EquationNo.
        /// </summary>
        public string EquationNo { get; } = "Eq. 6.28";


        /// <summary>
        /// Partial safety factor for the longitudinal torsional steel.
        /// </summary>
        public double GammaS { get; }


        #endregion





        #region Private methods

        private double GetSumAslFyd()
        {
            // Example: TEd 20, Ak 0.1, uk 1.2, cot theta 1 give 20 / 0.2 × 1.2 = 120. GammaS is
            // stored but not used in this formula. Ak equal to zero yields infinity or NaN.
            double out_ = (TEd / (2 * Ak)) * uk * CotTheta;

            return out_;
        }




        #endregion
    }
}
