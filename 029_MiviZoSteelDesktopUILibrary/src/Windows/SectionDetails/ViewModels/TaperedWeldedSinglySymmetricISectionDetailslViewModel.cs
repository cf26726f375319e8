using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class TaperedWeldedSinglySymmetricISectionDetailslViewModel : ITaperedSectionDetailViewModel
{
    public TaperedWeldedSinglySymmetricISectionDetailslViewModel(TaperedWeldedSinglySymmetricISection section, double relativeLocation) : base(section, relativeLocation)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // Reads from the whole tapered section rather than the cut at RelativeLocation, so h0 and
        // h1 are the end values and stay fixed while the position changes. The cast holds because
        // the constructor accepts only this type.
        var taperedWeldedSinglySymmetricISection = (TaperedWeldedSinglySymmetricISection)TaperedSection;

        return new()
        {
            new( "Start depth","h_{0", unitService.GeometryConverter.GetDisplayString(taperedWeldedSinglySymmetricISection.h0)),
            new( "End depth","h_{1", unitService.GeometryConverter.GetDisplayString(taperedWeldedSinglySymmetricISection.h1)),
            new( "Top flange width","b_{t", unitService.GeometryConverter.GetDisplayString(taperedWeldedSinglySymmetricISection.bt)),
            new( "Bottom flange width","b_{b", unitService.GeometryConverter.GetDisplayString(taperedWeldedSinglySymmetricISection.bb)),
            new( "Web thickness","t_{w", unitService.GeometryConverter.GetDisplayString(taperedWeldedSinglySymmetricISection.tw)),
            new( "Top flange thickness","t_{ft", unitService.GeometryConverter.GetDisplayString(taperedWeldedSinglySymmetricISection.tft)),
            new( "Bottom flange thickness","t_{fb", unitService.GeometryConverter.GetDisplayString(taperedWeldedSinglySymmetricISection.tfb)),
        };
    }
}
