/*
 * A stringer segment from (X1, Y1) to (X2, Y2) in the calculation result.
 */
namespace CyveVik.Tool.Wall.DataModels.Results;

public class Stringer
{
    public double? X1 { get; set; }
    public double? X2 { get; set; }
    public double? Y1 { get; set; }
    public double? Y2 { get; set; }
}
