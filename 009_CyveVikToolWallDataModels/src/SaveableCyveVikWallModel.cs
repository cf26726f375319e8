/*
 * A minimal view that reads only Version from a saved file, so the loader can choose which full
 * model type to deserialize.
 */
namespace CyveVik.Tool.Wall.DataModels;

internal class SaveableCyveVikWallModel : ISaveableCyveVikWallModel
{
    public int Version { get; init; }
}
