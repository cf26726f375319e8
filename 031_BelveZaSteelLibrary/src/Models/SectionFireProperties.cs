/*
 * Builds the fire-design reduction factors for each distinct section. The static helpers take the
 * beam sections and fire settings, either directly or from a BelveZaer input, and create one
 * SectionFireProperties per distinct section. The constructor first fixes the steel temperature.
 * With time-based settings it runs the unprotected-steelwork heating calculation. With
 * temperature-based settings it uses the given temperature as it stands. It then reads ky,θ and
 * kE,θ from Table3_ReductionFactors and kp0.2,θ from TableE1_ReductionFactors at that temperature.
 * The lookups use SteelTemperature, so they must stay after the branch that sets it.
 */
using BelveZa.Steel.Library;
using BelveZa.Steel.Library.EN1993_1_2.AnnexE;
using BelveZa.Steel.Library.EN1993_1_2.Section3_MaterialProperties;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Settings;

namespace BelveZa.Steel.Library.Models
{
    public class SectionFireProperties
    {
        public static List<SectionFireProperties> GetSectionFireProperties(BelveZaer input)
        {
            return GetSectionFireProperties(input.BeamSections, input.DesignSettings.FireSettings);
        }
        internal static List<SectionFireProperties> GetSectionFireProperties(List<BeamSection> beamSections, FireSettings fireSettings)
        {
            List<SectionFireProperties> reducedSectionSectionFireProperties = new List<SectionFireProperties>();

            //Get Unique Sections
            var uniqueSections = beamSections.Select(item => item.Section).Distinct().ToList();

            foreach (var section in uniqueSections)
            {
                reducedSectionSectionFireProperties.Add(new SectionFireProperties(section, fireSettings));
            }
            return reducedSectionSectionFireProperties;
        }

        public Table3_ReductionFactors Table3_ReductionFactors { get; } = new();
        public TableE1_ReductionFactors TableE1_ReductionFactors { get; } = new();

        public string Description { get; } = $"Reduction Factors (EN 1993-1-2 3.2.1)";
        public SectionFireProperties(Section section, FireSettings fireSettings)
        {
            this.Section = section;
            FireSettings = fireSettings;

            // FireTimeSettings goes first; a fireSettings of any other type, or null, falls
            // through to the next test.
            if (fireSettings is FireTimeSettings fireTimeSettings)
            {

                section4_2_5_1_UnprotectedSteelWork = new Section4_2_5_1_UnprotectedSteelWork(Section, fireTimeSettings);
                SteelTemperature = section4_2_5_1_UnprotectedSteelWork.SteelTemperature;
            }
            else if (FireSettings is FireTemperatureSettings fireTemperatureSettings)
            {
                SteelTemperature = fireTemperatureSettings.FireTemperature;
            }
            else
            {
                // Reached for null settings or for any FireSettings subclass other than the two
                // handled, so no factors are computed.
                throw new Exception($"Unknown Steel temperature");
            }

            (ky_Theta, kE_Theta) = Table3_ReductionFactors.GetReductionFactors(SteelTemperature);

            // Both table lookups depend on SteelTemperature, which every non-throwing branch above
            // has already set.
            kp02_Theta = TableE1_ReductionFactors.GetReductionFactors(SteelTemperature);

        }
        /// <summary>
        /// Set only on the time-based path; with FireTemperatureSettings it stays null.
        /// </summary>
        public Section4_2_5_1_UnprotectedSteelWork section4_2_5_1_UnprotectedSteelWork { get; }
        public Section Section { get; }
        public FireSettings FireSettings { get; }
        public double SteelTemperature { get; }
        public double ky_Theta { get; }
        public double kE_Theta { get; }
        public double kp02_Theta { get; }

    }
}
