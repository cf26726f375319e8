using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Base Class for Torsion stress
/// </summary>
public abstract class Eq_Tau_torD
{
    /// <param name="TEd">Design Torsion Moment</param>
    public Eq_Tau_torD(double TEd)
    {
        this.TEd = TEd;
        // Only NaN is rejected. Zero and negative torsion moments are accepted.
        if (double.IsNaN(this.TEd)) throw new System.Exception($"TEd is out of range - {this.TEd}");
    }

    /// <summary>
    /// Torsion Moment in [kNm]
    /// </summary>
    public double TEd { get; }

    /// <summary>
    /// The derived constructor sets this once the geometry has been validated.
    /// </summary>
    public abstract double tau_tor_d { get; protected set; }

    public abstract string EquationLatexString { get; }

    /// <summary>
    /// Returns calculation string using existing unitConverter, default unit is N/mm^2
    /// </summary>
    public string GetEquationLatexStringWithResults(IUnitConverter<Stress>? unitConverter = null)
    {
        return $"{EquationLatexString} = {unitConverter?.GetDisplayString(tau_tor_d) ?? tau_tor_d.ToString()}";
    }
}
