/*
 * Produces the geometry rows for a cold-formed square hollow section. The constructor hands the
 * section to the ISectionDetailViewModel base. GetSectionGeometri casts Section back and formats
 * five values with the UnitService's GeometryConverter, returning them as label, symbol and text
 * rows.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class ColdFormedSquareHollowSectionDetailslViewModel : ISectionDetailViewModel
{
    public ColdFormedSquareHollowSectionDetailslViewModel(ColdFormedSquareHollowSection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        ColdFormedSquareHollowSection cast = (ColdFormedSquareHollowSection)Section;

        // Depth and width are read from the separate fields h and b, so the list always has both
        // rows and formats each one on its own.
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
