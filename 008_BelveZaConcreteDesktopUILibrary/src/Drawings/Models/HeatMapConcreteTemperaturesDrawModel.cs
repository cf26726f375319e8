/*
 * Holds one concrete sample for the heat map: a point in the section and its Theta value, all
 * read-only once constructed.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
internal class HeatMapConcreteTemperaturesDrawModel
{
	internal HeatMapConcreteTemperaturesDrawModel(double xCoordinate, double yCoordinate, double theta)
	{
		XCoordinate = xCoordinate;
		YCoordinate = yCoordinate;
		Theta = theta;
	}

	internal double XCoordinate { get; }
	internal double YCoordinate { get; }

	internal double Theta { get; }
}
