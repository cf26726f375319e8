/*
 * Interpolates a parameter between Alpha1 and Alpha2 as ζ·α2 + (1 − ζ)·α1; ζ = 0.75, α1 = 2 and α2
 * = 6 give 5.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection
{
    public class Eq7_18_EffectiveParameter
    {
        public string EquationNo { get; } = "Eq. 7.18";
        internal Eq7_18_EffectiveParameter(double alpha1, double alpha2, double zeta)
        {
            Alpha1 = alpha1;
            Alpha2 = alpha2;
            Zeta = zeta;
            Alpha = Zeta * Alpha2 + (1 - Zeta) * Alpha1;
        }

        public double Alpha1 { get; }
        public double Alpha2 { get; }
        public double Zeta { get; }
        public double Alpha { get; }
    }
}
