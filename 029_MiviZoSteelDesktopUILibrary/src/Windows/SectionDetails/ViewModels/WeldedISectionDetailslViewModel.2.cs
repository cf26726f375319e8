/*
 * Builds the geometry rows shown for a welded I-section: depth, width, web thickness and flange
 * thickness. Each value is formatted through the unit service's geometry converter, so the display
 * follows the active length unit.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
    internal class WeldedISectionDetailslViewModel : ISectionDetailViewModel
    {
        public WeldedISectionDetailslViewModel(WeldedISection section) : base(section)
        {
        }

        public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
        {
            // The cast cannot fail, because the constructor only accepts a WeldedISection, which
            // the base then exposes as Section.
            var section = (WeldedISection)Section;

            return new List<SectionDetailListItemViewModel>
            {
                new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(section.h)),
                new SectionDetailListItemViewModel("Width", "b", unitService.GeometryConverter.GetDisplayString(section.b)),
                new SectionDetailListItemViewModel("Web thickness", "t_{w", unitService.GeometryConverter.GetDisplayString(section.tw)),
                new SectionDetailListItemViewModel("Flange thickness", "t_{f", unitService.GeometryConverter.GetDisplayString(section.tf)),
            };
        }
    }
}
