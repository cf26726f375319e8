/*
 * Holds the section properties seen at one point of a cross-section and turns internal forces into
 * stresses there. The constructor validates and stores them. GetNormalStress adds axial, two
 * bending and bimoment terms, and GetShearStress scales stored per-unit shear stresses by the
 * applied forces. No property changes after construction, though Coordinate is a shared object
 * whose WithRespectTo can still move it in place.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models;

public class StressPoint
{
    internal StressPoint(
        Coordinate coordinate,
        double sectorCoordinate,
        double thickness,
        double strongAxisMomentOfIntertia,
        double weakAxisMomentOfIntertia,
        double crossSectionalArea,
        double torsionalConstant,
        double warpingConstant,
        double unitStrongAxisShearStress,
        double unitWeakAxisShearStress,
        double unitStVenantTorsionShearStress
    )
    {
        // The coordinate is stored by reference, not copied.
        Coordinate = coordinate ?? throw new ArgumentNullException(nameof(coordinate));

        // The sector coordinate may be zero or negative; only NaN, values at or below
        // double.MinValue and values at or above double.MaxValue are refused.
        if (double.IsNaN(sectorCoordinate) || sectorCoordinate <= double.MinValue || sectorCoordinate >= double.MaxValue)
            throw new ArgumentException($"{sectorCoordinate} is not a valid input", nameof(sectorCoordinate));
        SectorCoordinate = sectorCoordinate;

        // Thickness and the section constants below must be strictly positive. The area, both
        // moments of inertia and the warping constant are later divisors, so a zero in any of them
        // is refused here rather than turning into infinite or NaN stresses.
        if (double.IsNaN(thickness) || thickness <= 0 || thickness >= double.MaxValue)
            throw new ArgumentException($"{thickness} is not a valid input", nameof(thickness));
        Thickness = thickness;

        if (double.IsNaN(strongAxisMomentOfIntertia) || strongAxisMomentOfIntertia <= 0 || strongAxisMomentOfIntertia >= double.MaxValue)
            throw new ArgumentException($"{strongAxisMomentOfIntertia} is not a valid input", nameof(strongAxisMomentOfIntertia));
        StrongAxisMomentOfIntertia = strongAxisMomentOfIntertia;

        if (double.IsNaN(weakAxisMomentOfIntertia) || weakAxisMomentOfIntertia <= 0 || weakAxisMomentOfIntertia >= double.MaxValue)
            throw new ArgumentException($"{weakAxisMomentOfIntertia} is not a valid input", nameof(weakAxisMomentOfIntertia));
        WeakAxisMomentOfIntertia = weakAxisMomentOfIntertia;

        if (double.IsNaN(crossSectionalArea) || crossSectionalArea <= 0 || crossSectionalArea >= double.MaxValue)
            throw new ArgumentException($"{crossSectionalArea} is not a valid input", nameof(crossSectionalArea));
        CrossSectionalArea = crossSectionalArea;

        if (double.IsNaN(torsionalConstant) || torsionalConstant <= 0 || torsionalConstant >= double.MaxValue)
            throw new ArgumentException($"{torsionalConstant} is not a valid input", nameof(torsionalConstant));
        TorsionalConstant = torsionalConstant;

        if (double.IsNaN(warpingConstant) || warpingConstant <= 0 || warpingConstant >= double.MaxValue)
            throw new ArgumentException($"{warpingConstant} is not a valid input", nameof(warpingConstant));
        WarpingConstant = warpingConstant;

        // Unit shear stresses, like the sector coordinate, may be zero or of either sign.
        if (double.IsNaN(unitStrongAxisShearStress) || unitStrongAxisShearStress <= double.MinValue || unitStrongAxisShearStress >= double.MaxValue)
            throw new ArgumentException($"{unitStrongAxisShearStress} is not a valid input", nameof(unitStrongAxisShearStress));
        UnitStrongAxisShearStress = unitStrongAxisShearStress;

        if (double.IsNaN(unitWeakAxisShearStress) || unitWeakAxisShearStress <= double.MinValue || unitWeakAxisShearStress >= double.MaxValue)
            throw new ArgumentException($"{unitWeakAxisShearStress} is not a valid input", nameof(unitWeakAxisShearStress));
        UnitWeakAxisShearStress = unitWeakAxisShearStress;

        if (double.IsNaN(unitStVenantTorsionShearStress) || unitStVenantTorsionShearStress <= double.MinValue || unitStVenantTorsionShearStress >= double.MaxValue)
            throw new ArgumentException($"{unitStVenantTorsionShearStress} is not a valid input", nameof(unitStVenantTorsionShearStress));
        UnitStVenantTorsionShearStress = unitStVenantTorsionShearStress;
    }

    public Coordinate Coordinate { get; }
    public double Thickness { get; }
    public double SectorCoordinate { get; }
    public double StrongAxisMomentOfIntertia { get; }
    public double WeakAxisMomentOfIntertia { get; }
    public double CrossSectionalArea { get; }
    public double TorsionalConstant { get; }
    public double WarpingConstant { get; }
    /// <summary>
    /// Stress per unit of the matching force at this point, exposed only through GetShearStress.
    /// </summary>
    private double UnitStrongAxisShearStress { get; }
    private double UnitWeakAxisShearStress { get; }
    private double UnitStVenantTorsionShearStress { get; }

    /// <summary>
    /// Actions left unspecified default to 0 and add nothing. A NaN argument returns NaN before any
    /// term is computed, while infinite arguments go through to the arithmetic.
    /// </summary>
    public double GetNormalStress(
        double normalForce = 0,
        double strongAxisBendingMoment = 0,
        double weakAxisBendingMoment = 0,
        double bimoment = 0
    )
    {
        if (double.IsNaN(normalForce) || double.IsNaN(strongAxisBendingMoment) || double.IsNaN(weakAxisBendingMoment) || double.IsNaN(bimoment))
            return double.NaN;

        var normalStress = GetNormalStressFromNormalForce(normalForce);
        var strongAxisBendingStress = GetNormalStressFromStrongAxisBendingMoment(strongAxisBendingMoment);
        var weakAxisBendingStress = GetNormalStressFromWeakAxisBendingMoment(weakAxisBendingMoment);
        var bimomentStress = GetNormalStressFromBimoment(bimoment);
        // Example: area 10, strong-axis inertia 100, Z = 5, normal force 20 and strong-axis moment
        // 40 give 20/10 + 40/100·5 = 2 + 2 = 4.
        return normalStress + strongAxisBendingStress + weakAxisBendingStress + bimomentStress;
    }

    public double GetShearStress(
        double strongAxisShearForce = 0,
        double weakAxisShearForce = 0,
        double stVenantTorsion = 0,
        double warpingTorsion = 0
    )
    {
        // Same NaN rule as GetNormalStress.
        if (double.IsNaN(strongAxisShearForce) || double.IsNaN(weakAxisShearForce) || double.IsNaN(stVenantTorsion) || double.IsNaN(warpingTorsion))
            return double.NaN;

        var shearStressFromStrongAxisShearForce = GetShearStressFromStrongAxisShearForce(strongAxisShearForce);
        var shearStressFromWeakAxisShearForce = GetShearStressFromWeakAxisShearForce(weakAxisShearForce);
        var shearStressFromVenantTorsion = GetShearStressFromStVenantTorsion(stVenantTorsion);
        var shearStressFromWarpingTorsion = GetShearStressFromWarpingTorsion(warpingTorsion);

        // The total is a plain sum; with unit strong-axis stress 0.5, force 10 and all other
        // actions 0, it is 5.
        return shearStressFromStrongAxisShearForce
            + shearStressFromWeakAxisShearForce
            + shearStressFromVenantTorsion
            + shearStressFromWarpingTorsion;
    }

    private double GetNormalStressFromNormalForce(double normalForce)
    {
        return normalForce / CrossSectionalArea;
    }

    /// <summary>
    /// Strong-axis bending uses the Z coordinate and weak-axis bending the Y coordinate, both with
    /// a positive sign.
    /// </summary>
    private double GetNormalStressFromStrongAxisBendingMoment(double strongAxisBendingMoment)
    {
        return strongAxisBendingMoment / StrongAxisMomentOfIntertia * Coordinate.Z;
    }

    private double GetNormalStressFromWeakAxisBendingMoment(double weakAxisBendingMoment)
    {
        return weakAxisBendingMoment / WeakAxisMomentOfIntertia * Coordinate.Y;
    }

    private double GetNormalStressFromBimoment(double bimoment)
    {
        // Bimoment stress is B·ω/Iw: bimoment 6, sector coordinate 2 and warping constant 4 give
        // 3.
        return bimoment * SectorCoordinate / WarpingConstant;
    }

    private double GetShearStressFromStrongAxisShearForce(double strongAxisShearForce)
    {
        return UnitStrongAxisShearStress * strongAxisShearForce;
    }

    private double GetShearStressFromWeakAxisShearForce(double weakAxisShearForce)
    {
        return UnitWeakAxisShearStress * weakAxisShearForce;
    }

    private double GetShearStressFromStVenantTorsion(double stVenantTorsion)
    {
        return UnitStVenantTorsionShearStress * stVenantTorsion;
    }

    private double GetShearStressFromWarpingTorsion(double warpingTorsion)
    {
        // A non-zero warping torsion throws NotImplementedException; zero, the default from
        // GetShearStress, contributes nothing.
        if (warpingTorsion != 0)
            throw new NotImplementedException("Calculation of shear stresses from warping torsion is not implementet");
        return 0;
    }
}
