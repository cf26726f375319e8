/*
 * Fire exposure types: StandardFire (0) or ExternalFire (1).
 */
namespace DaldaVo.DataModels.Settings;
public enum FireType
{
    StandardFire,
    ExternalFire,
}
