/*
 * Lists six geometry values of a hot-rolled equal leg angle: one depth, one thickness and four
 * radii, each turned into a display string by the geometry converter. The other section properties
 * come from the inherited GetSectionParameters.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	internal class HotRolledEqualLegAngleDetailslViewModel : ISectionDetailViewModel
	{
		public HotRolledEqualLegAngleDetailslViewModel(HotRolledEqualLegAngle section) : base(section)
		{
		}

		public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
		{
			HotRolledEqualLegAngle sectionModel = (HotRolledEqualLegAngle)Section;
			// Callers receive the rows in the order written here: depth, thickness, then r1 to r4.
			// Each GetDisplayString call reads the model at the moment this method runs.
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Depth", "h", unitService.GeometryConverter.GetDisplayString(sectionModel.h)),
				new SectionDetailListItemViewModel("Thickness", "t", unitService.GeometryConverter.GetDisplayString(sectionModel.t)),
				new SectionDetailListItemViewModel("Root fillet radius", "r_{1", unitService.GeometryConverter.GetDisplayString(sectionModel.r1)),
				new SectionDetailListItemViewModel("Toe radius", "r_{2", unitService.GeometryConverter.GetDisplayString(sectionModel.r2)),
				new SectionDetailListItemViewModel("Toe radius", "r_{3", unitService.GeometryConverter.GetDisplayString(sectionModel.r3)),
				new SectionDetailListItemViewModel("Toe radius", "r_{4", unitService.GeometryConverter.GetDisplayString(sectionModel.r4)),
			};
		}
	}

}
