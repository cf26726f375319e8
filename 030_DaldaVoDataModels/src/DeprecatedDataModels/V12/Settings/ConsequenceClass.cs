/*
 * Consequence classes held as 0 to 2, one below each label.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum ConsequenceClass
    {
        CC1 = 0,
        CC2 = 1,
        CC3 = 2
    }
}
