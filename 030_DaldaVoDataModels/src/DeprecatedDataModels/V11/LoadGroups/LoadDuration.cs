/*
 * Load durations pinned from 0 to 4, with Permanent as the default.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups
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
