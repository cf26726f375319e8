/*
 * Characteristic snow load band choices, valued 0 to 2 in declaration order.
 */
namespace DaldaVo.DataModels.Settings;

public enum CharacteristicSnowLoadOptions
{
    Between1_2,
    Between2_3,
    Above3,
}
