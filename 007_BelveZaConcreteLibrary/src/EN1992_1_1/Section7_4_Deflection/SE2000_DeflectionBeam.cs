/*
 * Specializes the deflection check for BeamType.Beam sections, passing the RelativeDeflectionLimit
 * from the settings to the base.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Services;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection
{
    public class SE2000_DeflectionBeam : SE_DeflectionBase
    {
        public override int EquationNo { get; } = 2000;
        internal SE2000_DeflectionBeam(BeamSection beamSection, SLSSettings SLSSettings) 
            : base(beamSection, SLSSettings, SLSSettings.RelativeDeflectionLimit)
        {
        }

        /// <summary>
        /// Called from the base constructor after BeamSection is assigned. Any other beam type
        /// fails validation, so no deflection values are computed and the base checks on length and
        /// limit are skipped.
        /// </summary>
        protected override bool CheckInput()
        {
            if (BeamSection != null)
            {
                if (BeamSection.BeamType != BeamType.Beam) return false;
            }
            return base.CheckInput();
        }

    }
}
