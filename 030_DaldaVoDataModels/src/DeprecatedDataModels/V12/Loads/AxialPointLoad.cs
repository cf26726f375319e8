/*
 * One axial point load: its position, its value, its eccentricities in Y and Z, and a free
 * comment.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Loads;

internal class AxialPointLoad
{
    public double? Location { get; set; } = null;
    public double? Load { get; set; } = null;
    public double? EccentricityY { get; set; } = null;
    public double? EccentricityZ { get; set; } = null;
    public string? Comment { get; set; }
}
