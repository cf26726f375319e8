/*
 * Checks axial tension in a fire-exposed member on the cross-section reduced by the supplied
 * Section4_2_2Base calculator. The constructor stores its inputs, derives the fire section,
 * validates and then calculates. A valid run builds the tension stress from NEd on the reduced
 * section and a design tensile strength scaled by kh and, for LVL, by kl. It then forms their
 * Eq6_1 utilization, and GetCalculationParameters sets the final status fields.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Tension;

public class Section6_1_2_Tension_Fire : ITimberCalculationFire
{
    public double kModfi { get; } = 1.0;
    public string Description { get; } = "Tension (EN1995-1-2 4.2.2)";
    public bool ValidInput { get; } = false;
    public int EquationNo { get; } = 3000;

    public Section6_1_2_Tension_Fire(BeamSection beamSection, double gammaMfi, Section4_2_2Base reducedTimberSectionCalculator,
        double elementLength)
    {
        BeamSection = beamSection;
        BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);
        GammaMfi = gammaMfi;
        ElementLength = elementLength;
        ValidInput = CheckInput();
        Calculate();
    }

    public BeamSection BeamSection { get; }
    public BeamSection BeamSectionFire { get; }
    public double GammaMfi { get; }
    public double ElementLength { get; }
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string ErrorMessage { get; private set; }
    public Eq2_1_DesignStrength? Eq2_1_DesignStrength { get; private set; }
    public Eq_SigmaT0d? Eq_SigmaT0d { get; private set; }
    public Eq6_1_TensionUtilization? Eq6_1_TensionUtilization { get; private set; }
    public Eq_kh? Eq_Kh { get; private set; }
    public EquationType EquationType => EquationType.FireCrossSectionCheck;

    /// <summary>
    /// Empty when the input was invalid; otherwise it holds the single tension strength.
    /// </summary>
    public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
    {
        var eqList = new List<Eq2_1_DesignStrength>();
        if (Eq2_1_DesignStrength != null)
            eqList.Add(Eq2_1_DesignStrength);

        return eqList;
    }

    private void Calculate()
    {
        if (ValidInput)
        {
            Eq_SigmaT0d = BeamSectionFire.TimberSection.GetTensionStressCalculator(BeamSection.SectionalForce.NEd);
            // kh is computed from the reduced fire section for tension loading.
            Eq_Kh = Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.Tension);
            var kh = Eq_Kh.kh;
            // kl stays 1.0 unless the original material is LVL. In that case Eq3_4_kl derives it
            // from the original section, the material and ElementLength, so ElementLength only
            // matters for LVL.
            var kl = 1.0;

            if (BeamSection.TimberMaterial.Type == MaterialType.LVL)
            {
                var eq_kl = new Eq3_4_kl(BeamSection.TimberSection, BeamSection.TimberMaterial, ElementLength);
                kl = eq_kl.kl;
            }

            // The strength uses the fire material's ft0k20 with gammaMfi, kModfi, kh and kl; for a
            // non-LVL member, kl = 1.0 leaves it scaled by kh alone.
            Eq2_1_DesignStrength = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.ft0k20,
                kh, kl, "f_{t,0,d,20,fi}", "f_{t,0,k,20}");
            var fd = Eq2_1_DesignStrength.fdfi;

            Eq6_1_TensionUtilization = new Eq6_1_TensionUtilization(Eq_SigmaT0d.Sigma, fd);
            Utilization = Eq6_1_TensionUtilization.Utilization;
            Eq6_1_TensionUtilization.SetEquationLatexStringForFire();
        }

        var (calculated, utilization, error) = this.GetCalculationParameters("Tension is not checked");
        Calculated = calculated;
        Utilization = utilization;
        ErrorMessage = error;
    }

    private bool CheckInput()
    {
        if (GammaMfi <= 0)
            return false;
        // Only a positive NEd counts as tension, and zero or negative force skips the check. This
        // is the opposite sign rule to the combined buckling check, which needs a negative NEd.
        if (BeamSection.SectionalForce.NEd <= 0)
            return false;
        if (BeamSection == null)
            return false;
        if (BeamSection.TimberSection == null)
            return false;
        // The tensile strength must be positive in both the original and the fire material.
        if (BeamSection.TimberMaterial.ft0k20 <= 0)
            return false;
        if (BeamSectionFire == null)
            return false;
        if (BeamSectionFire.TimberSection == null)
            return false;
        if (BeamSectionFire.TimberMaterial.ft0k20 <= 0)
            return false;

        return true;
    }
}
