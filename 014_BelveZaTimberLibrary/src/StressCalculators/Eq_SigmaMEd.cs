using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Base Class for Bending stress, Not specifying for section axis, assumes bending around strong axis
/// </summary>
public class Eq_SigmaMEd
{
    /// <summary>
    /// Calculates bending stress using Latex format, if strong axis, then use subscript {y} - if weak axis, then use subscript {z}
    /// </summary>
    public virtual string EquationLatexString { get; } = "\\sigma = \\frac{M_{Ed}}{W_{el}}";
    /// <param name="MEd">Design bending moment</param>
    /// <param name="Wel">Cross section modulus. should be related to the axis relating to the bending moment</param>
    /// <exception cref="System.Exception">If Wel value is out of range throw Exception</exception>
    /// <exception cref="System.Exception">If MEd value is out of range throw Exception</exception>
    public Eq_SigmaMEd(double MEd, double Wel)
    {
        this.MEd = MEd;
        this.Wel = Wel;
        // Wel must be positive and not NaN. MEd may be zero or negative, and only NaN is rejected.
        if (this.Wel <= 0 || double.IsNaN(this.Wel)) throw new System.Exception($"Wel is out of range - {this.Wel}");
        if (double.IsNaN(this.MEd)) throw new System.Exception($"MEd is out of range - {this.MEd}");
        // The sign of MEd is kept, so a negative moment gives a negative Sigma.
        Sigma = MEd / Wel;
    }
    /// <summary>
    /// Bending moment in [kNm]
    /// </summary>
    public double MEd { get; }
    /// <summary>
    /// Cross section modulus in [mm^3]. Should be for for the approriate axis, i.e. if bending around the strong axis, the value should be the strong axis value
    /// </summary>
    public double Wel { get; }
    /// <summary>
    /// Resulting bending stress in [N/mm^2]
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
