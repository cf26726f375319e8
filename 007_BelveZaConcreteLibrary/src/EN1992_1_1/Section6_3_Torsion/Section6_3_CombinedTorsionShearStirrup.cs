/*
 * Checks stirrups under combined shear and torsion by joining the torsion stirrup resistance TRd,s
 * and the shear stirrup resistance VRd,s with the design torsion and shear in Eq6_29. VRd,s comes
 * from Eq6_8 for shear along z. TRd,s comes from the torsion stirrup calculation chosen by the
 * design code in DesignSettings. The input check does not stop the calculation;
 * GetCalculationParameters sets the final Calculated, Utilization and ErrorMessage, with a
 * fallback message.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;

public class Section6_3_CombinedTorsionShearStirrup : IConcreteCalculation
{
    public double Utilization { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public virtual string Description { get; } = "Combined Shear and Torsion - Stirrup (EN 1992-1-1 6.3)";
    public bool ValidInput { get; } = false;
    public virtual int EquationNo { get; } = 1043;

    internal Section6_3_CombinedTorsionShearStirrup(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings)
    {
        BeamSection = beamSection;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        DesignSettings = designSettings;
        // The shear force here is Vz2, unlike the concrete check, which uses VzEd.
        VEd = BeamSection.SectionalForce.Vz2;
        TEd = BeamSection.SectionalForce.MxEd;

        ValidInput = CheckInput();

        Eq6_8_VRds = Eq6_8_VRds.CreateZAxis(BeamSection, DesignFactors);
        // DesignSettings.DesignCode supplies the torsion stirrup implementation, so the same check
        // can run under different design codes.
        Section6_3 = DesignSettings.DesignCode.GetSection6_3_TorsionStirrups(BeamSection, DesignFactors);

        // The LaTeX string only sets the displayed form of the result.
        Eq6_29 = new Eq6_29_UtilizationCombinedTorsionShear(TEd, VEd, Section6_3.Eq_TRd.TRd_s, Eq6_8_VRds.VRd_s)
        {
            EquationLatexString = "\\frac{T_{Ed}}{T_{Rd,s}} + \\frac{V_{Ed}}{V_{Rd,s}}"
        };
        Utilization = Eq6_29.Utilization;
        (Calculated, Utilization, ErrorMessage) = DesignCalculationExtensions.GetCalculationParameters(this, "Combined Torsion and shear is not checked");
    }

    public BeamSection BeamSection { get; }
    public DesignSettings DesignSettings { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double VEd { get; }
    public double TEd { get; }
    public Section6_3_TorsionStirrups Section6_3 { get; }
    public Eq6_8_VRds Eq6_8_VRds { get; }
    public Eq6_29_UtilizationCombinedTorsionShear Eq6_29 { get; }

    public string ErrorMessage { get; }

    private bool CheckInput()
    {
        //  Validate Inputs
        if (BeamSection.ConcreteSection.Material.fck <= 0) return false;
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        // Input is rejected only when both shear and torsion are zero; either one alone is enough.
        if (VEd == 0 && TEd == 0) return false;
        if (BeamSection.ConcreteSection == null) return false;

        return true;
    }
}
