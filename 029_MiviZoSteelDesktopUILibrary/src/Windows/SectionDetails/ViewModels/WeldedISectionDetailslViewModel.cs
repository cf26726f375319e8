using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class WeldedISectionDetailslViewModel : ISectionDetailViewModel
{
    public WeldedISectionDetailslViewModel(WeldedISection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // The cast expects Section to be the WeldedISection given to the constructor. A single
        // width and flange thickness apply to both flanges.
        var weldedISection = (WeldedISection)Section;

        return new()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(weldedISection.h)),
            new( "Width","b", unitService.GeometryConverter.GetDisplayString(weldedISection.b)),
            new( "Web thickness","t_{w", unitService.GeometryConverter.GetDisplayString(weldedISection.tw)),
            new( "Flange thickness","t_{f", unitService.GeometryConverter.GetDisplayString(weldedISection.tf))
        };
    }
}
