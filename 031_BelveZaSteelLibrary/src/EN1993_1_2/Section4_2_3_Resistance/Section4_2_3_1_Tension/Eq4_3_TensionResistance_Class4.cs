/*
 * Class 4 variant of the tension resistance, with the same checks and the same Calculate sequence,
 * and with kp02_Theta taking the place of the yield reduction factor. It still passes A to
 * Eq6_6_NplRd unchanged. It throws ArgumentException, rather than returning NaN, when an input is
 * out of range.
 */
using System;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_1_Tension;

public class Eq4_3_TensionResistance_Class4 : IEq4_3_TensionResistance
{
    /// <summary>
    /// Only code in the same assembly can call this constructor. The results set by Calculate have
    /// private setters, so they are assigned only during construction.
    /// </summary>
    internal Eq4_3_TensionResistance_Class4(double fy, double A, double gammeM0, double gammeMFi, double kp02_Theta)
    {
        Fy = fy;
        this.A = A;
        GammeM0 = gammeM0;
        GammeMFi = gammeMFi;
        this.kp02_Theta = kp02_Theta;

        if (Fy <= 0 || double.IsNaN(Fy)) throw new ArgumentException($"Fy value out of range - {Fy}");

        if (this.A <= 0 || double.IsNaN(this.A))
            throw new ArgumentException($"A value out of range - {this.A}");

        if (GammeM0 <= 0 || double.IsNaN(GammeM0))
            throw new ArgumentException($"γM1 value out of range - {GammeM0}");

        if (GammeMFi <= 0 || double.IsNaN(GammeMFi))
            throw new ArgumentException($"GammeMFi value out of range - {GammeMFi}");

        // kp02_Theta may be exactly 0, which makes NfiRd 0 rather than throwing.
        if (this.kp02_Theta < 0 || double.IsNaN(this.kp02_Theta))
            throw new ArgumentException($"kp02_Theta value out of range - {this.kp02_Theta}");

        Calculate();
    }


    public double Fy { get; }
    public double A { get; }
    public double GammeM0 { get; }
    public double GammeMFi { get; }
    public double kp02_Theta { get; }

    public Eq6_6_NplRd Eq6_6_NplRd { get; private set; }
    public double NfiRd { get; private set; }
    public double NRd { get; private set; }


    public string EquationLatexString { get; } =
        @"N_{fi,\theta,Rd} = k_{p0.2,\theta} \cdot N_{Rd} \frac{\gamma_{M,0}}{\gamma_{M,fi}}";

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(NfiRd);
    }

    public string EquationNo { get; } = "Eq. 4.3";

    /// <summary>
    /// Eq6_6_NplRd must be built and NRd read before NfiRd is computed. Example: 0.4 * 1.0 / 1.0 *
    /// 800000 = 320000.
    /// </summary>
    private void Calculate()
    {
        Eq6_6_NplRd = new Eq6_6_NplRd(GammeM0, Fy, A);
        NRd = Eq6_6_NplRd.NplRd;
        NfiRd = kp02_Theta * GammeM0 / GammeMFi * NRd;
    }
}
