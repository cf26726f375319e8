using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models.Reinforcement;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion
{

    /// <summary>
    ///  EN 1992-1-1 | 6.29
    /// Utilization.
    /// </summary>
    public class Eq6_29_UtilizationCombinedTorsionShear
    {
        #region initialization

        internal Eq6_29_UtilizationCombinedTorsionShear(double TEd, double VEd, double TRd, double VRd)
        {


            this.TEd = TEd;
            this.VEd = VEd;
            this.VRd = VRd;
            this.TRd = TRd;

            this.Utilization = Eq6_29();
        }

        #endregion



        #region Properties


        /// <summary>
        /// Design torsion moment of cross-section.
        /// </summary>
        public double TEd { get; }



        /// <summary>
        /// Design shear force in section.
        /// </summary>
        public double VEd { get; }



        /// <summary>
        /// VRd.
        /// </summary>
        public double VRd { get; }



        /// <summary>
        /// TRd.
        /// </summary>
        public double TRd { get; }

  

        /// <summary>
        /// Final output of this class.
        /// </summary>
        public double Utilization { get; }


        /// <summary>
        /// The string representation of the formula: "\frac{T_{Ed}}{T_{Rd}} + \frac{V_{Ed}}{V_{Rd}}".
        /// </summary>
        public string EquationLatexString { get; set; } = "\\frac{T_{Ed}}{T_{Rd}} + \\frac{V_{Ed}}{V_{Rd}}";



        /// <summary>
        /// EquationNo.
        /// </summary>
        public string EquationNo { get; } = "Eq. 6.29";


        #endregion




        #region public methods

        public string GetEquationLatexStringWithResults(IUnitConverter< Number> unitConverter = null)
        {
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }


        #endregion


        #region private methods

        private double Eq6_29()
        {
            // Only resistances above zero and not NaN give a result; otherwise NaN is returned
            // rather than infinity.
            if (!(double.IsNaN(VRd)) && VRd > 0 && !(double.IsNaN(TRd)) && TRd > 0)
            {

                // Both loads count by absolute value, so the sign convention of TEd and VEd is
                // ignored. Example: 0.4 + 0.5 = 0.9.
                double out_ = Math.Abs(VEd) / VRd + Math.Abs(TEd) / TRd;
                return out_;
            }
            else
            {
                return double.NaN;
            }
        }


        #endregion
    }
}
