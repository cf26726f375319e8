/*
 * Builds the geometry rows for a double hot-rolled parallel flange channel. The constructor stores
 * the section in the ISectionDetailViewModel base. GetSectionGeometri casts Section back and
 * formats seven values with the UnitService's GeometryConverter: depth, width, web and flange
 * thickness, root fillet and toe radius, and spacing.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class DoubleHotRolledParallelFlangeChannelDetailslViewModel : ISectionDetailViewModel
{
    public DoubleHotRolledParallelFlangeChannelDetailslViewModel(DoubleHotRolledParallelFlangeChannel section) : base(section)
    {
    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        DoubleHotRolledParallelFlangeChannel cast = (DoubleHotRolledParallelFlangeChannel)Section;

        // The rows for the single channel's shape come first and Spacing comes last. Every row,
        // Spacing included, is formatted with the same GeometryConverter.
        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.h)),
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.b)),
            new("Web thickness", "t_{w", unitService.GeometryConverter.GetDisplayString(cast.tw)),
            new("Flange thickness", "t_{f", unitService.GeometryConverter.GetDisplayString(cast.tf)),
            new("Root fillet radius", "r_{1", unitService.GeometryConverter.GetDisplayString(cast.r1)),
            new("Toe radius", "r_{2", unitService.GeometryConverter.GetDisplayString(cast.r2)),
            new("Spacing", "s", unitService.GeometryConverter.GetDisplayString(cast.Spacing))
        };
    }
}
