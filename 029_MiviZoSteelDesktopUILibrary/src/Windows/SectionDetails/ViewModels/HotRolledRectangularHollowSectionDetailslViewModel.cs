/*
 * Builds five geometry rows for a hot-rolled rectangular hollow section: depth, width, wall
 * thickness, and the outer and inner corner radii, each formatted by the UnitService geometry
 * converter. Section parameters come from the inherited base method.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	internal class HotRolledRectangularHollowSectionDetailslViewModel : ISectionDetailViewModel
	{
		public HotRolledRectangularHollowSectionDetailslViewModel(HotRolledRectangularHollowSection section) : base(section)
		{
		}

		public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
		{
			HotRolledRectangularHollowSection sectionModel = (HotRolledRectangularHollowSection)Section;
			// Depth and width are separate rows, read from h and b independently. A new list is
			// returned on every call.
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(sectionModel.h)),
				new SectionDetailListItemViewModel("Width", "b", unitService.GeometryConverter.GetDisplayString(sectionModel.b)),
				new SectionDetailListItemViewModel("Thickness", "t", unitService.GeometryConverter.GetDisplayString(sectionModel.t)),
				new SectionDetailListItemViewModel("Outer corner radius", "r_{o", unitService.GeometryConverter.GetDisplayString(sectionModel.ro)),
				new SectionDetailListItemViewModel("Inner corner radius", "r_{i", unitService.GeometryConverter.GetDisplayString(sectionModel.ri)),
			};
		}
	}

}
