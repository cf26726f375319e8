/*
 * A load at (X, Y) with separate Fx and Fy force components.
 */
namespace CyveVik.Tool.Wall.DataModels;

public class PointLoad
{
    public double? X { get; set; }
    public double? Y { get; set; }
    public double? ForceFx { get; set; }
    public double? ForceFy { get; set; }
}
