/*
 * Site location options, implicitly numbered 0 to 2 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum SiteLocation
    {
        CENMemberStateBelow1000m,
        CENMemberStateAbove1000m,
        FinlandIcelandNorwaySweden,
    }
}
