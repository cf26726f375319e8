/*
 * Computes the minimum concrete shear resistance in the constructor. It takes fcd from Eq3_15_fcd,
 * then the size factor k, σcp and k1, then vmin from Eq6_3N_Vmin, and returns (vmin + k1·σcp)·bw·d
 * clamped at zero. Eq6_3N_Vmin derives its own k from d with the same formula rather than taking
 * this one. The protected virtual hooks run during construction, so overrides see only values
 * assigned before them.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

public class Eq6_2b_VRdcMin
{
    internal Eq6_2b_VRdcMin(double fck, double gammaC, double bw, double d, double NEd, double Ac, double alphaCC)
    {
        this.d = d;
        this.bw = bw;
        this.fck = fck;
        this.Gamma_C = gammaC;
        this.Eq3_15 = new Eq3_15_fcd(fck, Gamma_C, alphaCC);
        this.fcd = Eq3_15.fcd;

        double d_mm = d * 1000;
        // With d = 0.2, 1 + √(200/200) = 2, so k sits exactly at its cap.
        this.k = Math.Min(1 + Math.Sqrt(200 / d_mm), 2);
        this.Sigma_cp = GetSigma_cp(NEd, Ac);
        this.k1 = GetK1(Sigma_cp);
        this.Eq6_3N = GetEq6_3N_Vmin();
        this.Vmin = Eq6_3N.Vmin;
        this.VRd_c = Eq6_2b();
    }
    
    public double d { get; }
    public double bw { get; }
    public double fck { get; }
    public double Gamma_C { get; }
    public double fcd { get; }
    public double k { get; private set; }
    public double Sigma_cp { get; private set; }
    public double k1 { get; private set; }
    public double Vmin { get; private set; }
    public double VRd_c { get; private set; }
    
    public Eq3_15_fcd Eq3_15 { get; }
    public Eq6_3N_Vmin Eq6_3N { get; }

    public string EquationLatexString { get; } = $"V_{{Rd,c,min}} = \\left(v_{{min}} + k_1 \\cdot \\sigma_{{cp}}\\right) \\cdot b_w \\cdot d";
    
    public string EquationNo { get; } = $"Eq. 6.2b";

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter, string axisIdentifier = "")
    {
        string postFix = "V_{Rd,c,min}";
        if (!string.IsNullOrWhiteSpace(axisIdentifier))
        {
            postFix = "V_{" + axisIdentifier + ",Rd,c,min}";
        }
        
        return (EquationLatexString + " = " + unitConverter.GetDisplayString(VRd_c)).Replace("V_{Rd,c,min}", postFix);
    }
    
    protected virtual double GetSigma_cp(double NEd, double Ac)
    {
        var sigma_cp = Math.Min(-NEd / Ac + 0, 0.2 * fcd);
        return sigma_cp;
    }

    protected virtual double GetK1(double sigma_cp)
    {
        return 0.15;
    }

    protected virtual Eq6_3N_Vmin GetEq6_3N_Vmin()
    {
        return new Eq6_3N_Vmin(fck, d);
    }

    private double Eq6_2b()
    {
        // Vmin is stored in pascals and σcp is scaled the same way, with bw and d taken to
        // millimetres. vmin = 0.542, σcp = 0, bw = 0.3 and d = 0.45 give 0.542·300·450 ≈ 73,200.
        var vmin = Vmin / Math.Pow(10, 6);
        var sigma_cp = Sigma_cp / Math.Pow(10, 6);

        double bw = this.bw * 1000;
        double d = this.d * 1000;
        var VRd_c = (vmin + k1 * sigma_cp) * bw * d;
        
        VRd_c = Math.Max(VRd_c, 0);
        return VRd_c;
    }
}

/// <summary>
/// Computes vmin = 0.035·k^1.5·√fck, working in MPa and converting back. fck = 30·10^6 and d = 0.2
/// give k = 2 and 0.035·2.828·5.477 ≈ 0.542, which is stored as 0.542·10^6.
/// </summary>
public class Eq6_3N_Vmin
{
    internal Eq6_3N_Vmin(double fck, double d)
    {
        this.fck = fck;
        this.d = d;

        double d_mm = d * 1000;
        this.k = Math.Min(1 + Math.Sqrt(200 / d_mm), 2);
        this.Vmin = Eq6_3N();
    }
    
    public double fck { get; }
    public double d { get; }
    public double k { get; }
    public double Vmin { get; protected set; }
    
    public string Equation { get; protected set; } = "Eq. (6.3N)";

    private double Eq6_3N()
    {
        var fck = this.fck / Math.Pow(10, 6);
        var vmin = 0.035 * Math.Pow(k, 1.5) * Math.Pow(fck, 0.5) * Math.Pow(10, 6);
        return vmin;
    }
}
