/*
 * Computes the strength reduction factor ν = 0.6·(1 − fck/250), with the stored fck divided by
 * 10^6 first; fck = 30·10^6 gives 0.6·0.88 = 0.528.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

public class Eq6_6N_Nu
{
    internal Eq6_6N_Nu(double fck)
    {
        this.fck = fck;
        this.nu = Eq6_6N();
    }
    
    public double fck { get; }
    public double nu { get; protected set; }
    
    public string Equation { get; protected set; } = "Eq. (6.6N)";

    private double Eq6_6N()
    {
        var fck = this.fck / Math.Pow(10, 6);
        var nu = 0.6 * (1 - fck / 250.0);
        return nu;
    }
}
