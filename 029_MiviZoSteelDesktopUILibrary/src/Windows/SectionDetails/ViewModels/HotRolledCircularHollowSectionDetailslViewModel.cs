/*
 * Builds two geometry rows, diameter and wall thickness, for a hot-rolled circular hollow section,
 * both formatted as lengths by the UnitService geometry converter.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	internal class HotRolledCircularHollowSectionDetailslViewModel : ISectionDetailViewModel
	{
		public HotRolledCircularHollowSectionDetailslViewModel(HotRolledCircularHollowSection section) : base(section)
		{
		}

		public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
		{
			// Section holds the object given to the typed constructor, so this cast matches it.
			// The short names d and t are the model's own properties.
			HotRolledCircularHollowSection sectionModel = (HotRolledCircularHollowSection)Section;
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Diameter", "d", unitService.GeometryConverter.GetDisplayString(sectionModel.d)),
				new SectionDetailListItemViewModel("Thickness", "t", unitService.GeometryConverter.GetDisplayString(sectionModel.t)),
			};
		}
	}

}
