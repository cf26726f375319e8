/*
 * Computes the damaged-zone depth of Eq. B.12, az = W(1 − Kcm/Kc_Theta_m), and stores its inputs
 * beside the result.
 */
namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

public class EqB_12_DamagedZone
{
    public string EquationNo => "Eq. B.12";

    internal EqB_12_DamagedZone(double Kc_Theta_m, double w, double kcm)
    {
        this.Kc_Theta_m = Kc_Theta_m;
        W = w;
        Kcm = kcm;
        // W = 150, Kcm = 0.747 and Kc_Theta_m = 1.0 give az ≈ 38.
        az = w * (1 - Kcm / Kc_Theta_m);
    }

    public double Kc_Theta_m { get; }
    public double W { get; }
    public double Kcm { get; }
    public double az { get; }
}
