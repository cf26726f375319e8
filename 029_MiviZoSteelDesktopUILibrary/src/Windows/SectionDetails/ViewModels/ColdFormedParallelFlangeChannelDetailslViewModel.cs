/*
 * Turns a cold-formed parallel flange channel into display rows. The ISectionDetailViewModel base
 * keeps the section given to the constructor. GetSectionGeometri casts Section back to its
 * concrete type and formats five dimensions with the UnitService's GeometryConverter. It returns
 * them as label, symbol and text triples in a fixed order.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class ColdFormedParallelFlangeChannelDetailslViewModel : ISectionDetailViewModel
{
    public ColdFormedParallelFlangeChannelDetailslViewModel(ColdFormedParallelFlangeChannel section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        ColdFormedParallelFlangeChannel cast = (ColdFormedParallelFlangeChannel)Section;

        // Each value is formatted once, when this method runs, so the strings reflect the unit
        // settings at that moment; after a unit change the list has to be built again to show new
        // text.
        return new List<SectionDetailListItemViewModel>
        {
            new("Depth", "h", unitService.GeometryConverter.GetDisplayString(cast.h)),
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.b)),
            new("Thickness", "t", unitService.GeometryConverter.GetDisplayString(cast.t)),
            new("Inner corner radius", "r_{i", unitService.GeometryConverter.GetDisplayString(cast.ri)),
            new("Outer corner radius", "r_{o", unitService.GeometryConverter.GetDisplayString(cast.ro)),
        };
    }
}
