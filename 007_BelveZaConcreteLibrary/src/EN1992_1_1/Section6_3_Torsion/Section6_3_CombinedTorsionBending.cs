/*
 * Checks bending capacity under torsion and shear by lowering steel strength in stages. The
 * longitudinal torsion check runs on a clone of the section. If its utilization is at most 1, the
 * perimeter bars' fyk is scaled by (1 − torsion utilization). The torsion force is then found, the
 * tension bars are picked at the neutral axis depth, and a shear utilization is computed. If that
 * is also at most 1, the tension bars' fyk is scaled by (1 − shear utilization), the reduced
 * section's moment resistance is calculated and MEd / MRd,Reduced becomes the utilization. Failing
 * either gate leaves later values at their defaults before GetCalculationParameters fixes the
 * final results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_Bending;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;

public class Section6_3_CombinedTorsionBending : IConcreteCalculation
{
    public double Utilization { get; } = double.NaN;
    public double Utilization_Torsion { get; } = double.NaN;
    public double Utilization_Shear { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public virtual string Description { get; } = "Combined Torsion, Shear and Bending (EN 1992-1-1 6.3)";
    public virtual string SectionNo { get; } = "Sec. 6.3";
    public string ErrorMessage { get; } = "Combined Torsion, shear and Bending Moment is not checked";
    public bool ValidInput { get; } = false;
    public virtual int EquationNo { get; } = 1045;

    internal Section6_3_CombinedTorsionBending(BeamSection beamSection, IConcreteDesignFactors designFactors, double cotTheta, DesignSettings designSettings)
    {
        BeamSection = beamSection;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        AlphaCC = designFactors.AlphaCC;
        CotTheta = cotTheta;
        DesignSettings = designSettings;

        // All later fyk reductions are made on bars looked up in this clone's reinforcement list.
        ConcreteSectionReduced = BeamSection.ConcreteSection.Clone();

        // Accepts only torsion about x with zero MzEd and VyEd; the steps below run whatever this
        // returns.
        ValidInput = CheckInput();

        // Perimeter bars and Ak/uk are found in ConcreteSectionReduced, so
        // ReducePerimeterRebarCapacity can look those bars up in the same list.
        Section6_3 = new Section6_3_TorsionLongitudinal(ConcreteSectionReduced, BeamSection.SectionalForce.MxEd, BeamSection.SectionalForce.MyEd, DesignFactors, BeamSection.CotTheta, DesignSettings);

        PerimeterReinforcement = Section6_3.PerimeterReinforcement;
        Ak = Section6_3.Section6_3_2.Ak;
        uk = Section6_3.Section6_3_2.uk;

        Utilization_Torsion = Section6_3.Utilization;

        // A NaN or above-1 torsion utilization skips every reduction, leaving Utilization at NaN
        // and the default ErrorMessage.
        if (!double.IsNaN(Utilization_Torsion) &&
            Utilization_Torsion <= 1)
        {
            ReducePerimeterRebarCapacity(ConcreteSectionReduced);
            Eq6_28 = new Eq6_28_SumAslFyd(GammaS, Ak, uk, CotTheta, BeamSection.SectionalForce.MxEd);
            F_Torsion = Eq6_28.Ft;

            // The calculator is built on the original BeamSection.ConcreteSection, so the neutral
            // axis depth comes from it; the tension bars are then picked from the reduced clone at
            // that depth.
            var concreteSectionCalculator = BeamSection.ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculator(GammaC, GammaS, BeamSection.SectionalForce, AlphaCC);
            var neutralAxisDepth = concreteSectionCalculator.GetNeutralAxisDepth();
            TensionReinforcement = ConcreteSectionReduced.GetLongitudinalReinforcementInTension(BeamSection.SectionalForce.MyEdValueType, neutralAxisDepth);
            Utilization_Shear = GetUtilization_Shear(concreteSectionCalculator);

            if (!double.IsNaN(Utilization_Shear) && Utilization_Shear <= 1)
            {
                // A bar that is both a perimeter bar and in tension is reduced twice, e.g. fyk 500
                // → 500 × (1 − 0.4) = 300 after torsion, then 300 × (1 − 0.25) = 225 after shear.
                ReduceTensileRebarCapacity();
                //  Reset concrete section values for calculation
                ConcreteSectionReduced = ConcreteSectionReduced.Clone();
                var concreteSectionCalculatorReduced = ConcreteSectionReduced.ConcreteSectionCalculatorService.GetConcreteSectionCalculator(GammaC, GammaS, BeamSection.SectionalForce, AlphaCC);
                var reaction = concreteSectionCalculatorReduced.GetReactions();
                // The design moment comes from ResultingMomentEquation rather than directly from
                // SectionalForce.MyEd.
                var resultingMomentEquation = ResultingMomentEquation.Create(BeamSection);
                MEd = resultingMomentEquation.MEd;
                // MTotal of the reduced section's reactions serves as the reduced moment
                // resistance.
                MRd_Reduced = reaction.MTotal;
                Eq_BendingUtilization = new Eq_BendingUtilization(MEd, MRd_Reduced);
                Utilization = Eq_BendingUtilization.Utilization;
                Eq_BendingUtilization.SetEquationLatexString($"\\frac{{M_{{Ed}}}}{{M_{{Rd,Reduced}}}}");
            }
            else ErrorMessage = "Utilization for combined torsion and shear is greater than 100%, therefore the calculation is invalid.";
        }
        (Calculated, Utilization, ErrorMessage) = DesignCalculationExtensions.GetCalculationParameters(this, ErrorMessage);
    }

    public BeamSection BeamSection { get; }
    public DesignSettings DesignSettings { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double CotTheta { get; }
    public IConcreteSection ConcreteSectionReduced { get; }
    public double MEd { get; }
    public List<LongitudinalReinforcement> PerimeterReinforcement { get; }
    public List<LongitudinalReinforcement> TensionReinforcement { get; }
    public double Ak { get; }
    public double uk { get; }
    public double F_Torsion { get; }
    public double MRd_Reduced { get; }
    public Section6_3_TorsionLongitudinal Section6_3 { get; }
    public Eq_BendingUtilization Eq_BendingUtilization { get; }
    public Eq6_28_SumAslFyd Eq6_28 { get; }

    private bool CheckInput()
    {
        //  Validate Inputs
        if (BeamSection.ConcreteSection.Material.fck <= 0) return false;
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        if (BeamSection.SectionalForce.MxEd == 0) return false;
        if (BeamSection.SectionalForce.MzEd != 0) return false;
        if (BeamSection.SectionalForce.VyEd != 0) return false;
        if (BeamSection.ConcreteSection == null) return false;

        return true;
    }

    /// <summary>
    /// Scales each perimeter bar's fyk by the unused torsion reserve, e.g. fyk 500 at torsion
    /// utilization 0.4 becomes 300; the bars are matched with == against the given section's list.
    /// </summary>
    private void ReducePerimeterRebarCapacity(IConcreteSection concreteSection)
    {
        foreach (var rebar in PerimeterReinforcement)
        {
            var longitudinalReinforcement = concreteSection.LongitudinalReinforcements.Find(item => item == rebar);
            var fyk_reduced = longitudinalReinforcement.Material.fyk * (1 - Section6_3.Utilization);
            longitudinalReinforcement.Material.Update(fyk: fyk_reduced);
        }
    }

    /// <summary>
    /// Changes the Material of the bars in TensionReinforcement directly, with no lookup in a
    /// section list.
    /// </summary>
    private void ReduceTensileRebarCapacity()
    {
        foreach (var rebar in TensionReinforcement)
        {
            var fyk_reduced = rebar.Material.fyk * (1 - Utilization_Shear);
            rebar.Material.Update(fyk: fyk_reduced);
        }
    }

    /// <summary>
    /// Takes the smaller of the spare bending force (|MyEdMax| − |MyEd|) / z and half of |VzEd| ×
    /// cotθ, and divides it by Σ As·fyk of the tension bars. Example: VzEd 100, cotθ 2, MyEdMax
    /// 300, MyEd 200, z 0.5 give min(200, 100) = 100; with Σ As·fyk = 400 the result is 0.25.
    /// </summary>
    private double GetUtilization_Shear(ConcreteSectionCalculator concreteSectionCalculator)
    {
        var MsEd = Math.Abs(BeamSection.SectionalForce.VzEd) * BeamSection.CotTheta;
        var z = concreteSectionCalculator.GetForces().Z;
        var MuEd_Min = Math.Min((Math.Abs(BeamSection.MyEdMax) / z - Math.Abs(BeamSection.SectionalForce.MyEd) / z), MsEd / 2);
        // Uses fyk as it stands at this point, already reduced for any perimeter bars in tension
        // and not divided by GammaS. An empty tension list sums to 0, making the result infinite
        // or NaN, and either one fails the ≤ 1 gate.
        var MsTp = TensionReinforcement.Sum(item => item.Rebar.As * item.Material.fyk);
        var utilization = MuEd_Min / MsTp;

        return utilization;
    }
}
