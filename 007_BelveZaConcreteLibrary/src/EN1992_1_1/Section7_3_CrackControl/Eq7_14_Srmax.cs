/*
 * Computes the upper bound on crack spacing as 1.3 times the depth below the neutral axis; h = 500
 * and x = 150 give 455.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl
{
    public class Eq7_14_Srmax
    {
        public string EquationNo { get; } = "Eq. 7.14";
        internal Eq7_14_Srmax(double h, double x)
        {
            this.h = h;
            this.x = x;

            S_rmax = 1.3 * (h - x);
        }

        public double h { get; }
        public double x { get; }
        public double S_rmax { get; }
    }
}
