/*
 * Returns the width and thickness of the FlatBar held by the ISectionDetailViewModel base, each
 * formatted with the UnitService's GeometryConverter.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;


namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
internal class FlatBarDetailslViewModel : ISectionDetailViewModel
{
    public FlatBarDetailslViewModel(FlatBar section) : base(section)
    {
    }
    public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
    {
        // The constructor accepts only a FlatBar, so Section can be cast back to it here.
        FlatBar cast = (FlatBar)Section;

        return new List<SectionDetailListItemViewModel>
        {
            new("Width", "b", unitService.GeometryConverter.GetDisplayString(cast.b)),
            new("Thickness", "t", unitService.GeometryConverter.GetDisplayString(cast.t)),
        };
    }
}
