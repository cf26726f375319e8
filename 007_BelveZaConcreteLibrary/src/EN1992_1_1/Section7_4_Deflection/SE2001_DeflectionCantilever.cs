/*
 * Specializes the deflection check for BeamType.Cantilever sections, passing the cantilever
 * deflection limit from the settings to the base.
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
    public class SE2001_DeflectionCantilever : SE_DeflectionBase
    {
        public override int EquationNo { get; } = 2001;
        internal SE2001_DeflectionCantilever(BeamSection beamSection, SLSSettings SLSSettings)
            : base(beamSection, SLSSettings, SLSSettings.RelativeDeflectionLimit_Cantilever)
        {
        }

        /// <summary>
        /// Runs inside the base constructor once BeamSection is set. A section of any other type is
        /// rejected before the length and limit checks, which leaves the deflection results at
        /// their defaults.
        /// </summary>
        protected override bool CheckInput()
        {
            if (BeamSection != null)
            {
                if (BeamSection.BeamType != BeamType.Cantilever) return false;
            }
            return base.CheckInput();
        }
    }
}
