/*
 * Site location options, numbered 0 to 2 by declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum SiteLocation
    {
        CENMemberStateBelow1000m,
        CENMemberStateAbove1000m,
        FinlandIcelandNorwaySweden,
    }
}
