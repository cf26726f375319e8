/*
 * Computes the maximum crack spacing S_rmax = k3·c + k1·k2·k4·øeq / Rho_pEff from cover,
 * equivalent diameter and effective reinforcement ratio. The k factors start from the static
 * default values through their property initializers, which run before the constructor body.
 * SetKValues then replaces only those factors for which a non-NaN argument was given. The result
 * is computed once in the constructor, and the inputs are kept for display.
 */
using BelveZa.Concrete.Library.Services;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl
{
    public class Eq7_11_Srmax
    {
        public string EquationNo { get; } = "Eq. 7.11";
        public string k1Description { get; } = "7.3.4(3)";
        public string k2Description { get; } = "7.3.4(3)";
        public virtual string k3Description { get; } = "7.3.4(3)";
        public virtual string k4Description { get; } = "7.3.4(3)";
        internal Eq7_11_Srmax(
            double c, 
            double rho_pEff, 
            double øeq,
            double _k1 = double.NaN,
            double _k2 = double.NaN,
            double _k3 =  double.NaN,
            double _k4 = double.NaN)
        {
            this.c = c;
            SetKValues(_k1, _k2, _k3, _k4);

            this.øeq = øeq;
            Rho_pEff = rho_pEff;

            // With default factors, c = 30, øeq = 16 and Rho_pEff = 0.02 give 3.4·30 +
            // 0.8·0.5·0.425·16 / 0.02 = 102 + 136 = 238.
            S_rmax = k3 * c + k1 * k2 * k4 * øeq / Rho_pEff;
        }

        public double k1 { get; protected set; } = k1_EN;
        public double k2 { get; protected set; } = k2_EN;
        public double k3 { get; protected set; } = k3_EN;
        public double k4 { get; protected set; } = k4_EN;
        public double c { get; }
        public double øeq { get; }
        public double Rho_pEff { get; }
        public double S_rmax { get; }

        protected virtual void SetKValues(double _k1, double _k2, double _k3, double _k4)
        {
            if (!double.IsNaN(_k1))
            {
                k1 = _k1;
            }
            if (!double.IsNaN(_k2))
            {
                k2 = _k2;
            }
            if (!double.IsNaN(_k3))
            {
                k3 = _k3;
            }
            if (!double.IsNaN(_k4))
            {
                k4 = _k4;
            }
        }
        public static double k1_EN { get; } = 0.8;
        public static double k2_EN { get; } = 0.5;
        public static double k3_EN { get; } = 3.4;
        public static double k4_EN { get; } = 0.425;
    }
}
