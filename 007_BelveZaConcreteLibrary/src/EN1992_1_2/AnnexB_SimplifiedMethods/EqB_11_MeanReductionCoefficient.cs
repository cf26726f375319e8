/*
 * Computes the mean reduction coefficient Kcm of Eq. B.11 from a list of point strength ratios and
 * a number of parallel zones.
 */
namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

public class EqB_11_MeanReductionCoefficient
{
    public string EquationNo => "Eq. B.11";

    internal EqB_11_MeanReductionCoefficient(List<double> kc_Theta, int numberOfParallelZones)
    {
        Kc_Theta = kc_Theta;
        n = Kc_Theta.Count;
        NumberOfParallelZones = numberOfParallelZones;
        Kcm = GetKcm();
    }

    public List<double> Kc_Theta { get; }
    public int n { get; }
    public int NumberOfParallelZones { get; }
    public double Kcm { get; }

    private double GetKcm()
    {
        // Ratios 1.0, 0.8 and 0.6 with 3 zones give (1 − 0.067) · 0.8 ≈ 0.747; an empty list
        // throws from Average.
        double Kcm = (1 - 0.2 / NumberOfParallelZones) * Kc_Theta.Average();
        return Kcm;
    }
}
