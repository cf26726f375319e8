/*
 * Computes the EN 1993-1-1 Eq. 6.61 interaction utilization for a member under axial force and
 * biaxial bending, and formats the result as text and LaTeX. The internal constructor stores the
 * inputs and rejects out-of-range resistances and factors. It clamps the interaction factors, then
 * computes Utilization and UtilizationString once. GetEquationLatexStringWithResults appends the
 * stored result to the fixed LaTeX expression.
 */
using System;
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression;

public class Eq6_61CombinedUtilization
{
    public double NEd { get; }
    public double ChiY { get; }
    public double NRk { get; }
    public double kyy { get; }

    public double MyEd { get; }

    public double DeltaMyEd { get; }

    public double MyRk { get; }

    public double ChiLT { get; }
    public double kyz { get; }

    public double MzEd { get; }

    public double DeltaMzEd { get; }

    public double MzRk { get; }


    public double GammaM1 { get; }

    public double Utilization { get; }

    public string UtilizationString { get; }

    public string EquationLatexString { get; } =
        $"{LatexStringNEd} + {LatexStringMyEd} + {LatexStringMzEd}";

    private static string LatexStringNEd { get; } = @"\frac{N_{Ed}}{\frac{\chi_y \cdot N_{Rk}}{\gamma_{M1}}}";

    private static string LatexStringMyEd { get; } =
        @"k_{yy} \cdot \frac{M_{y,Ed} + \Delta M_{y,Ed}}{\chi_{LT} \cdot \frac{M_{y,Rk}}{\gamma_{M1}}}";

    private static string LatexStringMzEd { get; } =
        @"k_{yz} \cdot \frac{M_{z,Ed} + \Delta M_{z,Ed}}{\frac{M_{z,Rk}}{\gamma_{M1}}}";

    public string EquationNo { get; } = "Eq. 6.61";

    internal Eq6_61CombinedUtilization(double NEd, double chiY, double NRk, double kyy, double MyEd,
        double deltaMyEd, double MyRk, double chiLT, double kyz, double MzEd, double deltaMzEd, double MzRk,
        double gammaM1)
    {
        this.NEd = NEd;
        ChiY = chiY;
        this.NRk = NRk;
        this.kyy = kyy;
        this.MyEd = MyEd;
        DeltaMyEd = deltaMyEd;
        this.MyRk = MyRk;
        ChiLT = chiLT;
        this.kyz = kyz;
        this.MzEd = MzEd;
        DeltaMzEd = deltaMzEd;
        this.MzRk = MzRk;
        GammaM1 = gammaM1;

        // Reduction factors, characteristic resistances and γM1 are divisors, so each must be
        // positive and not NaN. kyy and kyz only have to be numbers, and the design loads are not
        // checked here.
        if (ChiY <= 0 || double.IsNaN(ChiY)) throw new ArgumentException($"ChiY value out of range - {ChiY}");
        if (this.NRk <= 0 || double.IsNaN(this.NRk)) throw new ArgumentException($"NRk value out of range - {this.NRk}");
        if (double.IsNaN(this.kyy)) throw new ArgumentException($"kyy value out of range - {this.kyy}");
        if (this.MyRk <= 0 || double.IsNaN(this.MyRk))
            throw new ArgumentException($"MyRk value out of range - {this.MyRk}");
        if (ChiLT <= 0 || double.IsNaN(ChiLT)) throw new ArgumentException($"ChiLT value out of range - {ChiLT}");
        if (double.IsNaN(this.kyz)) throw new ArgumentException($"kyz value out of range - {this.kyz}");
        if (this.MzRk <= 0 || double.IsNaN(this.MzRk))
            throw new ArgumentException($"MzRk value out of range - {this.MzRk}");
        if (GammaM1 <= 0 || double.IsNaN(GammaM1))
            throw new ArgumentException($"GammaM1 value out of range - {GammaM1}");

        // Negative interaction factors count as zero, so a moment term can never lower the
        // utilization.
        if (this.kyy < 0) this.kyy = 0;
        if (this.kyz < 0) this.kyz = 0;

        // Utilization must be set before GetUtilizationString runs, because that method reads it.
        Utilization = GetUtilization();
        UtilizationString = GetUtilizationString();
    }

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double GetUtilization()
    {
        // These are the design resistances: χy·NRk/γM1 for axial force, χLT·My,Rk/γM1 for y
        // bending, and Mz,Rk/γM1 with no reduction factor for z bending.
        var chiYRk = ChiY * NRk / GammaM1;
        var chiLTRk = ChiLT * MyRk / GammaM1;
        var mzRd = MzRk / GammaM1;

        // Signs are dropped and ΔM adds to each moment's magnitude. Example: NEd = −100, χy = 0.8,
        // NRk = 500 and γM1 = 1.0 give 100/400 = 0.25. With kyy = 1.0, My,Ed = 30, ΔMy,Ed = 0, χLT
        // = 0.9 and My,Rk = 100 the y term adds 30/90 ≈ 0.333, so Utilization ≈ 0.583 when Mz is
        // zero.
        var NEd = Math.Abs(this.NEd);
        var myEd = Math.Abs(MyEd) + Math.Abs(DeltaMyEd);
        var mzEd = Math.Abs(MzEd) + Math.Abs(DeltaMzEd);

        var outVal = 0.0;
        if (NEd > 0.0)
            outVal += NEd / chiYRk;

        if (myEd > 0.0)
            outVal += kyy * myEd / chiLTRk;

        if (mzEd > 0.0)
            outVal += kyz * mzEd / mzRd;

        return outVal;
    }

    private string GetUtilizationString()
    {
        // Math.Round defaults to midpoint-to-even rounding, so 0.583 shows as "0.58 ≤ 1.00". A NaN
        // utilization gives an empty string.
        if (!double.IsNaN(Utilization))
        {
            var utilization = Math.Round(Utilization, 2);
            return $"{utilization} ≤ 1.00";
        }

        return "";
    }
}
