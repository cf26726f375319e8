/*
 * Carries the outer diameter of a round stirrup, while the bar diameter and the description are
 * passed on to the base model.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;

internal class CircularStirrupsDrawModel : StirrupsDrawModel
{
	public CircularStirrupsDrawModel(double outerDiameter, double nominalDiameter, string? description)
		: base(nominalDiameter, description)
	{
		OuterDiameter = outerDiameter;
	}

	public double OuterDiameter { get; }
}
