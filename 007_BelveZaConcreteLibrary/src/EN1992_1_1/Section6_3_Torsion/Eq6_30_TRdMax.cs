using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services.GeometryService;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion
{
    /// <summary>
    /// EN 1992-1-1 | 6.30
    /// </summary>
    public class Eq6_30_TRdMax
    {

        #region Initialization
        internal Eq6_30_TRdMax(double fck, double gammaC, double Ak, double tef_i, double cotTheta, double alphaCC)
        {

            this.fck = fck;
            this.GammaC = gammaC;
            this.Ak = Ak;
            this.tef_i = tef_i;
            this.CotTheta = cotTheta;


            // fcd uses the given alphaCC, while nu comes only from fck through the overridable
            // GetEq6_6N_Nu.
            this.Eq3_15 = new Eq3_15_fcd(fck, GammaC, alphaCC);
            this.fcd = Eq3_15.fcd;

            // A virtual call from the constructor: an override runs before its own class's
            // constructor body, so it may read only fck and values assigned above.
            this.Eq6_6N = GetEq6_6N_Nu();
            this.nu = Eq6_6N.nu;

            this.TRd_Max = Eq6_30();
        }

        #endregion





        #region Properties



        /// <summary>
        /// Partial safety factor for the concrete.
        /// </summary>
        public double GammaC { get; }



        /// <summary>
        /// Characteristic concrete compressive strength.
        /// </summary>
        public double fck { get; }



        /// <summary>
        /// Effective strength reduction factor for concrete cracked in shear.
        /// </summary>
        public double nu { get; private set; }



        /// <summary>
        /// Parameter coupling the concrete strut strength reduction factor with the concrete cylinder compressive strength.
        /// </summary>
        public double Alpha_cw { get; } = 1;




        /// <summary>
        /// Area enclosed by the centre-line of the connecting walls, including inner hollow areas.
        /// </summary>
        public double Ak { get; }



        /// <summary>
        /// Effective wall thickness.
        /// </summary>
        public double tef_i { get; }



        /// <summary>
        /// Strut inclination used in the design.
        /// </summary>
        public double CotTheta { get; }



        /// <summary>
        /// Design compressive concrete strenght.
        /// </summary>
        public double fcd { get; private set; }



        /// <summary>
        /// Final output of this class.
        /// </summary>
        public double TRd_Max { get; }






        /// <summary>
        /// The string representation of the formula: T_{Rd,max} = 2 \cdot \nu \cdot \alpha_{cw} \cdot f_{cd} \cdot A_k \cdot t_{ef,i} \cdot sin(\theta) \cdot cos(\theta)
        /// </summary>
        public string EquationLatexString { get; } = "T_{Rd,max} =2 \\cdot \\nu \\cdot \\alpha_{cw} \\cdot f_{cd} \\cdot A_k \\cdot t_{ef,i} \\cdot sin(\\theta) \\cdot cos(\\theta)";




        /// <summary>
        /// Eq3_15 calculation.
        /// </summary>
        public Eq3_15_fcd Eq3_15 { get; }



        /// <summary>
        /// Eq6_6N calculation.
        /// </summary>
        public Eq6_6N_Nu Eq6_6N { get; private set; }



        /// <summary>
        /// EquationNo.
        /// </summary>
        public string EquationNo { get; } = "Eq. 6.30";



        #endregion





        #region public methods

        /// <summary>
        /// Returns the final equation string with results based on unit converter.
        /// </summary>
        /// <param name="unitConverter">Unit converter.</param>
        /// <returns>String.</returns>
        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
        {

            return EquationLatexString + " = " + unitConverter.GetDisplayString(TRd_Max);


        }



        #endregion


        #region private methods


        protected virtual Eq6_6N_Nu GetEq6_6N_Nu()
        {
            return new Eq6_6N_Nu(fck);
        }



        private double Eq6_30()
        {
            // 1/(cot + 1/cot) equals sinθ·cosθ, as the Latex string shows. Example: cot theta 1
            // gives 0.5, and cot theta 2.5 gives about 0.345.
            double arm = 1 / (CotTheta + 1 / CotTheta);

            // Alpha_cw is fixed at 1 and cannot be set by the caller.
            double out_ = 2 * nu * Alpha_cw * fcd * Ak * tef_i * arm;

            return out_;
        }


        #endregion


    }
}
