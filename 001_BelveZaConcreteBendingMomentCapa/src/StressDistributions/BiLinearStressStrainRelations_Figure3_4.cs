/*
 * Gives concrete compressive stress at depth x for a bilinear strain law: linear up to fcd at
 * Epsilon_c3, constant fcd up to Epsilon_cu3, and zero outside the compression zone or above
 * Epsilon_cu3.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

/// <summary>
/// NS-EN 1992 3.1.5 (102)
/// </summary>
public class BiLinearStressStrainRelations_Figure3_4 : IStressStrainRelations
{
    public BiLinearStressStrainRelations_Figure3_4(double fcd, double Epsilon_c3, double Epsilon_cu3)
    {
        this.fcd = fcd;
        this.Epsilon_c3 = Epsilon_c3;
        this.Epsilon_cu3 = Epsilon_cu3;
        Epsilon_cu = Epsilon_cu3;
        EpsilonAtTop = Epsilon_cu3;
    }

    internal double fcd { get; }
    internal double Epsilon_c3 { get; }
    internal double Epsilon_cu3 { get; }

    public double Epsilon_cu { get; }

    public double xNeutralAxis { get; set; }

    public double EpsilonAtTop { get; set; }

    public double GetStressDistribution(double x)
    {
        if (x < 0 || x > xNeutralAxis) return 0;
        double epsilon = ((IStressStrainRelations)this).GetEpsilonAtX(x);
        double f = 0;
        if (epsilon <= Epsilon_c3)
        {
            // Linear branch: with fcd = 20 and Epsilon_c3 = 0.00175, a strain of 0.000875 gives a
            // stress of 10.
            f = fcd * epsilon / Epsilon_c3;
        }
        else if (epsilon <= Epsilon_cu3)
        {
            f = fcd;
        }
        return f;
    }

    public List<double> GetXValuesWhereStressDistributionChangesFormula()
    {
        var x = new List<double> { xNeutralAxis };
        // The depth where strain reaches Epsilon_c3 is the kink; sorting it with the neutral axis
        // gives the breakpoints in increasing depth.
        double xAsEpsilon_c3 = ((IStressStrainRelations)this).GetXAtEpsilon(Epsilon_c3);
        x.Add(xAsEpsilon_c3);
        x.Sort();
        return x;
    }
}
