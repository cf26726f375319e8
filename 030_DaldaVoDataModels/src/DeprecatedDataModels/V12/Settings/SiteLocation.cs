/*
 * Site location choices, implicitly numbered 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum SiteLocation
    {
        CENMemberStateBelow1000m,
        CENMemberStateAbove1000m,
        FinlandIcelandNorwaySweden,
    }
}
