/*
 * Consequence classes CC1 to CC3 are stored as 0 to 2, one below their label.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum ConsequenceClass
    {
        CC1 = 0,
        CC2 = 1,
        CC3 = 2
    }
}
