using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Base Class for shear stress
/// </summary>
public abstract class Eq_TauD
{
    /// <summary>
    /// Subclasses compute this in their own constructor, after this base constructor has validated
    /// the inputs.
    /// </summary>
    public abstract double tau_d { get; }

    public abstract string EquationLatexString { get; protected set; }
    /// <param name="VEd">Design Shear force</param>
    /// <param name="Aef">Effectiv Cross sectional Area</param>
    /// <exception cref="System.Exception">If Aef is out of range</exception>
    /// <exception cref="System.Exception">If VEd is out of range</exception>
    public Eq_TauD(double VEd, double Aef)
    {
        this.VEd = VEd;
        this.Aef = Aef;
        // The base constructor runs before the derived body. Every subclass formula therefore sees
        // Aef > 0 and never divides by zero.
        if (this.Aef <= 0 || double.IsNaN(this.Aef)) throw new System.Exception($"Aef is out of range - {this.Aef}");
        if (double.IsNaN(this.VEd)) throw new System.Exception($"VEd is out of range - {this.VEd}");
    }
    /// <summary>
    /// Design Shear force in [kN]
    /// </summary>
    public double VEd { get; }
    /// Effectiv Cross sectional Area in [mm^2]
    public double Aef { get; }

    /// <summary>
    /// Returns calculation string using existing unitConverter, default unit is N/mm^2
    /// </summary>
    public string GetEquationLatexStringWithResults(IUnitConverter<Stress>? unitConverter = null)
    {
        return $"{EquationLatexString} = {unitConverter?.GetDisplayString(tau_d) ?? tau_d.ToString()}";
    }

    internal void SetEquationLatexString(string equationLatexString)
    {
        EquationLatexString = equationLatexString;
    }

    /// <summary>
    /// With delimiter "y", \tau_{d} becomes \tau_{y,d} and V_{Ed} becomes V_{y,Ed}. A second call
    /// changes nothing, because the original tokens are gone.
    /// </summary>
    internal void SetEquationLatexStringWithDelimiter(string delimiter)
    {
        string s = EquationLatexString
            .Replace("\\tau_{d}", $"\\tau_{{{delimiter},d}}")
            .Replace("V_{Ed}", $"V_{{{delimiter},Ed}}");
        SetEquationLatexString(s);
    }
}
