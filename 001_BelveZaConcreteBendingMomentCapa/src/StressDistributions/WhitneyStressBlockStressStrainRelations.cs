/*
 * Models the equivalent rectangular stress block: uniform stress eta times fcd over a depth of
 * Lambda times the neutral-axis depth, and zero elsewhere. EpsilonAtTop is kept for the shared
 * interface but plays no part in the stress here.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

public class WhitneyStressBlockStressStrainRelations : IStressStrainRelations
{
    public WhitneyStressBlockStressStrainRelations(double fcd, double eta, double lambda, double Epsilon_cu3, bool reduceEtaFcdBy10Percent = false)
    {
        this.fcd = fcd;
        Eta = eta;
        Lambda = lambda;
        this.Epsilon_cu3 = Epsilon_cu3;
        Epsilon_cu = Epsilon_cu3;
        EpsilonAtTop = Epsilon_cu3;
        ReduceEtaFcdBy10Percent = reduceEtaFcdBy10Percent;
    }

    public double fcd { get; }
    public double Eta { get; }
    public double Lambda { get; }
    internal double Epsilon_cu3 { get; }

    public double Epsilon_cu { get; }

    public double xNeutralAxis { get; set; }

    public double EpsilonAtTop { get; set; }

    public bool ReduceEtaFcdBy10Percent { get; set; }

    public double GetEtaFcd()
    {
        // Optional 10% reduction: eta = 1 and fcd = 20 give 18 instead of 20.
        if (ReduceEtaFcdBy10Percent) return 0.9 * Eta * fcd;
        return Eta * fcd;
    }

    public double GetStressDistribution(double x)
    {
        if (x < 0 || x > Lambda * xNeutralAxis) return 0;
        return GetEtaFcd();
    }

    public List<double> GetXValuesWhereStressDistributionChangesFormula()
    {
        return new List<double> { Lambda * xNeutralAxis };
    }

    public IStressStrainRelations Clone()
    {
        // Copies the mutable xNeutralAxis and EpsilonAtTop as well, so the copy can be re-solved
        // without changing this instance.
        return new WhitneyStressBlockStressStrainRelations(fcd, Eta, Lambda, Epsilon_cu3, ReduceEtaFcdBy10Percent) { xNeutralAxis = xNeutralAxis, EpsilonAtTop = EpsilonAtTop };
    }
}
