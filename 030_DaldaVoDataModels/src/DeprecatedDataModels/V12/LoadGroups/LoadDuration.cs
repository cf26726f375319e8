/*
 * Load durations fixed at 0 to 4; the default is Permanent.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups
{
    internal enum LoadDuration
    {
        Permanent = 0,
        LongTerm = 1,
        MediumTerm = 2,
        ShortTerm = 3,
        Instantaneous = 4,
    }
}
