/*
 * Lists the dimensions of a tapered T section through its named properties. Widths, thicknesses
 * and the three radii are formatted as lengths, and the flange and web slopes as slopes.
 */
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class TaperedTSectionDetailslViewModel : ISectionDetailViewModel
{
    public TaperedTSectionDetailslViewModel(TaperedTSection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // The cast expects Section to be the TaperedTSection passed to the constructor.
        var taperedTSection = (TaperedTSection)Section;

        // Depth is read through a cast to the Section type, so the call binds to the Depth
        // declared there rather than to any member of that name on the derived type. Two rows
        // share a label and are told apart only by their symbols.
        return new()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(((MiviZo.Steel.Library.Models.Sections.Section)taperedTSection).Depth)),
            new( "Width","b", unitService.GeometryConverter.GetDisplayString(taperedTSection.Width)),
            new( "Web thickness","t_{w", unitService.GeometryConverter.GetDisplayString(taperedTSection.WebThickness)),
            new( "Flange thickness","t_{f", unitService.GeometryConverter.GetDisplayString(taperedTSection.FlangeThickness)),
            new( "Root fillet radius","r_{1", unitService.GeometryConverter.GetDisplayString(taperedTSection.RootFilletRadius)),
            new( "Toe radius","r_{2", unitService.GeometryConverter.GetDisplayString(taperedTSection.FlangeToeRadius)),
            new( "Toe radius","r_{3", unitService.GeometryConverter.GetDisplayString(taperedTSection.WebToeRadius)),
            new( "Flange slope","s_{f", unitService.SlopeConverter.GetDisplayString(taperedTSection.FlangeSlope)),
            new( "Web slope","s_{w", unitService.SlopeConverter.GetDisplayString(taperedTSection.WebSlope))
        };
    }
}
