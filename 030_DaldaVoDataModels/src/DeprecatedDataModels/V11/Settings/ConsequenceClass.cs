/*
 * Consequence classes stored as 0 to 2, so CC2 is held as 1.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum ConsequenceClass
    {
        CC1 = 0,
        CC2 = 1,
        CC3 = 2
    }
}
