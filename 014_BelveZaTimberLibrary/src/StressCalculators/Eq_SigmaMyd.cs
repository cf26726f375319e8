namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Bending stress around strong axis
/// </summary>
public class Eq_SigmaMyd : Eq_SigmaMEd
{
    /// <summary>
    /// Calculates bending stress using Latex format
    /// </summary>
    public override string EquationLatexString { get; } = "\\sigma_{m,y,d} = \\frac{M_{y,Ed}}{W_{el,y}}";
    /// <param name="MyEd">Design bending moment</param>
    /// <param name="Wely">Cross section modulus for the strong axis in [mm^3]</param>
    public Eq_SigmaMyd(double MyEd, double Wely) : base(MyEd, Wely) { }
}
