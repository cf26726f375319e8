/*
 * Same shape as Reaction: a force over X1–X2, with Y fixed at 0.0 and never settable.
 */
namespace CyveVik.Tool.Wall.DataModels.Results;

public class StringerReaction
{
    public double? X1 { get; set; }
    public double? X2 { get; set; }
    public double Y => 0.0;
    public double? Force { get; set; }
}
