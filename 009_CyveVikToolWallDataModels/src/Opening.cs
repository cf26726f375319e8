/*
 * Describes an opening by its X1–X2 and Y1–Y2 bounds plus its own stringer edge distances; the
 * converters default these to 0.0 and 0.05.
 */
namespace CyveVik.Tool.Wall.DataModels;

public class Opening
{
    public double? X1 { get; set; }
    public double? X2 { get; set; }
    public double? Y1 { get; set; }
    public double? Y2 { get; set; }
    public double? StringerDistanceLeft { get; set; }
    public double? StringerDistanceTop { get; set; }
    public double? StringerDistanceRight { get; set; }
    public double? StringerDistanceBottom { get; set; }
}
