/*
 * Builds the rows that show a cold-formed angle's geometry. The constructor passes the section to
 * the ISectionDetailViewModel base. GetSectionGeometri reads it back through Section, formats four
 * dimensions with the GeometryConverter of the given UnitService, and returns each one as a label,
 * symbol and display-text row.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class ColdFormedAngleDetailsViewModel : ISectionDetailViewModel 
{
    public ColdFormedAngleDetailsViewModel(ColdFormedAngle section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        // The constructor accepts only a ColdFormedAngle, so this cast holds as long as Section
        // still refers to the object handed in there.
        ColdFormedAngle cast = (ColdFormedAngle)Section;

        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.Depth)),
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.Width)),
            new("Thickness", "t", unitService.GeometryConverter.GetDisplayString(cast.Thickness)),
            new("Inner corner radius", "r_{i", unitService.GeometryConverter.GetDisplayString(cast.InnerCornerRadius))
        };
    }
}
