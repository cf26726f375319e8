/*
 * Holds a bar's center coordinates and diameter for a section drawing, plus a not-in-use flag that
 * stays null unless it is given. The flag is internal, while the geometry is public.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
public class RebarCrossSectionDrawModel
{
	public RebarCrossSectionDrawModel(
		double xCoordinate,
		double yCoordinate,
		double diameter,
		bool? rebarIsNotInUse = null)
	{
		XCoordinate = xCoordinate;
		YCoordinate = yCoordinate;
		Diameter = diameter;
		RebarIsNotInUse = rebarIsNotInUse;
	}

	public double XCoordinate { get; }
	public double YCoordinate { get; }
	public double Diameter { get; }
	internal bool? RebarIsNotInUse { get; }
}
