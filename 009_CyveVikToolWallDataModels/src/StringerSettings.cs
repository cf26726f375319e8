/*
 * Holds two opening flags, X and Y distances and user coordinate lists; the converters fall back
 * to true, false, 1, 5 and empty lists.
 */
namespace CyveVik.Tool.Wall.DataModels;

public class StringerSettings
{
    public bool? XOpening { get; set; }
    public bool? YOpening { get; set; }

    public double? XDistance { get; set; }
    public double? YDistance { get; set; }

    public List<double>? UserXValues { get; set; }
    public List<double>? UserYValues { get; set; }
}
