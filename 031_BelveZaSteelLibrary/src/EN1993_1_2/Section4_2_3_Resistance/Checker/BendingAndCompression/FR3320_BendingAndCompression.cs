/*
 * Runs the fire-design combined bending and axial compression check for a Class 1 or Class 2
 * section. The constructor copies and validates the section's forces and plastic section
 * properties, then calls Calculate at once, so every result is ready after construction. Calculate
 * takes buckling reduction factors from three buckling checks and, when MyEd is nonzero, from a
 * lateral-torsional buckling check. It then derives the interaction factors ky, kz and kLT and
 * evaluates Eq4_21a and Eq4_21b, keeping the larger utilization. The final Calculated, Utilization
 * and ErrorMessage values come from GetCalculationParameters.
 */
using BelveZa.Library.Models;
using SectionalForce = BelveZa.Steel.Library.Models.SectionalForce;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;

public class FR3320_BendingAndCompression : ISteelCalculation
{
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        // The NEd test comes first and the null Section test comes before the classification test,
        // so a section is rejected on the cheapest failing condition.
        if(beamSection.SectionalForce.NEd >= 0)
            return false;
            
        if(beamSection.Section == null)
            return false;

        if(beamSection.ClassificationFire != Enums.CrossSectionClassification.Class1 && beamSection.ClassificationFire != Enums.CrossSectionClassification.Class2)
            return false;

