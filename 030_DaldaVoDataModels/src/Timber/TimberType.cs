/*
 * Timber kinds, SolidTimber, Glulam or LVL, valued 0 to 2.
 */
namespace DaldaVo.DataModels.Timber;
public enum TimberType
{
    SolidTimber,
    Glulam,
    LVL,
}
