/*
 * Site location groups, valued 0 to 2 in declaration order.
 */
namespace DaldaVo.DataModels.Settings;
public enum SiteLocation
{
    CENMemberStateBelow1000m,
    CENMemberStateAbove1000m,
    FinlandIcelandNorwaySweden,
}
