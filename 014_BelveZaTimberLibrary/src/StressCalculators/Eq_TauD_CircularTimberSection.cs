namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Shear stress for a circular Timber member.
/// </summary>
public class Eq_TauD_CircularTimberSection : Eq_TauD
{
    /// <summary>
    /// Calculates Shear Stress using Latex format
    /// </summary>
    public override string EquationLatexString { get; protected set; } = "\\tau_{d} = \\frac{4 \\cdot V_{Ed}}{3 \\cdot A_{ef}}";
    /// <param name="VEd">Design Shear force in [kN]</param>
    /// <param name="Aef">Effectiv Cross sectional Area in [mm^2]</param>
    public Eq_TauD_CircularTimberSection(double VEd, double Aef) : base(VEd, Aef)
    {
        // 4d / 3d keeps this floating-point division, where 4 / 3 would be integer 1. Example: VEd
        // = 30 and Aef = 1000 give tau_d = 0.04.
        tau_d = 4d / 3d * VEd / Aef;
    }

    public override double tau_d { get; }
}
