/*
 * Fourth stage of a staged element builder: giving a cross-section leads to the final stage.
 */
using MelsaBex.Library.Models.CrossSections;

namespace MelsaBex.Library.Models
{
	public interface IElementBuilderStep4
	{
		public IElementBuilderFinalStep WithCrossSection(CrossSection crossSection);

	}
}
