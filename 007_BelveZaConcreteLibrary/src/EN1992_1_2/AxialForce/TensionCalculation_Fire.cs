/*
 * Runs the axial tension check on the fire-reduced section, passing only gammaS on to the base
 * class.
 */
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_2.AxialForce
{
    public class TensionCalculation_Fire : TensionCalculation
    {
        public override int EquationNo { get; } = 3000;

        internal TensionCalculation_Fire(BeamSection beamSection, double gammaS, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), gammaS)
        {
        }


    }
}
