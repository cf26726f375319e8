/*
 * Lists the three geometry rows for a welded rectangular hollow section: depth, width and a single
 * wall thickness. Each length is turned into display text by the unit service's geometry
 * converter.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
    internal class WeldedRectangularHollowSectionDetailslViewModel : ISectionDetailViewModel
    {
        public WeldedRectangularHollowSectionDetailslViewModel(WeldedRectangularHollowSection section) : base(section)
        {
        }

        public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
        {
            // The cast cannot fail, because only a WeldedRectangularHollowSection can reach the
            // base constructor from this class.
            var section = (WeldedRectangularHollowSection)Section;

            return new List<SectionDetailListItemViewModel>
            {
                new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(section.h)),
                new SectionDetailListItemViewModel("Width", "b", unitService.GeometryConverter.GetDisplayString(section.b)),
                new SectionDetailListItemViewModel("Thickness", "t", unitService.GeometryConverter.GetDisplayString(section.t)),
            };
        }
    }
}
