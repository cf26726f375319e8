using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class WeldedSinglySymmetricISectionDetailslViewModel : ISectionDetailViewModel
{
    public WeldedSinglySymmetricISectionDetailslViewModel(WeldedSinglySymmetricISection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // The cast expects Section to be the WeldedSinglySymmetricISection given to the
        // constructor. This is the prismatic counterpart of the tapered singly symmetric view
        // model, with one depth instead of a start and end depth.
        var weldedISection = (WeldedSinglySymmetricISection)Section;

        return new()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(weldedISection.h)),
            new( "Top flange width","b_{t", unitService.GeometryConverter.GetDisplayString(weldedISection.bt)),
            new( "Bottom flange width","b_{b", unitService.GeometryConverter.GetDisplayString(weldedISection.bb)),
            new( "Web thickness","t_{w", unitService.GeometryConverter.GetDisplayString(weldedISection.tw)),
            new( "Top flange thickness","t_{ft", unitService.GeometryConverter.GetDisplayString(weldedISection.tft)),
            new( "Bottom flange thickness","t_{fb", unitService.GeometryConverter.GetDisplayString(weldedISection.tfb))
        };
    }
}
