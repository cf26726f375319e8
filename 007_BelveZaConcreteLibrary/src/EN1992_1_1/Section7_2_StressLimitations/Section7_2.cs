using MathNet.Numerics;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Services;
using BelveZa.Concrete.Library.Services.GeometryService;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations
{
    /// <summary>
    /// Stress limitation of the reinforcement (EN 1992-1-1 7.2).
    /// </summary>
    /// <remarks>
    /// The relative steel stress <c>σ_s / f_yk</c> is compared with a limit given as a fraction
    /// of <c>f_yk</c> (recommended value 0.8).
    /// </remarks>
    public abstract class Section7_2 : IConcreteCalculation, IDesignCalculation
    {
        #region Intialization


        /// <summary>
        /// Creates a new instance of the appropriate <see cref="Section7_2"/>-derived
        /// calculation depending on whether the cross-section is cracked or uncracked
        /// (EN 1992-1-1 7.2).
        /// </summary>
        /// <param name="beamSection">Beam section with concrete section and sectional forces.</param>
        /// <param name="slsSettings">SLS settings (RH, t0, rare stress limit, includes creep and shringkage).</param>
        /// <param name="M0Eqp_M0Ed_Ratio">Ratio M0,Eqp / M0,Ed used for the creep effects.</param>
        /// <returns>A <see cref="Section7_2_SectionCracked"/> or <see cref="Section7_2_SectionUncracked"/>.</returns>
        public static Section7_2 Create(BeamSection beamSection, SLSSettings slsSettings, double M0Eqp_M0Ed_Ratio)
        {
            double NEd = beamSection.SectionalForce.NEd;
            double MyEd = beamSection.SectionalForce.MyEd;
            double MzEd = beamSection.SectionalForce.MzEd;
            double MEd = ResultingMomentEquation.Create(beamSection).MEd;

            // The cracking moment is evaluated from the same axial force and biaxial moments that
            // load the section, so it depends on the load combination and not only on the
            // geometry.
            double Mcr = GetMcr(beamSection.ConcreteSection, NEd, MyEd, MzEd, slsSettings, M0Eqp_M0Ed_Ratio);

            // Only a resultant moment strictly larger in magnitude than Mcr selects the cracked
            // model; equality stays uncracked. Signs are ignored, so a negative Mcr is compared by
            // its size.
            bool moduleIsLargerThanMcr = Math.Abs(Mcr) < Math.Abs(MEd);

            if (moduleIsLargerThanMcr)
            {
                return new Section7_2_SectionCracked(beamSection, slsSettings, M0Eqp_M0Ed_Ratio);
            }
            else
            {
                return new Section7_2_SectionUncracked(beamSection, slsSettings, M0Eqp_M0Ed_Ratio);
            }
        }



        /// <summary>
        /// Computes the cracking moment Mcr for the given section, including creep and
        /// shrinkage if <see cref="SLSSettings.IncludeCreepAndShringkage"/> is set.
        /// </summary>
        /// <param name="concreteSection">Concrete section.</param>
        /// <param name="NEd">Axial force at SLS.</param>
        /// <param name="MyEd">Bending moment about local y.</param>
        /// <param name="MzEd">Bending moment about local z.</param>
        /// <param name="slsSettings">SLS settings.</param>
        /// <param name="M0Eqp_M0Ed_Ratio">Ratio M0,Eqp / M0,Ed.</param>
        /// <returns>Cracking moment Mcr.</returns>
        private static double GetMcr(IConcreteSection concreteSection, double NEd,double MyEd, double MzEd,SLSSettings slsSettings, double M0Eqp_M0Ed_Ratio)
        {
            CrackingMomentServices Mcr =CrackingMomentServices.CreateForCharacteristic(concreteSection);




            // With creep on, Mcr is reduced through the creep coefficient weighted by
            // M0Eqp_M0Ed_Ratio; without it the short-term characteristic section is used.
            if (slsSettings.IncludeCreepAndShringkage)
            {
                return Mcr.GetMcr_Biaxial_IncludingCreep(NEd, MyEd, MzEd, slsSettings.RH, slsSettings.t0, M0Eqp_M0Ed_Ratio);
            }
            else
            {
                return Mcr.GetMcr_Biaxial(NEd, MyEd, MzEd);
            }

        }

        #endregion


        #region Properties



        /// <summary>
        /// Utilization: relative stress divided by the relative stress limit.
        /// </summary>
        public double Utilization { get; } = double.NaN;


        /// <summary>
        /// Whether the stress-limit check was successfully performed.
        /// </summary>
        public bool Calculated { get; } = false;



        /// <summary>
        /// Recommended upper-bound stress limit (0.8 · f_yk) used when
        /// <see cref="SLSSettings.RelativeStressLimit"/> is not configured.
        /// </summary>
        public double RecommendedStressLimit { get; } = 0.8;



        /// <summary>
        /// Description of the calculation result.
        /// </summary>
        public string Description { get; } = "Stress Limitation (EN 1992-1-1 7.2)";



        /// <summary>
        /// Indicates if the input is valid.
        /// </summary>
        public bool ValidInput { get; } = true;



        /// <summary>
        /// Equation number for stress limitation.
        /// </summary>
        public int EquationNo { get; } = 2020;

        #endregion





        #region Constructor
        
        /// <summary>
        /// Constructor.
        /// </summary>
        protected Section7_2(BeamSection beamSection, SLSSettings slsSettings, double M0Eqp_M0Ed_Ratio)
        {
            // Order matters: the derived classes read BeamSection, SLSSettings and
            // M0Eqp_M0Ed_Ratio inside CalculateRelativeStress, which runs from this base
            // constructor before any derived constructor body.
            BeamSection = beamSection;
            SLSSettings = slsSettings;
            this.M0Eqp_M0Ed_Ratio = M0Eqp_M0Ed_Ratio;
            // A virtual call in the base constructor, so derived fields set in their own
            // constructors are not yet available here; the derived classes use lazy properties for
            // that reason.
            RelativeStress = CalculateRelativeStress();
            // The limit is read after the stress but neither depends on the other; Utilization
            // needs both.
            RelativeStressLimit = GetStressLimit();
            // This first value feeds GetCalculationParameters, which may replace it, for example
            // with NaN together with an error message.
            Utilization = GetUtilization();
            (bool Calculated, double Utilization, string ErrorMessage) calculationParameters = DesignCalculationExtensions.GetCalculationParameters(this, "Stress limitation is not checked");
            Calculated = calculationParameters.Calculated;
            Utilization = calculationParameters.Utilization;
            ErrorMessage = calculationParameters.ErrorMessage;

        }

        #endregion



        /// <summary>
        /// Beam section.
        /// </summary>
        public BeamSection BeamSection { get; }



        /// <summary>
        /// SLS settings (RH, t0, stress limit).
        /// </summary>
        public SLSSettings SLSSettings { get; }



        /// <summary>
        /// Ratio M0,Eqp / M0,Ed used for the creep effects.
        /// </summary>
        public double M0Eqp_M0Ed_Ratio { get; }


        
        /// <summary>
        /// Stress limit as a fraction of f_yk, from <see cref="SLSSettings.RelativeStressLimit"/>
        /// or the recommended default 0.8.
        /// </summary>
        public double RelativeStressLimit { get; }



        /// <summary>
        /// Computed maximum steel stress as a fraction of f_yk.
        /// </summary>
        public double RelativeStress { get; }



        /// <summary>
        /// Error message if the calculation could not be performed.
        /// </summary>
        public string ErrorMessage { get; }



        /// <summary>
        /// Returns the Latex string to display the stress utilization calculation and result based on the available input.
        /// </summary>
        /// <param name="unitConverter">Unit converter.</param>
        /// <returns>Latex string.</returns>
        public string GetStressUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            unitConverter ??= DisplayStringHelpers.GetDefaultUnitConverter();
            
            double RelativeStress_Display = unitConverter.GetDisplayDouble(RelativeStress);
            double RelativeStressLimit_Display = unitConverter.GetDisplayDouble(RelativeStressLimit);
            string colorString = DisplayStringHelpers.GetColorString(RelativeStress_Display, RelativeStressLimit_Display);

            // Example output for 0.6 against 0.8: the coloured value 0.6 times f_yk, then the
            // inequality with 0.8 times f_yk. Doubles are formatted with the current culture's
            // ToString.
            string latexString = "\\sigma_{s} = "+ colorString + RelativeStress_Display.ToString()+"\\cdot f_{yk}\\leq"+ RelativeStressLimit_Display.ToString() + "\\cdot f_{yk}" ;

            return latexString;
        }


        #region Private methods



        /// <summary>
        /// Computes the stress-limit value to be used for utilization.
        /// Defaults to <see cref="RecommendedStressLimit"/> if not configured.
        /// </summary>
        /// <returns>Stress limit ratio (dimensionless, fraction of f_yk).</returns>
        private double GetStressLimit()
        {
            // NaN in the settings means "not configured", so the recommended 0.8 applies; any
            // other value, including zero or negative, is passed through and then makes
            // GetUtilization return NaN.
            if (double.IsNaN(SLSSettings.RelativeStressLimit))
            {
                return RecommendedStressLimit;
            }
            return SLSSettings.RelativeStressLimit;
        }


        /// <summary>
        /// NaN is returned for a NaN stress, a negative stress or a non-positive limit. Example:
        /// stress 0.6 against limit 0.8 gives 0.75.
        /// </summary>
        private double GetUtilization()
        {
            if (!(double.IsNaN(RelativeStress)))
            {
                if (RelativeStress >= 0 && !(double.IsNaN(RelativeStressLimit)) && RelativeStressLimit > 0)
                {
                    return RelativeStress / RelativeStressLimit;
                }
            }
            return double.NaN;
        }

        #endregion

        #region abstract methods
        /// <summary>
        /// Calculates the relative stress.
        /// </summary>
        /// <returns>Relative stress.</returns>
        protected abstract double CalculateRelativeStress();

        #endregion
    }
}
