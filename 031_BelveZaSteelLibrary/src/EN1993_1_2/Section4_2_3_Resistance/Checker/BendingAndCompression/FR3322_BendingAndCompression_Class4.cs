/*
 * Performs the fire-design check of a Class 4 cross-section under axial compression combined with
 * bending, following the same sequence as the Class 3 checker but on effective properties. The
 * constructor reads the effective area, the minimum effective moduli and the shift eccentricities
 * from the beam section, validates them, and runs Calculate immediately. The Class 4 variants of
 * the buckling and lateral-torsional checks supply the reduction factors, and kp02_Theta takes the
 * place of ky_Theta. The two Class 4 interaction equations also receive the shift eccentricities,
 * and the larger of their results is the utilization.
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
/// Represents a calculation checker for Bending and Compression Resistance for Class 4 cross-sections.
/// EN 1993-1-2 §4.2.3.5 - TABELLE 4.21 (Zeilen 4.21b, 4.21c, 4.21d mit φ = 1.0)
/// Combined bending and axial compression for Class 4 cross-sections.
/// </summary>
public class FR3322_BendingAndCompression_Class4 : ISteelCalculation
{
    /// <summary>
    /// Only sections classified Class 4 in fire, with a negative (compressive) NEd and a Section
    /// object, pass this screen. This keeps the constructor's NEd guard from throwing.
    /// </summary>
    internal static bool IsCheckRelevant(BeamSection beamSection)
    {
        // Class 4 Bending and Compression is relevant when:
        if (beamSection.SectionalForce.NEd >= 0) return false;  // Not compression
        if (beamSection.Section == null) return false;
        if (beamSection.ClassificationFire != CrossSectionClassification.Class4) return false;

        return true;
    }

    /// <summary>
    /// Is the calculation performed completely.
    /// </summary>
    public bool Calculated { get; private set; } = false;

    /// <summary>
    /// Description of calculation.
    /// </summary>
    public string Description { get; } = "Bending and Compression Resistance (EN 1993-1-2 4.2.3.5) - Class 4";

    /// <summary>
    /// Section in PS 92 or EN 1993-1-2.
    /// </summary>
    public string SectionNo { get; } = "4.2.3.5";

    /// <summary>
    /// Equation number e.g. 1.1.
    /// </summary>
    public int EquationNo { get; } = 3322;

    /// <summary>
    /// Indication if input values are valid.
    /// </summary>
    public bool ValidInput { get; private set; } = true;

    /// <summary>
    /// Null references throw ArgumentNullException, and out-of-range forces or effective properties
    /// throw ArgumentException before any calculation runs.
    /// </summary>
    public FR3322_BendingAndCompression_Class4(BeamSection beamSection, BeamParameters beamParameters,
        List<SectionalForce> sectionalForces, double gammaMfi, double kE_Theta, double kp02_Theta)
    {
        BeamSection = beamSection ?? throw new ArgumentNullException(nameof(beamSection));
        BeamParameters = beamParameters ?? throw new ArgumentNullException(nameof(beamParameters));
        SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
        GammaMfi = gammaMfi;
        this.kE_Theta = kE_Theta;
        this.kp02_Theta = kp02_Theta;

        NEd = BeamSection.SectionalForce.NEd;
        MyEd = BeamSection.SectionalForce.MyEd;
        MzEd = BeamSection.SectionalForce.MzEd;
        // Aeff and Weff are the effective values of the Class 4 section, as the shift eccentricities.
        Aeff = BeamSection.Aeff;
        Weff_Y = BeamSection.Weffmin_Y;
        Weff_Z = BeamSection.Weffmin_Z;
        // The shift eccentricities are not range-checked, so zero or either sign reaches the
        // equations as given.
        e_Ny = BeamSection.e_Ny;
        e_Nz = BeamSection.e_Nz;

        // Check with assertions
        if (NEd >= 0 || double.IsNaN(NEd))
            throw new ArgumentException($"NEd value out of range - {NEd}");
        if (double.IsNaN(MyEd))
            throw new ArgumentException($"MyEd value out of range - {MyEd}");
        if (double.IsNaN(MzEd))
            throw new ArgumentException($"MzEd value out of range - {MzEd}");
        // Aeff, Weff_Y and Weff_Z must be strictly positive because they are the resisting
        // quantities in the axial and moment terms.
        if (Aeff <= 0 || double.IsNaN(Aeff))
            throw new ArgumentException($"Aeff value out of range - {Aeff}");
        if (Weff_Y <= 0 || double.IsNaN(Weff_Y))
            throw new ArgumentException($"Weff_Y value out of range - {Weff_Y}");
        if (Weff_Z <= 0 || double.IsNaN(Weff_Z))
            throw new ArgumentException($"Weff_Z value out of range - {Weff_Z}");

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
    private double Aeff { get; }
    private double Weff_Y { get; }
    private double Weff_Z { get; }

    private double kE_Theta { get; }
    /// <summary>
    /// kp02_Theta is used throughout this class where the Class 3 checker uses ky_Theta.
    /// </summary>
    private double kp02_Theta { get; }

    private double e_Ny { get; }
    private double e_Nz { get; }

    public double ky { get; private set; }
    public double kz { get; private set; }
    public double kLT { get; private set; }

    public double ChiYfi { get; private set; }
    public double ChiZfi { get; private set; }
    public double ChiMinfi { get; private set; }
    public double ChiLTfi { get; private set; }

    public double Utilization { get; private set; }

    #region Calculation

    public Eq4_21cClass4? Eq4_21cClass4 { get; private set; }
    public Eq4_21dClass4? Eq4_21dClass4 { get; private set; }

    public string EquationDescription => $"FR{EquationNo}";
    public EquationType EquationType => EquationType.FireStabilityCheck;
    public string? ErrorMessage { get; private set; }

    /// <summary>
    /// Sub-results that are absent become 0 through the null-coalescing fallbacks. After the
    /// branch, the final assignment takes Calculated, Utilization and ErrorMessage from
    /// GetCalculationParameters, so the branch alone does not fix them.
    /// </summary>
    private void Calculate()
    {
        // The Class 4 buckling checks receive kp02_Theta instead of ky_Theta.
        FR3301_BucklingYClass4 calcChiY = new(BeamSection, BeamParameters, GammaMfi, kE_Theta, kp02_Theta);
        FR3311_TorsionalBucklingClass4 calcChiTF = new(BeamSection, BeamParameters, GammaMfi, kE_Theta, kp02_Theta);
        FR3303_BucklingZClass4 calcChiZ = new(BeamSection, BeamParameters, GammaMfi, kE_Theta, kp02_Theta);

        List<double> relevantChi = [
            calcChiY?.Eq4_6_Chi?.Chi_fi ?? 0,
            calcChiTF?.Eq4_6_Chi?.Chi_fi ?? 0,
            calcChiZ?.Eq4_6_Chi?.Chi_fi ?? 0,
        ];

        // Example: y, torsional and z factors of 0.7, 0.55 and 0.45 give ChiMinfi = 0.45. A
        // missing torsional result gives 0 and invalidates the check.
        ChiMinfi = relevantChi.Min();
        ChiYfi = calcChiY?.Eq4_6_Chi?.Chi_fi ?? 0;
        ChiZfi = calcChiZ?.Eq4_6_Chi?.Chi_fi ?? 0;

        FR3202_LTB? calcLTB = null;
        // ChiLTfi defaults to 1.0 when MyEd is zero. Otherwise the Class 4 LTB check supplies it,
        // and a missing result yields 0.
        if (BeamSection.SectionalForce.MyEd != 0)
        {
            calcLTB = new FR3202_LTB(BeamSection, GammaMfi, kE_Theta, kp02_Theta, BeamParameters.Mcr);
            ChiLTfi = calcLTB?.Eq4_12_ChiLT?.chiLt_fi ?? 0;
        }
        else
        {
            ChiLTfi = 1.0;
        }

        // All four factors must be nonzero. Otherwise no interaction factor or equation is
        // evaluated, and those properties keep their defaults.
        ValidInput = ChiMinfi != 0 && ChiLTfi != 0 && ChiYfi != 0 && ChiZfi != 0;

        if (ValidInput == true)
        {
            // klambdaY and klambdaZ, according EN 1993-1-2, Table 4.2
            double klambdaY = calcChiY.Eq4_6_LambdaTheta!.LambdaTheta;
            double klambdaZ = calcChiZ.Eq4_6_LambdaTheta!.LambdaTheta;

            // betaMy, betaMz and betaMLT, according, EN 1993-1-2, Table 4.3
            double betaMy = Figure4_2_EquivalentUniformMomentFactors.GetBetaMy(SectionalForces);
            // The betaM values are taken from the full list of sectional forces, so the moment
            // distribution along the member matters and not only this section.
            double betaMz = Figure4_2_EquivalentUniformMomentFactors.GetBetaMz(SectionalForces);
            double betaMLT = Figure4_2_EquivalentUniformMomentFactors.GetBetaMLT(SectionalForces);

            // Standard methods
            double muY = new Eq_MuY(klambdaY, betaMy).MuY;
            double muZ = new Eq_MuZ(klambdaZ, betaMz).MuZ;
            double muLT = new Eq_MuLT(klambdaZ, betaMLT).MuLT;
            
            // The interaction factors use Aeff and kp02_Theta, and kLT uses the z-axis values
            // ChiZfi and muLT.
            ky = new Eq_ky(muY, NEd, ChiYfi, Aeff, kp02_Theta, BeamSection.Fy, GammaMfi).ky;
            kz = new Eq_kz(muZ, NEd, ChiZfi, Aeff, kp02_Theta, BeamSection.Fy, GammaMfi).kz;
            kLT = new Eq_kLT(muLT, NEd, ChiZfi, Aeff, kp02_Theta, BeamSection.Fy, GammaMfi).kLT;

            // For Class 4 use dedicated Class 4 Eq classes with shift eccentricities
            Eq4_21cClass4 = new(NEd, ChiMinfi, Aeff, ky, MyEd, Weff_Y, kz, MzEd, Weff_Z, kp02_Theta, BeamSection.Fy, GammaMfi, e_Ny, e_Nz);
            Eq4_21dClass4 = new(NEd, ChiZfi, Aeff, kLT, MyEd, ChiLTfi, Weff_Y, kz, MzEd, Weff_Z, kp02_Theta, BeamSection.Fy, GammaMfi, e_Ny, e_Nz);

            // The larger equation result governs; for example, 0.62 and 0.91 give 0.91. A NaN
            // result leaves Calculated false.
            Utilization = Math.Max(Eq4_21cClass4.Utilization, Eq4_21dClass4.Utilization);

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
        // Shows only the utilization, prefixed with "u = ".
        return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    #endregion
}
