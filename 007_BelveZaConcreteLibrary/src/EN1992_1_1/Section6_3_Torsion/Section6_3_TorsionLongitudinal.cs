/*
 * Checks the longitudinal reinforcement for torsion. It builds the thin-walled geometry, then
 * picks the perimeter bars lying within the effective wall widths. From those bars, GammaS, Ak, uk
 * and cotθ it computes TRd with Eq6_28. The utilization TEd / TRd comes from
 * Eq_TorsionUtilization, and GetCalculationParameters then sets the final Calculated, Utilization
 * and ErrorMessage. It can be built from a BeamSection or from raw section values; the combined
 * torsion-bending check uses the raw form on a cloned section.
 */
using System.Collections.Generic;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;

public class Section6_3_TorsionLongitudinal : IConcreteCalculation
{
    /// <summary>
    /// Chains to the raw constructor and sets BeamSection only afterwards, so nothing in the main
    /// constructor can read it, and it stays null when the raw constructor is called directly.
    /// </summary>
    internal Section6_3_TorsionLongitudinal(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings) : this(beamSection.ConcreteSection, beamSection.SectionalForce.MxEd, beamSection.SectionalForce.MyEd, designFactors, beamSection.CotTheta, designSettings)
    {
        BeamSection = beamSection;
    }

    public double Utilization { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public virtual string Description { get; } = "Torsion Capacity - Longitudinal Reinforcement (EN 1992-1-1 6.3)";
    public virtual string SectionNo { get; } = "Sec. 6.3";
    public bool ValidInput { get; } = false;
    public virtual int EquationNo { get; } = 1041;

    internal Section6_3_TorsionLongitudinal(IConcreteSection concreteSection, double TEd, double MEd, IConcreteDesignFactors designFactors, double cotTheta, DesignSettings designSettings)
    {
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        DesignSettings = designSettings;
        ConcreteSection = concreteSection;
        this.TEd = TEd;
        this.MEd = MEd;

        // The steps below run whatever this returns; GetCalculationParameters receives this object
        // afterwards.
        ValidInput = CheckInput();

        Section6_3_2 = new Section6_3_2(ConcreteSection);
        EffectiveWidths = Section6_3_2.EffectiveWidths;
        // Bars are taken from Section6_3_2.ConcreteSection, which for a T-shape is the web section
        // rather than the section passed in.
        PerimeterReinforcement = Section6_3_2.ConcreteSection.GetPerimeterReinforcement(EffectiveWidths);
        Eq6_28_TRd = new Eq6_28_TRd_Longitudinal(PerimeterReinforcement, GammaS, Section6_3_2.Ak, Section6_3_2.uk, cotTheta);
        TRd = Eq6_28_TRd.TRd;
        Eq_TorsionUtilization = new Eq_TorsionUtilization(TEd, TRd);
        Utilization = Eq_TorsionUtilization.Utilization;
        (Calculated, Utilization, ErrorMessage) = DesignCalculationExtensions.GetCalculationParameters(this, "Longitudinal Reinforcement is not checked for Torsion");
    }

    public BeamSection BeamSection { get; }
    public DesignSettings DesignSettings { get; }
    public IConcreteSection ConcreteSection { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double MEd { get; }
    public double TEd { get; }
    public double TRd { get; }
    public Section6_3_2 Section6_3_2 { get; }
    public Eq6_28_TRd_Longitudinal Eq6_28_TRd { get; }
    public Eq_TorsionUtilization Eq_TorsionUtilization { get; }
    public List<EffectiveWidth> EffectiveWidths { get; }
    public List<LongitudinalReinforcement> PerimeterReinforcement { get; }

    public string ErrorMessage { get; }

    /// <summary>
    /// Appends TRd, formatted by the given unit converter, to the equation's LaTeX form.
    /// </summary>
    public string GetTRdEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return Eq6_28_TRd.EquationLatexString + " = " + unitConverter.GetDisplayString(Eq6_28_TRd.TRd);
    }

    private bool CheckInput()
    {
        //  Validate Inputs
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        // Zero torsion makes the input invalid, since there is nothing to check.
        if (TEd == 0) return false;
        if (ConcreteSection == null) return false;

        return true;
    }
}
