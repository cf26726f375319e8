/*
 * Lists the dimensions of a tapered flange channel for the detail view. Lengths go through the
 * geometry converter, while the flange slope goes through the slope converter. No web thickness
 * row is produced for this section type.
 */
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class TaperedFlangeChannelDetailslViewModel : ISectionDetailViewModel
{
    public TaperedFlangeChannelDetailslViewModel(TaperedFlangeChannel section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // The cast expects Section to be the TaperedFlangeChannel given to the constructor.
        var taperedFlangeChannel = (TaperedFlangeChannel)Section;
        // The rows are built in the order they will appear in the returned list. Only the last row
        // uses SlopeConverter, because sf is a slope rather than a length.
        return new List<SectionDetailListItemViewModel>()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(taperedFlangeChannel.h)),
            new( "Width","b", unitService.GeometryConverter.GetDisplayString(taperedFlangeChannel.b)),
            new( "Flange thickness","t_{f", unitService.GeometryConverter.GetDisplayString(taperedFlangeChannel.tf)),
            new( "Root fillet radius","r_{1", unitService.GeometryConverter.GetDisplayString(taperedFlangeChannel.r1)),
            new( "Toe radius","r_{2", unitService.GeometryConverter.GetDisplayString(taperedFlangeChannel.r2)),
            new( "Distance","b_{1", unitService.GeometryConverter.GetDisplayString(taperedFlangeChannel.b1)),
            new( "Flange slope","s_{f", unitService.SlopeConverter.GetDisplayString(taperedFlangeChannel.sf))
        };
    }
}
