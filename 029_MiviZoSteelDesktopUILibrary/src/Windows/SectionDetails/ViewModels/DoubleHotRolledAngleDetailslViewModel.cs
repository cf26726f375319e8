/*
 * Lists the geometry of a double hot-rolled angle for display. The ISectionDetailViewModel base
 * holds the section from the constructor, and GetSectionGeometri casts it back. It formats eight
 * values with the UnitService's GeometryConverter: the two overall sizes, thickness and toe radius
 * for each flange, the root fillet radius and the spacing.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class DoubleHotRolledAngleDetailslViewModel : ISectionDetailViewModel
{
    public DoubleHotRolledAngleDetailslViewModel(DoubleHotRolledAngle section) : base(section)
    {
    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        // Section holds the DoubleHotRolledAngle passed to the constructor, so this cast matches
        // what was stored.
        DoubleHotRolledAngle cast = (DoubleHotRolledAngle)Section;

        // The HoizontalFlangeThickness row comes before VerticalFlangeThickness, but the toe
        // radius rows run vertical first; the returned list keeps exactly this order, with Spacing
        // last.
        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.Depth)),
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.Width)),
            new("Hoizontal flange thickness", "t_{h", unitService.GeometryConverter.GetDisplayString(cast.HoizontalFlangeThickness)),
            new("Vertical flange thickness", "t_{b", unitService.GeometryConverter.GetDisplayString(cast.VerticalFlangeThickness)),
            new("Root fillet radius", "r_{1", unitService.GeometryConverter.GetDisplayString(cast.RootFilletRadius)),
            new("Vertical flange toe radius", "r_{b", unitService.GeometryConverter.GetDisplayString(cast.VerticalFlangeToeRadius)),
            new("Hoizontal flange toe radius", "r_{h", unitService.GeometryConverter.GetDisplayString(cast.HoizontalFlangeToeRadius)),
            new("Spacing", "s", unitService.GeometryConverter.GetDisplayString(cast.Spacing))
        };
    }
}
