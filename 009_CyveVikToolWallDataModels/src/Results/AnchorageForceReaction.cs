/*
 * A result value: a force at a point (X, Y), with every field nullable.
 */
namespace CyveVik.Tool.Wall.DataModels.Results;

public class AnchorageForceReaction
{
    public double? X { get; set; }
    public double? Y { get; set; }
    public double? Force { get; set; }
}
