/*
 * Builds the geometry rows shown for a welded channel: depth, width, web thickness and flange
 * thickness. Each row pairs a label and a symbol with the length formatted by the unit service's
 * geometry converter.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
    internal class WeldedChannelDetailslViewModel : ISectionDetailViewModel
    {
        public WeldedChannelDetailslViewModel(WeldedChannel section) : base(section)
        {
        }

        public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
        {
            // The cast cannot fail, because the constructor only accepts a WeldedChannel and
            // passes it to the base, which exposes it as Section.
            var section = (WeldedChannel)Section;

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
