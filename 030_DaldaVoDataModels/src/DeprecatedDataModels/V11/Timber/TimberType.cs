/*
 * Timber kinds implicitly numbered: SolidTimber 0, Glulam 1, LVL 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Timber
{
    internal enum TimberType
    {
        SolidTimber,
        Glulam,
        LVL,
    }
}
