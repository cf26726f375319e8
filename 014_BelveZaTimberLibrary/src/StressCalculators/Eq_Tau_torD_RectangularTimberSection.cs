using System;

namespace BelveZa.Timber.Library.StressCalculators;

/// <summary>
/// Torsion stress for a rectangular Timber member
/// <para>The manual needs to set the strong axis height, and weak axis widh. Then the calculator will 
/// pick the max value and placed it as the height and the min value is placed as the width.</para>
/// </summary>
public class Eq_Tau_torD_RectangularTimberSection : Eq_Tau_torD
{
    /// <summary>
    /// Calculates Eq_Tau_torD using Latex format
    /// </summary>
    public override string EquationLatexString { get; } = "\\tau_{tor,d} = \\frac{ T_{Ed}}{k_2 \\cdot h \\cdot b^2}";
    /// <param name="height">Height of the cross section in [mm]</param>
    /// <param name="width">Width of the cross section in [mm]</param>
    /// <param name="TEd">Design ULS Torsion moment</param>
    /// <exception cref="Exception">If h value is out of range throw Exception</exception>
    /// <exception cref="Exception">If b value is out of range throw Exception</exception>
    public Eq_Tau_torD_RectangularTimberSection(double height, double width, double TEd) : base(TEd)
    {
        Height = height;
        Width = width;
        if (double.IsNaN(Height) || Height <= 0) throw new Exception($"Height is out of range - {Height}");
        if (double.IsNaN(Width) || Width <= 0) throw new Exception($"Width is out of range - {Width}");
        // Both dimensions are validated first, so h and b used in Calculate are positive.
        Calculate();
    }

    private void Calculate()
    {
        // Sorting the dimensions makes h >= b whatever the argument order. Swapping height and
        // width gives the same stress.
        h = Math.Max(Width, Height);
        b = Math.Min(Width, Height);
        // k and k1 must be computed before k2, because k2 = k1 / k.
        k = getk();
        k1 = getk1();
        k2 = getk2();
        // For a square section k2 ≈ 0.208, so tau_tor_d ≈ TEd / (0.208·h·b²).
        tau_tor_d = TEd / (k2 * h * Math.Pow(b, 2));
    }
    /// <summary>
    /// Height of the cross section in [mm]
    /// </summary>
    public double Height { get; }
    /// <summary>
    /// Width of the cross section in [mm]
    /// </summary>
    public double Width { get; }
    /// <summary>
    /// rectangularTimberSection.Width if the widh is larger than the Heigth
    /// </summary>
    public double h { get; private set; }
    /// <summary>
    /// rectangularTimberSection.Width if the widh is smaller than the Heigth
    /// </summary>
    public double b { get; private set; }

    public override double tau_tor_d { get; protected set; }

    /// <summary>
    /// Equation 6.35
    /// </summary>
    public double k { get; private set; }
    /// <summary>
    /// Table 6.5
    /// </summary>
    public double k1 { get; private set; }
    /// <summary>
    /// Equation 6.34
    /// </summary>
    public double k2 { get; private set; }

    private double getk()
    {
        double k_temp = 0;
        // The series is truncated to the odd terms i = 1, 3, …, 19, which is ten terms. For large
        // h/b, Cosh overflows to infinity and the term becomes 0, which is harmless.
        for (int i = 1; i < 20; i += 2)
        {
            k_temp += 1 / (Math.Pow(i, 2) * Math.Cosh((i * h * Math.PI) / (2 * b)));
        }
        // For a square section (h = b) the sum is ≈ 0.4006, which gives k ≈ 0.675.
        double k_peak = 1 - (8 / Math.Pow(Math.PI, 2)) * k_temp;
        return k_peak;
    }
    private double getk1()
    {
        double temp_k1 = 0;
        for (int i = 1; i < 20; i += 2)
        {
            temp_k1 += 1 / Math.Pow(i, 5) * Math.Tanh((i * h * Math.PI) / (2 * b));
        }
        // For a square section the tanh sum is ≈ 0.9217, which gives k1 ≈ 0.141.
        double k1 = 1d / 3d * (1 - (192 / Math.Pow(Math.PI, 5)) * (b / h) * temp_k1);
        return k1;
    }
    private double getk2()
    {
        return k1 / k;
    }
}
