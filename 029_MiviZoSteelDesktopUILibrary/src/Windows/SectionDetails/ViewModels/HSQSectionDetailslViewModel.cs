/*
 * Supplies the geometry rows for an HSQSection the same way the HSQH variant does, but without the
 * bottom left flange width row, so it returns six rows instead of seven. Every value is formatted
 * with the geometry converter.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels
{
	internal class HSQSectionDetailslViewModel : ISectionDetailViewModel
	{
		public HSQSectionDetailslViewModel(HSQSection section) : base(section)
		{
		}

		public override List<SectionDetailListItemViewModel> GetSectionGeometri(UnitService unitService)
		{
			HSQSection sectionModel = (HSQSection)Section;
			// A new list is built on every call, so callers may change it freely. Values are read
			// at call time, so a later call reflects the section and converters as they are then.
			return new List<SectionDetailListItemViewModel>()
			{
				new SectionDetailListItemViewModel("Height", "h", unitService.GeometryConverter.GetDisplayString(sectionModel.Height)),
				new SectionDetailListItemViewModel("Top flange width", "b_{top", unitService.GeometryConverter.GetDisplayString(sectionModel.TopFlangeWidth)),
				new SectionDetailListItemViewModel("Bottom flange width", "b_{bot", unitService.GeometryConverter.GetDisplayString(sectionModel.BottomFlangeWidth)),
				new SectionDetailListItemViewModel("Top flange thickness", "t_{f,top", unitService.GeometryConverter.GetDisplayString(sectionModel.TopFlangeThickness)),
				new SectionDetailListItemViewModel("Bottom flange thickness", "t_{f,bot", unitService.GeometryConverter.GetDisplayString(sectionModel.BottomFlangeThickness)),
				new SectionDetailListItemViewModel("Web thickness", "t_{w", unitService.GeometryConverter.GetDisplayString(sectionModel.WebThickness))
			};
		}
	}
}
