/*
 * Gives concrete stress at depth x from the full-parabola law, one smooth formula in the strain
 * ratio X down to the neutral axis, so the neutral axis is its only breakpoint.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

/// <summary>
/// NS-EN 1992 3.1.5 (100)
/// </summary>
public class FullParabolaStressStrainRelations_Figure3_2 : IStressStrainRelations
{
    public FullParabolaStressStrainRelations_Figure3_2(double fcm, double Ecm, double Epsilon_c1, double Epsilon_cu1)
    {
        this.fcm = fcm;
        this.Ecm = Ecm;
        this.Epsilon_c1 = Epsilon_c1;
        this.Epsilon_cu1 = Epsilon_cu1;
        Epsilon_cu = Epsilon_cu1;
        EpsilonAtTop = Epsilon_cu1;
    }

    internal double fcm { get; }
    public double Ecm { get; }
    internal double Epsilon_c1 { get; }
    internal double Epsilon_cu1 { get; }

    public double Epsilon_cu { get; }

    public double xNeutralAxis { get; set; }

    public double EpsilonAtTop { get; set; }

    public double GetStressDistribution(double x)
    {
        if (x < 0 || x > xNeutralAxis) return 0;

        double X = ((IStressStrainRelations)this).GetEpsilonAtX(x) / Epsilon_c1;
        double k = 1.05 * Ecm * Epsilon_c1 / fcm;

        // At X = 1 the formula reduces to (k - 1)/(k - 1), so stress equals fcm at Epsilon_c1
        // whatever k is; no cap at Epsilon_cu1 is applied here.
        return ((k * X) - Math.Pow(X, 2)) / (1 + ((k - 2) * X)) * fcm;
    }

    public List<double> GetXValuesWhereStressDistributionChangesFormula()
    {
        return new List<double> { xNeutralAxis };
    }
}
