using System;

namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Torsion stress for a circular Timber members
/// </summary>
public class Eq_Tau_torD_CircularTimberSection : Eq_Tau_torD
{
    /// <summary>
    /// Calculates Eq_Tau_torD using Latex format
    /// </summary>
    public override string EquationLatexString { get; } = "\\tau_{tor,d} = \\frac{2 \\cdot T_{Ed}}{\\pi \\cdot r^3}";
    /// <param name="radius">Radius of the Timber member in [mm]</param>
    /// <param name="TEd">Design ULS Torsion moment in [kNm]</param>
    /// <exception cref="Exception">If r value is out of range throw Exception</exception>
    public Eq_Tau_torD_CircularTimberSection(double radius, double TEd) : base(TEd)
    {
        Radius = radius;
        // Radius is validated before the division, so r³ is never zero or negative.
        if (double.IsNaN(Radius) || Radius <= 0) throw new Exception($"Radius is out of range - {Radius}");
        // Example: r = 10 and TEd = 500·π give 2·500·π / (π·1000) = 1.
        tau_tor_d = (2 * TEd) / (Math.PI * Math.Pow(Radius, 3));
    }

    /// <summary>
    /// Radius of the Timber member in [mm]
    /// </summary>
    public double Radius { get; }

    public override double tau_tor_d { get; protected set; }
}
