/*
 * Lists the geometry of a single hot-rolled angle. The ISectionDetailViewModel base holds the
 * section from the constructor, and GetSectionGeometri casts it back. It formats seven values with
 * the UnitService's GeometryConverter: depth, width, the thickness and toe radius of each flange,
 * and the root fillet radius.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class HotRolledAngleDetailslViewModel : ISectionDetailViewModel
{
    public HotRolledAngleDetailslViewModel(HotRolledAngle section) : base(section)
    {
    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        // Section holds the HotRolledAngle given to the constructor, so this cast matches the
        // stored object.
        HotRolledAngle cast = (HotRolledAngle)Section;

        // The rows match the double hot-rolled angle list in the same order, without the Spacing
        // row; horizontal thickness comes before vertical, while vertical toe radius comes before
        // horizontal.
        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.Depth)),
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.Width)),
            new("Hoizontal flange thickness", "t_{h", unitService.GeometryConverter.GetDisplayString(cast.HoizontalFlangeThickness)),
            new("Vertical flange thickness", "t_{b", unitService.GeometryConverter.GetDisplayString(cast.VerticalFlangeThickness)),
            new("Root fillet radius", "r_{1", unitService.GeometryConverter.GetDisplayString(cast.RootFilletRadius)),
            new("Vertical flange toe radius", "r_{b", unitService.GeometryConverter.GetDisplayString(cast.VerticalFlangeToeRadius)),
            new("Hoizontal flange toe radius", "r_{h", unitService.GeometryConverter.GetDisplayString(cast.HoizontalFlangeToeRadius))
        };
    }
}
