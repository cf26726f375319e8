using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class TaperedFlangeISectionDetailslViewModel : ISectionDetailViewModel
{
    public TaperedFlangeISectionDetailslViewModel(TaperedFlangeISection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // The cast expects Section to be the TaperedFlangeISection passed to the constructor.
        var taperedFlangeISection = (TaperedFlangeISection)Section;

        return new List<SectionDetailListItemViewModel>()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(taperedFlangeISection.h)),
            new( "Width","b", unitService.GeometryConverter.GetDisplayString(taperedFlangeISection.b)),
            new( "Web thickness","t_{w", unitService.GeometryConverter.GetDisplayString(taperedFlangeISection.tw)),
            new( "Flange thickness","t_{f", unitService.GeometryConverter.GetDisplayString(taperedFlangeISection.tf)),
            new( "Root fillet radius","r_{1", unitService.GeometryConverter.GetDisplayString(taperedFlangeISection.r1)),
            new( "Toe radius","r_{2", unitService.GeometryConverter.GetDisplayString(taperedFlangeISection.r2)),
            new( "Distance","b_{1", unitService.GeometryConverter.GetDisplayString(taperedFlangeISection.b1)),
            new( "Flange slope","s_{f", unitService.SlopeConverter.GetDisplayString(taperedFlangeISection.sf))
        };
    }
}
