/*
 * A Force spread from X1 to X2 at height Y; the converters leave a null Y as null.
 */
namespace CyveVik.Tool.Wall.DataModels;

public class UniformLoad
{
    public double? X1 { get; set; }
    public double? X2 { get; set; }
    public double? Y { get; set; }
    public double? Force { get; set; }
}
