/*
 * Checks the concrete strut limit under combined shear and torsion by joining the maximum torsion
 * resistance TRd,max and the maximum shear resistance VRd,max with the design torsion and shear in
 * Eq6_29. VRd,max comes from Eq6_9, using the web width for z-shear, a lever arm z from a My
 * bending calculation that includes NEd, and the mean axial stress sigma_cp. TRd,max is read from
 * the torsion stirrup calculation chosen by the design code. The input check does not stop the
 * calculation; GetCalculationParameters sets the final results.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;

public class Section6_3_CombinedTorsionShearStirrupConcrete : IConcreteCalculation
{
    public double Utilization { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public virtual string Description { get; } = "Combined Shear and Torsion - Concrete (EN 1992-1-1 6.3)";
    public bool ValidInput { get; } = false;
    public virtual int EquationNo { get; } = 1044;

    internal Section6_3_CombinedTorsionShearStirrupConcrete(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings)
    {
        BeamSection = beamSection;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        AlphaCC = designFactors.AlphaCC;
        DesignSettings = designSettings;
        // Shear here is VzEd, unlike the stirrup check, which uses Vz2.
        VEd = BeamSection.SectionalForce.VzEd;
        TEd = BeamSection.SectionalForce.MxEd;
        // MEd and MomentValueType are exposed as properties; the lever arm below reads the same
        // values straight from SectionalForce.
        MEd = BeamSection.SectionalForce.MyEd;
        MomentValueType = BeamSection.SectionalForce.MyEdValueType;

        ValidInput = CheckInput();

        var Bw = BeamSection.ConcreteSection.GetBwShearZ();
        var concreteSectionCalculator = beamSection.ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, beamSection.SectionalForce.NEd, beamSection.SectionalForce.MyEd, beamSection.SectionalForce.MyEdValueType, AlphaCC);
        // The lever arm comes from the internal forces of the section under NEd and MyEd, not from
        // a fixed fraction of the depth.
        var z = concreteSectionCalculator.GetForces().Z;
        // The sign is flipped, so a negative NEd gives a positive sigma_cp, e.g. NEd −300 and Ac
        // 0.15 give 2000.
        var sigma_cp = -BeamSection.SectionalForce.NEd / BeamSection.ConcreteSection.Ac;

        Eq6_9_VRdMax = DesignSettings.DesignCode.GetEq6_9_VRdMax(BeamSection.ConcreteSection.Material.fck, GammaC, BeamSection.CotTheta, Bw, z, sigma_cp, AlphaCC);
        Section6_3 = DesignSettings.DesignCode.GetSection6_3_TorsionStirrups(BeamSection, DesignFactors);

        var VRd_max = Eq6_9_VRdMax.VRd_Max;
        // Only the TRd_Max result of Eq6_30 is used here, not the stirrup resistance.
        var TRd_max = Section6_3.Eq6_30.TRd_Max;
        Eq6_29 = new Eq6_29_UtilizationCombinedTorsionShear(TEd, VEd, TRd_max, VRd_max)
        {
            EquationLatexString = "\\frac{T_{Ed}}{T_{Rd,max}} + \\frac{V_{Ed}}{V_{Rd,max}}"
        };
        Utilization = Eq6_29.Utilization;
        (Calculated, Utilization, ErrorMessage) = DesignCalculationExtensions.GetCalculationParameters(this, "Combined Torsion and shear is not checked");
    }

    public BeamSection BeamSection { get; }
    public DesignSettings DesignSettings { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double VEd { get; }
    public double MEd { get; }
    public MomentValueType MomentValueType { get; }
    public double TEd { get; }
    public Section6_3_TorsionStirrups Section6_3 { get; }
    public Eq6_9_VRdMax Eq6_9_VRdMax { get; }
    public Eq6_29_UtilizationCombinedTorsionShear Eq6_29 { get; }
    public string ErrorMessage { get; }

    private bool CheckInput()
    {
        //  Validate Inputs
        if (BeamSection.ConcreteSection.Material.fck <= 0) return false;
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        // Input is rejected only when both shear and torsion are zero.
        if (VEd == 0 && TEd == 0) return false;
        if (BeamSection.ConcreteSection == null) return false;

        return true;
    }
}
