/*
 * Supplies the geometry rows for an HSQHSection. The constructor hands the section to the shared
 * base, and GetSectionGeometri casts it back and formats each dimension through the UnitService
 * geometry converter. The section-wide parameter rows come unchanged from the base class's
 * GetSectionParameters.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	internal class HSQHSectionDetailslViewModel : ISectionDetailViewModel
	{
		public HSQHSectionDetailslViewModel(HSQHSection section) : base(section)
		{
		}

		public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
		{
			// This cast matches for any non-null section, because Section is set only by the base
			// constructor from the typed argument above. A null section passes the cast and then
			// throws on the first property read.
			HSQHSection sectionModel = (HSQHSection)Section;
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Height", "h", unitService.GeometryConverter.GetDisplayString(sectionModel.Height)),
				new SectionDetailListItemViewModel("Top flange width", "b_{top", unitService.GeometryConverter.GetDisplayString(sectionModel.TopFlangeWidth)),
				new SectionDetailListItemViewModel("Bottom flange width", "b_{bot", unitService.GeometryConverter.GetDisplayString(sectionModel.BottomFlangeWidth)),
				new SectionDetailListItemViewModel("Top flange thickness", "t_{f,top", unitService.GeometryConverter.GetDisplayString(sectionModel.TopFlangeThickness)),
				new SectionDetailListItemViewModel("Bottom flange thickness", "t_{f,bot", unitService.GeometryConverter.GetDisplayString(sectionModel.BottomFlangeThickness)),
				new SectionDetailListItemViewModel("Web thickness", "t_{w", unitService.GeometryConverter.GetDisplayString(sectionModel.WebThickness)),
				new SectionDetailListItemViewModel("Bottom left flange width", "b_{left", unitService.GeometryConverter.GetDisplayString(sectionModel.BottomLeftFlangeWidth)),
			};
		}
	}
}
