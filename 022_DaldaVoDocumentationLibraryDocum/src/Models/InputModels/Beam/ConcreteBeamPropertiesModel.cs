/*
 * The concrete variant of BeamPropertiesModel holds the concrete beam view model and its section
 * summary view model. Both are fixed at construction and exposed read-only.
 */
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;

namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam
{
    public class ConcreteBeamPropertiesModel : BeamPropertiesModel
    {
        public ConcreteBeamPropertiesModel(
            IConcreteViewModel concreteBeam,
            ConcreteSectionSummerieViewModel concreteSection)
        {
            ConcreteBeam = concreteBeam;
            ConcreteSection = concreteSection;
        }

        public IConcreteViewModel ConcreteBeam { get; }
        public ConcreteSectionSummerieViewModel ConcreteSection { get; }
    }
}
