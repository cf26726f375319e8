/*
 * Lists the geometry rows for a welded square hollow section. Depth alone gives the outer size,
 * since no separate width row is shown, and a single wall thickness is also listed.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
    internal class WeldedSquareHollowSectionDetailslViewModel : ISectionDetailViewModel
    {
        public WeldedSquareHollowSectionDetailslViewModel(WeldedSquareHollowSection section) : base(section)
        {
        }

        public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
        {
            // The cast cannot fail, because the constructor only accepts a
            // WeldedSquareHollowSection, which the base then exposes as Section.
            var section = (WeldedSquareHollowSection)Section;

            return new List<SectionDetailListItemViewModel>
            {
                new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(section.h)),
                new SectionDetailListItemViewModel("Thickness", "t", unitService.GeometryConverter.GetDisplayString(section.t)),
            };
        }
    }
}
