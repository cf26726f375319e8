/*
 * Holds the sectional forces, moments and deflections at one position along the column. Location
 * is fixed by the constructor, and every other value is set by initializer.
 */
namespace DaldaVo.Library.Models.Results;

/// <summary>
/// X is along the height of the column
/// Y is the deflection
/// </summary>
public class SectionalForceResult
{
    internal SectionalForceResult(double location)
    {
        Location = location;
    }

    public double Location { get; }
    public double NormalForce { get; init; }
    public double StrongAxisShearForce { get; init; }
    public double StrongAxisDesignShearForce { get; init; }
    public double WeakAxisShearForce { get; init; }
    public double WeakAxisDesignShearForce { get; init; }
    public double StrongAxisBendingMoment { get; init; }
    public double WeakAxisBendingMoment { get; init; }
    public double StrongAxisDeflection { get; init; }
    public double StrongAxisDeflectionFromShrinkage { get; init; }
    public double WeakAxisDeflection { get; init; }
    public double WeakAxisDeflectionFromShrinkage { get; init; }

    /// <summary>
    /// Combines the two axis deflections as a vector length and leaves out the shrinkage parts; for
    /// example, 3 and 4 give 5.
    /// </summary>
    public double GetTotalDeflection()
    {
        var totalDeflection = Math.Sqrt(Math.Pow(StrongAxisDeflection, 2) + Math.Pow(WeakAxisDeflection, 2));
        return totalDeflection;
    }
}
