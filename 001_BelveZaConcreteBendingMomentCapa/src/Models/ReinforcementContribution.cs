/*
 * Evaluates one bar for a given neutral-axis depth and top strain: its strain, steel and effective
 * stress, axial force, and that force's moments. SetProperties computes all of these in the
 * constructor. The weighted methods use the secant stiffness EffectiveStress / Strain to give the
 * bar's share of the stiffness-weighted area, first moments and second moments about a given
 * centroid.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Reinforcement;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

public class ReinforcementContribution
{
    internal ReinforcementContribution(LongitudinalReinforcement longitudinalReinforcement, double maxY, double epsilon_cu, double concreteDesignStrength, double neutralAxisDepth)
    {
        LongitudinalReinforcement = longitudinalReinforcement;
        MaxY = maxY;
        Epsilon_cu = epsilon_cu;
        ConcreteDesignStrength = concreteDesignStrength;
        NeutralAxisDepth = neutralAxisDepth;
        SetProperties();
    }

    public LongitudinalReinforcement LongitudinalReinforcement { get; }
    public double MaxY { get; }
    public double Epsilon_cu { get; }
    public double ConcreteDesignStrength { get; }
    public double NeutralAxisDepth { get; }
    public double Depth { get; private set; }
    public double Force { get; private set; }
    public double SteelStress { get; private set; }
    public double EffectiveStress { get; private set; }
    public double Strain { get; private set; }
    public double Mx { get; private set; }
    public double My { get; private set; }

    internal void SetProperties()
    {
        // Depth is recomputed from this MaxY rather than taken from the bar's own Depth.
        Depth = MaxY - LongitudinalReinforcement.Coordinate.Y;
        var reinforcementArea = LongitudinalReinforcement.Area;
        // The strain profile is linear and zero at the neutral axis. With Epsilon_cu = 0.0035,
        // NeutralAxisDepth = 0.2 and Depth = 0.4, the strain is -0.0035, so a negative value means
        // tension.
        Strain = Epsilon_cu * (1 - Depth / NeutralAxisDepth);

        //set neutralaxisDepth to variable strainstressrelations
        LongitudinalReinforcement.StressStrainRelations.xNeutralAxis = NeutralAxisDepth;
        // The relation object holds state, so both values must be set before the stress lookup
        // below reads them.
        LongitudinalReinforcement.StressStrainRelations.EpsilonAtTop = Epsilon_cu;
        var stressInBar = LongitudinalReinforcement.StressStrainRelations.GetStressDistribution(Depth);
        // Above the neutral axis with compression use, the stress is kept and optionally reduced
        // by ConcreteDesignStrength. Above it without compression use, the bar carries nothing. At
        // or below it, the full stress applies.
        if (Depth < NeutralAxisDepth && LongitudinalReinforcement.UseInCompression)
        {
            SteelStress = stressInBar;
            if (CalculationSettings.UseEffectiveStressInReinforcement)
            {
                EffectiveStress = stressInBar - ConcreteDesignStrength;
            }
            else
            {
                EffectiveStress = stressInBar;
            }
        }
        else if (Depth < NeutralAxisDepth && !LongitudinalReinforcement.UseInCompression)
        {
            EffectiveStress = 0;
            SteelStress = 0;
        }
        else
        {
            SteelStress = stressInBar;
            EffectiveStress = stressInBar;
        }
        Force = EffectiveStress * reinforcementArea;
        // Mx pairs the force with Y and My pairs it with X, which is how Forces recovers centroids
        // by dividing these sums by the force.
        Mx = Force * LongitudinalReinforcement.Coordinate.Y;
        My = Force * LongitudinalReinforcement.Coordinate.X;
    }

    internal double GetWeightedA()
    {
        return GetReinforcementStiffness() * LongitudinalReinforcement.Area;
    }

    internal double GetWeightedSy()
    {
        return GetReinforcementStiffness() * LongitudinalReinforcement.Coordinate.Y * LongitudinalReinforcement.Area;
    }

    internal double GetWeightedSz()
    {
        return GetReinforcementStiffness() * LongitudinalReinforcement.Coordinate.X * LongitudinalReinforcement.Area;
    }

    internal double GetWeightedIy(double zTp)
    {
        return GetReinforcementStiffness() * Math.Pow(LongitudinalReinforcement.Coordinate.Y - zTp, 2) * LongitudinalReinforcement.Area;
    }

    internal double GetWeightedIz(double yTp)
    {
        return GetReinforcementStiffness() * Math.Pow((LongitudinalReinforcement.Coordinate.X - yTp), 2) * LongitudinalReinforcement.Area;
    }

    internal double GetWeightedIyz(double yTp, double zTp)
    {
        return GetReinforcementStiffness() * (LongitudinalReinforcement.Coordinate.X - yTp) * (LongitudinalReinforcement.Coordinate.Y - zTp) * LongitudinalReinforcement.Area;
    }

    /// <summary>
    /// This secant stiffness scales the bar's area and offsets in each weighted sum above.
    /// </summary>
    internal double GetReinforcementStiffness()
    {
        return EffectiveStress / Strain;
    }
}