        return true;
    }

    public bool Calculated { get; private set; } = false;
    public string Description { get; } = "Bending and Compression Resistance (EN 1993-1-2 4.2.3.5)";
    public string SectionNo { get; } = "4.2.3.5";
    public int EquationNo { get; } = 3320;

    public bool ValidInput { get; private set; } = true;

    /// <summary>
    /// {FR3320_3321_3322_BendingAndCompression_Class1_2_Class3_Class4}
    /// </summary>
    /// <param name="beamSection"></param>
    /// <param name="beamParameters"></param>
    /// <param name="sectionalForces"></param>
    /// <param name="gammaMfi"></param>
    /// <param name="kE_Theta">Reduction factor at maximum temperature for the gradient of the linear elastic range factor</param>
    /// <param name="ky_Theta">Reduction factor at maximum temperature for the yield strength</param>
    public FR3320_BendingAndCompression(
        BeamSection beamSection,
        BeamParameters beamParameters,
        List<SectionalForce> sectionalForces,
        double gammaMfi,
        double kE_Theta,
        double ky_Theta)
    {
        // BeamSection.Section is read a few lines below without its own null test; IsCheckRelevant
        // is the step that rejects a null Section.
        this.BeamSection = beamSection ?? throw new ArgumentNullException(nameof(beamSection));
        this.BeamParameters = beamParameters ?? throw new ArgumentNullException(nameof(beamParameters));
        this.SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
        this.GammaMfi = gammaMfi;
        this.kE_Theta = kE_Theta;
        this.ky_Theta = ky_Theta;

        this.NEd = this.BeamSection.SectionalForce.NEd;
        this.MyEd = this.BeamSection.SectionalForce.MyEd;
        this.MzEd = this.BeamSection.SectionalForce.MzEd;

        this.A = this.BeamSection.Section.A;
        this.Wpl_Y = this.BeamSection.Section.Wpl_Y;
        this.Wpl_Z = this.BeamSection.Section.Wpl_Z;

        // NEd must be strictly negative, moments may be zero or of either sign but not NaN, and A
        // and both plastic moduli must be positive; any failure throws ArgumentException before
        // Calculate runs.
        if (this.NEd >= 0 || double.IsNaN(this.NEd))
            throw new ArgumentException($"NEd value out of range - {this.NEd}");
        if (double.IsNaN(this.MyEd))
            throw new ArgumentException($"MyEd value out of range - {this.MyEd}");
        if (double.IsNaN(this.MzEd))
            throw new ArgumentException($"MzEd value out of range - {this.MzEd}");

        if (this.A <= 0 || double.IsNaN(this.A))
            throw new ArgumentException($"A value out of range - {this.A}");
        if (this.Wpl_Y <= 0 || double.IsNaN(this.Wpl_Y))
            throw new ArgumentException($"Wpl_Y value out of range - {this.Wpl_Y}");
        if (this.Wpl_Z <= 0 || double.IsNaN(this.Wpl_Z))
            throw new ArgumentException($"Wpl_Z value out of range - {this.Wpl_Z}");

        this.Calculate();
    }

    public BeamSection BeamSection { get; }
    private BeamParameters BeamParameters { get; }
    private List<SectionalForce> SectionalForces { get; }
    private double GammaMfi { get; }

    private double NEd { get; }
    private double MyEd { get; }
    private double MzEd { get; }
    private double A { get; }
    private double Wpl_Y { get; }
    private double Wpl_Z { get; }

    private double kE_Theta { get; }
    private double ky_Theta { get; }
    /// <summary>
    /// ky, kz and kLT keep their default of 0 when ValidInput is false, because they are set only
    /// inside the valid branch of Calculate.
    /// </summary>
    public double ky { get; private set; }
    public double kz { get; private set; }
    public double kLT { get; private set; }
    public double ChiYfi { get; private set; }
    public double ChiZfi { get; private set; }
    public double ChiMinfi { get; private set; }
    public double ChiLTfi { get; private set; }

    public double Utilization { get; private set; }

    public Eq4_21a Eq4_21a { get; private set; }
    public Eq4_21b Eq4_21b { get; private set; }

    #region ISteelCalculation
    public string EquationDescription => $"FR{this.EquationNo}";
    public Enums.EquationType EquationType => Enums.EquationType.FireStabilityCheck;

    public string? ErrorMessage { get; private set; }


    private void Calculate()
    {
        // All three buckling checks get the same reduction factors; a missing Eq4_6_Chi becomes 0
        // through the null-conditional chain, which later makes ValidInput false.
        var bucklingYy = new FR3300_BucklingY(this.BeamSection, this.BeamParameters, this.GammaMfi, this.kE_Theta, this.ky_Theta);
        var bucklingTorsional = new FR3310_TorsionalBuckling(this.BeamSection, this.BeamParameters, this.GammaMfi, this.kE_Theta, this.ky_Theta);
        var bucklingZz = new FR3302_BucklingZ(this.BeamSection, this.BeamParameters, this.GammaMfi, this.kE_Theta, this.ky_Theta);
        List<double> chiList = new();
        chiList.Add(bucklingYy?.Eq4_6_Chi?.Chi_fi ?? 0d);
        chiList.Add(bucklingTorsional?.Eq4_6_Chi?.Chi_fi ?? 0d);
        chiList.Add(bucklingZz?.Eq4_6_Chi?.Chi_fi ?? 0d);

        // The torsional value is part of the minimum, so ChiMinfi can come from torsional
        // buckling: for 0.8, 0.6 and 0.7 (y, torsional, z) it is 0.6, while ChiZfi stays 0.7.
        this.ChiMinfi = chiList.Min();

        this.ChiYfi = bucklingYy?.Eq4_6_Chi?.Chi_fi ?? 0;
        this.ChiZfi = bucklingZz?.Eq4_6_Chi?.Chi_fi ?? 0;

        FR3200_LTB ltb;
        // Lateral-torsional buckling is evaluated only when there is a moment about y; otherwise
        // ChiLTfi = 1, which leaves the MyEd term of Eq4_21b unreduced.
        if (this.BeamSection.SectionalForce.MyEd != 0)
        {
            ltb = new FR3200_LTB(this.BeamSection, GammaMfi, this.ky_Theta, this.kE_Theta, this.BeamParameters.Mcr);
            this.ChiLTfi = ltb?.Eq4_12_ChiLT?.chiLt_fi ?? 0;
        }
        else
            this.ChiLTfi = 1;

        // A single zero factor skips all equations, leaving Utilization 0 and Calculated false
        // before GetCalculationParameters sets the final state.
        ValidInput = this.ChiMinfi != 0 && this.ChiLTfi != 0 && this.ChiYfi != 0 && this.ChiZfi != 0;

        if (this.ValidInput == true)
        {   
            var lambdaYTheta = bucklingYy.Eq4_6_LambdaTheta.LambdaTheta;
            var lambdaZTheta = bucklingZz.Eq4_6_LambdaTheta.LambdaTheta;
            // The equivalent uniform moment factors are derived from the forces of all sections
            // along the beam, not only from this section.
            var BetaMy = Figure4_2_EquivalentUniformMomentFactors.GetBetaMy(this.SectionalForces);
            var BetaMz = Figure4_2_EquivalentUniformMomentFactors.GetBetaMz(this.SectionalForces);
            var BetaMLT = Figure4_2_EquivalentUniformMomentFactors.GetBetaMLT(this.SectionalForces);

            var MuY = new Eq_MuY(lambdaYTheta, BetaMy).MuY;
            var MuZ = new Eq_MuZ(lambdaZTheta, BetaMz).MuZ;
            // MuLT is built from the z-axis slenderness together with BetaMLT.
            var MuLT = new Eq_MuLT(lambdaZTheta, BetaMLT).MuLT;

            ky = new Eq_ky(MuY, this.NEd, this.ChiYfi, this.A, ky_Theta, this.BeamSection.Fy, GammaMfi).ky;
            kz = new Eq_kz(MuZ, this.NEd, this.ChiZfi, this.A, ky_Theta, this.BeamSection.Fy, GammaMfi).kz;
            // kLT uses ChiZfi, the same reduction factor that Eq4_21b applies to the axial term.
            kLT = new Eq_kLT(MuLT, this.NEd, this.ChiZfi, this.A, ky_Theta, this.BeamSection.Fy, GammaMfi).kLT;

            // Eq4_21a pairs ChiMinfi with ky, while Eq4_21b pairs ChiZfi with kLT and ChiLTfi;
            // both share the kz term for MzEd.
            Eq4_21a = new Eq4_21a(this.NEd, this.ChiMinfi, this.A, this.ky, this.MyEd, this.Wpl_Y, this.kz, this.MzEd, this.Wpl_Z, ky_Theta, this.BeamSection.Fy, GammaMfi);
            Eq4_21b = new Eq4_21b(this.NEd, this.ChiZfi, this.A, this.kLT, this.MyEd, this.ChiLTfi, this.Wpl_Y, this.kz, this.MzEd, this.Wpl_Z, ky_Theta, this.BeamSection.Fy, GammaMfi);

            // With utilizations of 0.72 and 0.85 the result is 0.85; if either is NaN, Math.Max
            // yields NaN and Calculated stays false.
            this.Utilization = Math.Max(this.Eq4_21a.Utilization, this.Eq4_21b.Utilization);

            if (!double.IsNaN(this.Utilization))
            {
                this.Calculated = true;
            }
        }

        (bool calculated, double utilization, string errorMessage) = ((ISteelCalculation)this).GetCalculationParameters("Combined Bending and Compression is not checked");
        this.Calculated = calculated; this.Utilization = utilization; this.ErrorMessage = errorMessage;
    }
    /// <summary>
    /// The utilization is formatted through DisplayStringHelpers, with an optional unit converter
    /// passed straight through.
    /// </summary>
    public string GetUtilizationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number>? unitConverter = null)
        => $@"u = {DisplayStringHelpers.GetUtilizationString(this.Utilization, unitConverter)}";

    #endregion ISteelCalculation
}
