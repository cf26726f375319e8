/*
 * Computes the torsion utilization |TEd| / TRd from a design torsion moment and a resistance, and
 * formats it as a LaTeX expression. The ratio is computed once in the constructor and stored.
 */
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models.Reinforcement;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion
{

    /// <summary>
    ///  EN 1992-1-1 | EQ.6.31
    /// Torsion Utilization.
    /// </summary>
    public class Eq_TorsionUtilization
    {
        #region initialization

        internal Eq_TorsionUtilization(double TEd, double TRd)
        {


            this.TEd = TEd;
            this.TRd = TRd;

            this.Utilization = GetUtilization();
        }

        #endregion



        #region Properties


        /// <summary>
        /// Design torsion moment of cross-section.
        /// </summary>
        public double TEd { get; }



        /// <summary>
        /// TRd.
        /// </summary>
        public double TRd { get; }



        /// <summary>
        /// Final output of this class.
        /// </summary>
        public double Utilization { get; }


        /// <summary>
        /// The string representation of the formula: "\frac{T_{Ed}}{T_{Rd}}".
        /// </summary>
        public string EquationLatexString { get; } = "\\frac{T_{Ed}}{T_{Rd}}";




        #endregion




        #region public methods

        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            // Appends the stored Utilization, formatted by DisplayStringHelpers. The converter may
            // be null.
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }


        #endregion


        #region private methods

        private double GetUtilization()
        {
            // Only a positive, non-NaN TRd gives a ratio; zero, negative or NaN TRd yields NaN.
            // The sign of TEd is ignored, so TEd = −30 with TRd = 60 gives 0.5.
            if (!(double.IsNaN(TRd)) && TRd > 0)
            {
                return Math.Abs(TEd) / TRd;
            }
            else
            {
                return double.NaN;
            }
        }



        #endregion
    }
}
