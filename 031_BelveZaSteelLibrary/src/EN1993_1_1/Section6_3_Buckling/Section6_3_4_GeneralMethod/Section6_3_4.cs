/*
 * Runs the general method for lateral and lateral-torsional buckling of a member described by
 * several beam sections (EN 1993-1-1 6.3.4). The constructor works in a fixed order because each
 * step reads properties set by earlier ones. It validates input, builds cross-section
 * bending-and-axial checks for each section and takes αult,k from the worst of them. It then
 * derives λop from αult,k and αcr,op and finds the smallest flexural χ and the smallest χLT over
 * all sections at that λop. χop, the lower of the two, is passed to Eq. 6.63 or Eq. 6.66 to give
 * Utilization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_3_ChiLT;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;

public class Section6_3_4 : ISectionCalculator
{
    public List<BeamSection> BeamSections { get; }
    public double GammaM1 { get; }
    public BeamParameters BeamParameters { get; }
    public double AlphaCrOp { get; }
    public GeneralMethodCheckType GeneralMethodCheckType { get; }

    public double AlphaUltk { get; }

    public double ChiOp { get; }
    public double LambdaOp { get; }
    public double Utilization { get; }
    public IEq6_3_4_GMUtilization Eq6_3_4_GMUtilization { get; }
    public Eq6_55_MbRd Eq6_55 { get; }
    public Eq6_49_Chi? Eq_Chi { get; }
    public ISection_ChiLT? Eq_ChiLT { get; }
    public Eq6_64_LambdaOp Eq6_64 { get; }
    public Section6_3_2 Section6_3_2 { get; }
    public List<ISteelCalculation> CompressionBendingChecks { get; }
    /// <summary>
    /// Chi and ChiLT stay at 1.0, meaning no reduction, unless the constructor finds the load that
    /// calls for them. CriticalBeamSection is set only on the Eq. 6.66 path.
    /// </summary>
    public double ChiLT { get; } = 1.0;
    public double Chi { get; } = 1.0;
    public bool Calculated { get; } = false;
    public string Comment { get; private set; } = "";
    public string Description { get; } = "Lateral Torsional Buckling (EN 1993-1-1 6.3.4)";
    public string SectionNo { get; } = "6.3.4";

    public BeamSection? CriticalBeamSection { get; } = null;

    internal Section6_3_4(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaM1,
        GeneralMethodCheckType generalMethodCheckType)
    {
        GammaM1 = gammaM1;
        BeamSections = beamSections;
        BeamParameters = beamParameters;
        AlphaCrOp = BeamParameters.AlphaCrOp;

        checkInput();


        CompressionBendingChecks = GetCompressionBendingChecks();
        AlphaUltk = getAlphaUltk();
        Eq6_64 = new Eq6_64_LambdaOp(AlphaUltk, AlphaCrOp);
        LambdaOp = Eq6_64.LambdaOp;

        // Flexural χ is computed only when some section has NEd below −0.001; otherwise Chi stays
        // 1.0 and Eq_Chi stays null.
        if (BeamSections.Any(item => item.SectionalForce.NEd < -0.001))
        {
            Eq_Chi = getChiCalculator();
            if (Eq_Chi != null) Chi = Eq_Chi.Chi;
        }

        // The χLT calculator is always built, but its value is used only if some section's moment
        // exceeds 0.0001·|NEd|. With NEd = 0 any non-zero moment qualifies; with NEd = −1000 the
        // moment must exceed 0.1.
        Eq_ChiLT = getChiLTCalculator();
        if (BeamSections.Any(item => Math.Abs(item.SectionalForce.MyEd) > Math.Abs(item.SectionalForce.NEd * 0.0001) ||
                                     Math.Abs(item.SectionalForce.MzEd) > Math.Abs(item.SectionalForce.NEd * 0.0001)))
            ChiLT = Eq_ChiLT.ChiLT;

        ChiOp = getChiOp();
        GeneralMethodCheckType = generalMethodCheckType;

        // && binds tighter than ||. So Eq. 6.63 is used when it is requested, and also when Eq.
        // 6.66 is requested but the highest-utilization check is the Class 4 CS1062 check.
        if (generalMethodCheckType == GeneralMethodCheckType.Equation6_63 ||
            generalMethodCheckType == GeneralMethodCheckType.Equation6_66 &&
            CompressionBendingChecks.OrderByDescending(item => item.Utilization).FirstOrDefault() is CS1062_BendingAndAxialForce)
        {
            Eq6_3_4_GMUtilization = new Eq6_63_GMUtilization(ChiOp, AlphaUltk, GammaM1);
            Utilization = Eq6_3_4_GMUtilization.Utilization;
        }
        else if (generalMethodCheckType == GeneralMethodCheckType.Equation6_66)
        {
            // The check with the highest cross-section utilization decides which section governs
            // Eq. 6.66. Its axial and bending resistances come from the Class 3 or Class 1/2
            // sub-check of that check type.
            var criticalCheck = CompressionBendingChecks.OrderByDescending(item => item.Utilization).FirstOrDefault();
            CriticalBeamSection = criticalCheck.BeamSection;
            double NclassRd, mClassRd;

            switch (criticalCheck)
            {
                case CS1061_BendingAndAxialForce s:
                    NclassRd = s.Section6_2_9_2_Class3.NRd;
                    // A rotated cross-section uses the z-axis resistance, which matches the switch
                    // to MzEd further down.
                    mClassRd = BeamParameters.IsCrossSectionRotated
                        ? s.Section6_2_9_2_Class3.MzRd
                        : s.Section6_2_9_2_Class3.MyRd;
                    break;
                case CS1062_BendingAndAxialForce s:
                    NclassRd = double.NaN;
                    mClassRd = double.NaN;
                    break;
                case CS1065_BendingAndAxialForce s:
                    NclassRd = s.Section6_2_9_2_Class1_2.NRd;
                    mClassRd = BeamParameters.IsCrossSectionRotated
                        ? s.Section6_2_9_2_Class1_2.MzRd
                        : s.Section6_2_9_2_Class1_2.MyRd;
                    break;
                default:
                    throw new Exception($"Check is of unknown type - {criticalCheck.GetType()}");
            }

            var sf = criticalCheck.BeamSection.SectionalForce;
            var mEd = sf.MyEd;
            if (BeamParameters.IsCrossSectionRotated) mEd = sf.MzEd;

            Eq6_3_4_GMUtilization =
                new Eq6_66_GMUtilization(sf.NEd, NclassRd, ChiOp, mEd, mClassRd, GammaM1);
            Utilization = Eq6_3_4_GMUtilization.Utilization;
        }
        else
        {
            throw new Exception($"Check is of unknown type for General Method - {generalMethodCheckType}");
        }

        // Calculated is set only when Utilization is a number.
        if (!double.IsNaN(Utilization))
        {
            Calculated = true;
        }
    }

    private ISection_ChiLT getChiLTCalculator()
    {
        var eqs = new List<ISection_ChiLT>();

        foreach (var beamSection in BeamSections)
        {
            var wy = getWy(beamSection);

            if (Section6_3_2_2.IsCheckRelevant(beamSection))
            {
                //EN-1993-1-1:2005 6.3.2.2
                var section622 = new Section6_3_2_2(beamSection, wy, BeamParameters.Mcr);
                var eqPhiLT = new Eq6_56_PhiLT(section622.AlphaLT, LambdaOp);
                var eqChiLT = new Eq6_56_ChiLT(eqPhiLT.PhiLT, LambdaOp);
                eqs.Add(eqChiLT);
            }
            else if (Section6_3_2_3.IsCheckRelevant(beamSection))
            {
                //EN-1993-1-1:2005 6.3.2.3
                var section623 = new Section6_3_2_3(beamSection, wy, BeamParameters.Mcr);
                var eqPhiLT = new Eq6_57_PhiLT(section623.AlphaLT, LambdaOp, section623.Beta, section623.LambdaLT0);
                var eqChiLT = new Eq6_57_ChiLT(eqPhiLT.PhiLT, LambdaOp, section623.Beta);
                eqs.Add(eqChiLT);
            }
            else
            {
                throw new Exception("Unknown Buckling Check");
            }
        }

        if (eqs != null && eqs.Count > 0)
        {
            var chiLTMin = eqs.Min(item => item.ChiLT);
            var eq = eqs.Find(item => item.ChiLT == chiLTMin);

            return eq;
        }
        else return null;
    }

    /// <summary>
    /// Computes flexural χ for each section, also at λop, from the imperfection factor of the Table
    /// 6.2 curve for the z–z axis, or y–y when the cross-section is rotated. It returns the
    /// calculator with the smallest χ, the first on ties, or null when there are no sections.
    /// </summary>
    private Eq6_49_Chi? getChiCalculator()
    {
        var eqs = new List<Eq6_49_Chi>();

        foreach (var beamSection in BeamSections)
        {
            var section = beamSection.Section;
            var material = beamSection.Material;
            var bucklingCurve =
                Table6_2_BucklingCurves.GetBucklingCurve(section, BucklingAxis.z_z, material);
            if (BeamParameters.IsCrossSectionRotated)
                bucklingCurve =
                    Table6_2_BucklingCurves.GetBucklingCurve(section, BucklingAxis.y_y, material);
            var imperfactionFactor = bucklingCurve.ImperfectionFactor_Table6_1;

            var eqPhi = new Eq6_49_Phi(imperfactionFactor, LambdaOp);
            var eq = new Eq6_49_Chi(eqPhi.Phi, LambdaOp);
            eqs.Add(eq);
        }

        if (eqs != null && eqs.Count > 0)
        {
            var chiMin = eqs.Min(item => item.Chi);
            var eq = eqs.Find(item => item.Chi == chiMin);

            return eq;
        }
        else return null;
    }

    /// <summary>
    /// Example: Chi = 0.72 and ChiLT = 0.85 give χop = 0.72. When neither was computed, χop is 1.0.
    /// </summary>
    private double getChiOp()
    {
        return Math.Min(Chi, ChiLT);
    }

    /// <summary>
    /// Each section gets the bending-and-axial-force check for its class, all built with the
    /// arguments 1.0, 1.0 and false. Class 1 and 2 get CS1065, Class 3 gets CS1061 and Class 4 gets
    /// CS1062. An unknown class throws, and so does an empty result, so the later Max and
    /// OrderByDescending calls always have elements.
    /// </summary>
    private List<ISteelCalculation> GetCompressionBendingChecks()
    {
        var checks = new List<ISteelCalculation>();

        foreach (var beamSection in BeamSections)
        {
            switch (beamSection.Classification)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                    checks.AddRange(new CS1065_BendingAndAxialForce(beamSection, 1.0, 1.0, false));
                    break;
                case CrossSectionClassification.Class3:
                    checks.AddRange(new CS1061_BendingAndAxialForce(beamSection, 1.0, 1.0, false));
                    break;
                case CrossSectionClassification.Class4:
                    checks.AddRange(new CS1062_BendingAndAxialForce(beamSection, 1.0, 1.0, false));
                    break;
                case CrossSectionClassification.Unknown:
                default:
                    throw new Exception($"Unknown Section Class - {beamSection.Classification}");
            }
        }

        if (!checks.Any())
            throw new Exception("There is no valid cross-section checks");

        return checks;
    }

    /// <summary>
    /// αult,k is 1 divided by the largest cross-section utilization, so a worst ratio of 0.8 gives
    /// αult,k = 1.25. A NaN or non-positive maximum gives NaN.
    /// </summary>
    private double getAlphaUltk()
    {
        //A conservative solution is
        //where [maxUtil] is the largest utilisation ratio in the various checks for a member.
        var maxUtil = CompressionBendingChecks.Max(item => item.Utilization);
        if (!double.IsNaN(maxUtil) && maxUtil > 0)
        {
            var A = 1.0 / maxUtil;
            return A;
        }

        return double.NaN;
    }

    /// <summary>
    /// AlphaCrOp and γM1 must be positive. Every beam section must have a Section, because getWy
    /// and the buckling-curve lookup read it.
    /// </summary>
    private void checkInput()
    {
        if (BeamParameters == null) throw new ArgumentException("BeamParameters is not set");
        if (AlphaCrOp <= 0) throw new ArgumentException($"AlphaCrOp value out of range - {AlphaCrOp}");
        if (GammaM1 <= 0) throw new ArgumentException($"γM1 value out of range - {GammaM1}");
        if (!BeamSections.TrueForAll(item => item.Section != null))
            throw new ArgumentException("Section is not set");
    }

    /// <summary>
    /// Chooses Wy by class: the plastic modulus for Class 1 and 2, the minimum elastic modulus for
    /// Class 3, and the minimum effective modulus stored on the beam section for Class 4. A rotated
    /// cross-section uses the z-axis moduli instead.
    /// </summary>
    private double getWy(BeamSection beamSection)
    {
        if (!BeamParameters.IsCrossSectionRotated)
            return beamSection.Classification switch
            {
                CrossSectionClassification.Class1 => beamSection.Section.Wpl_Y,
                CrossSectionClassification.Class2 => beamSection.Section.Wpl_Y,
                CrossSectionClassification.Class3 => beamSection.Section.Welmin_Y,
                CrossSectionClassification.Class4 => beamSection.Weffmin_Y,
                _ => throw new Exception("Unknown Section Class")
            };
        else
            return beamSection.Classification switch
            {
                CrossSectionClassification.Class1 => beamSection.Section.Wpl_Z,
                CrossSectionClassification.Class2 => beamSection.Section.Wpl_Z,
                CrossSectionClassification.Class3 => beamSection.Section.Welmin_Z,
                CrossSectionClassification.Class4 => beamSection.Weffmin_Z,
                _ => throw new Exception("Unknown Section Class")
            };
    }
}
