/*
 * Lists the geometry of a double welded channel. The section stored by the ISectionDetailViewModel
 * base is cast back in GetSectionGeometri. Its h, b, tw, tf and Spacing values are formatted with
 * the UnitService's GeometryConverter into label, symbol and text rows.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class DoubleWeldedChannelDetailslViewModel : ISectionDetailViewModel
{
    public DoubleWeldedChannelDetailslViewModel(DoubleWeldedChannel section) : base(section)
    {
    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        DoubleWeldedChannel cast = (DoubleWeldedChannel)Section;

        // There are no fillet or toe radius rows, so this list has five entries against seven for
        // the double hot-rolled parallel flange channel.
        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.h)),
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.b)),
            new("Web thickness", "t_{w", unitService.GeometryConverter.GetDisplayString(cast.tw)),
            new("Flange thickness", "t_{f", unitService.GeometryConverter.GetDisplayString(cast.tf)),
            new("Spacing", "s", unitService.GeometryConverter.GetDisplayString(cast.Spacing))
        };
    }
}
