/*
 * Consequence classes CC1 to CC3, stored as values 0 to 2.
 */
namespace DaldaVo.DataModels.Settings;
public enum ConsequenceClass
{
    CC1,
    CC2,
    CC3,
}
