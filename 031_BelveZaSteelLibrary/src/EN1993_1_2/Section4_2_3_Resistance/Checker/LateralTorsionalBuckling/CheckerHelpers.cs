/*
 * Builds the fire lateral-torsional buckling checks (3200–3203) for beam sections. FR_LTBBase does
 * the whole calculation in its constructor. It derives Wy, validates the inputs, then chains
 * alpha, LambdaLT, LambdaLTfi, PhiLT and ChiLT into an LTB resistance and a utilization.
 * LateralTorsionalBucklingChecker picks the sections with nonzero MyEd and looks up each one's
 * fire reduction factors. It then builds either one check per section (3200–3202) or a single
 * general-method check (3203) covering all relevant sections.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;

/// <summary>
/// Abstract base for the fire LTB checks. Derived classes supply the section modulus and the
/// resistance equation, and may override the reduction-factor equation.
/// </summary>
public abstract class FR_LTBBase : ISteelCalculation
{
    public BeamSection BeamSection { get; }
    public double MyEd { get; }
    public double GammaMfi { get; }
    public double Fy { get; }
    public double ky_Theta { get; } = double.NaN;
    public double kp02_Theta { get; } = double.NaN;
    public double kE_Theta { get; }
    public double Mcr { get; }
    public double Wy { get; }
    public abstract int EquationNo { get; }
    public string EquationDescription => $"FR{EquationNo}";
    public abstract string Description { get; }
    public EquationType EquationType => EquationType.FireStabilityCheck;
    public string Message { get; } = "";
    public bool Calculated { get; } = false;
    public string ErrorMessage { get; }
    public bool ValidInput { get; }
    public Eq6_56_LambdaLT Eq6_56_LambdaLT { get; }
    public IEq_LTBResistance Eq_LTBResistance { get; }
    public bool IsProneToLTB { get; } = true;
    public Eq4_12_ChiLT Eq4_12_ChiLT { get; }
    public Eq4_13_PhiLT Eq4_13_PhiLT { get; }
    public Eq4_14_Alpha Eq4_14_Alpha { get; }
    public Eq4_15_LambdaLTfi Eq4_15_LambdaLTfi { get; }
    public Eq4_1_Utilization Eq4_1_Utilization { get; }
    public double Utilization { get; }

    protected abstract IEq_LTBResistance GetLTBResistance();
    protected abstract double GetWy(BeamSection beamSection);

    /// <summary>
    /// Every result is computed here. The order matters: Wy must exist before CheckInput, and each
    /// equation feeds the next.
    /// </summary>
    internal FR_LTBBase(BeamSection beamSection, double gammaMfi, double Mcr, double ky_Theta = double.NaN, double kp02_Theta = double.NaN, double kE_Theta = double.NaN)
    {
        BeamSection = beamSection;
        GammaMfi = gammaMfi;
        Fy = BeamSection.Fy;
        this.ky_Theta = ky_Theta;
        this.kp02_Theta = kp02_Theta;
        this.kE_Theta = kE_Theta;
        this.Mcr = Mcr;
        MyEd = BeamSection.SectionalForce.MyEd;
        // GetWy is virtual and runs before any derived constructor body. An override must work
        // only from its argument, not from fields of the derived class.
        Wy = GetWy(BeamSection);

        // When the input is invalid, all equation objects stay null.
        ValidInput = CheckInput();
        if (ValidInput)
        {
            Eq4_14_Alpha = new Eq4_14_Alpha(Fy);
            Eq6_56_LambdaLT = new Eq6_56_LambdaLT(Wy, Fy, Mcr);
            Eq4_15_LambdaLTfi = GetEq4_15();
            Eq4_13_PhiLT = new Eq4_13_PhiLT(Eq4_14_Alpha.alpha, Eq4_15_LambdaLTfi.LambdaLTfi);
            Eq4_12_ChiLT = new Eq4_12_ChiLT(Eq4_13_PhiLT.phiLt_fi, Eq4_15_LambdaLTfi.LambdaLTfi);

            Eq_LTBResistance = GetLTBResistance();

            Eq4_1_Utilization = new Eq4_1_Utilization(MyEd, Eq_LTBResistance.MbfiRd, "M_{Ed}", "M_{b,fi,\\theta,Rd}");

            // A chiLt_fi of 0.8 keeps the utilization from Eq4_1. A value of 1.0 or more sets
            // utilization to 0 and marks the beam as not prone to LTB. A NaN value matches neither
            // branch, so IsProneToLTB stays true.
            if (Eq4_12_ChiLT.chiLt_fi < 1d)
            {
                Utilization = Eq4_1_Utilization.Utilization;
            }
            else if (Eq4_12_ChiLT.chiLt_fi >= 1d)
            {
                Utilization = 0d;
                IsProneToLTB = false;
                Message = "χLT,fi ≥ 1.0 - The beam is not prone to lateral torsional buckling.";
            }
        }

        // This message goes to GetCalculationParameters. CheckInput rejects Mcr ≤ 0, so Mcr = 0
        // always ends on the invalid path with the instability text.
        var mcrString = "Lateral torsional buckling is not checked.";
        if (Mcr == 0d)
            mcrString = "Mcr = 0 - The structure is unstable with respect to lateral torsional buckling.";
        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(mcrString);
    }

    /// <summary>
    /// Returns an empty string while the beam is prone to LTB. Otherwise it prefixes the
    /// explanation with Mcr, formatted by the given converter.
    /// </summary>
    public string GetMessage(IUnitConverter<GarveZa.Library.Units.BendingMoment> unitConverter)
    {
        if (IsProneToLTB)
            return "";
        var message = "Mcr = " + unitConverter.GetDisplayString(Mcr) + " → " + Message;
        return message;
    }

    public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null) => "u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);

    /// <summary>
    /// The default reduction uses ky_Theta and kE_Theta. A check that depends on kp02_Theta would
    /// override this.
    /// </summary>
    protected virtual Eq4_15_LambdaLTfi GetEq4_15()
    {
        return new Eq4_15_LambdaLTfi(Eq6_56_LambdaLT.LambdaLT, ky_Theta, kE_Theta);
    }

    /// <summary>
    /// Only kE_Theta is validated here. ky_Theta and kp02_Theta are left to derived classes.
    /// </summary>
    protected virtual bool CheckInput()
    {
        if (BeamSection.Section == null)
            return false;
        if (BeamSection.Material == null)
            return false;

        if (BeamSection.Fy <= 0d)
            return false;
        if (double.IsNaN(BeamSection.Fy))
            return false;

        if (Wy <= 0d)
            return false;
        if (double.IsNaN(Wy))
            return false;

        if (kE_Theta <= 0d)
            return false;
        if (double.IsNaN(kE_Theta))
            return false;

        if (Mcr <= 0d)
            return false;
        if (double.IsNaN(Mcr))
            return false;

        if (GammaMfi <= 0d)
            return false;
        if (double.IsNaN(GammaMfi))
            return false;

        return true;
    }
}

/// <summary>
/// Selects and builds the fire LTB checks for a beam.
/// </summary>
internal static class LateralTorsionalBucklingChecker
{
    /// <summary>
    /// Only sections with nonzero MyEd are considered. Nothing is built when doLTBChecks is false,
    /// although the filtering still runs.
    /// </summary>
    internal static List<FR3200_LTB> GetFR3200Checks(List<BeamSection> beamSections, double gammaMfi, BeamParameters beamParameters,
        IEnumerable<SectionFireProperties> sectionFireProperties, bool doLTBChecks)
    {
        var relevantBeamSections = beamSections.FindAll(item => !(item.SectionalForce.MyEd == 0d));
        var output = new List<FR3200_LTB>();

        if (doLTBChecks)
        {
            foreach (var relevantBeamSection in relevantBeamSections)
            {
                if (FR3200_LTB.IsCheckRelevant(relevantBeamSection))
                {
                    // The fire lookup happens only for relevant sections. If several entries match
                    // the Section, the first wins.
                    var sectionFire = sectionFireProperties.FirstOrDefault(item => item.Section == relevantBeamSection.Section);
                    output.Add(new FR3200_LTB(relevantBeamSection, gammaMfi, sectionFire.ky_Theta, sectionFire.kE_Theta, beamParameters.Mcr));
                }
            }
        }

        return output;
    }

    internal static List<FR3201_LTB> GetFR3201Checks(List<BeamSection> beamSections, double gammaMfi, BeamParameters beamParameters,
        IEnumerable<SectionFireProperties> sectionFireProperties, bool doLTBChecks)
    {
        var relevantBeamSections = beamSections.FindAll(item => !(item.SectionalForce.MyEd == 0d));
        var output = new List<FR3201_LTB>();

        if (doLTBChecks)
        {
            foreach (var relevantBeamSection in relevantBeamSections)
            {
                if (FR3201_LTB.IsCheckRelevant(relevantBeamSection))
                {
                    var sectionFire = sectionFireProperties.FirstOrDefault(item => item.Section == relevantBeamSection.Section);
                    output.Add(new FR3201_LTB(relevantBeamSection, gammaMfi, sectionFire.ky_Theta, sectionFire.kE_Theta, beamParameters.Mcr));
                }
            }
        }

        return output;
    }

    /// <summary>
    /// The arguments go positionally as kE_Theta and then kp02_Theta, in place of ky_Theta.
    /// </summary>
    internal static List<FR3202_LTB> GetFR3202Checks(List<BeamSection> beamSections, double gammaMfi, BeamParameters beamParameters,
        IEnumerable<SectionFireProperties> sectionFireProperties, bool doLTBChecks)
    {
        var relevantBeamSections = beamSections.FindAll(item => !(item.SectionalForce.MyEd == 0d));
        var output = new List<FR3202_LTB>();

        if (doLTBChecks)
        {
            foreach (var relevantBeamSection in relevantBeamSections)
            {
                if (FR3202_LTB.IsCheckRelevant(relevantBeamSection))
                {
                    var sectionFire = sectionFireProperties.FirstOrDefault(item => item.Section == relevantBeamSection.Section);
                    output.Add(new FR3202_LTB(relevantBeamSection, gammaMfi, sectionFire.kE_Theta, sectionFire.kp02_Theta, beamParameters.Mcr));
                }
            }
        }

        return output;
    }

    /// <summary>
    /// Produces at most one check, built from the whole filtered set of sections.
    /// </summary>
    internal static List<FR3203_LTBGeneral> GetFR3203_LTBGeneralChecks(List<BeamSection> beamSections, double gammaMfi, BeamParameters beamParameters,
        IEnumerable<SectionFireProperties> sectionFireProperties, bool doLTBChecks,
        GeneralMethodCheckType generalMethodCheckType)
    {
        // A section is kept when MyEd is nonzero or NEd is negative. For a rotated cross-section,
        // it is also kept when MzEd is nonzero. For example, MyEd = 0, NEd = 10 and MzEd = 5 is
        // kept only if the section is rotated.
        var relevantBeamSections = beamSections.FindAll(item =>
                                        !(item.SectionalForce.MyEd == 0d && !(item.SectionalForce.NEd < 0d))
                                        || beamParameters.IsCrossSectionRotated && (item.SectionalForce.MzEd != 0d || item.SectionalForce.NEd < 0d));
        var output = new List<FR3203_LTBGeneral>();

        if (doLTBChecks)
        {
            // Relevance is judged once for the whole set rather than per section.
            if (FR3203_LTBGeneral.IsCheckRelevant(relevantBeamSections, beamParameters.IsCrossSectionRotated))
            {
                output.Add(new FR3203_LTBGeneral(relevantBeamSections, beamParameters, sectionFireProperties, gammaMfi, generalMethodCheckType));
            }
        }

        return output;
    }

    /// <summary>
    /// The per-section checks and the general method are alternatives. One call returns either
    /// FR3200–3202 results or the FR3203 result, never both.
    /// </summary>
    internal static List<ISteelCalculation> GetAllCalculations(List<BeamSection> beamSections, double gammaMfi, BeamParameters beamParameters,
        IEnumerable<SectionFireProperties> sectionFireProperties, bool doLTBChecks,
        GeneralMethodCheckType generalMethodCheckType = GeneralMethodCheckType.Equation6_63,
        bool doGeneralMethodLTBCheck = false)
    {
        var calculations = new List<ISteelCalculation>();

        if (doGeneralMethodLTBCheck == false)
        {
            calculations.AddRange(GetFR3200Checks(beamSections, gammaMfi, beamParameters, sectionFireProperties, doLTBChecks));
            calculations.AddRange(GetFR3201Checks(beamSections, gammaMfi, beamParameters, sectionFireProperties, doLTBChecks));
            calculations.AddRange(GetFR3202Checks(beamSections, gammaMfi, beamParameters, sectionFireProperties, doLTBChecks));
        }
        else
        {
            calculations.AddRange(GetFR3203_LTBGeneralChecks(beamSections, gammaMfi, beamParameters, sectionFireProperties,
                doLTBChecks, generalMethodCheckType));
        }

        return calculations;
    }
}
