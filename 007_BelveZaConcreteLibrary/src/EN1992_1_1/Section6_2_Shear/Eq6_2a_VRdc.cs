/*
 * Computes the concrete shear resistance without shear reinforcement in the constructor. It takes
 * fcd from Eq3_15_fcd, then k, the capped ratio ρl, σcp, k1 and CRd_c, and finally the result
 * clamped at zero. Four protected virtual hooks supply σcp, k1, CRd_c and the fck used, and they
 * run inside this constructor, so an override can rely only on values assigned before its call.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.Models.Material;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

public class Eq6_2a_VRdc
{
    internal Eq6_2a_VRdc(ConcreteMaterial material, double gamma_C, double Asl, double bw, double d, double NEd, double Ac, double alphaCC)
    {
        this.Material = material;
        this.fck = material.fck;
        this.Gamma_C = gamma_C;
        this.Eq3_15 = new Eq3_15_fcd(fck, Gamma_C, alphaCC);
        this.fcd = Eq3_15.fcd;
        this.bw = bw;
        this.d = d;
        
        // d is scaled by 1000 and k is capped at 2: d = 0.45 gives 1 + √(200/450) ≈ 1.667, while d
        // = 0.1 gives 2.414, which is capped to 2.
        this.k = Math.Min(1 + Math.Sqrt(200 / (d * 1000)), 2);
        this.Rho_l = Math.Min(Asl / (bw  * d), 0.02);
        this.Sigma_cp = GetSigma_cp(NEd, Ac);
        this.k1 = GetK1(Sigma_cp);
        this.CRd_c = GetCRd_c();
        this.VRd_c = Eq6_2a();
    }
    
    public ConcreteMaterial Material { get; }
    public double bw { get; }
    public double d { get; }
    public double fck { get; }
    public double Gamma_C { get; }
    public double fcd { get; }
    public double k { get; }
    public double Rho_l { get; }
    public double Sigma_cp { get; }
    public double k1 { get; }
    public double CRd_c { get; }
    public string Equation { get; private set; }
    public double VRd_c { get; private set; }
    
    public Eq3_15_fcd Eq3_15 { get; }

    public string EquationLatexString { get; } = $"V_{{Rd,c}} = \\left(C_{{Rd,c}} \\cdot k \\cdot (100 \\cdot \\rho_l \\cdot f_{{ck}})^{{1/3}} + k_1 \\cdot \\sigma_{{cp}}\\right) \\cdot b_w \\cdot d";
    
    public string EquationNo { get; } = $"Eq. 6.2a";

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter, string axisIdentifier = "")
    {
        string postFix = "V_{Rd,c}";
        if (!string.IsNullOrWhiteSpace(axisIdentifier))
        {
            postFix = "V_{" + axisIdentifier + ",Rd,c}";
        }
        
        return (EquationLatexString + " = " + unitConverter.GetDisplayString(VRd_c)).Replace("V_{Rd,c}", postFix);
    }
    
    protected virtual double GetSigma_cp(double NEd, double Ac)
    {
        // A negative NEd yields a positive σcp, capped at 0.2·fcd. A positive NEd yields a
        // negative σcp, which lowers the resistance in Eq6_2a.
        var sigma_cp = Math.Min(-NEd / Ac + 0, 0.2 * fcd);
        return sigma_cp;
    }

    protected virtual double GetK1(double sigma_cp)
    {
        return 0.15;
    }

    protected virtual double GetCRd_c()
    {
        return 0.18 / Gamma_C;
    }

    protected virtual double GetFckForShear()
    {
        return fck;
    }

    private double Eq6_2a()
    {
        // Stresses are divided by 10^6 and lengths multiplied by 1000, so inputs in pascals and
        // metres give newtons. γC = 1.5 (CRd_c = 0.12), k = 1.667, ρl = 0.01, fck = 30 MPa, σcp =
        // 0, bw = 0.3 and d = 0.45 give 0.12·1.667·30^(1/3)·300·450 ≈ 83,900.
        var fck = GetFckForShear() / Math.Pow(10, 6);
        var sigma_cp = Sigma_cp / Math.Pow(10, 6);

        double bw = this.bw * 1000;
        double d = this.d * 1000;
        var VRd_c = (CRd_c * k * Math.Pow(100 * Rho_l * fck, 1.0 / 3) + k1 * sigma_cp) * bw * d;
        
        VRd_c = Math.Max(VRd_c, 0);
        return VRd_c;
    }
}
