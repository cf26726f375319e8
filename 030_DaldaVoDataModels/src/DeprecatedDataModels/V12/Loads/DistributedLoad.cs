/*
 * One distributed load between a start and an end location. It holds a single axial value,
 * separate start and end values in Y and in Z, and a free comment.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Loads;

internal class DistributedLoad
{
    public double? StartLocation { get; set; } = null;
    public double? EndLocation { get; set; } = null;
    public double? AxialLoad { get; set; } = null;
    public double? StartLoadY { get; set; } = null;
    public double? EndLoadY { get; set; } = null;
    public double? StartLoadZ { get; set; } = null;
    public double? EndLoadZ { get; set; } = null;
    public string? Comment { get; set; }
}
