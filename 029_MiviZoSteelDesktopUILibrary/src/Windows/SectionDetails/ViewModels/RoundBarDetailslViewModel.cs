/*
 * Shows a round bar's single dimension, its diameter, formatted as a length for the section detail
 * view.
 */
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class RoundBarDetailslViewModel : ISectionDetailViewModel
{
    public RoundBarDetailslViewModel(RoundBar section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // The cast relies on the constructor, which accepts only a RoundBar.
        var roundBar = (RoundBar)Section;

        return new List<SectionDetailListItemViewModel>()
        {
            new( "Diameter","d", unitService.GeometryConverter.GetDisplayString(roundBar.d))
        };
    }
}
