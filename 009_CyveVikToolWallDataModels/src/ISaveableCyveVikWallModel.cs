/*
 * Declares the integer Version that every wall model implementing it exposes.
 */
namespace CyveVik.Tool.Wall.DataModels
{
    internal interface ISaveableCyveVikWallModel
    {
        public int Version { get; }
    }
}
