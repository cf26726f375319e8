/*
 * Adds no data of its own to the base description model, so only the type sets flange descriptions
 * apart from others.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;

internal class FlangeLongitudinalRebarDescriptionDrawModel : LongitudinalRebarDescriptionDrawModel
{
	internal FlangeLongitudinalRebarDescriptionDrawModel(string? description, double yCoordinate) : base(description, yCoordinate)
	{
	}
}
