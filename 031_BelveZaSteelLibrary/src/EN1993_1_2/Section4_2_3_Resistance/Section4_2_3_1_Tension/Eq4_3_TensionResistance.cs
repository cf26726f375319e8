/*
 * Computes a fire-situation tension resistance. The constructor checks the inputs and throws
 * ArgumentException on a bad one. Calculate then builds an Eq6_6_NplRd from GammeM0, Fy and A,
 * takes its NplRd as NRd and scales it by ky_Theta * GammeM0 / GammeMFi. Unlike the equation
 * classes that return NaN, this class fails at once on invalid input. The constructor is internal,
 * so only code in the same assembly can create instances.
 */
using System;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_1_Tension;

public class Eq4_3_TensionResistance : IEq4_3_TensionResistance
{
    internal Eq4_3_TensionResistance(double fy, double A, double gammeM0, double gammeMFi, double ky_Theta)
    {
        Fy = fy;
        this.A = A;
        GammeM0 = gammeM0;
        GammeMFi = gammeMFi;
        this.ky_Theta = ky_Theta;

        // Fy, A and both partial factors must be numbers above zero, while ky_Theta may be zero.
        // All of these checks run before Calculate, so it is never reached with NaN or
        // out-of-range inputs.
        if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");

        if (this.A <= 0 || double.IsNaN(this.A))
            throw new ArgumentException($"A value out of range - {this.A}");

        if (GammeM0 <= 0 || double.IsNaN(GammeM0))
            throw new ArgumentException($"γM1 value out of range - {GammeM0}");

        if (GammeMFi <= 0 || double.IsNaN(GammeMFi))
            throw new ArgumentException($"GammeMFi value out of range - {GammeMFi}");

        if (this.ky_Theta < 0 || double.IsNaN(this.ky_Theta))
            throw new ArgumentException($"ky_Theta value out of range - {this.ky_Theta}");

        Calculate();
    }


    public double Fy { get; }
    public double A { get; }
    public double GammeM0 { get; }
    public double GammeMFi { get; }
    public double ky_Theta { get; }

    public Eq6_6_NplRd Eq6_6_NplRd { get; private set; }
    public double NfiRd { get; private set; }
    public double NRd { get; private set; }


    public string EquationLatexString { get; } = @"N_{fi,\theta,Rd} = k_{y,\theta} \cdot N_{Rd} \frac{\gamma_{M,0}}{\gamma_{M,fi}}";

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(NfiRd);
    }

    public string EquationNo { get; } = "Eq. 4.3";

    /// <summary>
    /// NRd must be filled before NfiRd, which is derived from it. Example: 0.5 * 1.0 / 1.0 *
    /// 1000000 = 500000.
    /// </summary>
    private void Calculate()
    {
        Eq6_6_NplRd = new Eq6_6_NplRd(GammeM0, Fy, A);
        NRd = Eq6_6_NplRd.NplRd;
        NfiRd = ky_Theta * GammeM0 / GammeMFi * NRd;
    }
}
