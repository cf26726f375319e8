using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class TaperedWeldedISectionDetailslViewModel : ITaperedSectionDetailViewModel
{
    public TaperedWeldedISectionDetailslViewModel(TaperedWeldedISection section, double relativeLocation) : base(section, relativeLocation)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // Casts TaperedSection, not Section, because Section here is a cut at one position. The
        // rows therefore show start and end depths and do not change when RelativeLocation moves,
        // unlike GetSectionParameters.
        var taperedTWeldedISection = (TaperedWeldedISection)TaperedSection;

        return new()
        {
            new( "Start depth","h_{0", unitService.GeometryConverter.GetDisplayString(taperedTWeldedISection.h0)),
            new( "End depth","h_{1", unitService.GeometryConverter.GetDisplayString(taperedTWeldedISection.h1)),
            new( "Width","b", unitService.GeometryConverter.GetDisplayString(taperedTWeldedISection.b)),
            new( "Web thickness","t_{w", unitService.GeometryConverter.GetDisplayString(taperedTWeldedISection.tw)),
            new( "Flange thickness","t_{f", unitService.GeometryConverter.GetDisplayString(taperedTWeldedISection.tf)),
        };
    }
}
