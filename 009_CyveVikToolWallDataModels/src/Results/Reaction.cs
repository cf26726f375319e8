/*
 * A force over the X1–X2 span; Y is computed as 0.0, so it is written to JSON but never read back.
 */
namespace CyveVik.Tool.Wall.DataModels.Results;

public class Reaction
{
    public double? X1 { get; set; }
    public double? X2 { get; set; }
    public double Y => 0.0;
    public double? Force { get; set; }
}
