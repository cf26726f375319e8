/*
 * Gathers every ULS calculation for the input into one read-only list by calling each checker in a
 * fixed sequence: elastic stress, tension, compression, bending, shear, torsion, bending with
 * shear, bending with axial force, bending with shear and axial force, lateral-torsional buckling,
 * flexural buckling, then bending with compression. Each checker receives the full list of beam
 * sections and decides which ones yield a check, so this class filters nothing itself. The results
 * appear in the same order as the calls.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Tension;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1;

/// <summary>
/// Contains methods to perform checks under ULS conditions in accordance with the EN 1993-1-1 : 2005 standard.
/// </summary>
public static class Chapter6_ULSChecker
{
    /// <summary>
    /// Cross-section checks get GammaM0 from the ULS settings, stability checks get GammaM1, and
    /// the combined bending and axial force checks get both.
    /// </summary>
    public static IReadOnlyList<ISteelCalculation> GetAllCalculations(BelveZaer input)
    {
        var calculations = new List<ISteelCalculation>();

        // Both elastic stress groups take only the sections and GammaM0.
        calculations.AddRange(ElasticStressChecker.GetCS1100Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));

        calculations.AddRange(ElasticStressChecker.GetCS1101Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));

        calculations.AddRange(TensionChecker.GetCS1000Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0)); // 1000 - Опън

        // Both compression groups are requested for every section, and CompressionChecker decides
        // which applies. Chapter6_CrossSectionChecker.GetCompressionChecks instead picks one per
        // section by class and passes gammaM1.
        calculations.AddRange(CompressionChecker.GetCS1010Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0)); // 1010 - Натиск
        calculations.AddRange(CompressionChecker.GetCS1011Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0)); // 1011 - Натиск

        calculations.AddRange(BendingMomentChecker.GetCS1020Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0)); // 1020 - Огъване
        calculations.AddRange(BendingMomentChecker.GetCS1021Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(BendingMomentChecker.GetCS1022Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(BendingMomentChecker.GetCS1023Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(BendingMomentChecker.GetCS1024Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(BendingMomentChecker.GetCS1025Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));

        calculations.AddRange(ShearChecker.GetCS1030Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0)); // 1030 - Срязване
        calculations.AddRange(ShearChecker.GetCS1031Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(ShearChecker.GetCS1032Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(ShearChecker.GetCS1033Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        // The 1034 shear group is the only call here that takes no partial factor.
        calculations.AddRange(ShearChecker.GetCS1034Checks(input.BeamSections));

        // The two torsion groups take the same arguments as the shear groups above.
        calculations.AddRange(TorsionChecker.GetCS1040Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0)); // 1040 - Усукване
        calculations.AddRange(TorsionChecker.GetCS1041Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0)); // 1041 - Усукване

        // The four bending-and-shear groups all use GammaM0 only.
        calculations.AddRange(BendingAndShearChecker.GetCS1050Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(BendingAndShearChecker.GetCS1051Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(BendingAndShearChecker.GetCS1052Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));
        calculations.AddRange(BendingAndShearChecker.GetCS1053Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0));

        // Each of the 1060 to 1065 groups receives both partial factors and the
        // CheckStabilityWithCrossSectionChecks setting.
        calculations.AddRange(BendingAndAxialForceChecker.GetCS1060Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0, input.DesignSettings.ULSSettings.GammaM1, input.DesignSettings.CheckStabilityWithCrossSectionChecks)); // 1060 - Огъване и осово усилие
        calculations.AddRange(BendingAndAxialForceChecker.GetCS1061Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0, input.DesignSettings.ULSSettings.GammaM1, input.DesignSettings.CheckStabilityWithCrossSectionChecks)); // 1061 - Огъване и осово усилие
        calculations.AddRange(BendingAndAxialForceChecker.GetCS1062Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0, input.DesignSettings.ULSSettings.GammaM1, input.DesignSettings.CheckStabilityWithCrossSectionChecks)); // 1062 - Огъване и осово усилие
        calculations.AddRange(BendingAndAxialForceChecker.GetCS1063Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0, input.DesignSettings.ULSSettings.GammaM1, input.DesignSettings.CheckStabilityWithCrossSectionChecks)); // 1063 - Огъване и осово усилие
        calculations.AddRange(BendingAndAxialForceChecker.GetCS1065Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0, input.DesignSettings.ULSSettings.GammaM1, input.DesignSettings.CheckStabilityWithCrossSectionChecks)); // 1065 - Огъване и осово усилие

        // The 1070 group combines bending, shear and axial force but takes only GammaM0.
        calculations.AddRange(BendingShearAndAxialForceChecker.GetCS1070Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0)); // 1070 - Огъване, срязване и осово усилие

        // DoLTBCheck is passed to each lateral-torsional buckling group. The argument order
        // differs: GammaM1 comes before BeamParameters for 1200 and 1201 but after it for 1202,
        // which also takes GeneralMethodCheckType and DoGeneralMethodLTBCheck.
        calculations.AddRange(LateralTorsionalBucklingChecker.GetST1200Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters, input.DesignSettings.DoLTBCheck));
        calculations.AddRange(LateralTorsionalBucklingChecker.GetST1201Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters, input.DesignSettings.DoLTBCheck));
        calculations.AddRange(LateralTorsionalBucklingChecker.GetST1202Checks(input.BeamSections, input.BeamParameters, input.DesignSettings.ULSSettings.GammaM1, input.DesignSettings.DoLTBCheck, input.DesignSettings.GeneralMethodCheckType, input.DesignSettings.DoGeneralMethodLTBCheck)); // 1202 - Странично-усукване

        // The flexural buckling groups take GammaM1 and the beam parameters but no design setting
        // flag.
        calculations.AddRange(BucklingChecker.GetST1300Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters)); // 1300 - Подпъване
        calculations.AddRange(BucklingChecker.GetST1301Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters)); // 1301 - Подпъване
        calculations.AddRange(BucklingChecker.GetST1302Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters)); // 1302 - Подпъване
        calculations.AddRange(BucklingChecker.GetST1303Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters)); // 1303 - Подпъване
        calculations.AddRange(BucklingChecker.GetST1310Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters)); // 1310 - Подпъване
        calculations.AddRange(BucklingChecker.GetST1311Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters)); // 1311 - Подпъване

        // 1320 and 1321 take both partial factors, while 1330 takes only GammaM1 and
        // DoGeneralMethodLTBCheck. The 1330 call matches the one in
        // Chapter6_CrossSectionChecker.GetGeneralMethodCheck.
        calculations.AddRange(BendingAndCompressionChecker.GetST1320Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters)); // 1320 - Огъване и осово усилие
        calculations.AddRange(BendingAndCompressionChecker.GetST1321Checks(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0, input.DesignSettings.ULSSettings.GammaM1, input.BeamParameters)); // 1321 - Огъване и осово усилие
        calculations.AddRange(BendingAndCompressionChecker.GetST1330Checks(input.BeamSections, input.BeamParameters, input.DesignSettings.ULSSettings.GammaM1, input.DesignSettings.DoGeneralMethodLTBCheck)); // 1330 - Огъване и осово усилие

        // If no checker produced anything, one EmptyCheck per section is added so every section
        // still appears in the result. With no sections at all, the list stays empty.
        if (!calculations.Any() && input.BeamSections.Any())
            calculations.AddRange(input.BeamSections.Select(item => new EmptyCheck(item)));

        // AsReadOnly wraps the local list, so callers get a view they cannot add to.
        return calculations.AsReadOnly();
    }
}
