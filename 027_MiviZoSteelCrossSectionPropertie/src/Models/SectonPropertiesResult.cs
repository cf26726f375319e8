/*
 * Immutable set of section properties returned to callers; only the shear centre and the stress
 * points are null-checked, and the other values are stored as given.
 */
namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models;

public class SectonPropertiesResult
{
    /// <summary>
    /// The parameters take weakAxisShearArea before strongAxisShearArea, the reverse of the
    /// property order; both are doubles, so swapped arguments still compile.
    /// </summary>
    internal SectonPropertiesResult(
        double area,
        Coordinate shearCenter,
        double torsionalConstant,
        double warpingConstant,
        double strongAxisMomentOfInertia,
        double weakAxisMomentOfInertia,
        double centrifugalMomentOfInertia,
        double weakAxisShearArea,
        double strongAxisShearArea,
        IEnumerable<StressPoint> stressPoints
        )
    {
        Area = area;
        // ShearCenter keeps the caller's Coordinate instance, which WithRespectTo can still change
        // in place.
        ShearCenter = shearCenter ?? throw new ArgumentNullException(nameof(shearCenter));
        TorsionalConstant = torsionalConstant;
        WarpingConstant = warpingConstant;
        StrongAxisMomentOfInertia = strongAxisMomentOfInertia;
        WeakAxisMomentOfInertia = weakAxisMomentOfInertia;
        CentrifugalMomentOfInertia = centrifugalMomentOfInertia;
        WeakAxisShearArea = weakAxisShearArea;
        StrongAxisShearArea = strongAxisShearArea;
        StressPoints = stressPoints ?? throw new ArgumentNullException(nameof(stressPoints));
    }

    public double Area { get; }
    public Coordinate ShearCenter { get; }
    public double TorsionalConstant { get; }
    public double WarpingConstant { get; }
    public double StrongAxisMomentOfInertia { get; }
    public double WeakAxisMomentOfInertia { get; }
    public double CentrifugalMomentOfInertia { get; }
    public double StrongAxisShearArea { get; }
    public double WeakAxisShearArea { get; }
    public IEnumerable<StressPoint> StressPoints { get; }
}
