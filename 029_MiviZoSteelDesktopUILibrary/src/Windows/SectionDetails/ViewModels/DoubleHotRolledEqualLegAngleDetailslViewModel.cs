/*
 * Builds the display rows for a double hot-rolled equal leg angle. The section is kept by the
 * ISectionDetailViewModel base and cast back in GetSectionGeometri. That method then formats h, t,
 * r1 to r4 through the UnitService's GeometryConverter into label, symbol and text rows.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class DoubleHotRolledEqualLegAngleDetailslViewModel : ISectionDetailViewModel
{
    public DoubleHotRolledEqualLegAngleDetailslViewModel(DoubleHotRolledEqualLegAngle section) : base(section)
    {
    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        DoubleHotRolledEqualLegAngle cast = (DoubleHotRolledEqualLegAngle)Section;

        // Only h is listed, with no width row. The three Toe radius rows share one label and
        // differ only in symbol and in the field read: r2, r3 or r4.
        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.h)),
            new("Thickness", "t", unitService.GeometryConverter.GetDisplayString(cast.t)),
            new("Root fillet radius", "r_{1", unitService.GeometryConverter.GetDisplayString(cast.r1)),
            new("Toe radius", "r_{2", unitService.GeometryConverter.GetDisplayString(cast.r2)),
            new("Toe radius", "r_{3", unitService.GeometryConverter.GetDisplayString(cast.r3)),
            new("Toe radius", "r_{4", unitService.GeometryConverter.GetDisplayString(cast.r4)),
        };
    }
}
