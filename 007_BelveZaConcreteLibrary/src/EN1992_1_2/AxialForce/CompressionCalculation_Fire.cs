/*
 * Runs the axial compression check from the general part on the fire-reduced section. The
 * constructor reduces the section and passes fireSettings on to the base class.
 */
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_2.AxialForce
{
    public class CompressionCalculation_Fire : CompressionCalculation
    {
        public override int EquationNo { get; } = 3010;

        internal CompressionCalculation_Fire(BeamSection beamSection, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), fireSettings)
        {
        }


    }
}
