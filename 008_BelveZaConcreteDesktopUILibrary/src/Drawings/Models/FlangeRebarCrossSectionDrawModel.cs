/*
 * Passes every argument unchanged to the base cross-section model, so only the type marks a bar as
 * a flange bar.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;

public class FlangeRebarCrossSectionDrawModel : RebarCrossSectionDrawModel
{
	public FlangeRebarCrossSectionDrawModel(double xCoordinate, double yCoordinate, double diameter, bool? rebarIsNotInUse = null)
		: base(xCoordinate, yCoordinate, diameter, rebarIsNotInUse)
	{
	}
}
