/*
 * Builds the six geometry rows for a welded I-section whose flanges may differ: depth, top and
 * bottom flange widths, web thickness, and top and bottom flange thicknesses. Every length goes
 * through the unit service's geometry converter for display.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
    internal class WeldedSinglySymmetricISectionDetailslViewModel : ISectionDetailViewModel
    {
        public WeldedSinglySymmetricISectionDetailslViewModel(WeldedSinglySymmetricISection section) : base(section)
        {
        }

        public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
        {
            // The cast cannot fail, because the constructor only accepts a
            // WeldedSinglySymmetricISection, which the base then exposes as Section.
            var section = (WeldedSinglySymmetricISection)Section;

            return new List<SectionDetailListItemViewModel>
            {
                new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(section.h)),
                new SectionDetailListItemViewModel("Top flange width", "b_{t", unitService.GeometryConverter.GetDisplayString(section.bt)),
                new SectionDetailListItemViewModel("Bottom flange width", "b_{b", unitService.GeometryConverter.GetDisplayString(section.bb)),
                new SectionDetailListItemViewModel("Web thickness", "t_{w", unitService.GeometryConverter.GetDisplayString(section.tw)),
                new SectionDetailListItemViewModel("Top flange thickness", "t_{ft", unitService.GeometryConverter.GetDisplayString(section.tft)),
                new SectionDetailListItemViewModel("Bottom flange thickness", "t_{fb", unitService.GeometryConverter.GetDisplayString(section.tfb)),
            };
        }
    }
}
