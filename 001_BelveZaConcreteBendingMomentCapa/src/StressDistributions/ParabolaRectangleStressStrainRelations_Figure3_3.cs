/*
 * Gives design concrete stress at depth x for a parabola-rectangle law: a curve with exponent n
 * rising to fcd at Epsilon_c2, then constant fcd up to Epsilon_cu2, and zero outside the
 * compression zone or above Epsilon_cu2.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

/// <summary>
/// NS-EN 1992 3.1.5 (101)
/// </summary>
public class ParabolaRectangleStressStrainRelations_Figure3_3 : IStressStrainRelations
{
    public ParabolaRectangleStressStrainRelations_Figure3_3(double fcd, double Epsilon_c2, double Epsilon_cu2, double n)
    {
        this.fcd = fcd;
        this.Epsilon_c2 = Epsilon_c2;
        this.Epsilon_cu2 = Epsilon_cu2;
        this.n = n;
        Epsilon_cu = Epsilon_cu2;
        EpsilonAtTop = Epsilon_cu2;
    }

    internal double fcd { get; }
    internal double Epsilon_c2 { get; }
    internal double Epsilon_cu2 { get; }
    internal double n { get; }

    public double Epsilon_cu { get; }

    public double xNeutralAxis { get; set; }

    public double EpsilonAtTop { get; set; }

    public double GetStressDistribution(double x)
    {
        if (x < 0 || x > xNeutralAxis) return 0;

        double epsilon = ((IStressStrainRelations)this).GetEpsilonAtX(x);
        double f = 0;
        if (epsilon <= Epsilon_c2)
        {
            // With n = 2 and a strain of half Epsilon_c2, 1 - 0.5^2 = 0.75, so stress is 0.75 fcd;
            // at Epsilon_c2 it reaches fcd exactly.
            f = fcd * (1 - Math.Pow(1 - (epsilon / Epsilon_c2), n));
        }
        else if (epsilon <= Epsilon_cu2)
        {
            f = fcd;
        }
        return f;
    }

    public List<double> GetXValuesWhereStressDistributionChangesFormula()
    {
        var x = new List<double> { xNeutralAxis };
        // Depth where the parabola turns into the plateau, sorted with the neutral axis so the
        // breakpoints come in increasing order.
        double xAsEpsilon_c2 = ((IStressStrainRelations)this).GetXAtEpsilon(Epsilon_c2);
        x.Add(xAsEpsilon_c2);
        x.Sort();
        return x;
    }
}
