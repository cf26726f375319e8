using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class WeldedSinglySymmetricISectionDetailslViewModel : ISectionDetailViewModel
{
    public WeldedSinglySymmetricISectionDetailslViewModel(WeldedSinglySymmetricISection section) : base(section)
    {
    }

    /// <summary>
    /// The cast relies on the constructor accepting only a WeldedSinglySymmetricISection.
    /// </summary>
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        var weldedISection = (WeldedSinglySymmetricISection)Section;

        return new()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(weldedISection.h)),
            new( "Top flange width","bt", unitService.GeometryConverter.GetDisplayString(weldedISection.bt)),
            new( "Bottom flange width","bb", unitService.GeometryConverter.GetDisplayString(weldedISection.bb)),
            new( "Web thickness","tw", unitService.GeometryConverter.GetDisplayString(weldedISection.tw)),
            new( "Top flange thickness","tft", unitService.GeometryConverter.GetDisplayString(weldedISection.tft)),
            new( "Bottom flange thickness","tfb", unitService.GeometryConverter.GetDisplayString(weldedISection.tfb))
        };
    }
}
