/*
 * Computes the damaged-zone depth of Eq. B.13, az = W(1 − (Kcm/Kc_Theta_m)^1.3), and keeps its
 * inputs with the result.
 */
namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

public class EqB_13_DamagedZone
{
    public string EquationNo => "Eq. B.13";

    internal EqB_13_DamagedZone(double Kc_Theta_m, double w, double kcm)
    {
        this.Kc_Theta_m = Kc_Theta_m;
        W = w;
        Kcm = kcm;
        // The B.12 example inputs, 150, 0.747 and 1.0, give 0.747^1.3 ≈ 0.684 and az ≈ 47.
        az = w * (1 - Math.Pow(Kcm / Kc_Theta_m, 1.3));
    }

    public double Kc_Theta_m { get; }
    public double W { get; }
    public double Kcm { get; }
    public double az { get; }
}
