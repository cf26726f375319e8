namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Shear stress for a rectangular Timber member.
/// </summary>
public class Eq_TauD_RectangularTimberSection : Eq_TauD
{
    /// <summary>
    /// Calculates Shear Stress using Latex format
    /// </summary>
    public override string EquationLatexString { get; protected set; } = "\\tau_{d} = 1.5 \\cdot \\frac{V_{Ed}}{A_{ef}}";
    /// <param name="VEd">Design Shear force in [kN]</param>
    /// <param name="Aef">Effectiv Cross sectional Area in [mm^2]</param>
    public Eq_TauD_RectangularTimberSection(double VEd, double Aef) : base(VEd, Aef)
    {
        // Example: VEd = 20 and Aef = 1000 give tau_d = 0.03.
        tau_d = 1.5 * VEd / Aef;
    }

    public override double tau_d { get; }
}
