namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Axial Tension stress.
/// </summary>
public class Eq_SigmaT0d : Eq_SigmaNEd
{
    /// <summary>
    /// Calculates Axial Tension using Latex format
    /// </summary>
    public override string EquationLatexString { get; } = "\\sigma_{t,0,d} = \\frac{N_{Ed}}{A}";

    /// <param name="NEd">Design Axial normal force</param>
    /// <param name="A">Area of the section</param>
    public Eq_SigmaT0d(double NEd, double A) : base(NEd, A) { }
}
