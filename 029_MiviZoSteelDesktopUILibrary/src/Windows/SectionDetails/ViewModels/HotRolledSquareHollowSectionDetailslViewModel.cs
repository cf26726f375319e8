/*
 * Builds the geometry rows of a hot-rolled square hollow section with the same five fields and
 * order as the rectangular variant: depth, width, thickness, and outer and inner corner radii.
 * Depth and width stay as two rows, each read from its own property, h and b.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	internal class HotRolledSquareHollowSectionDetailslViewModel : ISectionDetailViewModel
	{
		public HotRolledSquareHollowSectionDetailslViewModel(HotRolledSquareHollowSection section) : base(section)
		{
		}

		public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
		{
			// The cast matches the HotRolledSquareHollowSection passed to the constructor, and
			// every value goes through the geometry converter.
			HotRolledSquareHollowSection sectionModel = (HotRolledSquareHollowSection)Section;
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(sectionModel.h)),
				new SectionDetailListItemViewModel("Width", "b", unitService.GeometryConverter.GetDisplayString(sectionModel.b)),
				new SectionDetailListItemViewModel("Thickness", "t", unitService.GeometryConverter.GetDisplayString(sectionModel.t)),
				new SectionDetailListItemViewModel("Outer corner radius", "r_{o", unitService.GeometryConverter.GetDisplayString(sectionModel.ro)),
				new SectionDetailListItemViewModel("Inner corner radius", "r_{i", unitService.GeometryConverter.GetDisplayString(sectionModel.ri))
			};
		}
	}

}
