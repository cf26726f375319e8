/*
 * One point load at a location, with forces in Z and Y, moments about Z and Y, and a free comment.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Loads;

internal class PointLoad
{
    public double? Location { get; set; } = null;
    public double? LoadZ { get; set; } = null;
    public double? LoadY { get; set; } = null;
    public double? MomentZ { get; set; } = null;
    public double? MomentY { get; set; } = null;
    public string? Comment { get; set; }
}
