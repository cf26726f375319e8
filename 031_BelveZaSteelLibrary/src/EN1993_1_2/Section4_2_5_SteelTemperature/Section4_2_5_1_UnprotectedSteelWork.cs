/*
 * Estimates the temperature of unprotected steel after the configured fire time by stepping a heat
 * balance forward in five-second increments. The constructor reads AmV and AmVb from the section
 * for the chosen exposure, checks the inputs and picks a shadow correction factor. Only then does
 * it run the time stepping, which uses ksh and AmV. Each step re-evaluates specific heat and net
 * heat flux at the current steel temperature and adds the increment from Eq4_25_DeltaSteelTemp.
 */
using BelveZa.Steel.Library.EN1991_1_2;
using BelveZa.Steel.Library.EN1993_1_2.Section3_MaterialProperties;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature
{
    
    public class Section4_2_5_1_UnprotectedSteelWork
    {
        #region Initialisation

        public Section4_2_5_1_UnprotectedSteelWork(Models.Section section, Models.Settings.FireTimeSettings fireTimeSettings)
        {
            Section = section;
            FireTimeSettings = fireTimeSettings;

            (double amV, double amVb) = section.GetAmVAndAmVb(FireTimeSettings.FireExposure);
            AmV = amV;
            AmVb = amVb;

            checkInput();

            // ksh must be set here, before GetSteelTemperature, because every step of the loop
            // reads it.
            CorrectionFactorShadow = getCorrectionFactorShadow();
            ksh = CorrectionFactorShadow.ksh;
            SteelTemperature = GetSteelTemperature();
        }

        #endregion Initialisation

        #region Calculation

        /// <summary>
        /// Explicit stepping, where each step's temperature feeds the next, starting from 20. The
        /// loop runs while i is below FireTime / 5, so 60 gives 12 steps covering times 0 to 55,
        /// and 62 gives 13.
        /// </summary>
        private double GetSteelTemperature()
        {
            double deltaTime = 5; //Seconds
            double tempA = 20; //Start temperature is 20C
            double result = 0.0; //Return

            for (int i = 0; i < FireTimeSettings.FireTime / deltaTime; i++)
            {
                Section3_4_1_2_SpecificHeat SpecificHeatA = new(tempA);
                double ca = SpecificHeatA.ca;

                // The time passed on is the start of the step, converted from seconds to minutes.
                double timeSec = i * deltaTime;
                Section3_TemperatureAnalysis thermalConductivity = new(tempA, timeSec / 60, FireTimeSettings.FireType);
                double hnet = thermalConductivity.hnet;

                Eq4_25_DeltaSteelTemp deltaSteelTemp = new(ksh, AmV, ca, hnet, deltaTime);
                double part = deltaSteelTemp.deltaSteelTemp;

                // The temperature accumulates step by step; a negative increment lowers it.
                tempA = tempA + part;
            }

            result = tempA;

            return result;
        }

        private ICorrectionFactorShadow getCorrectionFactorShadow()
        {
            ICorrectionFactorShadow result;
            // Eq4_26a is chosen only for parallel-flange, tapered-flange or welded I-sections that
            // are not boxed and have fire on all four sides. Everything else, including those
            // I-sections with fewer exposed faces, uses Eq4_26b.
            if ((Section.SteelSection is MiviZo.Steel.Library.Models.Sections.ParallelFlangeISection || Section.SteelSection is MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection || Section.SteelSection is MiviZo.Steel.Library.Models.Sections.WeldedISection) && !FireTimeSettings.FireExposure.SteelMemberBoxed && FireTimeSettings.FireExposure.FireBottomSide && FireTimeSettings.FireExposure.FireLeftSide && FireTimeSettings.FireExposure.FireRightSide && FireTimeSettings.FireExposure.FireTopSide)
                result = new Eq4_26a_CorrectionFactorShadow(AmVb, AmV);
            else
                result = new Eq4_26b_CorrectionFactorShadow(AmVb, AmV);

            // A zero or NaN factor from either equation is replaced by the constant factor of 1,
            // so the heat balance never receives a zero or NaN ksh.
            if (result.ksh == 0 || double.IsNaN(result.ksh))
                result = new Section4_2_5_1_2_CorrectionFactorShadow();

            return result;
        }

        #endregion Calculation

        #region Input check

        /// <summary>
        /// A null settings object, section or steel section stops construction with an
        /// ArgumentException.
        /// </summary>
        private void checkInput()
        {
            if (FireTimeSettings == null)
                throw new ArgumentException($"FireSettings value out of range - {FireTimeSettings}");

            if (Section == null)
                throw new ArgumentException($"Section is not set");

            if (Section.SteelSection == null)
                throw new ArgumentException($"Section is not set");
        }

        #endregion Input check

        #region Properties

        public Models.Section Section { get; }
        public Models.Settings.FireTimeSettings FireTimeSettings { get; }
        public double SteelTemperature { get; }
        public double ksh { get; }
        public double AmV { get; }
        public double AmVb { get; }
        /// <summary>
        /// The setter replaces only this object; ksh and SteelTemperature keep the values computed
        /// in the constructor.
        /// </summary>
        public ICorrectionFactorShadow CorrectionFactorShadow { get; set; }

        #endregion Properties
    }
}
