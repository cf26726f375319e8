/*
 * Checks a fire-exposed member for lateral torsional buckling combined with buckling about the z
 * axis. It works on the cross-section reduced by the supplied Section4_2_2Base calculator. The
 * constructor stores its inputs, derives the fire section, validates and then calculates, so all
 * results exist once the object is built. A valid run builds design bending and compression
 * strengths from gammaMfi and kModfi, the bending and compression stresses on the reduced section,
 * and kcrit and kcz. It then feeds these six values into Eq6_35_LTBAndBucklingUtilization.
 * GetCalculationParameters sets the final Calculated, Utilization and ErrorMessage, with a message
 * that depends on whether Mcr is zero.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;

public class Section6_3_3CombinedLTBAndBuckling_Fire : ITimberCalculationFire
{
    public string Description { get; } = "Lateral Torsional Buckling and Buckling (EN1995-1-2 4.2.2)";
    public int EquationNo { get; } = 3201;
    public double kModfi { get; } = 1.0;
    public bool ValidInput { get; } = false;

    /// <summary>
    /// The order of the assignments matters because CheckInput reads BeamSectionFire and
    /// BeamParameters, and Calculate branches on ValidInput, so both must be set before they are
    /// used.
    /// </summary>
    public Section6_3_3CombinedLTBAndBuckling_Fire(BeamSection beamSection, double gammaMfi, BeamParameters beamParameters,
        Section4_2_2Base reducedTimberSectionCalculator)
    {
        BeamSection = beamSection;
        BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
        BeamParameters = beamParameters;
        GammaMfi = gammaMfi;
        ValidInput = CheckInput();
        Calculate();
    }

    public BeamSection BeamSection { get; }
    
    public BeamSection BeamSectionFire { get; }
    public BeamParameters BeamParameters { get; }
    public double GammaMfi { get; }
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public Eq6_26_Kcz? Eq6_26_Kcz { get; private set; }
    public Eq6_34_kcrit? Eq6_34_Kcrit { get; private set; }
    public Eq6_35_LTBAndBucklingUtilization? Eq6_35_LTBAndBucklingUtilization { get; private set; }
    public Eq_SigmaC0d? Eq_SigmaC0d { get; private set; }
    public Eq_SigmaMyd? Eq_SigmaMyd { get; private set; }
    public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFmd20 { get; private set; }
    public Eq2_1_DesignStrength? Eq2_1_DesignStrengthFc0d20 { get; private set; }
    public EquationType EquationType => EquationType.FireStabilityCheck;

    /// <summary>
    /// Returns only the strengths that Calculate created: the list is empty for invalid input, and
    /// otherwise holds the bending strength followed by the compression strength.
    /// </summary>
    public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
    {
        var eqList = new List<Eq2_1_DesignStrength>();
        if (Eq2_1_DesignStrengthFmd20 != null)
            eqList.Add(Eq2_1_DesignStrengthFmd20);

        if (Eq2_1_DesignStrengthFc0d20 != null)
            eqList.Add(Eq2_1_DesignStrengthFc0d20);
        
        return eqList;
    }
    
    private void Calculate()
    {
        if (ValidInput)
        {
            // kh is computed from the reduced fire section and its material for strong axis
            // bending, not from the original section.
            var eqKh1 = Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);

            // The characteristic bending strength comes from the unreduced section's material; its
            // value also feeds kcrit below, and its tag labels the design strength.
            var fmdStrength = BeamSection.TimberMaterial.GetBendingStrength(true, true);
            Eq2_1_DesignStrengthFmd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, fmdStrength.value, eqKh1.kh,
                "f_{m,y,d,20,fi}", fmdStrength.tag);

            // The compression strength gets no kh factor: only fc0k20 of the original material is
            // scaled by gammaMfi and kModfi.
            Eq2_1_DesignStrengthFc0d20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi,
                BeamSection.TimberMaterial.fc0k20, "f_{c,0,d,20,fi}",
                "f_{c,0,k,20}");

            Eq_SigmaMyd = BeamSectionFire.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
            Eq_SigmaC0d = BeamSectionFire.TimberSection.GetCompressionStressCalculator(BeamSection.SectionalForce.NEd);
            Eq6_34_Kcrit = Eq6_34_kcrit.GetEq6_34_kcrit(BeamParameters, BeamSectionFire, fmdStrength.value);
            Eq6_26_Kcz = new Eq6_26_Kcz(BeamSectionFire, BeamParameters, BeamSection.TimberMaterial.fc0k20);

            // The arguments form two groups of three: the bending stress, kcrit and the bending
            // design strength come first, followed by the compression stress, kcz and the
            // compression design strength.
            Eq6_35_LTBAndBucklingUtilization = new Eq6_35_LTBAndBucklingUtilization(Eq_SigmaMyd.Sigma, Eq6_34_Kcrit.kCrit, Eq2_1_DesignStrengthFmd20.fdfi,
                Eq_SigmaC0d.Sigma, Eq6_26_Kcz.kcz, Eq2_1_DesignStrengthFc0d20.fdfi);
            Utilization = Eq6_35_LTBAndBucklingUtilization.Utilization;
            Eq6_35_LTBAndBucklingUtilization.SetEquationLatexStringForFire();
        }

        // This message goes to GetCalculationParameters on every run. When Mcr is exactly 0,
        // CheckInput has already rejected the input, and the message explains the instability
        // instead.
        var ltbNotCalculatedString = "Lateral torsional buckling and buckling is not checked.";
        if (BeamParameters.Mcr == 0)
            ltbNotCalculatedString = "Mcr = 0 - The structure is unstable with respect to lateral torsional buckling.";

        // The returned tuple replaces the Utilization set inside the block and supplies Calculated
        // and ErrorMessage.
        var (calculated, utilization, error) = this.GetCalculationParameters(ltbNotCalculatedString);
        Calculated = calculated;
        Utilization = utilization;
        ErrorMessage = error;
    }

    private bool CheckInput()
    {
        if (GammaMfi <= 0)
            return false;
        // Both actions must be present: MyEd must be non-zero and NEd negative. For example, NEd =
        // -50 passes, while NEd = 0 or 50 is rejected.
        if (BeamSection.SectionalForce.MyEd == 0)
            return false;
        if (BeamSection.SectionalForce.NEd >= 0)
            return false;
        if (BeamSection == null)
            return false;
        if (BeamSection.TimberSection == null)
            return false;
        if (BeamSection.TimberMaterial.GetBendingStrength(true, false).value <= 0 &&
            BeamSection.TimberMaterial.GetBendingStrength(false, false).value <= 0)
            return false;
        if (BeamSection.TimberMaterial.fc0k20 <= 0)
            return false;
        if (BeamSectionFire == null)
            return false;
        if (BeamSectionFire.TimberSection == null)
            return false;
        if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, false).value <= 0 &&
            BeamSectionFire.TimberMaterial.GetBendingStrength(false, false).value <= 0)
            return false;
        if (BeamSectionFire.TimberMaterial.fc0k20 <= 0)
            return false;
        // NaN is tested explicitly because NaN <= 0 is false and would otherwise pass. Mcr must be
        // strictly positive, while Lef_z may be zero.
        if (double.IsNaN(BeamParameters.Mcr) || BeamParameters.Mcr <= 0)
            return false;
        if (double.IsNaN(BeamParameters.Lef_z) || BeamParameters.Lef_z < 0)
            return false;

        return true;
    }
}
