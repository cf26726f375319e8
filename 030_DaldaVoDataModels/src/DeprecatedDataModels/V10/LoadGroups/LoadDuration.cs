/*
 * Load durations with explicit values 0 to 4; Permanent, at 0, is the default.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups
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
