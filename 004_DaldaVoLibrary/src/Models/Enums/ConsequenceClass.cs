/*
 * Names consequence classes CC1 to CC3, which take implicit values 0 to 2.
 */
namespace DaldaVo.Library.Models.Enums;

public enum ConsequenceClass
{
    CC1,
    CC2,
    CC3
}
