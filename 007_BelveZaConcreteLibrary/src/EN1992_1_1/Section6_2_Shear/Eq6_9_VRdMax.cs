/*
 * Computes the crushing limit on shear, αcw·bw·z·ν1·fcd/(cot θ + tan θ), in the constructor. It
 * takes fcd from Eq3_15_fcd, ν1 from Eq6_6N_Nu through a virtual hook, and αcw from σcp and fcd,
 * then forms the result. Unlike the concrete-shear classes, it applies no unit scaling to bw, z or
 * fcd.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

public class Eq6_9_VRdMax
{
    internal Eq6_9_VRdMax(double fck, double gammaC, double CotTheta, double bw, double z, double sigmaCp, double alphaCC)
    {
        this.fck = fck;
        this.Gamma_C = gammaC;
        this.CotTheta = CotTheta;
        this.bw = bw;
        this.z = z;
        this.SigmaCp = sigmaCp;
        
        this.Eq3_15 = new Eq3_15_fcd(fck, Gamma_C, alphaCC);
        this.fcd = Eq3_15.fcd;
        
        this.Eq6_6N = GetEq6_6N_Nu();
        this.nu1 = Eq6_6N.nu;
        this.Alpha_cw = GetAlphaCw();
        this.VRd_Max = Eq6_9();
    }
    
    public double fck { get; }
    public double Gamma_C { get; }
    public double CotTheta { get; private set; }
    public double bw { get; }
    public double z { get; }
    public double SigmaCp { get; }
    public double fcd { get; private set; }
    
    public double nu1 { get; private set; }
    public double VRd_Max { get; private set; }
    public double Alpha_cw { get; private set; }
    
    public Eq3_15_fcd Eq3_15 { get; }
    public Eq6_6N_Nu Eq6_6N { get; private set; }

    public string EquationLatexString { get; } = $"V_{{Rd,max}} = \\alpha_{{cw}} \\cdot b_w \\cdot z \\cdot \\nu_1 \\cdot f_{{cd}} \\cdot \\frac{{1}}{{cot(\\theta) + tan(\\theta)}}";
    
    public string EquationNo { get; } = $"Eq. 6.9";
    
    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter, string axisIdentifier = "")
    {
        string postFix = "V_{Rd,max}";
        if (!string.IsNullOrWhiteSpace(axisIdentifier))
        {
            postFix = "V_{" + axisIdentifier + ",Rd,max}";
        }
        
        return (EquationLatexString + " = " + unitConverter.GetDisplayString(VRd_Max)).Replace("V_{Rd,max}", postFix);
    }
    
    protected virtual Eq6_6N_Nu GetEq6_6N_Nu()
    {
        return new Eq6_6N_Nu(fck);
    }

    private double Eq6_9()
    {
        // tan θ is taken as 1/cot θ, so cot θ = 2.5 gives a divisor of 2.5 + 0.4 = 2.9.
        double tanTheta = 1 / CotTheta;
        double vRdMax = (Alpha_cw * bw * z * nu1 * fcd) / (CotTheta + tanTheta);
        return vRdMax;
    }

    private double GetAlphaCw()
    {
        // αcw rises with compressive σcp and falls past 0.5·fcd. With fcd = 20·10^6, σcp = 3·10^6
        // gives 1.15 and σcp = 15·10^6 gives 2.5·0.25 = 0.625. A σcp above fcd gives 0, which
        // makes VRd_Max 0.
        if (SigmaCp <= 0)
        {
            return 1;
        }
        if (SigmaCp <= 0.25 * fcd)
        {
            return 1.0 + (SigmaCp / fcd);
        }
        if (SigmaCp <= 0.5 * fcd)
        {
            return 1.25;
        }
        if (SigmaCp <= 1.0 * fcd)
        {
            return 2.5 * (1.0 - (SigmaCp/fcd));
        }

        return 0;
    }
}
