/*
 * Builds the geometry rows shown for a welded T-section: depth, width, web thickness and flange
 * thickness. Unlike the other welded types, it reads the named properties Depth, Width,
 * WebThickness and FlangeThickness, each formatted by the unit service's geometry converter.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
    internal class WeldedTSectionDetailslViewModel : ISectionDetailViewModel
    {
        public WeldedTSectionDetailslViewModel(WeldedTSection section) : base(section)
        {
        }

        public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
        {
            // The cast cannot fail, because only a WeldedTSection can be passed to the
            // constructor.
            var section = (WeldedTSection)Section;

            // Depth is read through the base Section type, so the call binds to the base class's
            // member even if WeldedTSection declares its own Depth.
            return new List<SectionDetailListItemViewModel>
            {
                new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(((global::MiviZo.Steel.Library.Models.Sections.Section)section).Depth)),
                new SectionDetailListItemViewModel("Width", "b", unitService.GeometryConverter.GetDisplayString(section.Width)),
                new SectionDetailListItemViewModel("Web thickness", "t_{w", unitService.GeometryConverter.GetDisplayString(section.WebThickness)),
                new SectionDetailListItemViewModel("Flange thickness", "t_{f", unitService.GeometryConverter.GetDisplayString(section.FlangeThickness)),
            };
        }
    }
}
