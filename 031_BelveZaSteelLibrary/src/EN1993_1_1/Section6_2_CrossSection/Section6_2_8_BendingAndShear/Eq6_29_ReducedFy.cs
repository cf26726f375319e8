/*
 * Computes a reduced yield strength (1 − ρ)·fy once, at construction, and keeps it with its inputs
 * and fixed equation strings for display. GetEquationLatexStringWithResults appends the stored
 * result, formatted by a stress unit converter. Inputs out of range give NaN rather than an
 * exception.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear
{
    public class Eq6_29_ReducedFy
    {
        public string EquationRtfString { get; } = "FyReduced = (1 - ρ) * fy";
        public string EquationLatexString { get; } = "f_{y,red} = (1 - \\rho) \\cdot f_y";
        public string EquationNo { get; } = "Eq. 6.29";


        internal Eq6_29_ReducedFy(double fy, double rho) 
        {
            Fy = fy;
            this.rho = rho;
            FyReduced = getFyReduced();
        }
        public double Fy { get; }
        public double rho { get; }
        public double FyReduced { get; }


        public string GetEquationLatexStringWithResults(IUnitConverter<Stress> unitConverter)
        { 
            return EquationLatexString + " = " + unitConverter.GetDisplayString(FyReduced, true);
        }



        private double getFyReduced()
        {
            // Only fy > 0 with ρ strictly between 0 and 1 gives a number, so ρ of exactly 0 or 1
            // returns NaN. For example, fy = 355 and ρ = 0.2 give 0.8 × 355 = 284.
            if (Fy > 0 && rho > 0 && rho < 1)
            {
                double FyReduced = (1 - rho) * Fy;
                return FyReduced;
            }
            else return double.NaN;
        }

    }
}
