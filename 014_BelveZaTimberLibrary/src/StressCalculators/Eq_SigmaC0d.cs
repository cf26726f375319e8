namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Axial Compression stress.
/// </summary>
public class Eq_SigmaC0d : Eq_SigmaNEd
{
    /// <summary>
    /// Calculates Axial Compression using Latex format
    /// </summary>
    public override string EquationLatexString { get; } = "\\sigma_{c,0,d} = \\frac{N_{Ed}}{A}";

    /// <param name="NEd">Design Axial normal force</param>
    /// <param name="A">Area of the section</param>
    public Eq_SigmaC0d(double NEd, double A) : base(NEd, A) { }
}
