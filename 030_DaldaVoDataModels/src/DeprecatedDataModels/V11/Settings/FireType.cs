/*
 * Fire types, StandardFire 0 and ExternalFire 1 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum FireType
    {
        StandardFire,
        ExternalFire,
    }
}
