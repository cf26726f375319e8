using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;

internal class ParallelFlangeISectionDetailslViewModel : ISectionDetailViewModel
{
    public ParallelFlangeISectionDetailslViewModel(ParallelFlangeISection section) : base(section)
    {
    }

    public override List<SectionDetailListItemViewModel> GetSectionGeometri(Services.UnitService unitService)
    {
        // The constructor accepts only a ParallelFlangeISection and passes it to the base, so this
        // cast expects Section to still be that object. Any other type would throw
        // InvalidCastException.
        var parallelISection = (ParallelFlangeISection)Section;
        return new List<SectionDetailListItemViewModel>()
        {
            new( "Depth","h", unitService.GeometryConverter.GetDisplayString(parallelISection.h)),
            new( "Width","b", unitService.GeometryConverter.GetDisplayString(parallelISection.b)),
            new( "Web thickness","t_{w", unitService.GeometryConverter.GetDisplayString(parallelISection.tw)),
            new( "Flange thickness","t_{f", unitService.GeometryConverter.GetDisplayString(parallelISection.tf)),
            new( "Root fillet radius","r_{1", unitService.GeometryConverter.GetDisplayString(parallelISection.r1)),
            new( "Toe radius","r_{2", unitService.GeometryConverter.GetDisplayString(parallelISection.r2)),
        };
    }
}
