/*
 * Builds compression-related checks and buckling factors for the beam sections of a BelveZaer
 * input. Most methods keep only sections in compression (negative NEd), then build either one
 * object over that set or one check per section. The section class picks the check type, and an
 * unknown class aborts the whole method with an exception. The methods share no state.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1;

public static class Chapter6_CrossSectionChecker
{
    /// <summary>
    /// Returns null when no section is in compression, so callers must handle it. Otherwise the
    /// filtered sections and AlphaCrOp go into a single ImperfectionScaleFactor.
    /// </summary>
    public static ImperfectionScaleFactor? GetImperfectionScaleFactor(BelveZaer input, double bucklingLoadFactor, double gammaM0, bool isSectionRotated)
    {
        var relevantBeamSections = input.BeamSections.FindAll(item => IsRelevantCompressionSectionalForce(item.SectionalForce));

        return !relevantBeamSections.Any() ? null : new ImperfectionScaleFactor(relevantBeamSections, bucklingLoadFactor, input.BeamParameters.AlphaCrOp, gammaM0, isSectionRotated);
    }

    /// <summary>
    /// Uses the same filter and null rule as GetImperfectionScaleFactor, but builds the factor with
    /// gammaM1 instead.
    /// </summary>
    public static BucklingLoadFactor_ab? GetBucklingLoadFactor(BelveZaer input, double gammaM1, bool isSectionRotated)
    {
        var relevantBeamSections = input.BeamSections.FindAll(item => IsRelevantCompressionSectionalForce(item.SectionalForce));

        return !relevantBeamSections.Any() ? null : new BucklingLoadFactor_ab(relevantBeamSections, input.BeamParameters.AlphaCrOp, gammaM1, isSectionRotated);
    }

    public static List<ISteelCalculation> GetCompressionChecks(BelveZaer input, double gammaM1)
    {
        var compression = new List<ISteelCalculation>();
        
        var relevantBeamSections = input.BeamSections.FindAll(item => IsRelevantCompressionSectionalForce(item.SectionalForce));
        // Class 1 to 3 share one check and Class 4 has its own. Unknown, or any other enum value,
        // throws, so one unclassified compressed section means no list is returned.
        foreach (var basis in relevantBeamSections)
        {
            switch (basis.Classification)
            {
                case CrossSectionClassification.Class1 :
                case CrossSectionClassification.Class2 :
                case CrossSectionClassification.Class3 :
                    compression.AddRange([new CS1010_Compression(basis, gammaM1)]);

                    break;

                case CrossSectionClassification.Class4 :
                    compression.AddRange([new CS1011_Compression(basis, gammaM1)]);

                    break;

                case CrossSectionClassification.Unknown :
                default :
                    throw new Exception($"Unknown Section Class - {basis.Classification}");
            }
        }

        return compression;
    }
    
    public static List<ISteelCalculation> GetCompressionBendingChecks(BelveZaer input, double gammaM0, double gammaM1)
    {
        // A section is kept if it is in compression or has a nonzero moment about either axis. For
        // example, NEd = 50 with MyEd = 0 and MzEd = 0 is dropped, while NEd = 50 with MzEd = 3 is
        // kept.
        var relevantBeamSections = input.BeamSections.FindAll(item =>
            item.SectionalForce is { NEd: < 0 } or { MyEd: not 0 } || item.SectionalForce.MzEd != 0);
        
        var calculations = new List<ISteelCalculation>();
        foreach (var basis in relevantBeamSections)
        {
            // Unlike GetCompressionChecks, Class 3 gets its own check here, and each check also
            // receives the CheckStabilityWithCrossSectionChecks setting.
            switch (basis.Classification)
            {
                case CrossSectionClassification.Class1 :
                case CrossSectionClassification.Class2 :
                    calculations.AddRange([new CS1065_BendingAndAxialForce(basis, gammaM0, gammaM1, input.DesignSettings.CheckStabilityWithCrossSectionChecks)]);
                    break;
                
                case CrossSectionClassification.Class3 :
                    calculations.AddRange([new CS1061_BendingAndAxialForce(basis, gammaM0, gammaM1, input.DesignSettings.CheckStabilityWithCrossSectionChecks)]);
                    break;
                
                case CrossSectionClassification.Class4 :
                    calculations.AddRange([new CS1062_BendingAndAxialForce(basis, gammaM0, gammaM1, input.DesignSettings.CheckStabilityWithCrossSectionChecks)]);
                    break;

                case CrossSectionClassification.Unknown :
                default :
                    throw new Exception($"Unknown Section Class - {basis.Classification}");
            }
        }

        return calculations;
    }

    public static List<ST1330_LB_LTBGeneral> GetGeneralMethodCheck(BelveZaer input, double gammaM1)
    {
        // All sections are passed unfiltered, and DoGeneralMethodLTBCheck is handled inside
        // GetST1330Checks.
        var calculations = BendingAndCompressionChecker.GetST1330Checks(input.BeamSections, input.BeamParameters, gammaM1, input.DesignSettings.DoGeneralMethodLTBCheck);

        return calculations;
    }

    private static bool IsRelevantCompressionSectionalForce(this SectionalForce sectionalForce)
    {
        // The test is strictly below zero, so NEd = 0 and tensile values are not relevant.
        return sectionalForce.NEd < 0;
    }
}
