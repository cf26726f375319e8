/*
 * Supplies the relative steel stress for the cracked branch of the stress check. The base
 * constructor calls CalculateRelativeStress, which forces the lazy ConcreteSectionCalculator to be
 * built from the beam's sectional forces, with or without an effective creep coefficient. It then
 * takes the largest |σs| / fy over all reinforcement contributions.
 */
using MathNet.Numerics;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using static BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete.Section3_1_4_Creep;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Services;
using BelveZa.Concrete.Library.Services.GeometryService;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations
{
    /// <summary>
    /// Stress limitation when the moment exceeds the cracking moment Mcr (cracked section branch
    /// of EN 1992-1-1 7.2). The reinforcement stresses are taken from a section calculation
    /// with a full parabola concrete model for the applied axial force and biaxial moments.
    /// </summary>
    public class Section7_2_SectionCracked : Section7_2
    {
        #region Initialization


        internal Section7_2_SectionCracked( BeamSection beamSection, SLSSettings slsSettings, double M0Eqp_M0Ed_Ratio):base(beamSection,slsSettings, M0Eqp_M0Ed_Ratio)
        {
            
        }
        #endregion



        #region IsCracked
        
        /// <summary>
        /// Concrete section calculator.
        /// </summary>
        public ConcreteSectionCalculator ConcreteSectionCalculator
        {
            get
            {
                // Built on first access and reused afterwards.
                _concreteSectionCalculator ??= GetConcreteSectionCalculator();
                return _concreteSectionCalculator;
            }
        }
        /// <summary>
        /// C# runs this field initializer before the base constructor. The null assignment
        /// therefore cannot overwrite a calculator created while the base constructor calls
        /// CalculateRelativeStress.
        /// </summary>
        private ConcreteSectionCalculator _concreteSectionCalculator = null;



        private ConcreteSectionCalculator GetConcreteSectionCalculator()
        {


            double NEd = BeamSection.SectionalForce.NEd;
            double MyEd = BeamSection.SectionalForce.MyEd;
            double MzEd = BeamSection.SectionalForce.MzEd;
           

            if (SLSSettings.IncludeCreepAndShringkage)
            {
                double phi = Eq3_7_NonLinearCreepCoefficient(BeamSection.ConcreteSection, SLSSettings.RH, SLSSettings.t0, NEd);
                // The creep coefficient is scaled by the M0,Eqp/M0,Ed ratio. Example: phi = 2.0
                // with ratio 0.6 gives phi_eff = 1.2.
                double phi_eff = phi *M0Eqp_M0Ed_Ratio;
                return BeamSection.ConcreteSection.ConcreteSectionCalculatorService.GetFullParabolaConcreteSectionCalculator_IncludingCreep(1,  1,  1, NEd, MyEd, MzEd, phi_eff);
            }
            else
            {
                return BeamSection.ConcreteSection.ConcreteSectionCalculatorService.GetFullParabolaConcreteSectionCalculator(1, 1, 1, NEd, MyEd, MzEd);
            }




        }

        #endregion


        /// <summary>
        /// Calculates the relative stress.
        /// </summary>
        /// <returns>Relative stress.</returns>
        protected override double CalculateRelativeStress()
        {
           
            List<ReinforcementContribution> reinforcementContributions = ConcreteSectionCalculator.GetReinforcementContribution();

            // Each bar's stress is divided by its own yield strength, and the maximum is kept.
            // Example: −300/500 = 0.6 and 200/500 = 0.4 give 0.6. Max throws if the calculator
            // returns no contributions.
            double out_ = reinforcementContributions.Max(item => Math.Abs(item.SteelStress) / item.LongitudinalReinforcement.ReinforcementYieldStrength);


            return out_;

        }

       
    }
}
