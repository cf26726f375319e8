/*
 * Snow load range choices, implicitly numbered 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum CharacteristicSnowLoadOptions
    {
        Between1_2,
        Between2_3,
        Above3,
    }
}
