/*
 * StringerFxLoad applies a Force over an X1–X2 span at height Y, and StringerFyLoad applies one
 * over a Y1–Y2 span at position X.
 */
namespace CyveVik.Tool.Wall.DataModels;

public class StringerFxLoad
{
    public double? X1 { get; set; }
    public double? X2 { get; set; }
    public double? Y { get; set; }
    public double? Force { get; set; }
}

public class StringerFyLoad
{
    public double? X { get; set; }
    public double? Y1 { get; set; }
    public double? Y2 { get; set; }
    public double? Force { get; set; }
}
