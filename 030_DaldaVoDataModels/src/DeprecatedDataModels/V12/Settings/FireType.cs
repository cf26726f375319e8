/*
 * Fire types numbered 0 and 1 by declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum FireType
    {
        StandardFire,
        ExternalFire,
    }
}
