/*
 * Consequence classes CC1 to CC3 for V8 data, stored as 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum ConsequenceClass
{
    CC1,
    CC2,
    CC3
}
