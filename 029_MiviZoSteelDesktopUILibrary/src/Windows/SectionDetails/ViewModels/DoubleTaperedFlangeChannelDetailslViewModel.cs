/*
 * Builds the geometry rows for a double tapered flange channel. The section given to the
 * constructor is held by the ISectionDetailViewModel base and cast back in GetSectionGeometri.
 * Seven values go through the UnitService's GeometryConverter, and the flange slope goes through
 * its SlopeConverter. Each becomes a label, symbol and text row.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class DoubleTaperedFlangeChannelDetailslViewModel : ISectionDetailViewModel
{
    public DoubleTaperedFlangeChannelDetailslViewModel(DoubleTaperedFlangeChannel section) : base(section)
    {
    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        // Section holds the DoubleTaperedFlangeChannel passed to the constructor, which is why
        // this cast matches.
        DoubleTaperedFlangeChannel cast = (DoubleTaperedFlangeChannel)Section;

        // Flange slope is the only row formatted with SlopeConverter rather than
        // GeometryConverter, so its text follows the slope unit setting instead of the geometry
        // one. No web thickness row is listed.
        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.h)),
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.b)),
            new("Flange thickness", "t_{f", unitService.GeometryConverter.GetDisplayString(cast.tf)),
            new("Root fillet radius", "r_{1", unitService.GeometryConverter.GetDisplayString(cast.r1)),
            new("Toe radius", "r_{2", unitService.GeometryConverter.GetDisplayString(cast.r2)),
            new("Distance", "b_{1", unitService.GeometryConverter.GetDisplayString(cast.b1)),
            new("Flange slope", "s_{f", unitService.SlopeConverter.GetDisplayString(cast.sf)),
            new("Spacing", "s", unitService.GeometryConverter.GetDisplayString(cast.Spacing))
        };
    }
}
