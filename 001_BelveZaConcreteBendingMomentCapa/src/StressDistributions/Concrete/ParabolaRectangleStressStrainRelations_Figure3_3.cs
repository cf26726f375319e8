/*
 * Gives concrete compressive stress at a depth x from a parabola-rectangle relation: a curved rise
 * up to strain Epsilon_c2, then a constant fcd up to Epsilon_cu2. Callers set xNeutralAxis and
 * EpsilonAtTop first, since the strain at x is derived from them through the interface's
 * GetEpsilonAtX. Clone rebuilds the object from the same inputs and copies both settable values.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete
{
public class ParabolaRectangleStressStrainRelations_Figure3_3 : IStressStrainRelations
{
    private double _epsilonAtTop;
    public ParabolaRectangleStressStrainRelations_Figure3_3(double fcd, double Epsilon_c2, double Epsilon_cu2, double n)
    {
        this.fcd = fcd;
        this.Epsilon_c2 = Epsilon_c2;
        this.Epsilon_cu2 = Epsilon_cu2;
        this.n = n;
        // Epsilon_cu has to exist before EpsilonAtTop is assigned, or the setter's range check
        // would reject the initial value.
        this.Epsilon_cu = Epsilon_cu2;
        this.EpsilonAtTop = Epsilon_cu2;
    }
    internal double fcd { get; }
    internal double Epsilon_c2 { get; }
    internal double Epsilon_cu2 { get; }
    internal double n { get; }
    public double Epsilon_cu { get; }
    public double xNeutralAxis { get; set; }
    public double EpsilonAtTop
    {
        get => _epsilonAtTop;
        set
        {
            if (value < 0 || value > Epsilon_cu)
            {
                throw new System.ArgumentOutOfRangeException(nameof(EpsilonAtTop), "EpsilonAtTop must be between 0 and Epsilon_cu.");
            }
            _epsilonAtTop = value;
        }
    }
    public double GetStressDistribution(double x)
    {
        if (x < 0 || x > xNeutralAxis)
            return 0; //Outside of the compression zone
        double epsilonAtX = ((IStressStrainRelations)this).GetEpsilonAtX(x);
        double stress = 0;
        // With n = 2 and a strain half of Epsilon_c2, the stress is fcd (1 - 0.5^2) = 0.75 fcd. At
        // Epsilon_c2 the parabola reaches fcd and joins the rectangle. Strains above Epsilon_cu2
        // match neither branch and leave the stress at 0.
        if (epsilonAtX <= Epsilon_c2)
        {
            stress = fcd * (1 - Math.Pow(1 - epsilonAtX / Epsilon_c2, n)); //Parabola part of ParabolaRectangle diagram showed in Figure 3.3 in Eurocode
        } 
        else if(epsilonAtX <= Epsilon_cu2) 
        {
            stress = fcd; //Rectangle part of ParabolaRectangle diagram showed in Figure 3.3 in Eurocode
        }
        return stress;
    }

    public List<double> GetXValuesWhereStressDistributionChangesFormula()
    {
        var xValues = new List<double> { xNeutralAxis };
        // This is the depth where the strain equals Epsilon_c2, which is where the parabola meets
        // the rectangle. After sorting, the two breakpoints are in ascending order, and equal
        // values are both kept.
        var xAtEpsilon_c2 = ((IStressStrainRelations)this).GetXAtEpsilon(Epsilon_c2);
        xValues.Add(xAtEpsilon_c2);
        xValues.Sort();
        return xValues;
    }

    public IStressStrainRelations Clone()
    {
        return new ParabolaRectangleStressStrainRelations_Figure3_3(fcd, Epsilon_c2, Epsilon_cu2, n)
        {
            xNeutralAxis = this.xNeutralAxis,
            EpsilonAtTop = this.EpsilonAtTop
        };
    }
}
}
