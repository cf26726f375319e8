/*
 * Lists the geometry of a double welded angle. The ISectionDetailViewModel base keeps the section
 * from the constructor. GetSectionGeometri casts it back and formats five values with the
 * UnitService's GeometryConverter into label, symbol and text rows: depth, width, the two flange
 * thicknesses and the spacing.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class DoubleWeldedAngleDetailslViewModel : ISectionDetailViewModel
{
    public DoubleWeldedAngleDetailslViewModel(DoubleWeldedAngle section) : base(section)
    {
    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        DoubleWeldedAngle cast = (DoubleWeldedAngle)Section;

        // No radius rows are listed here, and VerticalFlangeThickness comes before
        // HoizontalFlangeThickness, the reverse of the hot-rolled angle lists.
        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.Depth)),
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.Width)),
            new("Vertical flange thickness", "t_{b", unitService.GeometryConverter.GetDisplayString(cast.VerticalFlangeThickness)),
            new("Hoizontal flange thickness", "t_{h", unitService.GeometryConverter.GetDisplayString(cast.HoizontalFlangeThickness)),
            new("Spacing", "s", unitService.GeometryConverter.GetDisplayString(cast.Spacing))
        };
    }
}
