using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Base Class for Axial stress
/// </summary>
public class Eq_SigmaNEd
{
    /// <summary>
    /// Calculates Axial Tension or Compression using Latex format, if Tension Use subscript {t,0}, if Compression use subscript {c,0}
    /// </summary>
    public virtual string EquationLatexString { get; } = "\\sigma = \\frac{N_{Ed}}{A}";
    /// <param name="NEd">Design Axial normal force</param>
    /// <param name="A">Area of the section</param>
    /// <exception cref="System.Exception">If NEd value is out of range throw Exception</exception>
    /// <exception cref="System.Exception">If A value is out of range throw Exception</exception>
    public Eq_SigmaNEd(double NEd, double A)
    {
        this.NEd = NEd;
        this.A = A;
        // A must be positive and not NaN. NEd is only checked for NaN, so its sign passes through
        // unchanged to Sigma. This applies to both the tension and the compression subclass.
        if (this.A <= 0 || double.IsNaN(this.A)) throw new System.Exception($"A is out of range - {this.A}");
        if (double.IsNaN(this.NEd)) throw new System.Exception($"NEd is out of range - {this.NEd}");
        Sigma = NEd / A;
    }
    /// <summary>
    /// Normal force in [kN]
    /// </summary>
    public double NEd { get; }
    /// <summary>
    /// Cross section Area in [mm^2]
    /// </summary>
    public double A { get; }
    /// <summary>
    /// Resulting normal stress in [N/mm^2]
    /// </summary>
    public double Sigma { get; }

    /// <summary>
    /// Returns calculation string using existing unitConverter, default unit is N/mm^2
    /// </summary>
    public string GetEquationLatexStringWithResults(IUnitConverter<Stress>? unitConverter = null)
    {
        return $"{EquationLatexString} = {unitConverter?.GetDisplayString(Sigma) ?? Sigma.ToString()}";
    }
}
