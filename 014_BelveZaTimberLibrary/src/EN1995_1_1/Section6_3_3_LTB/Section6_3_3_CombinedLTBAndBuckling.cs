using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using static BelveZa.Timber.Library.Enums.LoadType;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;

/// <summary>
/// Class for evalutaing Section 6.3.3 Combined according to Eurocode 5. <br />
/// Beams subjected to combined lateral torsional buckling and bending <br />
/// and Beams subjected to combined lateral torsional buckling, buckling and bending <br /> <br />
/// </summary> 
public class Section6_3_3_CombinedLTBAndBuckling : ITimberCalculation
{
    #region Internals
    internal static bool IsCheckRelevant(BeamParameters beamParameters)
    {
        // Skipped only if Mcr is infinite and Lef_z is zero. Either one alone keeps the check
        // relevant.
        if (double.IsPositiveInfinity(beamParameters.Mcr) && beamParameters.Lef_z == 0) return false;
        else return true;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Description of the code check.
    /// </summary>
    public string Description { get; } = "Lateral Torsional Buckling and Buckling (EN1995-1-1 6.3.3)";

    /// <summary>
    /// Equation No for the Eurocode, so we can filter and group by Section No.
    /// </summary>
    public int EquationNo { get; } = 1201;

    /// <summary>
    /// Is set to true, if the input is valid.
    /// </summary>
    public bool ValidInput { get; } = false;
    #endregion

    #region Ctor
    /// <summary>
    /// Constructor for check according to EN 6.3.3 Combined in section 6.3.3 Beams subjected to combined lateral torsional buckling and bending <br />
    /// </summary>
    public Section6_3_3_CombinedLTBAndBuckling(BeamSection beamSection, double gammaM,
                                                BeamParameters beamParameters,
                                                Eq_Kmod eq_Kmod)
    {
        // All inputs must be assigned before CheckInput reads them.
        BeamSection = beamSection;
        Eq_kMod = eq_Kmod;
        BeamParameters = beamParameters;
        GammaM = gammaM;

        // Calculate only runs the formulas when ValidInput is true.
        ValidInput = CheckInput();
        // Calculate the utilization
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
    /// Beamparameters.
    /// </summary>
    public BeamParameters BeamParameters { get; }

    /// <summary>
    /// Partial factor in ultimate limit state.
    /// </summary>
    public double GammaM { get; }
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
    /// Stability factor about the z axis.
    /// </summary>
    public Eq6_26_Kcz Eq6_26_Kcz { get; private set; }

    /// <summary>
    /// Stability factor.
    /// </summary>
    public Eq6_34_kcrit Eq6_34_Kcrit { get; private set; }

    /// <summary>
    /// Utilization.
    /// </summary>
    public Eq6_35_LTBAndBucklingUtilization Eq6_35_LTBAndBucklingUtilization { get; private set; }

    /// <summary>
    /// Compressive stress in the direction of the timber grain.
    /// </summary>
    public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }
   
    /// <summary>
    /// Momen stress in the direction of the strong axis.
    /// </summary>
    public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }

    /// <summary>
    /// Design value of bending strength in the direction of the strong axis.
    /// </summary>
    public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmd { get; private set; }

    /// <summary>
    /// Design value of compressive strength in the direction of the timber grain.
    /// </summary>
    public Eq2_17_DesignResistance Eq2_17_DesignResistanceFc0d { get; private set; }

    /// <summary>
    /// Depth factor.
    /// </summary>
    public Eq_kh Eq_Kh { get; private set; }

    public EquationType EquationType { get => EquationType.StabilityCheck; }
    #endregion

    #region Methodes
    private void Calculate()
    {
        // On invalid input every output object stays unset. GetCalculationParameters builds the
        // reported result.
        if (ValidInput)
        {
            // Get depth factor kh.
            Eq_Kh = Eq_kh.GetEq_kh(BeamSection.TimberSection, BeamSection.TimberMaterial, StrongAxisBending);

            (double fmk, string fmkWithIndex) = BeamSection.TimberMaterial.GetBendingStrength(true);

            // Get Eq 2.17
            Eq2_17_DesignResistanceFmd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, fmk, Eq_Kh.kh, "f_{m,y,d}", fmkWithIndex);

            double fm_d = Eq2_17_DesignResistanceFmd.Rd;

            // The compression strength overload takes no kh, so kh here only affects bending
            // strength.
            Eq2_17_DesignResistanceFc0d = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fc0k, "f_{c,0,d}", "f_{c,0,k}");

            double fc0_d = Eq2_17_DesignResistanceFc0d.Rd;

            // Get 6.8 Normal stress due to bending
            Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);

            // The stress is passed as-is. Eq. 6.35 takes its absolute value.
            double sigma_md = Eq_SigmaMyd.Sigma;

            // Get 6.18 Normal stress due to compression
            Eq_SigmaC0d = BeamSection.TimberSection.GetCompressionStressCalculator(BeamSection.SectionalForce.NEd);

            double sigma_c0d = Eq_SigmaC0d.Sigma;

            // Get Eq. 6.34 Stability factor kcrit
            Eq6_34_Kcrit = Eq6_34_kcrit.GetEq6_34_kcrit(BeamParameters, BeamSection, fmk);

            double kCrit = Eq6_34_Kcrit.kCrit;

            // Get Eq. 6.26
            Eq6_26_Kcz = new(BeamSection, BeamParameters, BeamSection.TimberMaterial.fc0k);

            // kcz is built from the characteristic compression strength fc0k, not the design
            // value.
            double kcz = Eq6_26_Kcz.kcz;

            // The Eq6_35 constructor throws if any factor or strength is not strictly positive.
            Eq6_35_LTBAndBucklingUtilization = new(sigma_md, kCrit, fm_d, sigma_c0d, kcz, fc0_d);

            Utilization = Eq6_35_LTBAndBucklingUtilization.Utilization;
        }

        string NotCheckedMessage = "Lateral torsional buckling and buckling is not checked.";

        // Mcr = 0 fails CheckInput, so this message gives the specific reason.
        if (BeamParameters.Mcr == 0)
            NotCheckedMessage = "Mcr = 0 - The structure is unstable with respect to lateral torsional buckling.";

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(NotCheckedMessage);
    }

    private bool CheckInput()
    {
        // Input is also rejected when NEd is zero or positive, so only a negative (compressive)
        // normal force is checked.
        if (GammaM <= 0) return false;
        else if (BeamSection.SectionalForce.MyEd == 0) return false;
        else if (BeamSection.SectionalForce.NEd >= 0) return false;
        else if (BeamSection == null) return false;
        else if (BeamSection.TimberSection == null) return false;
        else if (BeamSection.TimberMaterial.GetBendingStrength(true).value <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false).value <= 0) return false;
        else if (double.IsNaN(BeamParameters.Mcr) || BeamParameters.Mcr <= 0) return false;
        else if (double.IsNaN(BeamParameters.Lef_z) || BeamParameters.Lef_z < 0) return false;
        else return true;
    }
    #endregion
}
