using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using static BelveZa.Timber.Library.Enums.LoadType;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;

/// <summary>
/// Class for evalutaing Section 6.3.3 according to Eurocode 5. <br />
/// Beams subjected to combined lateral torsional buckling and bending <br />
/// and Beams subjected to combined lateral torsional buckling, buckling and bending <br /> <br /> 
/// </summary>
public class Section6_3_3 : ITimberCalculation
{
    #region Iternals
    internal static bool IsCheckRelevant(double Mcr)
    {
        // An infinite Mcr means lateral torsional buckling cannot govern, so the check is skipped.
        // Any finite value, including zero or NaN, counts as relevant.
        if (double.IsPositiveInfinity(Mcr)) return false;
        else return true;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Description of the code check.
    /// </summary>
    public string Description { get; } = "Lateral Torsional Buckling (EN1995-1-1 6.3.3)";

    /// <summary>
    /// Equation No for the Eurocode, so we can filter and group by Section No.
    /// </summary>
    public int EquationNo { get; } = 1200;

    /// <summary>
    /// Is set to true, if the input is valid.
    /// </summary>
    public bool ValidInput { get; } = false;
    #endregion

    #region Ctor
    /// <summary>
    /// Constructor for check according to EN 6.3.3 in section 6.3.3 Beams subjected to combined lateral torsional buckling and bending <br />
    /// </summary>
    public Section6_3_3(BeamSection beamSection, double gammaM, double Mcr, Eq_Kmod eq_Kmod)
    {
        // All inputs must be assigned before CheckInput, which reads them.
        BeamSection = beamSection;
        GammaM = gammaM;
        Eq_kMod = eq_Kmod;
        this.Mcr = Mcr;

        // ValidInput must be set before Calculate, which only computes when it is true.
        ValidInput = CheckInput();
        // Calculate the design momnet resistance and utilization.
        Calculate();
    }
    #endregion

    #region Input properties
    /// <summary>
    /// Beamsection.
    /// </summary> 
    public BeamSection BeamSection { get; }

    /// <summary>
    /// Modification factor.
    /// </summary>
    public Eq_Kmod Eq_kMod { get; }

    /// <summary>
    /// Partial factor in ultimate limit state.
    /// </summary>
    public double GammaM { get; }

    /// <summary>
    /// Elastic critical moment for lateral torsional buckling.
    /// </summary>
    public double Mcr { get; }
    #endregion

    #region Output properties
    /// <summary>
    /// Utilization.
    /// </summary>
    public double Utilization { get; private set; }

    /// <summary>
    /// Is set to true, if the calculation is done.
    /// </summary>
    public bool Calculated { get; private set; }

    /// <summary>
    /// Error message, if the check can not be calculated because of invalid input.
    /// </summary>
    public string ErrorMessage { get; private set; }

    /// <summary>
    /// Relative slenderness.
    /// </summary>
    public Eq6_30_Lambda_rel_m Eq6_30_Lambda_Rel_M { get; private set; }

    /// <summary>
    /// Critical normal stress.
    /// </summary>
    public Eq6_31_Sigma_m_crit Eq6_31_Sigma_M_Crit { get; private set; }

    /// <summary>
    /// Stability factor.
    /// </summary>
    public Eq6_34_kcrit Eq6_34_Kcrit { get; private set; }

    /// <summary>
    /// Utilization.
    /// </summary>
    public Eq6_33_LTBUtilization Eq6_33_LTBUtilization { get; private set; }

    /// <summary>
    /// Momen stress for the strong axis.
    /// </summary>
    public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }

    /// <summary>
    /// Design bending resistance for the strong axis.
    /// </summary>
    public Eq2_17_DesignResistance Eq2_17_DesignResistance { get; private set; }

    /// <summary>
    /// Depth factor.
    /// </summary>
    public Eq_kh Eq_Kh { get; private set; }

    public EquationType EquationType { get => EquationType.StabilityCheck; }
    #endregion

    #region Methodes
    private void Calculate()
    {
        // On invalid input every output object stays unset. GetCalculationParameters then decides
        // what Calculated, Utilization and ErrorMessage report.
        if (ValidInput)
        {
            // Get depth factor kh.
            Eq_Kh = Eq_kh.GetEq_kh(BeamSection.TimberSection, BeamSection.TimberMaterial, StrongAxisBending);

            (double fmk, string fmkWithIndex) = BeamSection.TimberMaterial.GetBendingStrength(true);

            // Get Eq 2.17
            Eq2_17_DesignResistance = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fmk, Eq_Kh.kh, "f_{m,y,d}", fmkWithIndex);

            // Design bending strength from kmod, gammaM, fmk and the depth factor kh.
            double fm_d = Eq2_17_DesignResistance.Rd;

            // Get 6.9 Normal stresses due to bending
            Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);

            // Get critical normal stress Eq. 6.31
            Eq6_31_Sigma_M_Crit = new(Mcr, BeamSection.TimberSection.Wely);

            // Eq. 6.31 and Eq. 6.30 are built here and kept as outputs for the report. This
            // differs from GetEq6_34_kcrit, which discards them.
            double sigma_m_crit = Eq6_31_Sigma_M_Crit.Sigma_m_crit;

            // Get Relative slenderness for bending Eq. 6.30
            Eq6_30_Lambda_Rel_M = new(fmk, sigma_m_crit);

            double lambda_rel_m = Eq6_30_Lambda_Rel_M.Lambda_m_crit;

            // Get Eq. 6.34
            Eq6_34_Kcrit = new(lambda_rel_m);

            // The first read computes and caches kCrit.
            double kCrit = Eq6_34_Kcrit.kCrit;

            // The Eq6_33 constructor throws if kCrit or fm_d is not strictly positive.
            Eq6_33_LTBUtilization = new(Eq_SigmaMyd.Sigma, kCrit, fm_d);

            Utilization = Eq6_33_LTBUtilization.Utilization;

            // Adjusts the LaTeX string after construction, so it replaces the default set in
            // Eq6_33.
            Eq6_33_LTBUtilization.SetEquationLatexStringForYDelimiter();
        }

        string NotCheckedMessage = "Lateral torsional buckling is not checked.";

        // Mcr = 0 fails CheckInput, so this message explains why the check was skipped.
        if (Mcr == 0)
            NotCheckedMessage = "Mcr = 0 - The structure is unstable with respect to lateral torsional buckling.";

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(NotCheckedMessage);
    }

    private bool CheckInput()
    {
        // Input is rejected when gammaM is not positive, when there is no strong-axis moment, or
        // when Mcr is NaN or not positive. The material passes if either GetBendingStrength call
        // returns a positive fmk.
        if (GammaM <= 0) return false;
        else if (BeamSection.SectionalForce.MyEd == 0) return false;
        else if (BeamSection == null) return false;
        else if (BeamSection.TimberSection == null) return false;
        else if (BeamSection.TimberMaterial.GetBendingStrength(true).value <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false).value <= 0) return false;
        else if (double.IsNaN(Mcr) || Mcr <= 0) return false;
        else return true;
    }
    #endregion
}
