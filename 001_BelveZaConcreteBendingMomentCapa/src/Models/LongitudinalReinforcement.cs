/*
 * Describes one circular bar at a coordinate and turns a neutral-axis state into the axial force
 * the bar carries. Geometry and material values are fixed in the constructor. The stress comes
 * from an IStressStrainRelations object whose neutral-axis depth and top strain are overwritten on
 * each call, so that object carries state between calls.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Reinforcement;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

public class LongitudinalReinforcement
{
    /// <summary>
    /// Without an explicit relation, a HorizontalTopBranch_Figure3_8_MethodB is built from fys and
    /// the yield strain fys / Es.
    /// </summary>
    public LongitudinalReinforcement(Coordinate coordinate, double diameter, double Es, double fys, double yMax, bool useInCompression)
        : this(coordinate, diameter, Es, fys, yMax, useInCompression, new HorizontalTopBranch_Figure3_8_MethodB(fys, fys/Es))
    {
    }
    public LongitudinalReinforcement(Coordinate coordinate, double diameter, double Es, double fys, double yMax, bool useInCompression, IStressStrainRelations stressStrainRelations)
    {
        Coordinate = coordinate;
        Diameter = diameter;
        ReinforcementYieldStiffness = Es;
        ReinforcementYieldStrength = fys;
        // Depth is measured down from yMax. Area treats the bar as a circle, so a diameter of 0.02
        // gives about 3.14e-4.
        Depth = yMax - Coordinate.Y;
        UseInCompression = useInCompression;
        Area = Diameter * Diameter * Math.PI / 4;
        StrainAtYield = ReinforcementYieldStrength / Es;
        StressStrainRelations = stressStrainRelations;
    }

    public Coordinate Coordinate { get; }
    public double Diameter { get; }
    internal double ReinforcementYieldStiffness { get; }

    /// <summary>
    /// Gets the yield strength of the reinforcement.
    /// </summary>
    public double ReinforcementYieldStrength { get; }
    public double Depth { get; }
    public bool UseInCompression { get; }
    public double Area { get; }
    internal double StrainAtYield { get; }
    internal IStressStrainRelations StressStrainRelations { get; }

    private Coordinate? _unRotatedCoordinate;

    /// <summary>
    /// Returns Coordinate until a rotated copy has recorded its pre-rotation position.
    /// </summary>
    public Coordinate UnRotatedCoordinate
    {
        get
        {
            if (_unRotatedCoordinate != null)
                return _unRotatedCoordinate;
            return Coordinate;
        }
        internal set
        {
            _unRotatedCoordinate = value;
        }
    }

    public double GetForceInReinforcement(double neutralAxisDepth, double Epsilon_cu, double stressInConcrete)
    {
        // Both values must be set before GetStressDistribution, which reads them when it evaluates
        // stress at this bar's depth.
        StressStrainRelations.xNeutralAxis = neutralAxisDepth;
        StressStrainRelations.EpsilonAtTop = Epsilon_cu;
        var stressInBar = StressStrainRelations.GetStressDistribution(Depth);
        //let compression be 0 when the reinforcement is not defined for use in compression.
        if (stressInBar > 0 && !UseInCompression)
        {
            return 0;
        }
        else if (Depth < neutralAxisDepth && UseInCompression)
        {
            // Above the neutral axis, the force is clamped to zero or more, after optionally
            // subtracting stressInConcrete. A positive stress on a bar not used in compression has
            // already returned 0.
            if (CalculationSettings.UseEffectiveStressInReinforcement)
            {
                return Math.Max((stressInBar - stressInConcrete) * Area, 0);

            }
            else
            {
                return Math.Max((stressInBar) * Area, 0);
            }
        }
        else
            return stressInBar * Area;

    }
}
