/*
 * Builds the full list of EN 1993-1-1 checks for one input by calling each cross-section checker
 * and then each stability checker. Every call gets the same beam sections and partial factors from
 * the ALS settings. Each call returns ISteelCalculation items that are appended in a fixed order,
 * so all CS results come before all ST results. The stability calls also read the beam parameters
 * and the LTB and general-method flags from the design settings. When no checker yields anything,
 * each beam section gets an EmptyCheck placeholder instead.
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
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_1
{
    /// <summary>
    /// Holds no fields, so calls with different inputs share no state.
    /// </summary>
    public static class Chapter6_ALSChecker
    {
        /// <summary>
        /// Reads only input.BeamSections, input.BeamParameters and input.DesignSettings, and passes
        /// the same sections list to every checker. With no beam sections the fallback at the end
        /// adds nothing, so the result is whatever the checkers return, possibly an empty list.
        /// </summary>
        public static IReadOnlyList<ISteelCalculation> GetAllCalculations(BelveZaer input)
        {
            // One accumulator shared by all checker calls; the order of the AddRange calls is the
            // order of the returned results.
            var output = new List<ISteelCalculation>();

            // Cross-section checks take GammaM0 from the ALS settings; of these, only the
            // bending-and-axial-force group below also receives GammaM1.
            output.AddRange(ElasticStressChecker.GetCS1100Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(ElasticStressChecker.GetCS1101Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));

            output.AddRange(TensionChecker.GetCS1000Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));

            output.AddRange(CompressionChecker.GetCS1010Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(CompressionChecker.GetCS1011Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));

            output.AddRange(BendingMomentChecker.GetCS1020Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(BendingMomentChecker.GetCS1021Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(BendingMomentChecker.GetCS1022Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(BendingMomentChecker.GetCS1023Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(BendingMomentChecker.GetCS1024Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(BendingMomentChecker.GetCS1025Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));


            output.AddRange(ShearChecker.GetCS1030Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(ShearChecker.GetCS1031Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(ShearChecker.GetCS1032Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(ShearChecker.GetCS1033Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));

            output.AddRange(TorsionChecker.GetCS1040Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(TorsionChecker.GetCS1041Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
           

            output.AddRange(BendingAndShearChecker.GetCS1050Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(BendingAndShearChecker.GetCS1051Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(BendingAndShearChecker.GetCS1052Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));
            output.AddRange(BendingAndShearChecker.GetCS1053Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));

            // This group also gets GammaM1 and the CheckStabilityWithCrossSectionChecks flag, and
            // every call in it uses the same argument order: sections, GammaM0, GammaM1, flag.
            output.AddRange(BendingAndAxialForceChecker.GetCS1060Checks(input.BeamSections,
                                                   input.DesignSettings.ALSSettings.GammaM0,
                                                   input.DesignSettings.ALSSettings.GammaM1,
                                                   input.DesignSettings.CheckStabilityWithCrossSectionChecks));

            output.AddRange(BendingAndAxialForceChecker.GetCS1061Checks(input.BeamSections,
                                                   input.DesignSettings.ALSSettings.GammaM0,
                                                   input.DesignSettings.ALSSettings.GammaM1,
                                                   input.DesignSettings.CheckStabilityWithCrossSectionChecks));


            output.AddRange(BendingAndAxialForceChecker.GetCS1062Checks(input.BeamSections,
                                                   input.DesignSettings.ALSSettings.GammaM0,
                                                   input.DesignSettings.ALSSettings.GammaM1,
                                                   input.DesignSettings.CheckStabilityWithCrossSectionChecks));

            output.AddRange(BendingAndAxialForceChecker.GetCS1063Checks(input.BeamSections,
                                                   input.DesignSettings.ALSSettings.GammaM0,
                                                   input.DesignSettings.ALSSettings.GammaM1,
                                                   input.DesignSettings.CheckStabilityWithCrossSectionChecks));
            output.AddRange(BendingAndAxialForceChecker.GetCS1065Checks(input.BeamSections,
                                                   input.DesignSettings.ALSSettings.GammaM0,
                                                   input.DesignSettings.ALSSettings.GammaM1,
                                                   input.DesignSettings.CheckStabilityWithCrossSectionChecks));

            // Last cross-section check: every CS result is in output before the first ST check is
            // appended.
            output.AddRange(BendingShearAndAxialForceChecker.GetCS1070Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0));

            var outputCS = output.ToList();


            // Lateral-torsional buckling checks take GammaM1 and the beam parameters. DoLTBCheck
            // is passed through rather than tested here, so these calls run whatever its value.
            output.AddRange(LateralTorsionalBucklingChecker.GetST1200Checks(input.BeamSections,
                                                input.DesignSettings.ALSSettings.GammaM1,
                                                input.BeamParameters,
                                                input.DesignSettings.DoLTBCheck));

            output.AddRange(LateralTorsionalBucklingChecker.GetST1201Checks(input.BeamSections,
                                                input.DesignSettings.ALSSettings.GammaM1,
                                                input.BeamParameters,
                                                input.DesignSettings.DoLTBCheck));

            // Unlike the two calls above, BeamParameters comes before GammaM1 here.
            // GeneralMethodCheckType and DoGeneralMethodLTBCheck follow DoLTBCheck, so check the
            // parameter order when editing this call.
            output.AddRange(LateralTorsionalBucklingChecker.GetST1202Checks(input.BeamSections,
                                                input.BeamParameters,
                                                input.DesignSettings.ALSSettings.GammaM1,
                                                input.DesignSettings.DoLTBCheck,
                                                input.DesignSettings.GeneralMethodCheckType,
                                                input.DesignSettings.DoGeneralMethodLTBCheck ));

            // Flexural buckling checks use GammaM1 and the beam parameters; no on/off flag is
            // passed from the settings.
            output.AddRange(BucklingChecker.GetST1300Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM1, input.BeamParameters));
            output.AddRange(BucklingChecker.GetST1301Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM1, input.BeamParameters));
            output.AddRange(BucklingChecker.GetST1302Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM1, input.BeamParameters));
            output.AddRange(BucklingChecker.GetST1303Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM1, input.BeamParameters));

            output.AddRange(BucklingChecker.GetST1310Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM1, input.BeamParameters));
            output.AddRange(BucklingChecker.GetST1311Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM1, input.BeamParameters));


            // ST1320 and ST1321 take both GammaM0 and GammaM1. ST1330 follows the ST1202 order,
            // with BeamParameters before GammaM1, and adds the general-method LTB flag.
            output.AddRange(BendingAndCompressionChecker.GetST1320Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0, input.DesignSettings.ALSSettings.GammaM1, input.BeamParameters));
            output.AddRange(BendingAndCompressionChecker.GetST1321Checks(input.BeamSections, input.DesignSettings.ALSSettings.GammaM0, input.DesignSettings.ALSSettings.GammaM1, input.BeamParameters));
            output.AddRange(BendingAndCompressionChecker.GetST1330Checks(input.BeamSections, input.BeamParameters, input.DesignSettings.ALSSettings.GammaM1, input.DesignSettings.DoGeneralMethodLTBCheck));

            // Fallback so every beam section still appears when no checker produced a calculation:
            // one EmptyCheck per section, in section order. If even one check exists, sections
            // without results get no EmptyCheck.
            if (!output.Any() && input.BeamSections.Any())
                output.AddRange(input.BeamSections.Select(item => new EmptyCheck(item)));

            // Returns a read-only view, so callers cannot add or remove results through the
            // returned list.
            return output.AsReadOnly();
        }
    }
}
