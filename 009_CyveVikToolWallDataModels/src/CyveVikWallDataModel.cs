/*
 * Holds the current wall input: size, stringer edge distances, openings, stringer settings, load
 * combinations, anchorage and documentation options. Each value is nullable so the V1 and V2
 * converters can put in defaults when a value is missing.
 */
namespace CyveVik.Tool.Wall.DataModels;

public class CyveVikWallDataModel : ISaveableCyveVikWallModel
{
    /// <summary>
    /// Fixed at 3 and written to JSON; the loader reads it back to choose how to deserialize the
    /// file.
    /// </summary>
    public int Version { get; } = 3;

    public double? Width { get; set; }
    public double? Height { get; set; }

    public double? StringerDistanceLeft { get; set; }
    public double? StringerDistanceTop { get; set; }
    public double? StringerDistanceRight { get; set; }
    public double? StringerDistanceBottom { get; set; }

    public List<Opening>? Openings { get; set; }
    public StringerSettings? StringerSettings { get; set; }
    public List<LoadCombination>? LoadCombinations { get; set; }

    public bool? CalculateReaction { get; set; }

    public double? MaxCompression { get; set; }

    public double? XDistanceLeftAnchorage { get; set; }
    public double? XDistanceRightAnchorage { get; set; }

    public DocumentationSettings? DocumentationSettings { get; set; }
}
