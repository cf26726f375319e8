/*
 * Computes the maximum crack spacing with a Danish default for k3 that depends on cover. When k3
 * is not given, it is derived from the cover c before the base class receives the k values;
 * explicitly given values pass through unchanged.
 */
namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section7_3_CrackControl
{
    public class Eq7_11_Srmax_DKNA : EN1992_1_1.Section7_3_CrackControl.Eq7_11_Srmax
    {
        public override string k3Description
        {
            get;
        } = "DK:NA 7.3.4(3)";

        internal Eq7_11_Srmax_DKNA(double c, double rho_pEff, double øeq, double _k1 = double.NaN, double _k2 = double.NaN, double _k3 = double.NaN, double _k4 = double.NaN) : base(c, rho_pEff, øeq, _k1, _k2, _k3, _k4)
        {
        }

        /// <summary>
        /// NaN marks a factor as not supplied. Only k3 is replaced here; k1, k2 and k4 reach the
        /// base class as received.
        /// </summary>
        protected override void SetKValues(double _k1, double _k2, double _k3, double _k4)
        {
            double k3_NASec;
            if (double.IsNaN(_k3))
            {
                double c_mm = c * 1000;
                // c is in metres. For c = 0.025 m, k3 = 3.4. For c = 0.05 m, k3 = 3.4 · 0.5^(2/3)
                // ≈ 2.14.
                k3_NASec = 3.4 * Math.Pow(25 / c_mm, 2 / 3d);
            }
            else
            {
                k3_NASec = _k3;
            }
            base.SetKValues(_k1, _k2, k3_NASec, _k4);
        }
    }

}
