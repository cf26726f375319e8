/*
 * Produces six geometry rows for a hot-rolled parallel flange channel: depth, width, web and
 * flange thickness, root fillet radius and toe radius. The constructor only forwards the section
 * to the base class, whose GetSectionParameters supplies the area, inertia and modulus rows.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	internal class HotRolledParallelFlangeChannelDetailslViewModel : ISectionDetailViewModel
	{
		public HotRolledParallelFlangeChannelDetailslViewModel(HotRolledParallelFlangeChannel section) : base(section)
		{
		}

		public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
		{
			// The downcast matches the typed constructor argument. tw and tf feed the web and
			// flange thickness rows, in that order.
			HotRolledParallelFlangeChannel sectionModel = (HotRolledParallelFlangeChannel)Section;
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(sectionModel.h)),
				new SectionDetailListItemViewModel("Width", "b", unitService.GeometryConverter.GetDisplayString(sectionModel.b)),
				new SectionDetailListItemViewModel("Web thickness", "t_{w", unitService.GeometryConverter.GetDisplayString(sectionModel.tw)),
				new SectionDetailListItemViewModel("Flange thickness", "t_{f", unitService.GeometryConverter.GetDisplayString(sectionModel.tf)),
				new SectionDetailListItemViewModel("Root fillet radius", "r_{1", unitService.GeometryConverter.GetDisplayString(sectionModel.r1)),
				new SectionDetailListItemViewModel("Toe radius", "r_{2", unitService.GeometryConverter.GetDisplayString(sectionModel.r2)),
			};
		}
	}

}
