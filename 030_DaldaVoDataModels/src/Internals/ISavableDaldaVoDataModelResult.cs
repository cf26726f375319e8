/*
 * Requires implementing result types to expose a read-only integer Version.
 */
namespace DaldaVo.DataModels.Internals;
internal interface ISavableDaldaVoDataModelResult
{
    public int Version { get; }
}
