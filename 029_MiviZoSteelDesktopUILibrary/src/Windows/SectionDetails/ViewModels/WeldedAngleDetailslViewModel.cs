/*
 * Lists the dimensions of a welded angle for the detail view: depth, width, and the thicknesses of
 * its vertical and horizontal legs, all formatted as lengths.
 */
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class WeldedAngleDetailslViewModel : ISectionDetailViewModel
{
    public WeldedAngleDetailslViewModel(WeldedAngle section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        var weldedAngle = (WeldedAngle)Section;

        return new()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(((MiviZo.Steel.Library.Models.Sections.Section)weldedAngle).Depth)),
            new( "Width","b", unitService.GeometryConverter.GetDisplayString(weldedAngle.Width)),
            new( "Vertical flange thickness","t_{b", unitService.GeometryConverter.GetDisplayString(weldedAngle.VerticalFlangeThickness)),
            new( "Hoizontal flange thickness","t_{h", unitService.GeometryConverter.GetDisplayString(weldedAngle.HoizontalFlangeThickness)),
        };
    }
}
