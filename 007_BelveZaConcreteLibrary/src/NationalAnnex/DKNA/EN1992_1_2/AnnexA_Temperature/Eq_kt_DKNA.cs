namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature
{
    /// <summary>
    /// Depth factor kt [1/m] of the temperature wave in concrete after the fire time t [s]. The
    /// standard fire is taken as a surface temperature wave whose quarter period is t, so
    /// ω = π / (2t) and kt = √(ω / (2a)), with the thermal diffusivity a of hot concrete.
    /// Example: t = 3600 s gives kt ≈ 19.1 1/m.
    /// </summary>
    public class Eq_kt_DKNA
    {
        /// <summary>
        /// Thermal diffusivity of concrete [m²/s].
        /// </summary>
        public const double a = 0.6e-6;

        public Eq_kt_DKNA(double t)
        {
            this.t = t;
            double omega = Math.PI / (2 * t);
            kt = Math.Sqrt(omega / (2 * a));
        }

        public double t { get; }
        public double kt { get; }
    }
}
