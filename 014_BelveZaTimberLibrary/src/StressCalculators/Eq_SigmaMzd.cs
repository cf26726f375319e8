namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Bending stress around weak axis
/// </summary>
public class Eq_SigmaMzd : Eq_SigmaMEd
{
    /// <summary>
    /// Calculates bending stress using Latex format
    /// </summary>
    public override string EquationLatexString { get; } = "\\sigma_{m,z,d} = \\frac{M_{z,Ed}}{W_{el,z}}";
    /// <param name="MzEd">Design bending moment</param>
    /// <param name="Welz">Cross section modulus for the weak axis in [mm^3]</param>
    public Eq_SigmaMzd(double MzEd, double Welz) : base(MzEd, Welz) { }
}
