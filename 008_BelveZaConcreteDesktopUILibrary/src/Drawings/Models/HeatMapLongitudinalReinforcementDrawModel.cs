/*
 * Describes one longitudinal bar for the heat map by its center, its diameter and its Theta value.
 * Unlike a concrete sample it also carries a size, and every value is fixed once constructed.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
internal class HeatMapLongitudinalReinforcementDrawModel
{
	internal HeatMapLongitudinalReinforcementDrawModel(double xCoordinate, double yCoordinate, double diameter, double theta)
	{
		XCoordinate = xCoordinate;
		YCoordinate = yCoordinate;
		Diameter = diameter;
		Theta = theta;
	}

	internal double XCoordinate { get; }
	internal double YCoordinate { get; }
	internal double Diameter { get; }
	internal double Theta { get; }
}
