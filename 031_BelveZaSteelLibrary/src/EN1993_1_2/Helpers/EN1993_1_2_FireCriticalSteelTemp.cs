/*
 * Evaluates every EN 1993-1-2 fire-resistance checker for a set of beam sections at one steel
 * temperature and reduces their results to a single utilization. The constructor does all the work
 * at once: it derives section fire properties from the sections and fire settings, then feeds them
 * with the partial factors to each checker family. It stores the calculations and the governing
 * utilization in get-only properties. ExpectedSteelTemp stands apart and uses Table3 reduction
 * factors to propose another steel temperature from a previous utilization and temperature.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section3_MaterialProperties;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Models.Settings;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Helpers
{
    public class EN1993_1_2_FireCriticalSteelTemp
    {

        public EN1993_1_2_FireCriticalSteelTemp(List<BeamSection> beamSections,
                                                BeamParameters beamParameters,
                                                ULSSettings ulsSettings,
                                                FireTemperatureSettings fireTemperatureSettings,
                                                

                                                bool doLTBChecks  )
        {
            ULSSettings = ulsSettings;
            FireTemperatureSettings = fireTemperatureSettings;

            BeamSections = beamSections;
            BeamParameters = beamParameters;

            SteelTemperature = fireTemperatureSettings.FireTemperature;

            GammaM0 = ULSSettings.GammaM0;
            GammaM1 = ULSSettings.GammaM1;
            GammaM2 = ULSSettings.GammaM2;

            GammaMfi = FireTemperatureSettings.GammaMFi;

            // Must run before the checker calls below, which all consume SectionFireProperties.
            SectionFireProperties = Models.SectionFireProperties.GetSectionFireProperties(BeamSections, fireTemperatureSettings);

            FR_Calculators.AddRange(TensionChecker.GetAllCalculations(BeamSections, GammaM0, GammaMfi, SectionFireProperties));
            FR_Calculators.AddRange(CompressionChecker.GetAllCalculations(BeamSections, GammaMfi, SectionFireProperties));
            FR_Calculators.AddRange(BendingMomentChecker.GetAllCalculations(BeamSections, GammaM0, GammaMfi, SectionFireProperties));
            FR_Calculators.AddRange(ShearChecker.GetAllCalculations(BeamSections, GammaM0, GammaMfi, SectionFireProperties));
            FR_Calculators.AddRange(TorsionChecker.GetAllCalculations(BeamSections, GammaM0, GammaMfi, SectionFireProperties));
            FR_Calculators.AddRange(BendingAndShearChecker.GetAllCalculations(BeamSections, GammaM0, GammaMfi, SectionFireProperties));
            FR_Calculators.AddRange(ElasticStressChecker.GetAllCalculations(BeamSections, GammaM0,  GammaMfi, SectionFireProperties));

            // The LTB checker gets a fixed GeneralMethodCheckType.Equation6_63 and a literal false
            // rather than values from settings; only doLTBChecks comes from the caller.
            FR_Calculators.AddRange(LateralTorsionalBucklingChecker.GetAllCalculations(BeamSections, GammaMfi, beamParameters, SectionFireProperties, doLTBChecks, GeneralMethodCheckType.Equation6_63, false));
            FR_Calculators.AddRange(BucklingChecker.GetAllCalculations(BeamSections, BeamParameters, GammaMfi, SectionFireProperties));
            FR_Calculators.AddRange(BendingAndCompressionChecker.GetAllCalculations(BeamSections, BeamParameters, GammaMfi, SectionFireProperties));



            if (FR_Calculators != null && FR_Calculators.Count > 0)
            {
                // Enumerable.Max ranks NaN below every number, so this maximum skips NaN
                // utilizations whenever a non-NaN value exists. The scan below is what turns
                // Utilization into NaN when any single check is NaN.
                UtilizationMaxValue = FR_Calculators.Max(item => item.Utilization);

                var invalidUtilizationItems = FR_Calculators.Where(item => double.IsNaN(item.Utilization)).ToList();

                if(invalidUtilizationItems != null && invalidUtilizationItems.Count > 0)
                {
                    Utilization = double.NaN;
                }
                else
                {
                    Utilization = UtilizationMaxValue;
                }

                
            }
            else
            {
                // No calculations also gives NaN, so Utilization alone does not separate this case
                // from a NaN check; FR_Calculators.Count does.
                Utilization = double.NaN;
            }
        }

        public double GammaM0 { get; }
        public double GammaM1 { get; }
        public double GammaM2 { get; }
        public double GammaMfi { get; }
        public ULSSettings ULSSettings { get; }

        public double SteelTemperature { get; }

        public FireTemperatureSettings FireTemperatureSettings { get; }

        public List<BeamSection> BeamSections { get; }

        public BeamParameters BeamParameters { get; }

        public List<SectionFireProperties> SectionFireProperties { get; }

        public List<ISteelCalculation> FR_Calculators { get; } = new();

        public double UtilizationMaxValue { get; }
        public double Utilization { get; }

        /// <summary>
        /// Scales the strength reduction factor at oldSteelTemp by oldUtilizationValue and converts
        /// the product back to a temperature with Table3. Example: a factor of 0.6 with utilization
        /// 0.5 targets 0.3, and with 1.2 targets 0.72.
        /// </summary>
        public double ExpectedSteelTemp(double oldUtilizationValue,
                                        double oldUtilization,
                                        double oldSteelTemp)
        {
            var table3 = new Table3_ReductionFactors();
            (double reducedSteelStrenght, double ReducedSteelModulusElasticity) oldReducedSteelStrengt = 
                                        table3.GetReductionFactors(oldSteelTemp);


            // Both numeric branches compute the same value, but only the second requires
            // oldUtilization to be a number. A value above 1 is therefore used even when
            // oldUtilization is NaN.
            if(oldUtilizationValue > 1.0)
            {
                // The scaled factor is the first tuple item, reducedSteelStrenght.
                double newReducedSteelModulusElasticity = oldReducedSteelStrengt.reducedSteelStrenght * oldUtilizationValue;

                double newSteelTemp =  table3.GetSteelTemperature(newReducedSteelModulusElasticity);

                return newSteelTemp;
            }
            else if (oldUtilizationValue < 1.0 && !double.IsNaN(oldUtilization))
            {
                double newReducedSteelModulusElasticity = oldReducedSteelStrengt.reducedSteelStrenght * oldUtilizationValue;

                double newSteelTemp = table3.GetSteelTemperature(newReducedSteelModulusElasticity);

                return newSteelTemp;
            }
            else
            {
                // Reached when oldUtilizationValue is exactly 1.0 or NaN, or below 1.0 with
                // oldUtilization NaN. The first such call restarts from 20.0; a call already at
                // 20.0 returns NaN instead of 20.0 again.
                if (oldSteelTemp == 20.0)
                {
                    return double.NaN;
                }
                else
                {
                    return 20.0;
                }
            }



        }

    }
}
