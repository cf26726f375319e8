/*
 * Describes a rectangular stirrup by the X and Y limits of its outline and by its mandrel
 * diameter. The nominal bar diameter and the description are kept by the base model.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;

internal class RectangularStirrupsDrawModel : StirrupsDrawModel
{
	internal RectangularStirrupsDrawModel(
		double xMin,
		double xMax,
		double yMin,
		double yMax,
		double nominalDiameter,
		double mandrelDiameter,
		string? stirrupsDescription)
		: base(nominalDiameter, stirrupsDescription)
	{
		MandrelDiameter = mandrelDiameter;
		XMin = xMin;
		XMax = xMax;
		YMin = yMin;
		YMax = yMax;
	}

	/// <summary>
	/// This is the bend diameter, kept apart from the nominal bar diameter that the base model
	/// holds.
	/// </summary>
	internal double MandrelDiameter { get; }
	internal double XMin { get; }

	internal double XMax { get; }

	internal double YMin { get; }

	internal double YMax { get; }
}
