/*
 * The concrete variant of SectionPropertiesTableRowModel. Unlike the steel and timber rows, it
 * keeps the whole beam summary view model rather than strings.
 */
using BelveZa.Concrete.DesktopUI.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties
{
    public class ConcretePropertiesTableRowModel : SectionPropertiesTableRowModel
    {
        public ConcretePropertiesTableRowModel(
            ConcreteBeamSummerieViewModel beamSummerie)
        {
            BeamSummerie = beamSummerie;
        }

        public ConcreteBeamSummerieViewModel BeamSummerie { get; }

    }
}
