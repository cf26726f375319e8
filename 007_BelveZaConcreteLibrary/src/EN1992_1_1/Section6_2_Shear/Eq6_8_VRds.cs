/*
 * Computes the shear resistance carried by stirrups, Asw/s·z·fywd·cot θ with fywd = fyk/γS, once
 * in the constructor. Two factories gather the inputs from a beam section and its design factors.
 * They differ only in the stirrup area and lever arm they request: the y-axis case passes MzEd and
 * the z-axis case MyEd to the lever-arm lookup. No unit scaling is applied, so the result's units
 * follow the inputs.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;

public class Eq6_8_VRds
{
    internal static Eq6_8_VRds CreateYAxis(BeamSection beamSection, IConcreteDesignFactors designFactors)
    {
        var fyk = beamSection.ConcreteSection.GetfykShear();
        var Asw = beamSection.ConcreteSection.GetAswYShear();
        var s = beamSection.ConcreteSection.GetS();
        // Shear along y takes its lever arm from the moment about z, together with the section's
        // axial force and partial factors.
        var z = beamSection.ConcreteSection.GetZForYAxisShear(designFactors.GammaC, designFactors.GammaS, beamSection.SectionalForce.NEd, beamSection.SectionalForce.MzEd, beamSection.SectionalForce.MzEdValueType, designFactors.AlphaCC);
        var cotTheta = beamSection.CotTheta;
        
        return new Eq6_8_VRds(fyk, designFactors.GammaS, Asw, z, s, cotTheta);
    }
    internal static Eq6_8_VRds CreateZAxis(BeamSection beamSection, IConcreteDesignFactors designFactors)
    {
        var fyk = beamSection.ConcreteSection.GetfykShear();
        var Asw = beamSection.ConcreteSection.GetAswZShear();
        var s = beamSection.ConcreteSection.GetS();
        var z = beamSection.ConcreteSection.GetZForZAxisShear(designFactors.GammaC, designFactors.GammaS, beamSection.SectionalForce.NEd, beamSection.SectionalForce.MyEd, beamSection.SectionalForce.MyEdValueType, designFactors.AlphaCC);
        var cotTheta = beamSection.CotTheta;
        
        return new Eq6_8_VRds(fyk, designFactors.GammaS, Asw, z, s, cotTheta);
    }
    
    internal Eq6_8_VRds(double fyk, double gamma_s, double Asw, double z, double s, double CotTheta)
    {
        this.fyk = fyk;
        this.GammaS = gamma_s;
        this.Asw = Asw;
        this.z = z;
        this.s = s;
        this.CotTheta = CotTheta;

        // fywd must be assigned before Eq6_8 runs, because Eq6_8 reads it.
        this.fywd = fyk / GammaS;
        this.VRd_s = Eq6_8();
    }
    
    public double fyk { get; }
    public double GammaS { get; }
    public double Asw { get; }
    public double s { get; }
    public double z { get; }
    public double CotTheta { get; }
    public double fywd { get; }
    public double VRd_s { get; }
    
    public string EquationLatexString { get; } = $"V_{{Rd,s}} = \\frac{{A_{{sw}}}}{{s}} \\cdot z \\cdot f_{{ywd}} \\cdot cot(\\theta)";
    
    public string EquationNo { get; } = $"Eq. 6.8";

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter, string axisIdentifier = "")
    {
        string postFix = "V_{Rd,s}";
        if (!string.IsNullOrWhiteSpace(axisIdentifier))
        {
            // A non-blank identifier such as "y" turns every V_{Rd,s} in the output into
            // V_{y,Rd,s}.
            postFix = "V_{" + axisIdentifier + ",Rd,s}";
        }
        
        return (EquationLatexString + " = " + unitConverter.GetDisplayString(VRd_s)).Replace("V_{Rd,s}", postFix);
    }

    private double Eq6_8()
    {
        // Asw = 1.0·10^-4, s = 0.2, z = 0.4, fyk = 500·10^6, γS = 1.15 and cot θ = 2.5 give
        // 5·10^-4·0.4·434.8·10^6·2.5 ≈ 217,400. With s = 0 and Asw > 0 the double division gives
        // infinity.
        var vRdS = (Asw / s) * z * fywd * CotTheta;
        return vRdS;
    }
}
