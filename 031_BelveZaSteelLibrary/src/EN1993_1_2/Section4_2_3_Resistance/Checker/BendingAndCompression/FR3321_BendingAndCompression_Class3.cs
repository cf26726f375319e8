/*
 * Performs the fire-design check of a Class 3 cross-section under axial compression combined with
 * bending, and reports a single utilization. The constructor validates the forces and elastic
 * section properties and then runs the whole calculation at once, so every public result is ready
 * when construction returns. Calculate takes reduction factors from the y, z and torsional
 * buckling checks and from the lateral-torsional check, and moment factors from the full list of
 * sectional forces. It feeds these into the ky, kz and kLT interaction factors and evaluates two
 * interaction equations, and the larger result is the utilization.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;

/// <summary>
/// Represents a calculation checker for Bending and Compression Resistance for Class 3 cross-sections.
/// EN 1993-1-2 §4.2.3.5 - TABELLE 4.21 (Zeilen 4.21b, 4.21c, 4.21d mit φ = 1.0)
/// Combined bending and axial compression for Class 3 cross-sections.
/// </summary>
public class FR3321_BendingAndCompression_Class3 : ISteelCalculation
{
    /// <summary>
    /// Callers use this to screen sections before construction. It mirrors the constructor's NEd
    /// guard, so a section that passes here does not throw there. Compression is negative: NEd =
    /// -50 passes, while NEd = 0 or +50 does not.
    /// </summary>
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        // Class 3 Bending and Compression is relevant when:
        if (beamSection.SectionalForce.NEd >= 0) return false;  // Not compression
        if (beamSection.Section == null) return false;
        if (beamSection.ClassificationFire != CrossSectionClassification.Class3) return false;

        return true;
    }

    /// <summary>
    /// Is the calculation performed completely.
    /// </summary>
    public bool Calculated { get; private set; } = false;

    /// <summary>
    /// Description of calculation.
    /// </summary>
    public string Description { get; } = "Bending and Compression Resistance (EN 1993-1-2 4.2.3.5) - Class 3";

    /// <summary>
    /// Section in PS 92 or EN 1993-1-2.
    /// </summary>
    public string SectionNo { get; } = "4.2.3.5";

    /// <summary>
    /// Equation number e.g. 1.1.
    /// </summary>
    public int EquationNo { get; } = 3321;

    /// <summary>
    /// Indication if input values are valid.
    /// </summary>
    public bool ValidInput { get; private set; } = true;

    public FR3321_BendingAndCompression_Class3(BeamSection beamSection, BeamParameters beamParameters,
        List<SectionalForce> sectionalForces, double gammaMfi, double kE_Theta, double ky_Theta)
    {
        BeamSection = beamSection ?? throw new ArgumentNullException(nameof(beamSection));
        BeamParameters = beamParameters ?? throw new ArgumentNullException(nameof(beamParameters));
        SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
        GammaMfi = gammaMfi;
        this.kE_Theta = kE_Theta;
        this.ky_Theta = ky_Theta;

        NEd = BeamSection.SectionalForce.NEd;
        MyEd = BeamSection.SectionalForce.MyEd;
        MzEd = BeamSection.SectionalForce.MzEd;
        // Section is dereferenced without a null check, so a section without a Section object must
        // be screened out beforehand, as IsCheckRelevant does.
        A = BeamSection.Section!.A;
        Wel_Y = BeamSection.Section.Welmin_Y;
        Wel_Z = BeamSection.Section.Welmin_Z;

        // Check with assertions
        if (NEd >= 0 || double.IsNaN(NEd))
            throw new ArgumentException($"NEd value out of range - {NEd}");
        // Moments may be zero or of either sign, and only NaN is rejected; the section values
        // below must be strictly positive.
        if (double.IsNaN(MyEd))
            throw new ArgumentException($"MyEd value out of range - {MyEd}");
        if (double.IsNaN(MzEd))
            throw new ArgumentException($"MzEd value out of range - {MzEd}");
        if (A <= 0 || double.IsNaN(A))
            throw new ArgumentException($"A value out of range - {A}");
        if (Wel_Y <= 0 || double.IsNaN(Wel_Y))
            throw new ArgumentException($"Wel_Y value out of range - {Wel_Y}");
        if (Wel_Z <= 0 || double.IsNaN(Wel_Z))
            throw new ArgumentException($"Wel_Z value out of range - {Wel_Z}");

        // Calculate runs last because it reads every value assigned above.
        Calculate();
    }

    public BeamSection BeamSection { get; }
    private BeamParameters BeamParameters { get; }

    private List<SectionalForce> SectionalForces { get; }

    private double GammaMfi { get; }
    private double NEd { get; }
    private double MyEd { get; }
    private double MzEd { get; }
    private double A { get; }
    private double Wel_Y { get; }
    private double Wel_Z { get; }

    private double kE_Theta { get; }
    private double ky_Theta { get; }

    public double ky { get; private set; }
    public double kz { get; private set; }
    public double kLT { get; private set; }

    public double ChiYfi { get; private set; }
    public double ChiZfi { get; private set; }
    public double ChiMinfi { get; private set; }
    public double ChiLTfi { get; private set; }

    public double Utilization { get; private set; }

    #region Calculation

    public Eq4_21c? Eq4_21c { get; private set; }
    public Eq4_21d? Eq4_21d { get; private set; }

    public string EquationDescription => $"FR{EquationNo}";
    public EquationType EquationType => EquationType.FireStabilityCheck;
    public string? ErrorMessage { get; private set; }

    /// <summary>
    /// Any missing sub-result becomes 0 through the null-coalescing fallbacks. The closing tuple
    /// assignment then takes Calculated, Utilization and ErrorMessage from GetCalculationParameters
    /// with the given message, so what the branch sets is not final by itself.
    /// </summary>
    private void Calculate()
    {
        FR3300_BucklingY calcChiY = new(BeamSection, BeamParameters, GammaMfi, kE_Theta, ky_Theta);
        FR3310_TorsionalBuckling calcChiTF = new(BeamSection, BeamParameters, GammaMfi, kE_Theta, ky_Theta);
        FR3302_BucklingZ calcChiZ = new(BeamSection, BeamParameters, GammaMfi, kE_Theta, ky_Theta);

        List<double> relevantChi = [
            calcChiY?.Eq4_6_Chi?.Chi_fi ?? 0,
            calcChiTF?.Eq4_6_Chi?.Chi_fi ?? 0,
            calcChiZ?.Eq4_6_Chi?.Chi_fi ?? 0,
        ];

        // The governing buckling factor is the smallest of the three; for example, 0.8, 0.6 and
        // 0.5 give 0.5. ChiMinfi enters only equation 4.21c.
        ChiMinfi = relevantChi.Min();
        ChiYfi = calcChiY?.Eq4_6_Chi?.Chi_fi ?? 0;
        ChiZfi = calcChiZ?.Eq4_6_Chi?.Chi_fi ?? 0;

        // Without a major-axis moment, ChiLTfi is set to 1.0 and no LTB check is built. If the
        // check is built but yields no factor, ChiLTfi becomes 0.
        FR3201_LTB? calcLTB = null;
        if (BeamSection.SectionalForce.MyEd != 0)
        {
            calcLTB = new FR3201_LTB(BeamSection, GammaMfi, ky_Theta, kE_Theta, BeamParameters.Mcr);
            ChiLTfi = calcLTB?.Eq4_12_ChiLT?.chiLt_fi ?? 0;
        }
        else
        {
            ChiLTfi = 1.0;
        }

        // A zero in any factor means a sub-check produced no result. In that case the equations
        // are skipped and Calculated stays false.
        ValidInput = ChiMinfi != 0 && ChiLTfi != 0 && ChiYfi != 0 && ChiZfi != 0;

        if (ValidInput == true)
        {
            // klambdaY and klambdaZ, according EN 1993-1-2, Table 4.2
            double klambdaY = calcChiY.Eq4_6_LambdaTheta!.LambdaTheta;
            double klambdaZ = calcChiZ.Eq4_6_LambdaTheta!.LambdaTheta;

            // betaMy, betaMz and betaMLT, according, EN 1993-1-2, Table 4.3
            double betaMy = Figure4_2_EquivalentUniformMomentFactors.GetBetaMy(SectionalForces);
            // The moment factors come from the whole list of sectional forces along the member,
            // not from this section's single force set.
            double betaMz = Figure4_2_EquivalentUniformMomentFactors.GetBetaMz(SectionalForces);
            double betaMLT = Figure4_2_EquivalentUniformMomentFactors.GetBetaMLT(SectionalForces);

            // Standard methods
            double muY = new Eq_MuY(klambdaY, betaMy).MuY;
            double muZ = new Eq_MuZ(klambdaZ, betaMz).MuZ;
            // The lateral-torsional term uses the z-axis slenderness, and kLT below uses ChiZfi,
            // so both follow minor-axis behaviour.
            double muLT = new Eq_MuLT(klambdaZ, betaMLT).MuLT;
            
            ky = new Eq_ky(muY, NEd, ChiYfi, A, ky_Theta, BeamSection.Fy, GammaMfi).ky;
            kz = new Eq_kz(muZ, NEd, ChiZfi, A, ky_Theta, BeamSection.Fy, GammaMfi).kz;
            kLT = new Eq_kLT(muLT, NEd, ChiZfi, A, ky_Theta, BeamSection.Fy, GammaMfi).kLT;

            // Equation 4.21c pairs the axial term with ChiMinfi. Equation 4.21d pairs it with
            // ChiZfi and adds ChiLTfi to the major-axis moment term. Both use the elastic moduli
            // and ky_Theta.
            Eq4_21c = new(NEd, ChiMinfi, A, ky, MyEd, Wel_Y, kz, MzEd, Wel_Z, ky_Theta, BeamSection.Fy, GammaMfi);
            Eq4_21d = new(NEd, ChiZfi, A, kLT, MyEd, ChiLTfi, Wel_Y, kz, MzEd, Wel_Z, ky_Theta, BeamSection.Fy, GammaMfi);

            // The governing equation decides: 0.70 from 4.21c and 0.85 from 4.21d give 0.85.
            Utilization = Math.Max(Eq4_21c.Utilization, Eq4_21d.Utilization);

            // A NaN from either equation leaves Calculated false.
            if (double.IsNaN(Utilization) == false)
            {
                Calculated = true;
            }
        }

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Combined Bending and Compression is not checked");
    }

    #endregion

    #region Display String Helpers

    public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        // Shows only the final utilization, prefixed with "u = " and formatted through the
        // optional unit converter.
        return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    #endregion
}
