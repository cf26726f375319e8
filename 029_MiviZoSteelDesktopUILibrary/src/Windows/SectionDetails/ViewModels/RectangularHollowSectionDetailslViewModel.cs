/*
 * Lists the geometry of a rectangular hollow section for the detail view: depth, width, wall
 * thickness, and outer and inner corner radii. All five are formatted as lengths by the geometry
 * converter.
 */
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class RectangularHollowSectionDetailslViewModel : ISectionDetailViewModel
{
    public RectangularHollowSectionDetailslViewModel(RectangularHollowSection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // Only a RectangularHollowSection can reach the base through this constructor, which is
        // what this cast expects. The rows are rebuilt on each call, so a change of display unit
        // shows up on the next call.
        var rectangularHollowSection = (RectangularHollowSection)Section;

        return new List<SectionDetailListItemViewModel>()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(rectangularHollowSection.h)),
            new( "Width","b", unitService.GeometryConverter.GetDisplayString(rectangularHollowSection.b)),
            new( "Thickness","t", unitService.GeometryConverter.GetDisplayString(rectangularHollowSection.t)),
            new( "Outer corner radius","r_{o", unitService.GeometryConverter.GetDisplayString(rectangularHollowSection.ro)),
            new( "Inner corner radius","r_{i", unitService.GeometryConverter.GetDisplayString(rectangularHollowSection.ri)),
        };
    }
}
