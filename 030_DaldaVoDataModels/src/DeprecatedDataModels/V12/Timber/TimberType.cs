/*
 * Timber kinds numbered by position: SolidTimber 0, Glulam 1, LVL 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Timber
{
    internal enum TimberType
    {
        SolidTimber,
        Glulam,
        LVL,
    }
}
