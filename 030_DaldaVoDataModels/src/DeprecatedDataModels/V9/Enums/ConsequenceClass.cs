/*
 * Consequence classes CC1 to CC3 for V9 data, stored as 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum ConsequenceClass
{
    CC1,
    CC2,
    CC3
}
