/*
 * Fire exposure types, implicitly 0 and 1 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum FireType
    {
        StandardFire,
        ExternalFire,
    }
}
