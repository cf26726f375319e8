/*
 * Wraps the torsion stirrup check for fire. It reduces the beam section, asks the design code for
 * the general stirrup calculation on that section with the fire settings, and copies that result's
 * error message, utilization and calculated flag.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using System.ComponentModel;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion
{
    public class Section6_3_TorsionStirrups_Fire : IConcreteCalculation
    {
        public string Description { get; } = "Torsion Capacity - Stirrups (EN 1992-1-2 D.4)";
        public int EquationNo { get; } = 3040;
        /// <summary>
        /// Fixed at true; this class has no input check of its own.
        /// </summary>
        public bool ValidInput { get; } = true;
        internal Section6_3_TorsionStirrups_Fire(BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            BeamSection = reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection);
            // Reads the reduced BeamSection set just above, so that assignment must come first.
            Section6_3_TorsionStirrups = designSettings.DesignCode.GetSection6_3_TorsionStirrups(BeamSection, fireSettings);
            ErrorMessage = Section6_3_TorsionStirrups.ErrorMessage;
            Utilization = Section6_3_TorsionStirrups.Utilization;
            Calculated = Section6_3_TorsionStirrups.Calculated;            
        }
        public BeamSection BeamSection { get; }
        public Section6_3_TorsionStirrups Section6_3_TorsionStirrups { get; }
        public string ErrorMessage { get; }
        public double Utilization { get; }
        public bool Calculated { get; }
    }
}
