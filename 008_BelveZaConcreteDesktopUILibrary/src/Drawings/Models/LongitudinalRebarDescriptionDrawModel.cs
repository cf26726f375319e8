/*
 * Pairs an optional description text with a Y coordinate only; no X is stored, so the model fixes
 * just the vertical position.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;

internal class LongitudinalRebarDescriptionDrawModel
{
	internal LongitudinalRebarDescriptionDrawModel(string? description, double yCoordinate)
	{
		Description = description;
		YCoordinate = yCoordinate;
	}

	internal string? Description { get; }
	internal double YCoordinate { get; }
}
